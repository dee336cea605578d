/// <summary>
/// Pages of the settings menu: main, calibration and button layout.
/// </summary>
public enum eSettingsMenuType
{
	SMT_MAIN,
	SMT_CALIBRATION,
	SMT_BUTTON_LAYOUT
}
