/*
 * Drives two full-screen overlays drawn from OnGUI: the plane-select screen shown when a level
 * starts from the main menu, and the in-game pause menu. Both share the integer m_state and the
 * timestamp m_fade_in_start_time, timed with Time.realtimeSinceStartup, which Time.timeScale does
 * not affect. OnShowPauseMenu resets m_state to 0 and the pause menu fades in from there; resuming
 * fades out through state 3 to 5, which unpauses the world and ends in idle state 6. m_menu_type
 * picks whether GUIPauseMenu, GUIConfirmExit or the settings component draws the page, and
 * OnLeaveSettings returns to the main page.
 */
using System;
using UnityEngine;

[Serializable]
public class gui_pause_menu : MonoBehaviour {
	public GUISkin		mySkin;
	/// <summary>
	/// Upper bound of the debug position slider in GUIPauseMenu.
	/// </summary>
	public	int		level_length = 6500;
	public 	AudioSource	pause_sound;

	private gui_settings 	m_gui_settings;
	private float		m_debug_pos;
	/// <summary>
	/// Pause menu states are 0 fading in, 2 visible, 3 fading out, 5 unpause pending and 6 idle.
	/// The plane-select screen uses 0 start, 2 waiting for input, 3 fading out and 6 done.
	/// </summary>
	private int		m_state;
	/// <summary>
	/// Real-time moment the current fade or input delay began; each fade lasts 0.5 s.
	/// </summary>
	private float		m_fade_in_start_time;

	/// <summary>
	/// True while the plane-select screen is shown instead of the pause menu.
	/// </summary>
	private bool		m_level_loaded_screen;
	/// <summary>
	/// Set by the Yes button of the exit dialog; the next OnGUI call loads the main menu level.
	/// </summary>
	private bool		m_load_main_menu;

	/// <summary>
	/// The pause page and the exit dialog each get their own GUIMy instance, so each keeps its own
	/// key focus; the exit one is laid out horizontally.
	/// </summary>
	private GUIMy 		m_gui_my;
	private GUIMy 		m_gui_exit;

	private ePauseMenuType 	m_menu_type = ePauseMenuType.PAUSE_MENU_MAIN;

	public virtual void Awake() {
		m_gui_my = gameObject.AddComponent( typeof( GUIMy ) ) as GUIMy;	
		m_gui_exit = gameObject.AddComponent( typeof( GUIMy ) ) as GUIMy;	
		m_gui_exit.SetHorizontal( true );
		m_menu_type = ePauseMenuType.PAUSE_MENU_MAIN;

		m_gui_settings = GetComponent( typeof( gui_settings ) ) as gui_settings;
		// Lets the pause sound play at its own volume regardless of the AudioListener volume.
		if( pause_sound )
			pause_sound.ignoreListenerVolume = true;
	}

	public virtual void Start() {
		// We came from main menu
		if( gui_main_menu.s_initialized || globals.s_debug_show_plane_select_always ) {
			m_level_loaded_screen = true;
		} else {
			// Otherwise start the music and deactivate this object, so nothing is drawn until it
			// is activated again.
			if( gui_settings.GetMusic() )
				gui_settings.GetMusic().Play();
			gameObject.active = false;
		}
	}

	public virtual void OnGUI () {
		// Skips Unity's layout pass, since every control here uses an explicit rectangle.
		useGUILayout = false;
		GUI.skin = mySkin;

		float arg;

		if( m_level_loaded_screen ) {
			if( m_state == 0 ) {
				// First frame of the plane-select screen: start the input delay and go straight to
				// waiting state 2.
				m_fade_in_start_time = Time.realtimeSinceStartup;
				m_state = 2;
			}

			if( m_state == 2 ) {
				// Doubled whole seconds, whose parity flips every half second to blink the start
				// prompt; e.g. 3.2 s gives 6 (shown) and 3.6 s gives 7 (hidden).
				int intArg = ( ( int )( Time.realtimeSinceStartup * 2 ) );

				GUI.color = new Color( 0, 0, 0, 0.75f );
				GUI.DrawTexture( PlatformUtils.GuiRectFull(), m_gui_settings.white_texture );
				if( camera_movement.s_instance.hint_texture ) {
					GUI.color = new Color( 1, 1, 1, 1 );
					GUI.DrawTexture( PlatformUtils.GuiRectNS( 0, 180, 320, 266 ), camera_movement.s_instance.hint_texture );
				}

				GUI.color = new Color( 1, 1, 1, 1 );
				GUI.Box( PlatformUtils.GuiRect( 0, 0, 320, 186 ), string.Empty, new GUIStyle( "box_2_empty" ) );

				GUI.color = new Color( 0, 0, 0, 0.75f );
				GUI.DrawTexture( PlatformUtils.GuiRect( 3, 3, 314, 180 ), m_gui_settings.white_texture );

				GUI.color = new Color( 1, 1, 1, 1 );
				GUIMy.Label( PlatformUtils.GuiRect( 0, 1, 320, 30 ), "Select plane", new GUIStyle( "text_small" ) );

				// Planes selection
				// ----------------
				var old_plane_ix = player_controller.s_plane_model_ix;

				// Fully transparent buttons cover the two plane pictures; only models 0 and 2 are
				// offered, picked by click or by the left and right arrow keys.
				GUI.color = new Color( 1, 1, 1, 0 );
				if( GUI.Button( PlatformUtils.GuiRect( 0, 20, 160, 160 ), string.Empty ) || m_gui_my.GetKeyDown( KeyCode.LeftArrow ) )
					player_controller.s_plane_model_ix = 0;
				else if( GUI.Button( PlatformUtils.GuiRect( 160, 20, 160, 160 ), string.Empty ) || m_gui_my.GetKeyDown( KeyCode.RightArrow ) )
					player_controller.s_plane_model_ix = 2;
				// Rebuild the player's plane only when the choice actually changed.
				if( old_plane_ix != player_controller.s_plane_model_ix )	
					player_controller.s_instance.UpdatePlaneModel();

				GUI.color = new Color( 1, 1, 1, 1 );
				if( player_controller.s_plane_model_ix == 0 ) {
					GUI.Box( PlatformUtils.GuiRect( 3, 30, 154, 154 ), string.Empty, new GUIStyle( "box_2_empty" ) );
				} else if( player_controller.s_plane_model_ix == 2 )
					GUI.Box( PlatformUtils.GuiRect( 163, 30, 154, 154 ), string.Empty, new GUIStyle( "box_2_empty" ) );


				GUI.DrawTexture( PlatformUtils.GuiRect( 5, 30, 150, 150 ), player_controller.s_instance.plane_models_list[ 0 ].selection_texture );
				GUI.DrawTexture( PlatformUtils.GuiRect( 165, 30, 150, 150 ), player_controller.s_instance.plane_models_list[ 2 ].selection_texture );

				// When both of these globals flags are set, an explicit Start button replaces the
				// tap-anywhere prompt.
				if( globals.s_sony_xperia && globals.s_chinese_version ) {
					// Input is ignored until 0.3 s after the screen appeared.
					if( Time.realtimeSinceStartup > m_fade_in_start_time + .3f ) {
						if( m_gui_my.ButtonAccept( PlatformUtils.GuiRect( 50, 400, 220, 50 ), "Start" ) ) {
							m_fade_in_start_time = Time.realtimeSinceStartup;
							m_state = 3;
						}
					}
				} else {
					if( intArg % 2 == 0 ) {
						GUI.color = new Color( 1, 1, 1, 1 );
						if( globals.s_sony_xperia ) {
							// The prompt sits lower, at y 445 instead of 350, when a hint texture
							// is drawn.
							GUIMy.Label( PlatformUtils.GuiRect( 10, !camera_movement.s_instance.hint_texture ? 350 : 445, 300, 35 ), "Press  -  to start" );
							GUI.DrawTexture( PlatformUtils.GuiRect( 125, ( !camera_movement.s_instance.hint_texture ? 350 : 445 ) + 4, 28, 28 ), new GUIStyle( "icon_zeus_accept" ).normal.background );
						} else
							GUIMy.Label( PlatformUtils.GuiRect( 10, !camera_movement.s_instance.hint_texture ? 350 : 445, 300, 35 ), "Tap to start" );
					}

					if( Time.realtimeSinceStartup > m_fade_in_start_time + .3f ) {
						// && binds tighter than ||, so a click counts only outside the
						// 186-pixel-high selection panel, while any listed key starts on its own.
						// Mouse y is flipped because Input measures from the bottom and GUI from
						// the top.
						if( Input.GetMouseButtonDown( 0 ) && !PlatformUtils.GuiRect( 0, 0, 320, 186 ).Contains( new Vector2( Input.mousePosition.x, PlatformUtils.GetScreenHeight() - Input.mousePosition.y ) ) ||
						Input.GetKeyDown( KeyCode.Escape ) || Input.GetKeyDown( KeyCode.Menu ) || Input.GetKeyDown( KeyCode.Pause ) || Input.GetKeyDown( KeyCode.Return ) || Input.GetKeyDown( KeyCode.LeftShift ) || Input.GetKeyDown( KeyCode.RightShift ) || Input.GetKeyDown("joystick button 0") || Input.GetKeyDown("joystick button 3") ) {
							m_fade_in_start_time = Time.realtimeSinceStartup;
							m_state = 3;
						}
					}
				}
			}

			if( m_state == 3 ) {
				// The dark overlay fades out over 0.5 s; e.g. at 0.25 s, arg is 0.5 and alpha is
				// 0.375.
				arg = 2.0f * ( Time.realtimeSinceStartup - m_fade_in_start_time ); //  make 0 to 1
				if( arg >= 1.0f ) {
					m_fade_in_start_time = Time.realtimeSinceStartup;
					m_state = 6;
					m_level_loaded_screen = false;
					// Leaving the screen: apply the chosen plane, unpause the world and restart
					// the audio.
					player_controller.s_instance.UpdatePlaneModel();
					player_controller.WorldPause( false );
					player_controller.PlayMusicAndSounds( true );
				} else {	
					GUI.color = new Color( 0, 0, 0, ( 1.0f - arg ) * 0.75f );

					GUI.DrawTexture( PlatformUtils.GuiRectFull(), m_gui_settings.white_texture );
				}
			}
		} else {  // We came from game, - pause menu							    
			// Fading states; after 0.5 s each jumps ahead by two: 0 to 2 (visible, ads shown), 3
			// to 5 (unpause pending), 1 to 3 and 4 to 6.
			if( m_state == 0 || m_state == 3 || m_state == 1 || m_state == 4 ) {
				arg = 2.0f * ( Time.realtimeSinceStartup - m_fade_in_start_time ); //  make 0 to 1
				if( arg >= 1.0f ) {
					m_fade_in_start_time = Time.realtimeSinceStartup;
					m_state++;
					m_state++;
					if( m_state == 2 ) {  // state_visible
						AdsUtils.ShowAds();
						AdsUtils.RequestFreshAd();
					}
				} else {
					// State 0 fades in; the other states fade out by inverting the alpha.
					if( m_state == 1 || m_state == 3 || m_state == 4 )
						arg = 1.0f - arg;
					GUI.color = new Color( 1, 1, 1, arg );
				}
			}

			if( m_load_main_menu ) {
				// Restore normal time scale before loading the main menu.
				Time.timeScale = 1;
				globals.LoadLevelMy( globals.s_mainmenu_level_ix, false );
			} else {
				// The page is drawn while fading in, while visible and while fading out, but not
				// in state 5 or 6.
				if( m_state == 0 || m_state == 1 || m_state == 2 || m_state == 3 ) {
					switch( m_menu_type ) {
					case ePauseMenuType.PAUSE_MENU_MAIN:
						GUIPauseMenu();
						break;

					case ePauseMenuType.PAUSE_MENU_CONFIRM_EXIT:
						GUIConfirmExit();
						break;

					case ePauseMenuType.PAUSE_MENU_SETTINGS:
						m_gui_settings.GUIPlayerSettings();
						break;
					}
				}

				// unpause world
				if( m_state == 5 ) {
					// Moving to 6 first makes the unpause run just once.
					m_state = 6;
					player_controller.WorldPause( false );
					player_controller.PlayMusicAndSounds( true );
				}
			}
		}
	}
	
	public virtual void GUIPauseMenu() {
		// Two stacked full-screen boxes form the backdrop behind the menu.
		GUI.Box( PlatformUtils.GuiRectFull(), " " );
		GUI.Box( PlatformUtils.GuiRectFull(), " " );


		GUI.Box( PlatformUtils.GuiRect( 0, 77, 320, 306 ), string.Empty, new GUIStyle( "box_2_empty" ) );
		GUI.Box( PlatformUtils.GuiRect( 3, 80, 314, 300 ), " " );

		globals.ShadowText( PlatformUtils.GuiRect( 50, 80, 220, 50 ), "Pause", new Color( 1, 1, 1, 1 ) );

		// Debug-only tools, shown only while the menu is fully visible.
		if( m_state == 2 && globals.s_debug ) {
			player_controller.s_fps_visible = GUI.Toggle( PlatformUtils.GuiRect( 0, 10, 150, 50 ), player_controller.s_fps_visible, "FPS visible" );

			if( GUI.Button( PlatformUtils.GuiRect( 160, 0, 160, 40 ), "Clear Stats", new GUIStyle( "button_small" ) ) )
				globals.ClearStatistics();

			if( GUI.Button( PlatformUtils.GuiRect( 160, 40, 160, 40 ), "Clear Achvmnts", new GUIStyle( "button_small" ) ) )
				Achievements.ClearAchievements();
		}

		// Keyboard navigation of the buttons below runs between BeginKeys and EndKeys; EndKeys is
		// skipped on a frame where Settings or Exit switches the page.
		m_gui_my.BeginKeys();

		if( m_gui_my.Button( PlatformUtils.GuiRect( 50, 130, 220, 50 ), "Resume" ) || m_gui_my.GetCancelKeyDown() || m_gui_my.GetKeyDown( KeyCode.Pause ) || m_gui_my.GetKeyDown( KeyCode.Menu ) ) {
			// Only the fully visible menu reacts, so presses during a fade are ignored; resuming
			// starts the 0.5 s fade-out in state 3.
			if( m_state == 2 ) {
				AdsUtils.HideAds();
				m_state = 3;
				if( globals.s_debug )
					camera_movement.s_instance.SeekTriggers();
				m_fade_in_start_time = Time.realtimeSinceStartup;
				if( pause_sound ) {
					// Stop before Play restarts the sound from its beginning if it is still
					// playing.
					pause_sound.Stop();
					pause_sound.Play();
				}
			}
		}

		// The button is evaluated before the state check, so it is drawn in every state even
		// though it only acts in state 2.
		if( m_gui_my.Button( PlatformUtils.GuiRect( 50, 240, 220, 50 ), "Settings" ) && m_state == 2 ) {
			AdsUtils.HideAds();
			m_menu_type = ePauseMenuType.PAUSE_MENU_SETTINGS;
		} else if( m_gui_my.Button( PlatformUtils.GuiRect( 50, 300, 220, 50 ), "Exit to menu" ) && m_state == 2 ) {
			m_menu_type = ePauseMenuType.PAUSE_MENU_CONFIRM_EXIT;
			m_gui_exit.InitFocus( 1 ); // NO selected as default
		} else {
			m_gui_my.EndKeys();
			if( m_state == 2 && globals.s_debug ) {
				// Scrubs the camera along the level from 0 to level_length; OnShowPauseMenu seeds
				// the value with the camera's current offset.
				m_debug_pos = GUI.HorizontalSlider( PlatformUtils.GuiRect( 10, 400, 300, 50 ), m_debug_pos, 0, level_length );
				camera_movement.s_instance.SetDebugPos( m_debug_pos );
			}
		}
	}
	
	public virtual void GUIConfirmExit() {	
		GUI.Box( PlatformUtils.GuiRectFull(), " " );
		GUI.Box( PlatformUtils.GuiRectFull(), " " );
		GUI.Box( PlatformUtils.GuiRect( 17, 97, 286, 206 ), string.Empty, new GUIStyle( "box_2_empty" ) );
		GUI.Box( PlatformUtils.GuiRect( 20, 100, 280, 200 ), " " );

		GUIMy.Label( PlatformUtils.GuiRect( 50, 120, 220, 50 ), "Exit to menu?" );

		m_gui_exit.BeginKeys();

		// Yes only sets a flag; OnGUI does the load on its next call.
		if( m_gui_exit.Button( PlatformUtils.GuiRect( 30, 220, 100, 50 ), "Yes" ) ) {
			AdsUtils.HideAds();
			m_load_main_menu = true;
		} else if( m_gui_exit.Button( PlatformUtils.GuiRect( 190, 220, 100, 50 ), "No" ) ) {
			m_menu_type = ePauseMenuType.PAUSE_MENU_MAIN;
		} else {
			m_gui_exit.EndKeys();
		}
	}
	
	public virtual void OnLeaveSettings() {
		m_menu_type = ePauseMenuType.PAUSE_MENU_MAIN;
		// Ads were hidden on entering settings, so they are shown again.
		AdsUtils.ShowAds();
	}
	
	/// <summary>
	/// Starts a new pause: fade-in state 0 from now, focus on the first button, game audio paused
	/// and the pause sound played.
	/// </summary>
	public virtual void OnShowPauseMenu() {
		print( "OnShowPauseMenu()" );
		
		// Camera distance travelled since the start position, used as the debug slider's starting
		// value.
		m_debug_pos = camera_movement.s_camera_pos.z - player_controller.cam_start_position.z;
		
		m_state = 0;
		m_gui_my.InitFocus( 0 );
		m_fade_in_start_time = Time.realtimeSinceStartup;
		player_controller.PauseMusicAndSounds();

		if( pause_sound ) {
			pause_sound.Stop();
			pause_sound.Play();
		}
	}
}
