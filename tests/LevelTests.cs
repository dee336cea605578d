/*
 * Scenario tests that play the whole game through GameTest. Each seeds prefs or statics where it
 * needs an earlier session's state, starts a level by its index, and feeds clicks, drags, keys and
 * waits to Play. It then checks the loaded level, time scale, audio, prefs, statics and the drawn
 * lines in GUI.screen. Screen positions are in a 320x480 space, as the full-screen textures drawn
 * at 0,0 320x480 show. LevelTests covers plane selection, victory and endings; PauseTests covers
 * the pause menu, settings, exit prompt and debug widgets; MissionTests plays whole missions to
 * the next level or the finished game.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void FromTheMenuThePlaneSelectionWaitsOverThePausedWorld()
	{
		Start("--level", "1");
		// From the menu, level 1, the click at 160 184 and then the one at 240 455 load the first
		// mission, level 5.
		Play("click 160 184", "wait 0.1", "click 240 455", "wait 0.1");
		Assert.Equal(5, Application.loadedLevel);
		Play("wait 0.5");
		Assert.True(Shows("\"Select plane\""));
		// The plane selection waits with time stopped and the music not playing.
		Assert.Equal(0, Time.timeScale);
		Assert.False(GameObject.Find("Music").audio.isPlaying);
		Play("click 240 100", "wait 0.1");
		// A click at 240 100 chooses index 2; only the chosen PlaneModel object exists, and
		// LeftArrow swaps it for index 0.
		Assert.Equal(2, player_controller.s_plane_model_ix);
		Assert.True(GameObject.Find("PlaneModel_2") && !GameObject.Find("PlaneModel_0"));
		Play("key LeftArrow", "wait 0.1");
		Assert.True(GameObject.Find("PlaneModel_0") && !GameObject.Find("PlaneModel_2"));
		Play("click 160 300", "wait 0.2");
		// Choosing at 160 300 starts a white fade at alpha 0.4 after 0.2 seconds; half a second
		// later time and music run and the selection is gone.
		Assert.True(Shows("DrawTexture white_texture (StretchToFill) 0,0 320x480 alpha=0.4"));
		Play("wait 0.5");
		Assert.Equal(1, Time.timeScale);
		Assert.True(GameObject.Find("Music").audio.isPlaying);
		Assert.False(Shows("Select plane"));
	}

	[Fact]
	public void ThePlaneCarouselFollowsTheSwipe()
	{
		// With s_initialized set, level 5 opened straight away shows the selection;
		// StartedStraightAtAMissionTheWorldRunsWithMusic, without it, shows none.
		gui_main_menu.s_initialized = true;
		Start("--level", "5");
		Play("wait 0.4", "click 160 300", "wait 0.6", "drag 100 300 160 300", "wait 0.6");
		Assert.Equal(1, player_controller.s_plane_model_ix);
		// A 60 pixel swipe to the right ends at index 1 with the carousel root at x -16; a 100
		// pixel swipe to the left then gives index 0.
		Assert.Equal(-16, GameObject.Find("PlanesRoot").transform.localPosition.x);
		Play("drag 200 300 100 300", "wait 0.6");
		Assert.Equal(0, player_controller.s_plane_model_ix);
	}

	[Fact]
	public void StartedStraightAtAMissionTheWorldRunsWithMusic()
	{
		Start("--level", "5");
		Play("wait 0.1");
		Assert.False(Shows("Select plane"));
		Assert.False(GameObject.Find("PlaneSelection"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(GameObject.Find("Music").audio.isPlaying);
		// A positive camera z after 0.1 seconds shows the world running.
		Assert.True(camera_movement.s_camera_pos.z > 0);
	}

	[Fact]
	public void TheVictoryShowsTheRegionsKillPercentagesAndContinuesToTheCheckpoint()
	{
		// The saved level_ix of 11 is where Continue leads: the victory screen, level 2, loads
		// level 11 after the click at 160 445.
		SavePrefs("level_ix", 11);
		player_controller.s_player_score = 4200;
		player_controller.s_player_coins = 35;
		gui_victory_level.s_stast_type_name = "egypt";
		// Fresh arrays of 29 counts, with the region named egypt for the icons. Slot 2 gives 1 of
		// 4 killed = 25 %, slot 3 gives 3 of 4 = 75 %, and overall (1 + 3) / (4 + 4) = 50 %.
		globals.s_stats_killed = new int[29];
		globals.s_stats_spawned = new int[29];
		globals.s_stats_killed[2] = 1;
		globals.s_stats_spawned[2] = 4;
		globals.s_stats_killed[3] = 3;
		globals.s_stats_spawned[3] = 4;
		Start("--level", "2");
		Play("wait 0.1");
		Assert.True(Shows("Label \"4200\""));
		Assert.True(Shows("Label \"35\""));
		Assert.Contains("DrawTexture enemy_textures_egypt_2 (ScaleToFit) 17,160 50x50", GUI.screen);
		// Labels for consecutive slots sit 77 pixels apart, at x 10 and 87, under icons 50 wide.
		Assert.Contains("Label \"25 %\" (text_small) 10,210 64x20", GUI.screen);
		Assert.Contains("Label \"75 %\" (text_small) 87,210 64x20", GUI.screen);
		Assert.True(Shows("\"Kill Percentage:   50 %\""));
		Play("click 160 445", "wait 0.1");
		Assert.Equal(11, Application.loadedLevel);
	}

	[Fact]
	public void TheFullGameEndingFadesAndOffersAHarderRunOrTheMenu()
	{
		// A saved checkpoint of level 5 at difficulty 2: the ending's left button at 80 450
		// restarts there with s_difficulty 2.
		SavePrefs("level_ix", 5, "checkpoint_difficulty", 2);
		Start("--level", "22");
		Play("wait 4.3");
		// At 4.3 seconds both ending screens are drawn part-transparent, their alpha beginning 0.;
		// half a second later screen 1 is drawn with no alpha part.
		Assert.True(Shows("DrawTexture screen_textures_0 (StretchToFill) 0,0 320x480 alpha=0.") && Shows("DrawTexture screen_textures_1 (StretchToFill) 0,0 320x480 alpha=0."));
		Play("wait 0.5");
		Assert.Contains("DrawTexture screen_textures_1 (StretchToFill) 0,0 320x480", GUI.screen);
		Play("click 80 450", "wait 0.1");
		Assert.Equal(5, Application.loadedLevel);
		Assert.Equal(2, globals.s_difficulty);
		// With a score of 20000, RightArrow and Return take the other choice: back to the menu,
		// level 1, which shows New High Score.
		player_controller.s_player_score = 20000;
		Start("--level", "22");
		Play("wait 0.1", "key RightArrow", "key Return", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Shows("\"New High Score\""));
	}

	[Fact]
	public void TheDemoEndingOnAndroidSellsTheFullGame()
	{
		SavePrefs("level_ix", 5);
		Start("--level", "22", "--flag", "s_demo", "--platform", "android");
		Play("click 160 380", "click 160 420");
		// Each of the two clicks logs one store url; splitting the log on that prefix gives one
		// piece more than the count, so 3 pieces mean 2 urls.
		Assert.Equal(2, m_out.ToString().Split("url: market://details?id=").Length - 1);
		Play("click 160 460", "wait 0.1");
		// The third button, at 160 460, goes on to the saved level 5.
		Assert.Equal(5, Application.loadedLevel);
	}
}

public class PauseTests : GameTest
{
	[Fact]
	public void EscapePausesTheWorldAndEachResumeKeyOrButtonPlaysItAgain()
	{
		Start("--level", "5");
		// Escape pauses: time scale 0, OnShowPauseMenu in the log, the pause sound on, music off
		// and the listener volume at 0, while the Pause title fades in.
		Play("wait 0.2", "key Escape", "wait 0.1");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("OnShowPauseMenu()", m_out.ToString());
		Assert.True(GameObject.Find("PauseMenu").audio.isPlaying);
		Assert.False(GameObject.Find("Music").audio.isPlaying);
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Shows("Label \"Pause\" (text) 50,80 220x50 alpha=0."));
		Play("wait 0.5");
		Assert.Contains("Button \"Resume\" (button_selected) 50,130 220x50", GUI.screen);
		// 160 155 is the middle of the Resume button drawn at 50,130 with size 220x50: 50 + 110
		// and 130 + 25.
		Play("click 160 155", "wait 0.6");
		Assert.Equal(1, Time.timeScale);
		Assert.True(GameObject.Find("Music").audio.isPlaying);
		Assert.Equal(1, AudioListener.volume);
		// Each of Escape, Pause and Menu both pauses and resumes, with 0.6 seconds given to each
		// change.
		foreach (string key in new[] { "Escape", "Pause", "Menu" })
		{
			Play("key " + key, "wait 0.6");
			Assert.Equal(0, Time.timeScale);
			Play("key " + key, "wait 0.6");
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void PauseSettingsComeBackToThePauseMenuAndApplyOnResume()
	{
		Start("--level", "5");
		// 160 265 opens the settings, 200 390 sets sound_volume to 0.25, and 160 450 goes back to
		// the pause menu.
		Play("key Escape", "wait 0.6", "click 160 265", "wait 0.1");
		Assert.True(Shows("\"Effects volume\""));
		Play("click 200 390", "click 160 450", "wait 0.1");
		// The new volume is saved at once, but the listener stays at 0 while paused; it becomes
		// 0.25 only on Resume.
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Shows("Button \"Resume\""));
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("sound_volume"), 3);
		Play("click 160 155", "wait 0.6");
		Assert.Equal(0.25f, AudioListener.volume, 3);
	}

	[Fact]
	public void ExitToMenuAsksAndNoGoesBackYesLoadsTheMenu()
	{
		Start("--level", "5");
		Play("key Escape", "wait 0.6", "click 160 325", "wait 0.1");
		// Exit to menu asks first, with No selected at 190,220; 240 245 lies inside No (190 + 50,
		// 220 + 25) and returns to the pause menu.
		Assert.Contains("Button \"No\" (button_selected) 190,220 100x50", GUI.screen);
		Play("click 240 245", "wait 0.1");
		Assert.True(Shows("Button \"Exit to menu\""));
		// Asked again, LeftArrow moves to the other answer and Return confirms: the menu loads
		// with time scale and volume back at 1.
		Play("click 160 325", "wait 0.1", "key LeftArrow", "key Return", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void DebugPauseWidgetsShowFpsClearAndJumpFiringThePassedTriggersOnResume()
	{
		// Achievement 0 is saved as done before the start, so the clear below has something to
		// undo.
		SavePrefs("achievement_0_0", 1);
		Start("--level", "5", "--flag", "s_debug");
		Play("key Escape", "wait 0.6", "click 20 35", "wait 0.6");
		// In debug, 20 35 on the pause menu switches on an FPS label that reads 30.
		Assert.True(Shows("Label \"FPS: 30\" (label) 250,0 70x20"));
		globals.s_stats_killed[1] = 3;
		// Together, 240 20 and 240 60 clear the kill stats and the achievements.
		Play("click 240 20", "click 240 60");
		Assert.Equal(0, globals.s_stats_killed[1]);
		Assert.False(Achievements.s_achievements[0].done);
		Play("drag 12 425 60 425");
		// Dragging the widget at y 425 from x 12 to 60 jumps the camera to a z of about 1083.33;
		// the timer that a passed trigger starts shows only after Resume.
		Assert.Equal(1083.33f, camera_movement.s_camera_pos.z, 1);
		Assert.False(Shows("\"4:00\""));
		Play("click 160 155", "wait 0.1");
		Assert.True(Shows("\"4:00\""));
	}
}

public class MissionTests : GameTest
{
	[Fact]
	public void AMissionPlayedToItsEndSavesItsResultsAndLeadsToTheNext()
	{
		Start("--level", "5");
		Play("wait 4");
		// The enemy is killed after 4 seconds; 127 seconds later the mission has ended and the
		// victory screen, level 2, is up.
		GameObject.Find("Enemy").SendMessage("OnDamage", 100f);
		Play("wait 127");
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(Shows("Label \"100\" (text_small) 120,70 100x30"));
		Assert.Contains("DrawTexture enemy_textures_1 (ScaleToFit) 17,160 50x50", GUI.screen);
		Assert.True(Shows("\"Kill Percentage:   100 %\""));
		// The results are saved under keys ending in 0: score 100, kill percentage 100 and
		// MissionPassedIx 0.
		Assert.Equal(100, PlayerPrefs.GetInt("mission_score_high0"));
		Assert.Equal(100, PlayerPrefs.GetInt("mission_kill_percentage_high0"));
		Assert.Equal(0, PlayerPrefs.GetInt("MissionPassedIx"));
		Assert.True(Achievements.s_achievements[0].done);
		Play("click 160 445", "wait 0.1");
		// Continue leads to level 7.
		Assert.Equal(7, Application.loadedLevel);
		Start("--level", "1");
		// Back in the menu, UpArrow after 160 184 shows the saved result line and mission index 1
		// is unlocked; choosing it loads level 7 with the score of 100 carried over.
		Play("click 160 184", "wait 0.1", "key UpArrow", "wait 0.6");
		Assert.True(Shows("\"Score: 100       Kill Percentage: 100%\""));
		Assert.Equal(1, gui_main_menu.s_mission_unlocked_ix);
		Play("click 80 455", "wait 0.1", "click 160 119", "wait 0.1");
		Assert.Equal(7, Application.loadedLevel);
		Assert.Equal(100, player_controller.s_player_score);
	}

	[Fact]
	public void AfterTheLastMissionTheVictoryLeadsToTheFinishedGameAHarderRunAway()
	{
		// Difficulty 1, a saved level_ix of 21 and a best total of 500, below the score of 600,
		// set the final mission up for a new high score.
		globals.s_difficulty = 1;
		SavePrefs("level_ix", 21, "total_highest_score", 500);
		player_controller.s_player_score = 600;
		Start("--level", "21", "--flag", "s_chinese_version");
		Play("wait 131");
		// After 131 seconds the last mission's victory shows the sea region.
		Assert.Equal("sea", gui_victory_level.s_stast_type_name);
		Play("click 160 445", "wait 0.1");
		Assert.Equal(22, Application.loadedLevel);
		// Continuing to the ending, level 22, resets the checkpoint to level 5 at difficulty 2,
		// one above the 1 that was played.
		Assert.Equal(5, PlayerPrefs.GetInt("level_ix"));
		Assert.Equal(2, PlayerPrefs.GetInt("checkpoint_difficulty"));
		Play("wait 0.5", "click 160 455", "wait 0.1");
		Assert.True(Shows("\"New High Score\""));
		// 600 beats the saved 500, so the high score screen shows it.
		Assert.True(Shows("Label \"600\" (text) 110,200"));
		Play("click 160 425", "wait 0.1", "key Escape", "wait 0.1");
		Assert.True(Shows("Button \"New Game\""));
		// A second run scoring 400 stays below the best and ends at the menu, level 1, without New
		// High Score.
		player_controller.s_player_score = 400;
		Start("--level", "21", "--flag", "s_chinese_version");
		Play("wait 0.6", "click 160 300", "wait 131", "click 160 445", "wait 0.5", "click 160 455", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Shows("New High Score"));
	}
}
