/*
 * Runs the settings menu with Unity's immediate-mode GUI. Awake loads saved preferences from
 * PlayerPrefs into fields and pushes them to player_controller and the audio system.
 * GUIPlayerSettings, built from GUI calls that must run inside OnGUI, branches on m_menu_type to
 * the calibration, button-layout or main screen. When both globals.s_sony_xperia and
 * globals.s_chinese_version are set, it shows GUIPlayerSettingsXperiaSpecial instead. Edits stay
 * in fields until Back, which writes them to player_controller and PlayerPrefs and sends
 * OnLeaveSettings; layout and bomb-button choices are saved as soon as they change. With
 * s_sony_xperia set, arrow and accept keys move a highlighted focus index, m_button_ix, through
 * the rows, and SetGuiFonts swaps skin fonts by screen size and language.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class gui_settings : MonoBehaviour
{
	/// <summary>
	/// Multiplier from the effects slider to AudioListener.volume; Awake sets it to 0.4 or 0.7 on
	/// the two mobile platforms, otherwise it stays 1.
	/// </summary>
	public static float  s_volume_ratio       = 1.0f;
	/// <summary>
	/// Awake defaults it to 30% of screen height, e.g. 960 gives 288, then a saved value overrides
	/// it; it is saved on Back but never edited here.
	/// </summary>
	public static int    s_joystick_y_pos     = 320;
	/// <summary>
	/// Sensitivity for controls type 2; slider and arrow keys keep it within 1 to 4, and Awake
	/// raises the default to 2 when s_sony_xperia is set.
	/// </summary>
	public static float  s_relative_sensitivity         = 1.5f;
	public static int    s_graphic_quality    = 1;
	/// <summary>
	/// Index into buttons_layout_list, 0 to 4, chosen in GUIButtonLayout and passed to
	/// player_controller as an eButtonLayout.
	/// </summary>
	public static int    s_buttons_layout     = 0;
	public static bool	 s_bomb_btn_visible = true;

	public Texture plane_front;
	public Texture white_texture;
	public Texture calibrate_slide_bar;
	public AudioSource button_sound;
	public Texture chain_texture;
		
	public bool in_game;
		
	public Font font_normal;
	public Font font_small;
	public Font font_2nd_normal;
	public Font font_2nd_small;
	public Font font_480_normal;
	public Font font_480_small;
	public Font font_480_2nd_normal;
	public Font font_480_2nd_small;
	public Font font_normal_chinese;
	public Font font_small_chinese;
	public Font font_480_normal_chinese;
	public Font font_480_small_chinese;
	
	/// <summary>
	/// Needs at least five textures, since GUIButtonLayout reads indices 0 to 4.
	/// </summary>
	public Texture[] buttons_layout_list;
	
	/// <summary>
	/// Set in Awake; the static accessors read through it.
	/// </summary>
	public static gui_settings s_instance;
	
	private eSettingsMenuType		m_menu_type             = eSettingsMenuType.SMT_MAIN;
	/// <summary>
	/// Tilt sensitivity for controls type 1, kept within 0.1 to 0.6 by its slider and keys.
	/// </summary>
	private float					m_controls_sensitivity  = 0.35f;
	/// <summary>
	/// Calibration stores it clamped to -0.95 to 0.1, and it reaches player_controller only on
	/// Back.
	/// </summary>
	private float					m_controls_zero_pos     = -0.5f;
	/// <summary>
	/// Controls type 0 to 3; the buttons show types in a different order, so types 1 and 2 sit in
	/// button slots 2 and 1.
	/// </summary>
	private int						m_controlls_type        = 0;
	private float					m_music_volume          = 1.0f;
	private float					m_sound_volume          = 1.0f;

	/// <summary>
	/// Smoothing state for the calibration reading, carried between GUI passes.
	/// </summary>
	private float					m_prev_zero_pos         = 0.0f;
	private AudioSource				m_music                 = null; //audio source
	private float					m_prev_music_volume     = 1.0f;
	private float					m_prev_sound_volume     = 1.0f;
	/// <summary>
	/// Music volume as found in the scene; SetMusicVolume scales it by the slider, so slider 1
	/// gives the scene's own level.
	/// </summary>
	private float					m_original_music_volume = 1.0f;
	private GUIMy					m_gui_my                = null;
	public static string[]			s_controls_texts        = {"Touch", "Relative Touch", "Tilt", "Joypad"};
	/// <summary>
	/// Awake fills it with localized labels for the Chinese version, otherwise it holds the same
	/// labels as s_controls_texts; Awake indexes both arrays 0 to 3.
	/// </summary>
	public static string[]			s_controls_texts_translated        = {"Touch", "Relative Touch", "Tilt", "Joypad"};
	public static string[]			s_bomb_btn_visibility_texts = {"On", "Off"};
	private int						m_slide_bar_ix          = 0;
	/// <summary>
	/// Focus used only when s_sony_xperia is set: the main screen uses 0 to 3 for control buttons,
	/// 4 and 5 for the sensitivity rows, 6 music and 7 effects; the special screen uses 0 and 1, 2
	/// for touch sensitivity, 3 music and 4 effects.
	/// </summary>
	private int				  		m_button_ix           = 0;

	public virtual void  Awake ()
	{
		// Must come before ApplySoundVolume at the end, which reads m_sound_volume through
		// s_instance.
		s_instance = this;
		m_gui_my = gameObject.AddComponent(typeof(GUIMy)) as GUIMy;
		m_menu_type = eSettingsMenuType.SMT_MAIN;
		// Landscape Android with secondary touch sets the global flag; it may also be set already
		// from elsewhere.
		if(Application.platform == RuntimePlatform.Android && PlatformUtils.IsLandscape() && AndroidInput.secondaryTouchEnabled)
			globals.s_sony_xperia = true;
		// With the flag set, type 2 and relative sensitivity 2 become the defaults, which saved
		// preferences below can still override.
		if(globals.s_sony_xperia)
		{
			m_controlls_type = 2;
			s_relative_sensitivity = 2.0f;
			player_controller.SetControllsType(m_controlls_type);
		}
		if(globals.s_chinese_version)
		{
			for(int i = 0; i < 4; ++i)
				s_controls_texts_translated[i] = TextsLibrary.LocalizeText(s_controls_texts[i]);
		}
		// Saved preferences override the defaults; each key is read only if present, so a first
		// run keeps the field initializers.
		if(PlayerPrefs.HasKey("controlls_type"))
		{
			m_controlls_type = PlayerPrefs.GetInt("controlls_type");
			// The special screen offers only types 0 and 2, so a saved 1 or 3 becomes 2 there.
			if(globals.s_sony_xperia && globals.s_chinese_version)
				if(m_controlls_type == 1 || m_controlls_type == 3)
					m_controlls_type = 2;
			player_controller.SetControllsType(m_controlls_type);
		}

		if(PlayerPrefs.HasKey("controlls_zero_pos"))
		{
			m_controls_zero_pos = PlayerPrefs.GetFloat("controlls_zero_pos");
			player_controller.SetControllsZeroPos(m_controls_zero_pos);
		}

		if(PlayerPrefs.HasKey("controlls_sensitivity"))
		{
			m_controls_sensitivity = PlayerPrefs.GetFloat("controlls_sensitivity");
			player_controller.SetControllsSensitivity(m_controls_sensitivity);
		}
		if(PlayerPrefs.HasKey("relative_sensitivity"))
		{
			s_relative_sensitivity = PlayerPrefs.GetFloat("relative_sensitivity");
		}
		if(PlayerPrefs.HasKey("music_volume"))
			m_music_volume = PlayerPrefs.GetFloat("music_volume");
		if(PlayerPrefs.HasKey("sound_volume"))
			m_sound_volume = PlayerPrefs.GetFloat("sound_volume");

		if(PlayerPrefs.HasKey("graphic_quality"))
			s_graphic_quality = PlayerPrefs.GetInt("graphic_quality");

		s_joystick_y_pos = (int)(PlatformUtils.GetScreenHeight() * 0.3f);
		if(PlayerPrefs.HasKey("joystick_y_pos"))
			s_joystick_y_pos = PlayerPrefs.GetInt("joystick_y_pos");
			
		if(PlayerPrefs.HasKey("buttons_layout"))
			s_buttons_layout = PlayerPrefs.GetInt("buttons_layout");
		if(PlayerPrefs.HasKey("bomb_btn_visible"))
			s_bomb_btn_visible = PlayerPrefs.GetInt("bomb_btn_visible") == 0 ? false : true;
		// Forced off after loading for the Chinese version, where GUIButtonLayout also hides the
		// toggle.
		if(globals.s_chinese_version)
			s_bomb_btn_visible = false;

		// The music source is found by object name; with no such object or no audio on it, m_music
		// stays null and music volume calls do nothing.
		GameObject musicObj = GameObject.Find("Music");
		m_music = !musicObj ? null : musicObj.audio;
		if(m_music)
		{
			m_original_music_volume = m_music.volume;

			// Music ignores the listener volume, so the effects slider, which drives
			// AudioListener.volume, leaves music alone.
			m_music.ignoreListenerVolume = true;
			SetMusicVolume(m_music_volume);
		}
		// The ratio must be set before ApplySoundVolume; e.g. on Android with a saved effects
		// volume of 0.5 the listener gets 0.35.
		if(PlatformUtils.IsIPhoneOrIPad())
			s_volume_ratio = 0.4f;
		else if(PlatformUtils.IsAndroid())
			s_volume_ratio = 0.7f;
		ApplySoundVolume();
		// Starts focus on the button holding the current type: slot 1 holds type 2, slot 0 type 0.
		if(globals.s_sony_xperia && globals.s_chinese_version)
			m_button_ix = m_controlls_type != 2 ? 0 : 1;
	}

	/// <summary>
	/// Draws the tilt calibration screen: it reads the device angle, smooths it, and slides a plane
	/// icon along a bar. On Done it stores the angle as the zero position and returns to the main
	/// screen.
	/// </summary>
	public virtual void  GUICalibration ()
	{
		float x_pos = 0;
		Vector3 acc = Vector3.zero;
		if(PlatformUtils.GetAccelerationInput(ref acc))
			x_pos = acc.y;
		else
			x_pos = Mathf.Clamp(Input.mousePosition.y / 480, 0.0f, 1.0f) * 2.0f - 1.0f;
		// Exponential smoothing keeps 90% of the previous value and adds 10% of the clamped
		// reading; from 0 with a steady -0.5 reading, the first pass gives -0.05, the second
		// -0.095, and the value approaches -0.5 over many passes.
		x_pos = m_prev_zero_pos * 0.9f + Mathf.Clamp(x_pos, -0.95f, 0.1f) * 0.1f;
		m_prev_zero_pos = x_pos;

		Color color = GUI.color;
		GUI.color = new Color(0.0f, 0.0f, 0.0f, 0.9f);
		GUI.DrawTexture(PlatformUtils.GuiRectFull(), white_texture); //grey background
		GUI.color = color;

		if(!PlatformUtils.IsLandscape()) GUI.Box(PlatformUtils.GuiRect(0,0,320,480), "", new GUIStyle("box_2_empty"));

		//slide bar
		if(calibrate_slide_bar)
			GUI.DrawTexture(PlatformUtils.GuiRect(148, 58, 24, 84), calibrate_slide_bar);
		GUI.color = color;
		// Maps -0.95..0.1 to 0..1, so the icon's top moves from y 28 to 108; e.g. -0.4 gives
		// 0.55/1.05 ≈ 0.52, drawn at y ≈ 70.
		float x_real_pos = (x_pos + 0.95f) / 1.05f; //scale
		GUI.DrawTexture(PlatformUtils.GuiRect(128.0f, 28.0f + x_real_pos * 80, 64, 64), plane_front);
		int angle = (int)(x_pos * 100);

		GUIMy.Label(PlatformUtils.GuiRect(0 + 10, 200, 300, 150), "Hold Your Device at Desired Playing Angle");
		
		if(m_gui_my.ButtonAccept(PlatformUtils.GuiRect(80, 400, 160, 50), "Done"))
		{
			// Only the field changes here; player_controller and PlayerPrefs get it when Back is
			// pressed on the main screen.
			m_controls_zero_pos = Mathf.Clamp(x_pos, -0.95f, 0.1f);
			m_menu_type = eSettingsMenuType.SMT_MAIN;
		}
	}

	/// <summary>
	/// Draws the bomb-button toggle and the five layout choices; unlike the main screen, changes go
	/// to PlayerPrefs in the same pass they happen.
	/// </summary>
	public virtual void  GUIButtonLayout ()
	{
		bool prev_bomb_btn_visible = s_bomb_btn_visible;
		if(!globals.s_chinese_version)
		{
			GUI.Box(PlatformUtils.GuiRect(4, 76, 312, 58), "", new GUIStyle("box_2_empty"));
			globals.ShadowTextSmall(PlatformUtils.GuiRect(10, 80, 180, 50), "Bomb button",
										new Color(2,2,2,1), eTextAlign.TA_CENTER);
			Rect rect_bomb_btn = PlatformUtils.GuiRect(180, 85, 120, 40);
			// Grid index 0 is On and 1 is Off, matching s_bomb_btn_visibility_texts.
			int visibility_it = s_bomb_btn_visible ? 0 : 1;
			visibility_it = GUI.SelectionGrid(rect_bomb_btn, visibility_it, s_bomb_btn_visibility_texts, 2, "button_small_grid") == 0 ? 0 : 1;
			s_bomb_btn_visible = (visibility_it == 0 ? true : false);
		}
		GUI.Box(PlatformUtils.GuiRect(4, 4 + 186, 312, 230), "", new GUIStyle("box_2_empty"));
		int prev_buttons_layout = s_buttons_layout;
		globals.ShadowTextSmall(PlatformUtils.GuiRect(0 + 10, 200, 300, 50), "Buttons Layout",
										new Color(2,2,2,1), eTextAlign.TA_CENTER);
		// Layouts 1 and 3 sit on the upper row, 2 and 4 on the lower, with 0 between them; the
		// current one draws with the selected style.
		if(GUI.Button(PlatformUtils.GuiRectNS(0 + 20, 260, 88, 88), buttons_layout_list[1], new GUIStyle(s_buttons_layout != 1 ? "button_small" : "button_selected")))
			s_buttons_layout = 1;

		if(GUI.Button(PlatformUtils.GuiRectNS(0 + 220, 260, 88, 88), buttons_layout_list[3], new GUIStyle(s_buttons_layout != 3 ? "button_small" : "button_selected")))
			s_buttons_layout = 3;

		if(GUI.Button(PlatformUtils.GuiRectNS(0 + 20, 340, 88, 88), buttons_layout_list[2], new GUIStyle(s_buttons_layout != 2 ? "button_small" : "button_selected")))
			s_buttons_layout = 2;

		if(GUI.Button(PlatformUtils.GuiRectNS(0 + 220, 340, 88, 88), buttons_layout_list[4], new GUIStyle(s_buttons_layout != 4 ? "button_small" : "button_selected")))
			s_buttons_layout = 4;

		if(GUI.Button(PlatformUtils.GuiRectNS(0 + 120, 340, 88, 88), buttons_layout_list[0], new GUIStyle(s_buttons_layout != 0 ? "button_small" : "button_selected")))
			s_buttons_layout = 0;


		if(m_gui_my.ButtonCancel(PlatformUtils.GuiRect(0 + 40, 425, 240, 50), "Back",
										!globals.s_chinese_version ? "button_small" : "button"))
			m_menu_type = eSettingsMenuType.SMT_MAIN;
		
		// Compared against values captured on entry, so PlayerPrefs is written only on a change.
		if(prev_buttons_layout != s_buttons_layout)
			PlayerPrefs.SetInt("buttons_layout", s_buttons_layout);
		if(s_bomb_btn_visible != prev_bomb_btn_visible)
			PlayerPrefs.SetInt("bomb_btn_visible", !s_bomb_btn_visible ? 0 : 1);
		// In a running game the player controller rebuilds its weapon button textures when either
		// setting changes.
		if(in_game && (prev_buttons_layout != s_buttons_layout || s_bomb_btn_visible != prev_bomb_btn_visible))
		    player_controller.s_instance.RecalcAllSpecialWeaponTextures((eButtonLayout)s_buttons_layout);
	}
	/// <summary>
	/// Draws the backgrounds, then hands off to the special screen, calibration or button layout
	/// and returns. Otherwise it draws the main screen: control type, its sensitivity, a layout
	/// button, the two volume sliders and Back.
	/// </summary>
	public virtual void  GUIPlayerSettings ()
	{
		GUI.Box(PlatformUtils.GuiRectFull(), " ");
		GUI.Box(PlatformUtils.GuiRectFull(), " ");

		if(PlatformUtils.IsGuiScaled() && !PlatformUtils.IsLandscape())
		{ //game has fullscreen widescreen background
			GUI.Box(PlatformUtils.GuiRect(-3, -3, 326, 486), "", new GUIStyle("box_2_empty"));
			GUI.Box(PlatformUtils.GuiRect(0, 0, 320, 480), " ");
			GUI.Box(PlatformUtils.GuiRect(0, 0, 320, 480), " ");
		}
		else
		{
			GUI.Box(PlatformUtils.GuiRect(0, 0, 320, 480), "", new GUIStyle("box_2_empty"));
			GUI.Box(PlatformUtils.GuiRect(3, 3, 314, 474), " ");
			GUI.Box(PlatformUtils.GuiRect(3, 3, 314, 474), " ");
		}
		// This check comes before m_menu_type, so with both flags set the calibration and layout
		// screens are never drawn.
		if(globals.s_sony_xperia && globals.s_chinese_version)
		{
			GUIPlayerSettingsXperiaSpecial();
			return;
		}
		if(m_menu_type == eSettingsMenuType.SMT_CALIBRATION)
		{
			GUICalibration();
			return;
		}
		if(m_menu_type == eSettingsMenuType.SMT_BUTTON_LAYOUT)
		{
			GUIButtonLayout();
			return;
		}

		GUI.Box(PlatformUtils.GuiRect(0, 0, 320, 241), "", new GUIStyle("box_2"));
		GUI.Box(PlatformUtils.GuiRect(3, 3, 314, 235), " ");
		GUI.Box(PlatformUtils.GuiRect(3, 3, 314, 235), " ");

		globals.ShadowTextSmall(PlatformUtils.GuiRect(0 + 50,  5, 220, 30), "Control",
										new Color(2,2,2,1), eTextAlign.TA_CENTER);
		// Converts type to button slot, e.g. type 1 shows in slot 2; the switch after the buttons
		// converts back.
		int button_ix = 0;
		switch(m_controlls_type)
		{
			case 0:	button_ix = 0; break;
			case 1: button_ix = 2; break;
			case 2: button_ix = 1; break;
			case 3: button_ix = 3; break;
		}
		UnityEngine.Color controls_color = new Color();
		if(globals.s_sony_xperia)
		{
			// Pulsing highlight: PingPong runs 0..0.5 and back, so green, blue and alpha swing
			// between 0.5 and 1 with red at 1.
			controls_color.g = controls_color.b = controls_color.a = Mathf.PingPong(Time.realtimeSinceStartup * 1.0f, 0.5f)+0.5f;
			controls_color.r = 1;
		}
		if(GUIMy.Button(PlatformUtils.GuiRect(0, 30, 160, 50), s_controls_texts_translated[0], "button_small", button_ix == 0)) button_ix = 0;
		if(GUIMy.Button(PlatformUtils.GuiRect(160, 30, 160, 50), s_controls_texts_translated[1], "button_small", button_ix == 1)) button_ix = 1;
		if(GUIMy.Button(PlatformUtils.GuiRect(0, 80, 160, 50), s_controls_texts_translated[2], "button_small", button_ix == 2)) button_ix = 2;
		if(GUIMy.Button(PlatformUtils.GuiRect(160, 80, 160, 50), s_controls_texts_translated[3], "button_small", button_ix == 3)) button_ix = 3;
		// Focus 0 to 3 are the control buttons, two to a row. Down from the second row goes to the
		// sensitivity row of types 1 and 2, else to music (6).
		if(globals.s_sony_xperia && m_button_ix < 4)
		{
			// Left and right move within a row by parity, and up moves two slots only from the
			// second row. Accept picks the focused slot as a click would, and each pass acts on
			// one key at most.
			if(m_gui_my.GetKeyDown(KeyCode.LeftArrow) && m_button_ix % 2 == 1) --m_button_ix;
			else if(m_gui_my.GetKeyDown(KeyCode.RightArrow) && m_button_ix % 2 == 0) ++m_button_ix;
			else if(m_gui_my.GetKeyDown(KeyCode.UpArrow) && m_button_ix >= 2) m_button_ix -= 2;
			else if(m_gui_my.GetKeyDown(KeyCode.DownArrow)) m_button_ix = m_button_ix < 2 ? m_button_ix + 2 : (m_controlls_type == 1 || m_controlls_type == 2 ? 4 : 6);
			else if(m_gui_my.GetAcceptKeyDown())
				button_ix = m_button_ix;
			Color xperia_prev_color = GUI.color;
			GUI.color = controls_color;
			// The box is placed by slot, with the column from m_button_ix % 2 and the row from
			// m_button_ix / 2; e.g. slot 3 sits at x 162, y 80.
			GUI.Box(PlatformUtils.GuiRect(2 + (m_button_ix % 2) * 160, 30 + (m_button_ix / 2) * 50, 156, 50), "", new GUIStyle("box_2_empty"));
			GUI.color = xperia_prev_color;
		}
		// Slot back to type, so a click or accept takes effect in the same pass.
		switch(button_ix)
		{
			case 0: m_controlls_type = 0; break;
			case 1: m_controlls_type = 2; break;
			case 2: m_controlls_type = 1; break;
			case 3: m_controlls_type = 3; break;
		}

		// Type 1 uses focus 4 for Calibrate Tilt and 5 for its slider, and type 2 treats 4 and 5
		// alike as its one sensitivity row. For any other type, a stray 4 or 5 is sent back to 3.
		if(m_controlls_type == 1)
		{
			if(GUIMy.ButtonStatic(PlatformUtils.GuiRect(0 + 40, 130, 240, 50), "Calibrate Tilt", "button_small"))
				m_menu_type = eSettingsMenuType.SMT_CALIBRATION;

			globals.ShadowTextSmall(PlatformUtils.GuiRect(0 + 15, 183, 160, 50), "Tilt sensitivity",
											new Color(2,2,2,1), eTextAlign.TA_CENTER);
			if(globals.s_sony_xperia && m_button_ix >= 4 && m_button_ix <= 5)
			{
				// From 5, down reaches 6 (music); from 4, up reaches 3, the last control button.
				if(m_gui_my.GetKeyDown(KeyCode.DownArrow)) ++m_button_ix;
				else if(m_gui_my.GetKeyDown(KeyCode.UpArrow)) --m_button_ix;
				Color xperia_prev_color = GUI.color;
				GUI.color = controls_color;
				if(m_button_ix == 5)
				{
					// Key steps of 0.05 are clamped to the slider's own range of 0.1 to 0.6, so
					// keys and slider agree.
					if(m_gui_my.GetKeyDown(KeyCode.LeftArrow))
						m_controls_sensitivity = Mathf.Clamp(m_controls_sensitivity - 0.05f, 0.1f, 0.6f);
					else if(m_gui_my.GetKeyDown(KeyCode.RightArrow))
						m_controls_sensitivity = Mathf.Clamp(m_controls_sensitivity + 0.05f, 0.1f, 0.6f);
					GUI.Box(PlatformUtils.GuiRect(5, 180, 312, 52), "", new GUIStyle("box_2_empty"));
				}
				else
				{
					GUI.Box(PlatformUtils.GuiRect(0 + 40, 130, 240, 50), "", new GUIStyle("box_2_empty"));
					if(m_gui_my.GetAcceptKeyDown())
						m_menu_type = eSettingsMenuType.SMT_CALIBRATION;
				}
				GUI.color = xperia_prev_color;
			}
			// The slider is drawn after key handling, so a key step shows in the same pass.
			m_controls_sensitivity = GUI.HorizontalSlider(PlatformUtils.GuiRectNS(0 + 160, 193, 160, 40), m_controls_sensitivity, 0.1f, 0.6f);
		}
		else if(m_controlls_type == 2)
		{
			globals.ShadowTextSmall(PlatformUtils.GuiRect(0 + 15, 153, 160, 50), "Touch sensitivity",
											new Color(2,2,2,1), eTextAlign.TA_CENTER);
			if(globals.s_sony_xperia && m_button_ix >= 4 && m_button_ix <= 5)
			{
				if(m_gui_my.GetKeyDown(KeyCode.DownArrow)) m_button_ix = 6;
				else if(m_gui_my.GetKeyDown(KeyCode.UpArrow)) m_button_ix = 3;
				Color xperia_prev_color = GUI.color;
				GUI.color = controls_color;
				// Steps of 0.25 within the slider's range of 1 to 4; e.g. 3.9 plus 0.25 clamps to
				// 4.
				if(m_gui_my.GetKeyDown(KeyCode.LeftArrow))
					s_relative_sensitivity = Mathf.Clamp(s_relative_sensitivity - 0.25f, 1.0f, 4.0f);
				else if(m_gui_my.GetKeyDown(KeyCode.RightArrow))
					s_relative_sensitivity = Mathf.Clamp(s_relative_sensitivity + 0.25f, 1.0f, 4.0f);
				GUI.Box(PlatformUtils.GuiRect(5, 153, 312, 52), "", new GUIStyle("box_2_empty"));
				GUI.color = xperia_prev_color;
			}
			s_relative_sensitivity = GUI.HorizontalSlider(PlatformUtils.GuiRectNS(0 + 160, 163, 160, 40), s_relative_sensitivity, 1.0f, 4.0f);
		}
		else if(globals.s_sony_xperia && m_button_ix >= 4 && m_button_ix < 6)
			m_button_ix = 3;

		//brand for music and sound volume
		if(!globals.s_sony_xperia)
		{//buttons layout - done as button in every non-xperia version
			GUI.Box(PlatformUtils.GuiRect(0, 246, 320, 54), "", new GUIStyle("box_2"));
			GUI.Box(PlatformUtils.GuiRect(3, 249, 314, 48), " ");
			GUI.Box(PlatformUtils.GuiRect(3, 249, 314, 48), " ");
			// Returning right after the switch skips the volume rows for this pass; the layout
			// screen draws from the next pass.
			if(GUIMy.ButtonStatic(PlatformUtils.GuiRect(0 + 40, 250, 240, 50), "Buttons Layout", "button_small"))
			{
				m_menu_type = eSettingsMenuType.SMT_BUTTON_LAYOUT;
				return;
			}
		}
		GUI.Box(PlatformUtils.GuiRect(0, 303, 320, 114), "", new GUIStyle("box_2"));
		GUI.Box(PlatformUtils.GuiRect(3, 306, 314, 108), " ");
		GUI.Box(PlatformUtils.GuiRect(3, 306, 314, 108), " ");

		globals.ShadowTextSmall(PlatformUtils.GuiRect(0 + 20, 311, 140, 50), "Music volume",
										new Color(2,2,2,1), eTextAlign.TA_CENTER);

		
		// Volumes are recorded on press so the release check below can tell whether the effects
		// slider moved during the drag.
		if(Input.GetMouseButtonDown(0))
		{
			m_prev_music_volume = m_music_volume;
			m_prev_sound_volume = m_sound_volume;
		}
		// Kept to detect a change from keys or slider, so the music source is updated only when
		// the value moves.
		float volume = m_music_volume;
		if(globals.s_sony_xperia && m_button_ix == 6)
		{
			if(m_gui_my.GetKeyDown(KeyCode.LeftArrow))
				m_music_volume = Mathf.Clamp(m_music_volume - 0.1f, 0, 1);
			else if(m_gui_my.GetKeyDown(KeyCode.RightArrow))
				m_music_volume = Mathf.Clamp(m_music_volume + 0.1f, 0, 1);

			// Up goes to 5, which types 0 and 3 send back to 3 on the next pass; the highlight is
			// skipped in a pass that leaves this row.
			if(m_gui_my.GetKeyDown(KeyCode.DownArrow))
				m_button_ix = 7;
			else if(m_gui_my.GetKeyDown(KeyCode.UpArrow))
				m_button_ix = 5;
			else
			{
				Color xperia_prev_color = GUI.color;
				GUI.color = controls_color;
				GUI.Box(PlatformUtils.GuiRect(5, 310, 312, 52), "", new GUIStyle("box_2_empty"));
				GUI.color = xperia_prev_color;
			}
		}
		m_music_volume = GUI.HorizontalSlider(PlatformUtils.GuiRectNS(0 + 160, 320, 160, 40), m_music_volume, 0, 1);
		if(m_music_volume != volume && m_music)
			SetMusicVolume(m_music_volume);
		
		globals.ShadowTextSmall(PlatformUtils.GuiRect(0 + 20, 361, 140, 50), "Effects volume",
										new Color(2,2,2,1), eTextAlign.TA_CENTER);
		volume = m_sound_volume;
		if(globals.s_sony_xperia && m_button_ix == 7)
		{
			if(m_gui_my.GetKeyDown(KeyCode.LeftArrow))
				m_sound_volume = Mathf.Clamp(m_sound_volume - 0.1f, 0, 1);
			else if(m_gui_my.GetKeyDown(KeyCode.RightArrow))
				m_sound_volume = Mathf.Clamp(m_sound_volume + 0.1f, 0, 1);

			if(m_gui_my.GetKeyDown(KeyCode.UpArrow))
				m_button_ix = 6;
			else
			{
				Color xperia_prev_color = GUI.color;
				GUI.color = controls_color;
				GUI.Box(PlatformUtils.GuiRect(5, 360, 312, 52), "", new GUIStyle("box_2_empty"));
				GUI.color = xperia_prev_color;
			}
		}
		m_sound_volume = GUI.HorizontalSlider(PlatformUtils.GuiRectNS(0 + 160, 370, 160, 40), m_sound_volume, 0, 1);
		// In the pause menu the listener stays silent; Resume applies the effects volume.
		if(m_sound_volume != volume && Time.timeScale != 0)
			ApplySoundVolume();

		// On release, a changed effects volume plays button_sound once at the new level.
		if(Input.GetMouseButtonUp(0))
		{
			if(m_prev_sound_volume != m_sound_volume)
				button_sound.Play();
		}
			
		// Back commits everything held in fields. Control settings go to player_controller, all
		// values go to PlayerPrefs, and OnLeaveSettings is sent to components on this GameObject.
		if(m_gui_my.ButtonCancel(PlatformUtils.GuiRect(0 + 40, 425, 240, 50), "Back",
										!globals.s_chinese_version ? "button_small" : "button"))
		{
			m_menu_type = eSettingsMenuType.SMT_MAIN;
			player_controller.SetControllsType(m_controlls_type);
			PlayerPrefs.SetInt("controlls_type", m_controlls_type);
			player_controller.SetControllsZeroPos(m_controls_zero_pos);
			PlayerPrefs.SetFloat("controlls_zero_pos", m_controls_zero_pos);
			player_controller.SetControllsSensitivity(m_controls_sensitivity);
			PlayerPrefs.SetFloat("controlls_sensitivity", m_controls_sensitivity);
			PlayerPrefs.SetFloat("relative_sensitivity", s_relative_sensitivity);
			PlayerPrefs.SetFloat("music_volume", m_music_volume);
			PlayerPrefs.SetFloat("sound_volume", m_sound_volume);
			PlayerPrefs.SetInt("graphic_quality", s_graphic_quality);
			PlayerPrefs.SetInt("joystick_y_pos", s_joystick_y_pos);
			SendMessage("OnLeaveSettings");
		}
	}
	
	/// <summary>
	/// Shows only two control buttons, touch sensitivity and the volumes. Clicks and slider drags
	/// also move m_button_ix, so keyboard focus follows the pointer.
	/// </summary>
	public virtual void GUIPlayerSettingsXperiaSpecial()
	{
		GUI.Box(PlatformUtils.GuiRect(0, 0, 320, 241), "", new GUIStyle("box_2"));
		GUI.Box(PlatformUtils.GuiRect(3, 3, 314, 235), " ");
		GUI.Box(PlatformUtils.GuiRect(3, 3, 314, 235), " ");

		globals.ShadowTextSmall(PlatformUtils.GuiRect(0 + 50,  5, 220, 30), "Control",
										new Color(2,2,2,1), eTextAlign.TA_CENTER);
		int button_ix = 0;
		switch(m_controlls_type)
		{
			case 0:	button_ix = 0; break;
			case 1: button_ix = 2; break;
			case 2: button_ix = 1; break;
			case 3: button_ix = 3; break;
		}
		UnityEngine.Color controls_color = new Color();
		if(globals.s_sony_xperia)
		{
			controls_color.g = controls_color.b = controls_color.a = Mathf.PingPong(Time.realtimeSinceStartup * 1.0f, 0.5f)+0.5f;
			controls_color.r = 1;
		}
		// Only slots 0 and 1 are drawn, so only types 0 and 2 can be picked here.
		if(GUIMy.Button(PlatformUtils.GuiRect(0, 75, 160, 50), s_controls_texts_translated[0], "button_small", button_ix == 0))
		{
			m_button_ix = 0;
			button_ix = 0;
		}
		if(GUIMy.Button(PlatformUtils.GuiRect(160, 75, 160, 50), s_controls_texts_translated[1], "button_small", button_ix == 1))
		{
			m_button_ix = 1;
			button_ix = 1;
		}
		if(globals.s_sony_xperia && m_button_ix < 2)
		{
			// Down from the buttons goes to 2 when type 2 has its sensitivity row, else straight
			// to music at 3; accept picks the focused slot.
			if(m_gui_my.GetKeyDown(KeyCode.LeftArrow) && m_button_ix == 1) --m_button_ix;
			else if(m_gui_my.GetKeyDown(KeyCode.RightArrow) && m_button_ix == 0) ++m_button_ix;
			else if(m_gui_my.GetKeyDown(KeyCode.DownArrow)) if(m_controlls_type == 2) m_button_ix = 2; else m_button_ix = 3;
			else if(m_gui_my.GetAcceptKeyDown())
				button_ix = m_button_ix;
			Color xperia_prev_color = GUI.color;
			GUI.color = controls_color;
			GUI.Box(PlatformUtils.GuiRect(2 + (m_button_ix % 2) * 160, 75, 156, 50), "", new GUIStyle("box_2_empty"));
			GUI.color = xperia_prev_color;
		}
		switch(button_ix)
		{
			case 0: m_controlls_type = 0; break;
			case 1: m_controlls_type = 2; break;
			case 2: m_controlls_type = 1; break;
			case 3: m_controlls_type = 3; break;
		}

		if(m_controlls_type == 2)
		{
			globals.ShadowTextSmall(PlatformUtils.GuiRect(0 + 10, 153, 160, 50), "Touch sensitivity",
											new Color(2,2,2,1), eTextAlign.TA_CENTER);
			if(globals.s_sony_xperia && m_button_ix == 2)
			{
				if(m_gui_my.GetKeyDown(KeyCode.DownArrow)) m_button_ix = 3;
				else if(m_gui_my.GetKeyDown(KeyCode.UpArrow)) m_button_ix = 1;
				Color xperia_prev_color = GUI.color;
				GUI.color = controls_color;
				if(m_gui_my.GetKeyDown(KeyCode.LeftArrow))
					s_relative_sensitivity = Mathf.Clamp(s_relative_sensitivity - 0.25f, 1.0f, 4.0f);
				else if(m_gui_my.GetKeyDown(KeyCode.RightArrow))
					s_relative_sensitivity = Mathf.Clamp(s_relative_sensitivity + 0.25f, 1.0f, 4.0f);
				GUI.Box(PlatformUtils.GuiRect(5, 153, 312, 52), "", new GUIStyle("box_2_empty"));
				GUI.color = xperia_prev_color;
			}
			float prev_relative_sens = s_relative_sensitivity;
			s_relative_sensitivity = GUI.HorizontalSlider(PlatformUtils.GuiRectNS(0 + 160, 163, 160, 40), s_relative_sensitivity, 1.0f, 4.0f);
			// A drag moves focus to this row too.
			if(prev_relative_sens != s_relative_sensitivity)
				m_button_ix = 2;
		}
		else if(globals.s_sony_xperia && m_button_ix == 2) m_button_ix = 1;

		//brand for music and sound volume
		GUI.Box(PlatformUtils.GuiRect(0, 303, 320, 114), "", new GUIStyle("box_2"));
		GUI.Box(PlatformUtils.GuiRect(3, 306, 314, 108), " ");
		GUI.Box(PlatformUtils.GuiRect(3, 306, 314, 108), " ");
		
		globals.ShadowTextSmall(PlatformUtils.GuiRect(0 + 20, 311, 140, 50), "Music volume",
										new Color(2,2,2,1), eTextAlign.TA_CENTER);

		float volume = m_music_volume;
		// Both sliders are drawn before key handling, and volume and prev_sound_volume were read
		// before them, so the checks below catch a change from either source.
		m_music_volume = GUI.HorizontalSlider(PlatformUtils.GuiRectNS(0 + 160, 320, 160, 40), m_music_volume, 0, 1);
		float prev_sound_volume = m_sound_volume;
		m_sound_volume = GUI.HorizontalSlider(PlatformUtils.GuiRectNS(0 + 160, 370, 160, 40), m_sound_volume, 0, 1);
		if(globals.s_sony_xperia && m_button_ix == 3)
		{
			if(m_gui_my.GetKeyDown(KeyCode.LeftArrow))
				m_music_volume = Mathf.Clamp(m_music_volume - 0.1f, 0, 1);
			else if(m_gui_my.GetKeyDown(KeyCode.RightArrow))
				m_music_volume = Mathf.Clamp(m_music_volume + 0.1f, 0, 1);

			if(m_gui_my.GetKeyDown(KeyCode.DownArrow))
				m_button_ix = 4;
			else if(m_gui_my.GetKeyDown(KeyCode.UpArrow))
				m_button_ix = 2;
			else
			{
				Color xperia_prev_color = GUI.color;
				GUI.color = controls_color;
				GUI.Box(PlatformUtils.GuiRect(5, 310, 312, 52), "", new GUIStyle("box_2_empty"));
				GUI.color = xperia_prev_color;
			}
		}
		// Any music change sets focus to 3, so arrow keys continue on this row after a drag.
		if(m_music_volume != volume && m_music)
		{
			SetMusicVolume(m_music_volume);
			m_button_ix = 3;
		}
		
		globals.ShadowTextSmall(PlatformUtils.GuiRect(0 + 20, 361, 140, 50), "Effects volume",
										new Color(2,2,2,1), eTextAlign.TA_CENTER);

		if(globals.s_sony_xperia && m_button_ix == 4)
		{
			if(m_gui_my.GetKeyDown(KeyCode.LeftArrow))
				m_sound_volume = Mathf.Clamp(m_sound_volume - 0.1f, 0, 1);
			else if(m_gui_my.GetKeyDown(KeyCode.RightArrow))
				m_sound_volume = Mathf.Clamp(m_sound_volume + 0.1f, 0, 1);

			if(m_gui_my.GetKeyDown(KeyCode.UpArrow))
				m_button_ix = 3;
			else
			{
				Color xperia_prev_color = GUI.color;
				GUI.color = controls_color;
				GUI.Box(PlatformUtils.GuiRect(5, 360, 312, 52), "", new GUIStyle("box_2_empty"));
				GUI.color = xperia_prev_color;
			}
		}
		// An effects change moves focus to 4; while timeScale is 0 the listener is not updated
		// here.
		if(prev_sound_volume != m_sound_volume)
		{
			m_button_ix = 4;
			if(Time.timeScale != 0)
				ApplySoundVolume();
		}
		if(m_gui_my.ButtonCancel(PlatformUtils.GuiRect(0 + 40, 425, 240, 50), "Back",
										!globals.s_chinese_version ? "button_small" : "button"))
		{
			m_menu_type = eSettingsMenuType.SMT_MAIN;
			player_controller.SetControllsType(m_controlls_type);
			PlayerPrefs.SetInt("controlls_type", m_controlls_type);
			player_controller.SetControllsZeroPos(m_controls_zero_pos);
			PlayerPrefs.SetFloat("controlls_zero_pos", m_controls_zero_pos);
			player_controller.SetControllsSensitivity(m_controls_sensitivity);
			PlayerPrefs.SetFloat("controlls_sensitivity", m_controls_sensitivity);
			PlayerPrefs.SetFloat("relative_sensitivity", s_relative_sensitivity);
			PlayerPrefs.SetFloat("music_volume", m_music_volume);
			PlayerPrefs.SetFloat("sound_volume", m_sound_volume);
			PlayerPrefs.SetInt("graphic_quality", s_graphic_quality);
			PlayerPrefs.SetInt("joystick_y_pos", s_joystick_y_pos);
			SendMessage("OnLeaveSettings");
		}
	}
	
	/// <summary>
	/// Returns null when no instance has run Awake or no music object was found.
	/// </summary>
	public static AudioSource GetMusic() // AudioSource
	{
		return s_instance ? s_instance.m_music : null;
	}
	
	/// <summary>
	/// Reads through s_instance, so it needs an instance that has run Awake.
	/// </summary>
	public static float GetMusicVolume()
	{
		return s_instance.m_music_volume;
	}
	
	/// <summary>
	/// Sets the global listener volume, which scales every source not set to ignore it; e.g. ratio
	/// 0.4 and volume 1 give 0.4.
	/// </summary>
	public static void ApplySoundVolume()
	{
		AudioListener.volume = s_volume_ratio * s_instance.m_sound_volume;
	}
	
	public virtual void SetMusicVolume(float _volume)
	{
		if(m_music)
		{
			// E.g. a scene volume of 0.8 and slider 0.5 give 0.4.
			m_music.volume = _volume * m_original_music_volume;
			// Equal min and max distances of 20000 keep distance attenuation from lowering the
			// music for a listener within that range.
			m_music.minDistance = 20000;
			m_music.maxDistance = 20000;
		}
	}
	
	/// <summary>
	/// Chooses skin fonts on the two mobile platforms by screen height and language, and leaves the
	/// skin untouched on others. Custom styles whose name contains 666 are never moved to or from
	/// the Chinese fonts.
	/// </summary>
	public virtual void SetGuiFonts(GUISkin _skin)
	{
		if(PlatformUtils.IsIPhoneOrIPad() || PlatformUtils.IsAndroid())
		{
			bool is_small = PlatformUtils.GetScreenHeight() <= 512; // iphone 2G, iphone 3G, iphone 3GS, iphone 4(960px), ipod touch 1 2 3
			// chinese case
			if(globals.s_chinese_version)
			{
				// The skin's base font: small screens take the small Chinese font or
				// font_480_normal, others the normal one.
				_skin.font = is_small ? font_small_chinese : font_normal_chinese;
			}
			else
			{
				_skin.font = is_small ? font_480_normal : font_normal;
			}
			// When all four Chinese fonts are assigned, any Chinese style font first returns to
			// font_normal or font_small, so the size pass below starts from known fonts whatever
			// an earlier call left.
			if(font_480_normal_chinese && font_normal_chinese && font_480_small_chinese && font_small_chinese)
			{
				for(int k = 0; k < _skin.customStyles.Length; ++k)
				{
					if(_skin.customStyles[k].name.IndexOf("666") != -1)
					{
						continue;
					}
					else if(_skin.customStyles[k].font == font_480_normal_chinese ||
						_skin.customStyles[k].font == font_normal_chinese)
					{
						_skin.customStyles[k].font = font_normal;
					}
					else if(_skin.customStyles[k].font == font_480_small_chinese ||
						_skin.customStyles[k].font == font_small_chinese)
					{
						_skin.customStyles[k].font = font_small;
					}
				}
			}
			// Swaps each of the four font pairs to its 480 variant on small screens and back
			// otherwise, so repeated calls settle on the current size.
			if(is_small)
			{
				for(int k = 0; k < _skin.customStyles.Length; ++k)
				{
					if(_skin.customStyles[k].font == font_normal)
						_skin.customStyles[k].font = font_480_normal;
					else if(_skin.customStyles[k].font == font_small)
						_skin.customStyles[k].font = font_480_small;
					else if(_skin.customStyles[k].font == font_2nd_small)
						_skin.customStyles[k].font = font_480_2nd_small;
					else if(_skin.customStyles[k].font == font_2nd_normal)
						_skin.customStyles[k].font = font_480_2nd_normal;
				}
			}
			else
			{
				for(int k = 0; k < _skin.customStyles.Length; ++k)
				{
					if(_skin.customStyles[k].font == font_480_normal)
						_skin.customStyles[k].font = font_normal;
					else if(_skin.customStyles[k].font == font_480_small)
						_skin.customStyles[k].font = font_small;
					else if(_skin.customStyles[k].font == font_480_2nd_small)
						_skin.customStyles[k].font = font_2nd_small;
					else if(_skin.customStyles[k].font == font_480_2nd_normal)
						_skin.customStyles[k].font = font_2nd_normal;
				}
			}
			// For the Chinese version, maps sized fonts back to Chinese ones: normal and 480
			// normal both to font_normal_chinese, small to font_small_chinese, 480 small to
			// font_480_small_chinese; the 2nd fonts stay.
			if(globals.s_chinese_version && font_480_normal_chinese && font_normal_chinese && font_480_small_chinese && font_small_chinese)
			{
				for(int k = 0; k < _skin.customStyles.Length; ++k)
				{
					if(_skin.customStyles[k].name.IndexOf("666") != -1)
					{
						continue;
					}
					else if(_skin.customStyles[k].font == font_normal ||
						_skin.customStyles[k].font == font_480_normal)
					{
						_skin.customStyles[k].font = font_normal_chinese;
					}
					else if(_skin.customStyles[k].font == font_small)
					{
						_skin.customStyles[k].font = font_small_chinese;
					}
					else if(_skin.customStyles[k].font == font_480_small)
					{
						_skin.customStyles[k].font = font_480_small_chinese;
					}
				}
			}
		}
	}
	
	public virtual void Main()
	{}
}
