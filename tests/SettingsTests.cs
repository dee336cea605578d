/*
 * Walks the settings screen with scripted clicks and keys, on touch layouts and on a key-driven
 * android layout. It checks the controls shown, the live audio values and the prefs written on
 * leaving. Control choices such as bomb_btn_visible and buttons_layout are saved at once, while
 * music_volume is only saved on going back. Font choice is checked on the main and pause menu
 * skins for each platform and screen size.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
	[Fact]
	public void EverySettingTakesItsControlAndBackSavesThem()
	{
		Start("--level", "1");
		// y 379 opens settings, and x 80 at y 105 picks tilt.
		Play("click 160 379", "wait 0.1", "click 80 105", "wait 0.1");
		Assert.Contains("Button \"Tilt\" (button_selected) 0,80 160x50", GUI.screen);
		// The button at y 155 opens calibration; y 425 then confirms it and x 240 at y 55 moves to
		// touch.
		Play("click 280 213", "click 160 155", "wait 0.1");
		Assert.True(Shows("\"Hold Your Device at Desired Playing Angle\""));
		Play("click 160 425", "wait 0.1", "click 240 55", "wait 0.1");
		Assert.True(Shows("\"Touch sensitivity\""));
		Play("click 319 183", "click 160 275", "wait 0.1", "click 270 105", "click 264 304", "wait 0.1");
		Assert.Contains("SelectionGrid \"On|Off\" (button_small_grid) 180,85 120x40 selected=1", GUI.screen);
		Assert.Contains("Button buttons_layout_3 (button_selected) 220,260 88x88", GUI.screen);
		Assert.Equal(0, PlayerPrefs.GetInt("bomb_btn_visible"));
		Assert.Equal(3, PlayerPrefs.GetInt("buttons_layout"));
		Play("click 160 450", "wait 0.1", "click 200 340", "click 240 390");
		// With settings still open, the music source and the listener already follow the sliders,
		// yet music_volume is not saved yet.
		Assert.Equal(0.2f, GameObject.Find("Music").audio.volume, 3);
		Assert.Equal(0.5f, AudioListener.volume, 3);
		Assert.True(GameObject.Find("MainMenu").audio.isPlaying);
		Assert.False(PlayerPrefs.HasKey("music_volume"));
		Play("click 160 450", "wait 0.1");
		Assert.True(Shows("Button \"New Game\""));
		Assert.Equal(2, PlayerPrefs.GetInt("controlls_type"));
		Assert.Equal(0.475f, PlayerPrefs.GetFloat("controlls_sensitivity"), 3);
		// The calibrated zero position depends on the simulated tilt, so only its range is
		// checked.
		Assert.InRange(PlayerPrefs.GetFloat("controlls_zero_pos"), -0.49f, -0.01f);
		Assert.Equal(3.98f, PlayerPrefs.GetFloat("relative_sensitivity"), 2);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("music_volume"), 3);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("sound_volume"), 3);
	}

	[Fact]
	public void XperiaKeysMoveOverTheRowsAndChangeTheValues()
	{
		Start("--level", "1", "--platform", "android", "--screen", "854x480", "--touchpad");
		// Three DownArrows and Return reach settings by keys alone, which is expected to set
		// s_sony_xperia and drop the buttons layout row.
		Play("wait 0.1", "key DownArrow", "key DownArrow", "key DownArrow", "key Return", "wait 0.1");
		Assert.True(globals.s_sony_xperia);
		Assert.False(Shows("Buttons Layout"));
		// Each LeftArrow lowers a volume by 0.1 from 1, so one step on music and two on sound give
		// 0.9 and 0.8.
		Play("key RightArrow", "key DownArrow", "key Return", "key DownArrow", "key LeftArrow", "key DownArrow", "key LeftArrow", "key LeftArrow", "key Escape", "wait 0.1");
		Assert.True(Shows("Button \"New Game\""));
		Assert.Equal(3, PlayerPrefs.GetInt("controlls_type"));
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("music_volume"), 3);
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("sound_volume"), 3);
	}

	[Fact]
	public void ChineseXperiaHasItsOwnScreen()
	{
		Start("--level", "1", "--platform", "android", "--screen", "854x480", "--touchpad", "--flag", "s_chinese_version");
		Play("wait 0.1", "key DownArrow", "key DownArrow", "key DownArrow", "key Return", "wait 0.1");
		Assert.Contains("Button \"相对触摸\" (button_selected) 160,75 160x50", GUI.screen);
		Assert.False(Shows("\"重力感应\""));
		Play("key DownArrow", "key RightArrow", "key UpArrow", "key LeftArrow", "key Return", "wait 0.1");
		Assert.Contains("Button \"触摸\" (button_selected) 0,75 160x50", GUI.screen);
		Assert.False(Shows("Touch sensitivity"));
		Play("key DownArrow", "key LeftArrow", "key DownArrow", "key LeftArrow");
		// The listener volume is expected as the product 0.7 × 0.9 = 0.63.
		Assert.Equal(0.7f * 0.9f, AudioListener.volume, 3);
		Play("key Escape", "wait 0.1");
		Assert.Equal(0, PlayerPrefs.GetInt("controlls_type"));
		// The key moves are expected to leave control type 0, with relative_sensitivity at exactly
		// 2.25.
		Assert.Equal(2.25f, PlayerPrefs.GetFloat("relative_sensitivity"));
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("music_volume"), 3);
	}

	[Fact]
	public void PhonesTakeTheFontsOfTheirScreenSize()
	{
		Start("--level", "1", "--platform", "iphone");
		GUISkin skin = GameObject.Find("MainMenu").GetComponent<gui_main_menu>().mySkin;
		Assert.Equal("font_480_normal", skin.font.name);
		// customStyles[8] is the style expected to carry the small font.
		Assert.Equal("font_480_small", skin.customStyles[8].font.name);
		// Goes from new game into a mission and on to the pause menu's volume screen so that its
		// skin's font can be checked too.
		Play("click 160 184", "wait 0.1", "click 240 455", "wait 0.6", "click 160 300", "wait 0.6", "key Escape", "wait 0.6", "click 160 265", "wait 0.1");
		Assert.True(Shows("\"Effects volume\""));
		Assert.Equal("font_480_normal", GameObject.Find("PauseMenu").GetComponent<gui_pause_menu>().mySkin.font.name);
		// A 640x960 android screen is expected to take the unsuffixed fonts instead of the 480
		// ones.
		Start("--level", "1", "--platform", "android", "--screen", "640x960");
		skin = GameObject.Find("MainMenu").GetComponent<gui_main_menu>().mySkin;
		Assert.Equal("font_normal", skin.font.name);
		Assert.Equal("font_small", skin.customStyles[8].font.name);
	}
}
