/*
 * Shows the end-of-game screen: a slideshow of screen_textures that cross-fade into each other,
 * plus buttons to return to the main menu or continue on a higher difficulty, and purchase links
 * in demo builds. Awake adds a GUIMy helper and swaps in replacement textures loaded by name. It
 * also scales the music and starts the slideshow coroutine when there is more than one image. A
 * button press only sets m_load_main_menu or m_load_next_level, and OnGUI loads the target scene
 * on a later GUI pass instead of drawing buttons. The static s_from_main_menu chooses between the
 * Back and Continue variants.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class gui_victory_finished_game_level : MonoBehaviour
{
	public GUISkin  mySkin;
	
	public Texture[]  screen_textures;
	
	public static bool  s_from_main_menu;
	
	private int  m_texture_ix;
	private int  m_prev_texture_ix;
	private bool  m_load_main_menu;
	private bool  m_load_next_level;
	private float  m_fade_in;
	private GUIMy  m_gui_my;

	public gui_victory_finished_game_level()
	{
		// -1 means there is no previous image yet, so OnGUI skips the cross-fade until the first
		// change.
		m_prev_texture_ix = -1;
		// Holds the opacity of the outgoing image during a fade: 1 when the fade starts, falling
		// to 0.
		m_fade_in = 1f;
	}

	public virtual void Awake()
	{
		m_gui_my = ((GUIMy)gameObject.AddComponent(typeof(GUIMy)));
		
		if (!globals.s_chinese_version)
		{
			m_gui_my.SetHorizontal(true);
		}
		
		Time.timeScale = 1;

		float music_volume = 1;
		if (PlayerPrefs.HasKey("music_volume"))
		{
			music_volume = PlayerPrefs.GetFloat("music_volume");
		}
		
		if (globals.s_chinese_version || PlatformUtils.IsLandscape())
		{
			// An entry is replaced only when GUIMy.LoadGUITexture finds a texture with the same
			// name; otherwise it stays as it is. UnloadUnusedAssets then lets Unity drop the
			// replaced originals if nothing else references them.
			for (int n = 0; n < UnityScript.Lang.Extensions.get_length(screen_textures); n = checked(n + 1))
			{
				Texture tex = GUIMy.LoadGUITexture(screen_textures[n].name);
				
				if (tex)
				{
					screen_textures[n] = tex;
				}
			}
			
			Resources.UnloadUnusedAssets();
		}
		
		GameObject music = GameObject.Find("Music");
		AudioSource music_source = (!music) ? (null) : (music.audio);
		
		if (music_source)
		{
			music_source.ignoreListenerVolume = true;
			// Multiplies the source's current volume by the stored setting, whereas
			// gui_victory_level assigns the setting directly.
			music_source.volume = music_source.volume * music_volume;
			music_source.minDistance = 20000;
			music_source.maxDistance = 20000;
		}
		
		// A single image needs no slideshow, so the coroutine only runs when there are two or
		// more.
		if (UnityScript.Lang.Extensions.get_length(screen_textures) > 1)
		{
			StartCoroutine_Auto(ChangeTextureIxCR());
		}
	}

	public virtual IEnumerator ChangeTextureIxCR()
	{
		while (true)
		{
			// Each image is held for 4.2 seconds, then the index advances and wraps to 0 after the
			// last one.
			yield return new WaitForSeconds(4.2f);
			m_prev_texture_ix = m_texture_ix;
			m_texture_ix = checked(m_texture_ix + 1);
			
			if (m_texture_ix >= UnityScript.Lang.Extensions.get_length(screen_textures))
			{
				m_texture_ix = 0;
			}
			
			m_fade_in = 1;
			
			while (m_fade_in > 0)
			{
				// Falling by 2 per second makes each cross-fade last about half a second.
				m_fade_in = m_fade_in - (2 * Time.deltaTime);
				yield return null;
			}
			
			m_fade_in = 0;
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.Label(PlatformUtils.GuiRect(160, 240, 20, 20), ".");

		if (m_prev_texture_ix != -1)
		{
			// The previous image is drawn at alpha m_fade_in and the current one on top at 1 -
			// m_fade_in, so the two blend; at m_fade_in 0.25 the old image shows at 25% and the
			// new one at 75%.
			GUI.color = new Color(1, 1, 1, m_fade_in);
			// On Android in portrait the image is fitted at a 0.75 width-to-height aspect;
			// everywhere else it is stretched to fill the screen.
			GUI.DrawTexture(PlatformUtils.GuiRectFull(), screen_textures[m_prev_texture_ix], (!PlatformUtils.IsLandscape() && PlatformUtils.IsAndroid()) ? (ScaleMode.ScaleToFit) : (ScaleMode.StretchToFill), false, (!PlatformUtils.IsLandscape() && PlatformUtils.IsAndroid()) ? (0.75f) : (0));
			GUI.color = new Color(1, 1, 1, 1 - m_fade_in);
		}
		
		GUI.DrawTexture(PlatformUtils.GuiRectFull(), screen_textures[m_texture_ix], (!PlatformUtils.IsLandscape() && PlatformUtils.IsAndroid()) ? (ScaleMode.ScaleToFit) : (ScaleMode.StretchToFill), false, (!PlatformUtils.IsLandscape() && PlatformUtils.IsAndroid()) ? (0.75f) : (0));
		GUI.color = new Color(1, 1, 1, 1);

		// Load requests are handled here, on the GUI pass after the button press, before any
		// buttons are drawn again.
		if (m_load_main_menu)
		{
			// The game-over flag is set only when the player arrived here from play, not from the
			// main menu.
			if (!s_from_main_menu)
			{
				gui_main_menu.s_game_over = true;
			}
			globals.LoadLevelMy(globals.s_mainmenu_level_ix, false);
		}
		else if (m_load_next_level)
		{
			globals.LoadCheckpointAndLevel();
		}
		else if (globals.s_demo)
		{
			// Coming from the main menu, the last choice is Back. On Android it uses
			// m_gui_my.ButtonCancel; on other platforms it is a plain GUI.Button.
			if (s_from_main_menu)
			{
				if (PlatformUtils.IsAndroid())
				{
					if (GUI.Button(PlatformUtils.GuiRect(0, 360, 320, 40), "Buy Full (Part 1 + Part 2)", new GUIStyle("button_small")))
					{
						Application.OpenURL("market://details?id=com.TalroRen.AirAttackHD");
					}
					else if (GUI.Button(PlatformUtils.GuiRect(0, 400, 320, 40), "Buy Part 2 (Samsung users)", new GUIStyle("button_small")))
					{
						Application.OpenURL("market://details?id=com.TalroRen.AirAttackHDPart2");
					}
					else if (m_gui_my.ButtonCancel(PlatformUtils.GuiRect(0, 440, 320, 40), "Back", "button_small"))
					{
						m_load_main_menu = true;
					}
				}
				else
				{
					if (GUI.Button(PlatformUtils.GuiRect(165, 420, 150, 62), "Get\nFull Version", new GUIStyle("button_small")))
					{
						Application.OpenURL("http://www.talroren.com/airattacklite.html");
					}
					else if (GUI.Button(PlatformUtils.GuiRect(5, 420, 150, 62), "Back", new GUIStyle("button_small")))
					{
						m_load_main_menu = true;
					}
				}
			}
			else
			{
				// Arriving from play, the third choice continues on a higher difficulty instead of
				// going back.
				if (PlatformUtils.IsAndroid())
				{
					if (GUI.Button(PlatformUtils.GuiRect(0, 360, 320, 40), "Buy Full (Part 1 + Part 2)", new GUIStyle("button_small")))
					{
						Application.OpenURL("market://details?id=com.TalroRen.AirAttackHD");
					}
					else if (GUI.Button(PlatformUtils.GuiRect(0, 400, 320, 40), "Buy Part 2 (Samsung users)", new GUIStyle("button_small")))
					{
						Application.OpenURL("market://details?id=com.TalroRen.AirAttackHDPart2");
					}
					else if (GUI.Button(PlatformUtils.GuiRect(0, 440, 320, 40), "Continue on higher difficulty", new GUIStyle("button_small")))
					{
						m_load_next_level = true;
					}
				}
				else
				{
					if (GUI.Button(PlatformUtils.GuiRect(165, 406, 150, 81), "Get\nFull Version", new GUIStyle("button_small")))
					{
						Application.OpenURL("http://www.talroren.com/airattacklite.html");
					}
					else if (GUI.Button(PlatformUtils.GuiRect(5, 406, 150, 81), "Continue\non higher\ndifficulty", new GUIStyle("button_small")))
					{
						m_load_next_level = true;
					}
				}
			}
		}
		else
		{
			// Only these full-version buttons are bracketed by BeginKeys and EndKeys and drawn
			// through m_gui_my.Button.
			m_gui_my.BeginKeys();
			
			if (globals.s_chinese_version)
			{
				if (m_gui_my.Button(PlatformUtils.GuiRect(30, 385, 260, 50), "Continue on higher difficulty", "button_small"))
				{
					m_load_next_level = true;
				}
				
				if (m_gui_my.Button(PlatformUtils.GuiRect(30, 430, 260, 50), "Return to Main Menu", "button_small"))
				{
					m_load_main_menu = true;
				}
			}
			else
			{
				if (m_gui_my.Button(PlatformUtils.GuiRect(5, 406, 150, 81), "Continue\non higher\ndifficulty", "button_small"))
				{
					m_load_next_level = true;
				}
				
				if (m_gui_my.Button(PlatformUtils.GuiRect(165, 406, 150, 81), "Return to\nMain Menu", "button_small"))
				{
					m_load_main_menu = true;
				}
			}
			
			m_gui_my.EndKeys();
		}
	}
}
