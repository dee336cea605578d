/*
 * Builds and caches two achievements per mission, arcade then survival, and marks them done or
 * not. The done flags are kept in PlayerPrefs, so the list can be rebuilt without losing them.
 */
using UnityEngine;

/// <summary>
/// The achievements list: one per mission of this platform and game mode.
/// </summary>
public static class Achievements
{
	private static AchievementMy[] s_list;

	public static AchievementMy[] s_achievements
	{
		get
		{
			int mission_cnt = globals.s_last_missions_ix + 1;
			if (s_list == null || s_list.Length != mission_cnt * 2)
			{
				s_list = new AchievementMy[mission_cnt * 2];
				for (int i = 0; i < s_list.Length; ++i)
				{
					AchievementMy ach = new AchievementMy();
					// Index i pairs mission i / 2 with mode i % 2: nine missions give 18 entries,
					// and entry 5 is mission 2 in survival.
					ach.mission_ix = i / 2;
					ach.game_mode = (eGameMode)(i % 2);
					ach.short_name = "Mission " + (ach.mission_ix + 1) + " - " + gui_main_menu.s_game_mode_texts[i % 2];
					ach.text_1 = "Complete mission " + (ach.mission_ix + 1) + " in " + gui_main_menu.s_game_mode_texts[i % 2] + " mode";
					ach.icon = Resources.Load("achievement_icon") as Texture;
					s_list[i] = ach;
				}
			}
			return s_list;
		}
	}

	public static void ClearAchievements()
	{
		foreach (AchievementMy ach in s_achievements)
			ach.done = false;
	}

	public static void CompleteAchievements()
	{
		foreach (AchievementMy ach in s_achievements)
			ach.done = true;
	}

	public static void MissionPassed(int _mission_ix, eGameMode _game_mode)
	{
		foreach (AchievementMy ach in s_achievements)
			if (ach.mission_ix == _mission_ix && ach.game_mode == _game_mode)
				ach.done = true;
	}
}
