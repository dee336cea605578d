/// <summary>
/// The five in-game button layouts, numbered as gui_settings.s_buttons_layout.
/// </summary>
public enum eButtonLayout
{
	BL_0,
	BL_1,
	BL_2,
	BL_3,
	BL_4
}
