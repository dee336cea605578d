/*
 * Drives the main menu through scripted input and checks the printed GUI state, the saved prefs
 * and static game fields. Each test seeds prefs with SavePrefs or sets static fields before
 * calling Start. It then feeds Play a series of click, drag, key, type and wait commands and reads
 * the outcome through Shows, Lines and GUI.screen, all inherited from GameTest. Printed controls
 * carry an "x,y wxh" rect, which Rect parses so a click can aim inside a control found by its
 * text, and Scroll reads the offset of the first ScrollView line.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MainMenuListsItsButtonsAndOpensSettings()
	{
		Start("--level", "1");
		Play("wait 0.1");
		Assert.Contains("Button \"Continue\" (button_selected) 20,88 280x62 disabled", GUI.screen);
		foreach (string button in new[] { "New Game", "Leaderboards", "Achievements", "Settings", "Help" })
			Assert.True(Shows("Button \"" + button + "\""), button);
		Assert.False(Shows("Exit game"));
		Play("click 160 380", "wait 0.1");
		Assert.True(Shows("\"Control\""));
		Assert.True(Shows("Button \"Buttons Layout\""));
		foreach (string platform in new[] { "desktop", "iphone", "android" })
			foreach (string screen in new[] { "320x480", "480x800", "480x854" })
				foreach (string flag in new[] { "s_debug", "s_demo", "s_motorola" })
				{
					// Both flags are static, so they are cleared before each Start to keep only
					// the current iteration's --flag set.
					globals.s_demo = globals.s_motorola = false;
					Start("--level", "1", "--platform", platform, "--screen", screen, "--flag", flag);
					Play("wait 0.1");
					// Achievements is expected only off android and without s_demo, which is 4 of
					// the 9 platform and flag pairs on each screen size.
					Assert.Equal(platform != "android" && flag != "s_demo", Shows("Button \"Achievements\""));
					foreach (string line in Lines("Button \""))
						Assert.True(Rect(line).y + Rect(line).height <= Screen.height, platform + " " + screen + " " + flag + ": " + line);
				}
	}

	[Fact]
	public void ContinueLoadsTheCheckpointLevelWithItsScore()
	{
		// SavePrefs takes key and value pairs; level 9 with its checkpoint score and difficulty is
		// what Continue is expected to restore.
		SavePrefs("level_ix", 9, "checkpoint_score", 1200, "checkpoint_mission_ix", 2, "checkpoint_difficulty", 1);
		Start("--level", "1");
		Play("wait 0.1");
		Assert.Contains("Button \"Continue\" (button_selected) 20,88 280x62", GUI.screen);
		// Continue prints at 20,88 280x62, so y 119 is its vertical middle (88 + 31).
		Play("click 160 119", "wait 0.1");
		Assert.Equal(9, Application.loadedLevel);
		Assert.Equal(1200, player_controller.s_player_score);
		Assert.Equal(1, globals.s_difficulty);
	}

	[Fact]
	public void AndroidHighScoresShowTheTenFillerEntries()
	{
		Start("--level", "1", "--platform", "android");
		Play("wait 0.1");
		Assert.True(Shows("Button \"Exit game\""));
		Play("click 160 249", "wait 0.1");
		Assert.True(Shows("\"High Scores\""));
		// Each high score row prints its name at x 50, so counting those lines counts the rows.
		Assert.Equal(10, Lines("(text_small) 50,").Count);
		Assert.Contains("Label \"10.\" (text_small) 10,360 30x50", GUI.screen);
		// Rows step 30 pixels: the first score at y 90 and the tenth at 90 + 9 × 30 = 360, falling
		// from 10000 to 1000.
		Assert.Contains("Label \"10000\" (text_small) 200,90 100x50", GUI.screen);
		Assert.Contains("Label \"1000\" (text_small) 200,360 100x50", GUI.screen);
		Play("key Escape", "wait 0.1");
		Assert.True(Shows("Button \"New Game\""));
	}

	[Fact]
	public void ChineseHighScoresListTheUnlockedMissionsAndTheTotal()
	{
		// With MissionUnlockedIx 1 the list is expected to name the unlocked mission, hide the
		// next one, and show the saved best and total.
		SavePrefs("MissionUnlockedIx", 1, "mission_score_high1", 3300, "total_highest_score", 7000);
		Start("--level", "1", "--flag", "s_chinese_version");
		Play("click 160 249", "wait 0.1");
		Assert.True(Shows("\"Green Fox - Power Plant\""));
		Assert.False(Shows("\"White Storm - Oil Field\""));
		Assert.True(Shows("Label \"3300\""));
		Assert.True(Shows("Label \"7000\" (text) 110,370"));
		// y 445 goes back from the scores, then y 380 opens settings, where the control button is
		// expected with its Chinese label.
		Play("click 160 445", "wait 0.1", "click 160 380", "wait 0.1");
		Assert.Contains("Button \"重力感应\" (button_small) 0,80 160x50", GUI.screen);
	}

	[Fact]
	public void HelpGoesBackOnATapOrEscape()
	{
		Start("--level", "1");
		Play("click 160 444", "wait 0.1");
		Assert.True(Shows("DrawTexture help_screen_texture"));
		Play("click 100 100", "wait 0.1");
		Assert.True(Shows("Button \"Help\""));
		Play("click 160 444", "wait 0.1", "key Escape", "wait 0.1");
		Assert.True(Shows("Button \"Help\""));
	}

	[Fact]
	public void DemoFullVersionInfoOpensTheLastLevelWithItsStoreButton()
	{
		Start("--level", "1", "--flag", "s_demo");
		Play("wait 0.1");
		Rect button = Rect("Button \"Full Version Info\"");
		// Aims 10 pixels below the top of the button found by its printed text rather than at a
		// fixed coordinate.
		Play("click 160 " + (button.y + 10), "wait 0.1");
		Assert.Equal(22, Application.loadedLevel);
		Play("click 240 450");
		// The store button is expected to write a url line to the captured output m_out.
		Assert.Contains("url: http://", m_out.ToString());
		Play("click 80 450", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		// Going back from level 22 must land on the menu level with s_game_over left false.
		Assert.False(gui_main_menu.s_game_over);
	}

	[Fact]
	public void MotorolaAboutShowsTheInfoAndGoesBack()
	{
		Start("--level", "1", "--flag", "s_motorola");
		Play("wait 0.1");
		Play("click 160 " + (Rect("Button \"About\"").y + 10), "wait 0.1");
		Assert.True(Shows("DrawTexture info_texture"));
		Play("click 160 465", "wait 0.1");
		Assert.True(Shows("Button \"About\""));
	}

	[Fact]
	public void AchievementsListScrollsWithInertiaAndStopsAtBothEnds()
	{
		SavePrefs("achievement_0_0", 1);
		Start("--level", "1");
		Play("click 160 314", "wait 0.1");
		Assert.Contains("Box achievement_icon (button_hidden_icon) 6,48 40x40", GUI.screen);
		// After a 100-pixel upward drag the offset at release is at least 100, and inertia must
		// keep it growing over the next 0.3 s.
		Play("drag 160 400 160 300");
		float released = Scroll();
		Play("wait 0.3");
		Assert.True(Scroll() > released && released >= 100);
		// After 10 s the motion has settled, so a further second must leave the offset unchanged.
		Play("wait 10");
		float stopped = Scroll();
		Play("wait 1");
		Assert.Equal(stopped, Scroll());
		Play("drag 160 100 160 400", "wait 5");
		Assert.Equal(0, Scroll());
		// Six drags of 380 pixels, 2280 in all, overshoot the list, which is expected to clamp at
		// its largest offset of 376 with the last mission in view.
		for (int i = 0; i < 6; ++i)
			Play("drag 160 420 160 40");
		Play("wait 5");
		Assert.Equal(376, Scroll());
		Assert.True(Shows("\"Mission 9 - Survival\""));
		Play("click 160 455", "wait 0.1");
		Assert.True(Shows("Button \"New Game\""));
	}

	[Fact]
	public void MissionSelectMovesOverTheUnlockedMissionsOnly()
	{
		SavePrefs("MissionUnlockedIx", 2);
		Start("--level", "1");
		// DownArrow from mission 0 selects 1 and starts an animated scroll toward 175, so right
		// away the offset lies strictly between 0 and 175.
		Play("click 160 184", "wait 0.1", "key DownArrow", "wait 0.1");
		Assert.Equal(1, gui_main_menu.s_mission_selected_ix);
		float moving = Scroll();
		Play("wait 0.6");
		Assert.True(moving > 0 && moving < 175);
		Assert.Equal(175, Scroll());
		// The 50-pixel drags move the list by hand, yet the next DownArrow still lands on mission
		// 2, the last one MissionUnlockedIx 2 allows, with the scroll set to 345.
		Play("drag 160 300 160 250", "wait 0.6", "drag 160 300 160 250", "wait 0.6", "key DownArrow", "wait 0.6");
		Assert.Equal(2, gui_main_menu.s_mission_selected_ix);
		Assert.Equal(345, Scroll());
		Play("drag 160 250 160 300", "wait 0.6", "key UpArrow", "wait 0.6", "key UpArrow", "wait 0.6");
		Assert.Equal(0, gui_main_menu.s_mission_selected_ix);
	}

	[Fact]
	public void DifficultyTakesTheGridAndTheArrows()
	{
		// With s_use_survival false the game mode row is expected to be absent.
		globals.s_use_survival = false;
		Start("--level", "1");
		Play("click 160 184", "wait 0.1");
		Assert.False(Shows("Game Mode"));
		// y 135 at mid-width is the middle cell of the difficulty grid, which gives 1.
		Play("click 160 135", "wait 0.1");
		Assert.Equal(1, globals.s_difficulty);
		// The arrows clamp to the grid: 1 + 2 stops at 2, and 2 − 3 stops at 0.
		Play("key RightArrow", "key RightArrow", "wait 0.1");
		Assert.Equal(2, globals.s_difficulty);
		Play("key LeftArrow", "key LeftArrow", "key LeftArrow", "wait 0.1");
		Assert.Equal(0, globals.s_difficulty);
	}

	[Fact]
	public void SurvivalLocksTheMissionsPastTheLastPassedOne()
	{
		// Mission 1 is unlocked but only mission 0 is passed, so in survival mission 1 is expected
		// to be locked.
		SavePrefs("MissionUnlockedIx", 1, "MissionPassedIx", 0);
		Start("--level", "1");
		Play("click 160 184", "wait 0.1", "click 240 135", "wait 0.1");
		Assert.Equal(1, globals.s_game_mode);
		Assert.Contains("Button \"Start\" (button) 170,430 140x50", GUI.screen);
		Play("key DownArrow", "wait 0.6");
		Assert.True(Shows("Complete mission in Arcade mode to unlock"));
		Assert.True(Shows("Button \"Start\" (button) 170,430 140x50 disabled"));
		// A click on the disabled Start, inside 170..310 by 430..480, must leave the menu level
		// loaded.
		Play("click 240 455", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void StartSavesTheChoicesClearsTheCheckpointAndLoadsTheMission()
	{
		SavePrefs("MissionUnlockedIx", 1, "level_ix", 7);
		Start("--level", "1");
		Play("click 160 184", "wait 0.1", "click 80 455", "wait 0.1");
		Assert.True(Shows("Button \"New Game\""));
		// x 270 at y 55 picks difficulty 2, and then mission 1 is selected and started.
		Play("click 160 184", "wait 0.1", "click 270 55", "key DownArrow", "wait 0.6", "click 240 455", "wait 0.1");
		Assert.Equal(7, Application.loadedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("MissionSelectDifficulty"));
		Assert.Equal(0, PlayerPrefs.GetInt("MissionSelectGameMode"));
		// Starting a mission is expected to store the difficulty and game mode and to delete the
		// level_ix checkpoint.
		Assert.False(PlayerPrefs.HasKey("level_ix"));
	}

	[Fact]
	public void ANewHighScoreIsNamedInsertedInOrderAndSaved()
	{
		gui_main_menu.s_game_over = true;
		player_controller.s_player_score = 5500;
		Start("--level", "1");
		Play("wait 0.1");
		Assert.True(Shows("\"Score: 5500\""));
		// Two backspaces leave "Play" of the default name, and of the typed text only "Ace Pilot"
		// is kept, so the field ends at 13 characters.
		Play("click 160 305", "key Backspace", "key Backspace", "type Ace Pilot Blue", "wait 0.1");
		Assert.True(Shows("TextField \"PlayAce Pilot\""));
		Play("click 160 425", "wait 0.1");
		// The score lands in row 5 (90 + 5 × 30 = 240) and pushes the lowest 1000 out, so
		// ScoreValue5 holds 5500 and the tenth slot becomes 2000.
		Assert.Contains("Label \"PlayAce Pilot\" (text_small) 50,240 200x50", GUI.screen);
		Assert.Contains("Label \"5500\" (text_small) 200,240 100x50", GUI.screen);
		Assert.False(Shows("Label \"1000\""));
		Assert.Equal(5500, PlayerPrefs.GetInt("ScoreValue5"));
		Assert.Equal(2000, PlayerPrefs.GetInt("ScoreValue9"));
		Assert.Equal("PlayAce Pilot", PlayerPrefs.GetString("PlayerName"));
	}

	[Fact]
	public void DebugScreenButtonsDoTheirWork()
	{
		SavePrefs("level_ix", 7, "MissionUnlockedIx", 3, "ScoreValue0", 10, "achievement_0_0", 1);
		PlayerPrefs.SetString("ScoreName0", "Ann");
		Start("--level", "1", "--flag", "s_debug");
		// y 20 opens the debug screen; the three taps after it are expected together to clear the
		// saved scores, the checkpoint, the unlocks and the achievements.
		Play("click 160 20", "wait 0.1");
		Assert.True(Shows("Label \"DEBUG\""));
		Play("click 160 215", "click 160 270", "click 160 380");
		Assert.False(PlayerPrefs.HasKey("ScoreName0") || PlayerPrefs.HasKey("level_ix") || PlayerPrefs.HasKey("MissionUnlockedIx"));
		Assert.False(Achievements.s_achievements[0].done);
		Play("click 160 435");
		Assert.True(Achievements.s_achievements.All(ach => ach.done));
		// A nonzero kill count lets the check show that the y 325 button resets the stats.
		globals.s_stats_killed = new int[] { 4 };
		Play("click 160 325");
		Assert.Equal(0, globals.s_stats_killed[0]);
		Play("click 160 160", "wait 0.1");
		Assert.True(Shows("\"New High Score\""));
		Assert.True(Shows("\"Score: 1000\""));
		// After the score is named and the menu reached, the debug button at y 105 is expected to
		// open mission select with every mission unlocked, index 8.
		Play("click 160 425", "wait 0.1", "click 160 445", "wait 0.1", "click 160 20", "click 160 105", "wait 0.1");
		Assert.Equal(8, gui_main_menu.s_mission_unlocked_ix);
		Assert.True(Shows("SelectionGrid \"Easy|Medium|Hard\""));
		Play("click 80 455", "click 160 20", "wait 0.1", "click 160 490", "wait 0.1");
		Assert.True(Shows("Button \"New Game\""));
	}

	[Fact]
	public void APassOfTheFurthestMissionUnlocksTheNextNeverPastTheLast()
	{
		// When the passed index equals the unlocked one, Start unlocks the next, so 2 becomes 3
		// and is saved.
		SavePrefs("MissionUnlockedIx", 2, "MissionPassedIx", 2);
		Start("--level", "1");
		Assert.Equal(3, PlayerPrefs.GetInt("MissionUnlockedIx"));
		// A second Start with passed 2 and unlocked 3 keeps 3.
		Start("--level", "1");
		Assert.Equal(3, gui_main_menu.s_mission_unlocked_ix);
		// At index 8 a pass does not unlock past the last mission.
		SavePrefs("MissionUnlockedIx", 8, "MissionPassedIx", 8);
		Start("--level", "1");
		Assert.Equal(8, gui_main_menu.s_mission_unlocked_ix);
	}

	/// <summary>
	/// The rect of the first printed line that holds the text.
	/// </summary>
	private static Rect Rect(string _text)
	{
		// Matches the first " x,y wxh" group; Skip(1) drops the whole-match group, and
		// InvariantCulture reads the dot as the decimal point in any locale, so "20,88 280x62"
		// gives x 20, y 88, width 280 and height 62.
		float[] numbers = Regex.Match(Lines(_text)[0], @" ([\d.]+),([\d.]+) ([\d.]+)x([\d.]+)").Groups.Cast<Group>().Skip(1).Select(group => float.Parse(group.Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		return new Rect(numbers[0], numbers[1], numbers[2], numbers[3]);
	}

	private static float Scroll()
	{
		string line = Lines("ScrollView")[0];
		// The + 7 skips the seven characters of "scroll=", so "scroll=175" gives 175.
		return float.Parse(line.Substring(line.IndexOf("scroll=") + 7), System.Globalization.CultureInfo.InvariantCulture);
	}
}
