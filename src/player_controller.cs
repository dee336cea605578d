using System;
using UnityEngine;

/// <summary>
/// The player's plane: its model, health, score and coins, the control settings, the pause key,
/// the mission timer, the checkpoint and the mission won.
/// </summary>
[Serializable]
public class player_controller : MonoBehaviour
{
	public PlaneModelInfo[] plane_models_list;
	public GameObject pause_menu;
	public float health = 100;

	public static player_controller s_instance;
	public static int s_plane_model_ix;
	public static int s_player_score;
	public static int s_player_coins;
	public static Vector3 s_player_pos;
	public static bool s_fps_visible;
	public static Vector3 cam_start_position;

	private static int s_controlls_type;
	private static float s_controlls_zero_pos = -0.5f;
	private static float s_controlls_sensitivity = 0.35f;
	// Regions of the full mission list, as gui_main_menu builds it.
	private static string[] s_region_names = { "green", "green", "siberia", "siberia", "egypt", "egypt", "sea", "sea", "sea" };

	private eButtonLayout m_buttons_layout;
	private float m_timer = -1;
	private float m_fps;
	private int m_fps_frames;
	private float m_fps_start_time;

	public virtual void Awake()
	{
		s_instance = this;
		// A level started without a checkpoint starts a new game.
		if (!PlayerPrefs.HasKey("level_ix"))
		{
			s_player_score = 0;
			s_player_coins = 0;
		}
		m_buttons_layout = (eButtonLayout)gui_settings.s_buttons_layout;
		if (globals.s_game_mode == (int)eGameMode.GM_SURVIVAL)
			gameObject.AddComponent(typeof(GameplaySurvival));
		UpdatePlaneModel();
	}

	public virtual void Start()
	{
		// The world waits behind the plane selection that gui_pause_menu shows in this case.
		if (gui_main_menu.s_initialized || globals.s_debug_show_plane_select_always)
			WorldPause(true);
	}

	public virtual void Update()
	{
		s_player_pos = transform.position;
		m_fps_frames++;
		if (Time.realtimeSinceStartup - m_fps_start_time >= 0.5f)
		{
			m_fps = m_fps_frames / (Time.realtimeSinceStartup - m_fps_start_time);
			m_fps_frames = 0;
			m_fps_start_time = Time.realtimeSinceStartup;
		}
		if (m_timer > 0)
			m_timer = Mathf.Clamp(m_timer - Time.deltaTime, 0, m_timer);
		if (Time.timeScale != 0 && (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Pause) || Input.GetKeyDown(KeyCode.Menu)))
		{
			WorldPause(true);
			pause_menu.active = true;
			pause_menu.SendMessage("OnShowPauseMenu");
		}
	}

	public virtual void OnGUI()
	{
		if (s_fps_visible)
			GUI.Label(PlatformUtils.GuiRect(250, 0, 70, 20), "FPS: " + m_fps.ToString("0"));
		if (m_timer >= 0)
		{
			int seconds = (int)Mathf.Floor(m_timer);
			globals.ShadowTextSmall(PlatformUtils.GuiRect(110, 0, 100, 30), (seconds / 60) + ":" + (seconds % 60).ToString("00"), new Color(2, 2, 2, 1), eTextAlign.TA_CENTER, false);
		}
	}

	/// <summary>
	/// Shows the model of s_plane_model_ix only.
	/// </summary>
	public virtual void UpdatePlaneModel()
	{
		for (int i = 0; i < plane_models_list.Length; ++i)
			if (plane_models_list[i].model)
				plane_models_list[i].model.active = i == s_plane_model_ix;
	}

	public static void WorldPause(bool _pause)
	{
		Time.timeScale = _pause ? 0 : 1;
	}

	public static void PauseMusicAndSounds()
	{
		// The pause sound and the music ignore the listener volume, so only the effects go quiet.
		AudioListener.volume = 0;
		if (gui_settings.GetMusic())
			gui_settings.GetMusic().Pause();
	}

	public static void PlayMusicAndSounds(bool _play_music)
	{
		gui_settings.ApplySoundVolume();
		if (_play_music && gui_settings.GetMusic())
			gui_settings.GetMusic().Play();
	}

	public static void SetControllsType(int _type)
	{
		s_controlls_type = _type;
	}

	public static void SetControllsZeroPos(float _zero_pos)
	{
		s_controlls_zero_pos = _zero_pos;
	}

	public static void SetControllsSensitivity(float _sensitivity)
	{
		s_controlls_sensitivity = _sensitivity;
	}

	public virtual void RecalcAllSpecialWeaponTextures(eButtonLayout _layout)
	{
		m_buttons_layout = _layout;
	}

	public virtual void OnDamage(float _damage)
	{
		health -= _damage;
	}

	public virtual void TimerStart(int _seconds)
	{
		m_timer = _seconds;
	}

	public virtual void TimerStop()
	{
		m_timer = -1;
	}

	/// <summary>
	/// Restores the score, coins, difficulty, game mode and mission that the checkpoint saved and
	/// returns its level, or -1 where there is no checkpoint.
	/// </summary>
	public static int LoadCheckpointStatic()
	{
		if (!PlayerPrefs.HasKey("level_ix"))
			return -1;
		s_player_score = PlayerPrefs.GetInt("checkpoint_score", 0);
		s_player_coins = PlayerPrefs.GetInt("checkpoint_coins", 0);
		globals.s_difficulty = PlayerPrefs.GetInt("checkpoint_difficulty", 0);
		globals.s_game_mode = PlayerPrefs.GetInt("checkpoint_game_mode", 0);
		gui_main_menu.s_mission_selected_ix = PlayerPrefs.GetInt("checkpoint_mission_ix", 0);
		return PlayerPrefs.GetInt("level_ix");
	}

	private static void SaveCheckpoint(int _mission_ix, int _difficulty)
	{
		// Missions load levels 5, 7, 9... in the order of gui_main_menu's list.
		PlayerPrefs.SetInt("level_ix", 5 + 2 * _mission_ix);
		PlayerPrefs.SetInt("checkpoint_mission_ix", _mission_ix);
		PlayerPrefs.SetInt("checkpoint_score", s_player_score);
		PlayerPrefs.SetInt("checkpoint_coins", s_player_coins);
		PlayerPrefs.SetInt("checkpoint_difficulty", _difficulty);
		PlayerPrefs.SetInt("checkpoint_game_mode", globals.s_game_mode);
	}

	/// <summary>
	/// Saves the value where it beats the saved one; returns whether it did.
	/// </summary>
	private static bool SaveHigher(string _key, int _value)
	{
		if (_value <= PlayerPrefs.GetInt(_key, 0))
			return false;
		PlayerPrefs.SetInt(_key, _value);
		return true;
	}

	/// <summary>
	/// Records the mission's results and the checkpoint of the next one (after the last mission,
	/// the first one a difficulty higher), then switches the victory on.
	/// </summary>
	public virtual void OnMissionWon()
	{
		int mission_ix = (Application.loadedLevel - 5) / 2;
		int game_mode = globals.s_game_mode;
		int killed = 0;
		int spawned = 0;
		for (int n = 0; n < globals.c_stats_enemy_types; ++n)
		{
			killed += globals.s_stats_killed[n];
			spawned += globals.s_stats_spawned[n];
		}
		SaveHigher("mission_score_high" + globals.s_game_mode_sufix[game_mode] + mission_ix, s_player_score);
		SaveHigher("mission_kill_percentage_high" + globals.s_game_mode_sufix[game_mode] + mission_ix, spawned == 0 ? 0 : killed * 100 / spawned);
		// The Chinese build's main menu shows a new total highest score when it opens.
		if (SaveHigher("total_highest_score", s_player_score))
			gui_main_menu.s_show_high_score_msg = true;
		globals.s_total_highest_score = PlayerPrefs.GetInt("total_highest_score", 0);
		if (game_mode == (int)eGameMode.GM_ARCADE && mission_ix > gui_main_menu.s_mission_passed_ix)
		{
			gui_main_menu.s_mission_passed_ix = mission_ix;
			PlayerPrefs.SetInt("MissionPassedIx", mission_ix);
		}
		Achievements.MissionPassed(mission_ix, (eGameMode)game_mode);
		bool last_mission = mission_ix >= globals.s_last_missions_ix;
		gui_victory_level.s_show_full_version_info = last_mission;
		if (last_mission)
			SaveCheckpoint(0, Mathf.Clamp(globals.s_difficulty + 1, 0, 2));
		else
			SaveCheckpoint(mission_ix + 1, globals.s_difficulty);
		gui_victory_level.s_stast_type_name = s_region_names[mission_ix + (globals.s_android_part_2 ? 3 : 0)];
		gui_victory.s_instance.gameObject.active = true;
	}
}
