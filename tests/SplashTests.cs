/*
 * Checks a first launch through the disclaimer, two timed splash screens on black then white
 * backgrounds, and the menu level. It then checks that a later start goes straight to the splash
 * once acceptance is saved.
 */
using UnityEngine;
using Xunit;

public class SplashTests : GameTest
{
	[Fact]
	public void TheAcceptedDisclaimerLeadsThroughTheSplashesToTheMenuAndStaysAccepted()
	{
		Start();
		Play("wait 0.1");
		Assert.True(Shows("DrawTexture diclaimer_en"));
		Play("click 80 460", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("disclaimer_confirmo"));
		Assert.True(Shows("DrawTexture splash_texture_0"));
		Assert.True(Shows("Camera background (0, 0, 0, 1)"));
		Play("wait 5");
		Assert.True(Shows("DrawTexture splash_texture_1"));
		Assert.True(Shows("Camera background (1, 1, 1, 1)"));
		Play("wait 5");
		Assert.Equal(1, Application.loadedLevel);
		Start("--language", "Chinese");
		Play("wait 0.1");
		Assert.True(Shows("DrawTexture splash_texture_0"));
	}
}
