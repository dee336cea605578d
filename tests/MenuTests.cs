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
	}
}
