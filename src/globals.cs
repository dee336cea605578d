using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's build flags and shared state, and one component per level that keeps the list of
/// active enemies and resets the level's statistics.
/// </summary>
[Serializable]
public class globals : MonoBehaviour
{
	public static bool s_debug = false;
	public static bool s_demo = false;
	public static bool s_chinese_version = false;
	public static bool s_motorola = false;
	public static bool s_sony_xperia = false;
	public static bool s_android_part_2 = false;
	public static bool s_all_missions_unlocked = false;
	public static bool s_debug_show_plane_select_always = false;
	public static bool s_use_survival = true;

	public static globals s_instance;

	public static int s_difficulty;
	public static int s_game_mode;
	// Arcade keeps the keys of the versions without survival.
	public static string[] s_game_mode_sufix = { "", "_survival" };
	public static int s_last_mission_ix_ver_1_0 = 5;
	public static int s_mainmenu_level_ix = 1;
	public static int s_victory_level_ix = 2;
	public static int s_total_highest_score;

	public const int c_stats_enemy_types = 29;
	public static int[] s_stats_killed;
	public static int[] s_stats_spawned;
	public static int[] s_stats_overall_killed;
	public static eStatsWeaponType s_weapon_type = eStatsWeaponType.SWT_NONE;

	private List<GameObject> m_active_enemies = new List<GameObject>();

	/// <summary>
	/// Index of the last mission of gui_main_menu's list: nine missions, the Island left out on
	/// Android and the first three in part 2.
	/// </summary>
	public static int s_last_missions_ix
	{
		get { return 8 - (PlatformUtils.IsAndroid() ? 1 : 0) - (s_android_part_2 ? 3 : 0); }
	}

	/// <summary>
	/// The main menu has room for the Achievements row only in the full build off Android.
	/// </summary>
	public static bool s_use_achievements
	{
		get { return !s_demo && !PlatformUtils.IsAndroid(); }
	}

	public virtual void Awake()
	{
		s_instance = this;
		s_stats_killed = new int[c_stats_enemy_types];
		s_stats_spawned = new int[c_stats_enemy_types];
		if (s_stats_overall_killed == null)
			s_stats_overall_killed = new int[c_stats_enemy_types];
	}

	/// <summary>
	/// Puts the enemy in a free slot of the active list and returns the slot.
	/// </summary>
	public virtual int AddEnemy(GameObject _enemy, eActiveEnemyType _type)
	{
		int ix = m_active_enemies.IndexOf(null);
		if (ix == -1)
		{
			m_active_enemies.Add(_enemy);
			return m_active_enemies.Count - 1;
		}
		m_active_enemies[ix] = _enemy;
		return ix;
	}

	public virtual void RemoveEnemy(int _ix)
	{
		m_active_enemies[_ix] = null;
	}

	public virtual GameObject FindNearestEnemy(Vector3 _pos)
	{
		GameObject nearest = null;
		foreach (GameObject enemy in m_active_enemies)
			if (enemy && (!nearest || (enemy.transform.position - _pos).sqrMagnitude < (nearest.transform.position - _pos).sqrMagnitude))
				nearest = enemy;
		return nearest;
	}

	public static void LoadLevelMy(int _level_ix, bool _unload_assets)
	{
		if (_unload_assets)
			Resources.UnloadUnusedAssets();
		Application.LoadLevel(_level_ix);
	}

	/// <summary>
	/// Loads the level of the saved checkpoint, or the main menu where there is none.
	/// </summary>
	public static void LoadCheckpointAndLevel()
	{
		int level_ix = player_controller.LoadCheckpointStatic();
		LoadLevelMy(level_ix != -1 ? level_ix : s_mainmenu_level_ix, false);
	}

	public static void ClearStatistics()
	{
		foreach (int[] stats in new int[][] { s_stats_killed, s_stats_spawned, s_stats_overall_killed })
			if (stats != null)
				Array.Clear(stats, 0, stats.Length);
	}

	public static void ShadowText(Rect _rect, string _text, Color _color, bool _translate = true)
	{
		DrawShadowText(_rect, _text, _color, eTextAlign.TA_CENTER, "text", 2, _translate);
	}

	public static void ShadowTextSmall(Rect _rect, string _text, Color _color, eTextAlign _align, bool _translate = true)
	{
		DrawShadowText(_rect, _text, _color, _align, "text_small", 1, _translate);
	}

	public static void ShadowTextSmall2(Rect _rect, string _text, Color _color)
	{
		DrawShadowText(_rect, _text, _color, eTextAlign.TA_LEFT, "text_small_2", 1, true);
	}

	/// <summary>
	/// Draws the text over a dark copy of it moved down and right by _offset pixels, both faded as
	/// GUI.color is.
	/// </summary>
	private static void DrawShadowText(Rect _rect, string _text, Color _color, eTextAlign _align, string _style_name, float _offset, bool _translate)
	{
		if (_translate && s_chinese_version)
			_text = TextsLibrary.LocalizeText(_text);
		GUIStyle style = new GUIStyle(_style_name);
		style.alignment = _align == eTextAlign.TA_LEFT ? TextAnchor.MiddleLeft : (_align == eTextAlign.TA_RIGHT ? TextAnchor.MiddleRight : TextAnchor.MiddleCenter);
		Color prev_color = GUI.color;
		GUI.color = new Color(0, 0, 0, _color.a * prev_color.a);
		GUI.Label(new Rect(_rect.x + _offset, _rect.y + _offset, _rect.width, _rect.height), _text, style);
		GUI.color = new Color(_color.r, _color.g, _color.b, _color.a * prev_color.a);
		GUI.Label(_rect, _text, style);
		GUI.color = prev_color;
	}
}
