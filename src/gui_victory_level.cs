/*
 * Shows the mission-complete screen with the score, coins, per-enemy kill percentages and a
 * Continue button. Awake picks the enemy icon set from the static s_stast_type_name, swaps in a
 * replacement background texture, sets the music volume and shows ads. In debug builds, Start
 * fills the stats with sample values. OnGUI lays out icons in a four-column grid built from the
 * global spawn and kill counters. After Continue sets m_load_next_level, the next pass loads the
 * checkpoint level, or the last scene in build order when s_show_full_version_info is set.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class gui_victory_level : MonoBehaviour
{
	public GUISkin  mySkin;
	
	public Texture  gui_victory_texture;
	
	public Texture[]  enemy_textures;
	
	public Texture[]  enemy_textures_siberia;
	
	public Texture[]  enemy_textures_egypt;

	public Texture[] enemy_textures_sea;
	
	public static bool  s_show_full_version_info;
	
	private bool  m_load_next_level;
	
	private Texture[]  m_enemy_textures;
	
	private GUIMy  m_gui_my;
	
	/// <summary>
	/// Any value other than "siberia", "sea" or "egypt" selects the default enemy_textures.
	/// </summary>
	public static string  s_stast_type_name = "green";

	public virtual void Awake()
	{
		m_gui_my = ((GUIMy)gameObject.AddComponent(typeof(GUIMy)));
		float music_volume = 1;
		
		if (PlayerPrefs.HasKey("music_volume"))
		{
			music_volume = PlayerPrefs.GetFloat("music_volume");
		}
		
		GameObject music = GameObject.Find("Music");
		AudioSource music_source = (!music) ? (null) : (music.audio);
		
		if (music_source)
		{
			music_source.ignoreListenerVolume = true;
			music_source.volume = music_volume;
			music_source.minDistance = 20000;
			music_source.maxDistance = 20000;
		}
		
		if (s_stast_type_name == "siberia")
		{
			m_enemy_textures = enemy_textures_siberia;
		}
		else if (s_stast_type_name == "sea")
		{
			m_enemy_textures = enemy_textures_sea;
		}
		else if (s_stast_type_name == "egypt")
		{
			m_enemy_textures = enemy_textures_egypt;
		}
		else
		{
			m_enemy_textures = enemy_textures;
		}
		
		if (globals.s_chinese_version || PlatformUtils.IsLandscape())
		{
			Texture tex = GUIMy.LoadGUITexture(gui_victory_texture.name);
			
			if (tex)
			{
				gui_victory_texture = tex;
			}
		}
		
		AdsUtils.ShowAds();
		AdsUtils.RequestFreshAd();
	}

	public virtual void Start()
	{
		if (globals.s_debug)
		{
			
			// Allocates the counters if they are missing, then gives every type except 0 a killed
			// count of n and a spawned count of 2(n + 1); type 3 therefore shows 3 of 8, or 37 %.
			if (Boo.Lang.Runtime.RuntimeServices.op_Equality(globals.s_stats_killed, null))
			{
				globals.s_stats_killed = new int[globals.c_stats_enemy_types];
				globals.s_stats_spawned = new int[globals.c_stats_enemy_types];
				globals.s_stats_overall_killed = new int[globals.c_stats_enemy_types];
			}

			for (int n = 0; n < globals.c_stats_enemy_types; n = checked(n + 1))
			{
				if (n != 0)
				{
					globals.s_stats_killed[n] = n;
					globals.s_stats_spawned[n] = checked((n + 1) * 2);
				}
			}
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		
		// With full-version info on, a pending Continue goes to the final scene in build order,
		// flagged as not coming from the main menu.
		if (s_show_full_version_info && m_load_next_level)
		{
			gui_victory_finished_game_level.s_from_main_menu = false;
			globals.LoadLevelMy(checked(Application.levelCount - 1), false);
		}
		else
		{
			GUI.Label(PlatformUtils.GuiRect(160, 240, 20, 20), ".");
			if (gui_victory_texture)
			{
				GUI.DrawTexture(PlatformUtils.GuiRectFull(), gui_victory_texture, ScaleMode.StretchToFill, false);
			}
			
			globals.ShadowText(PlatformUtils.GuiRect(0, 30, 320, 40), "Mission Completed", new Color(2, 2, 2, 1));
			globals.ShadowTextSmall(PlatformUtils.GuiRect(70, 70, 80, 30), "Score:", new Color(2, 2, 2, 1), eTextAlign.TA_RIGHT);
			
			if (globals.s_chinese_version)
			{
				globals.ShadowTextSmall(PlatformUtils.GuiRect(70, 90, (!PlatformUtils.IsLandscape()) ? 65 : 67, 30), "$ :", new Color(1.2f, 1, 0, 1), eTextAlign.TA_RIGHT, false);
			}
			else
			{
				globals.ShadowTextSmall(PlatformUtils.GuiRect(70, 90, 65, 30), "$:", new Color(1.2f, 1, 0, 1), eTextAlign.TA_RIGHT, false);
			}
			
			globals.ShadowTextSmall(PlatformUtils.GuiRect(120, 70, 100, 30), player_controller.s_player_score.ToString(), new Color(2, 2, 2, 1), eTextAlign.TA_RIGHT, false);
			globals.ShadowTextSmall(PlatformUtils.GuiRect(120, 90, 100, 30), player_controller.s_player_coins.ToString(), new Color(1.2f, 1, 0, 1), eTextAlign.TA_RIGHT, false);
			
			int t_killed = 0;
			int t_spawned = 0;

			if (globals.s_stats_killed != null)
			{
				int n_drawn = 0;

				// The loop runs over the icon array, so s_stats_spawned and s_stats_killed must be
				// at least that long. Type 0, types with no spawns and types with no icon are
				// skipped, and only the drawn types count toward the totals.
				for (int n = 0; n < UnityScript.Lang.Extensions.get_length(m_enemy_textures); n = checked(n + 1))
				{
					if ((globals.s_stats_spawned[n] > 0) && (n != 0) && m_enemy_textures[n])
					{
						t_spawned = checked(t_spawned + globals.s_stats_spawned[n]);
						t_killed = checked(t_killed + globals.s_stats_killed[n]);
						// Integer division truncates, so 2 killed of 3 spawned shows 66 %.
						int perc = checked(globals.s_stats_killed[n] * 100) / globals.s_stats_spawned[n];

						// n_drawn places the icons in rows of four, 77 units apart across and 90
						// down; the fifth drawn icon (n_drawn 4) lands at x 17, y 250.
						GUI.DrawTexture(PlatformUtils.GuiRect(n_drawn % 4 * 77 + 17, n_drawn / 4 * 90 + 160, 50, 50), m_enemy_textures[n], ScaleMode.ScaleToFit);
						globals.ShadowTextSmall(PlatformUtils.GuiRect(n_drawn % 4 * 77 + 10, n_drawn / 4 * 90 + 210, 64, 20), perc.ToString() + " %", new Color(2, 2, 2, 1), eTextAlign.TA_CENTER, false);
						n_drawn = checked(n_drawn + 1);
					}
				}
			}
			
			// When no type was drawn, the overall line is left out, which also avoids dividing by
			// zero.
			if (t_spawned != 0)
			{
				int t_perc = checked(t_killed * 100) / t_spawned;
				
				if (globals.s_chinese_version)
				{
					globals.ShadowTextSmall(PlatformUtils.GuiRect(100, 120, 90, 30), "Kill Percentage:", new Color(2, 2, 2, 1), eTextAlign.TA_RIGHT);
					globals.ShadowTextSmall(PlatformUtils.GuiRect(190, 120, 100, 30), t_perc.ToString() + " %", new Color(2, 2, 2, 1), eTextAlign.TA_LEFT, false);
				}
				else
				{
					globals.ShadowTextSmall(PlatformUtils.GuiRect(0, 120, 320, 20), "Kill Percentage:   " + t_perc.ToString() + " %", new Color(2, 2, 2, 1), eTextAlign.TA_CENTER);
				}
			}
			
			// The load happens on the pass after Continue was pressed; Chinese builds first drop
			// the background texture and unload unused assets.
			if (m_load_next_level)
			{
				if (globals.s_chinese_version)
				{
					gui_victory_texture = null;
					Resources.UnloadUnusedAssets();
				}
				
				Time.timeScale = 1;
				globals.LoadCheckpointAndLevel();
			}
			else if (m_gui_my.ButtonAccept(PlatformUtils.GuiRect(40, 420, 240, 50), "Continue"))
			{
				AdsUtils.HideAds();
				m_load_next_level = true;
			}
		}
	}
}
