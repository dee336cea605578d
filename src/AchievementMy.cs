using UnityEngine;

/// <summary>
/// One achievement: completing mission_ix in game_mode. Whether it is done is kept in PlayerPrefs.
/// </summary>
public class AchievementMy
{
	public string short_name;
	public string text_1;
	public int mission_ix;
	public eGameMode game_mode;
	public Texture icon;

	private string GetKey()
	{
		return "achievement_" + mission_ix + "_" + (int)game_mode;
	}

	public bool done
	{
		get { return PlayerPrefs.GetInt(GetKey(), 0) != 0; }
		set { PlayerPrefs.SetInt(GetKey(), value ? 1 : 0); }
	}
}
