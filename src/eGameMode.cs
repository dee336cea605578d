/// <summary>
/// Game modes; their value indexes globals.s_game_mode_sufix and the achievements.
/// </summary>
public enum eGameMode
{
	GM_ARCADE,
	GM_SURVIVAL
}
