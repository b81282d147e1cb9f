/*
 * Tests for the Help lobby and the ad lines in the Console log that Play.Start redirects. They
 * cover the help pages, the move to Game3, Russian text and the UI camera's layout.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyTests
{
	const string banner = "Ad: banner ca-app-pub-0000000000000000/0000000000";

	[Fact]
	public void OpeningTheLobbyShowsTheBannerAndTheFirstHelpPage()
	{
		Play.Start("Help");
		Assert.Contains(banner + " shown at TopRight", Play.log.ToString());
		Assert.Equal("help1", Play.Picture("backGround"));
	}

	[Fact]
	public void HelpPagesTurnWithAClickAndWrapPastEitherEnd()
	{
		Play.Start("Help");
		// Page 1 wraps back to help3. Two Next clicks then go 3 to 1 to 2, and each of the three
		// clicks plays clickSound.
		Play.Click("BtnPrev");
		Assert.Equal("help3", Play.Picture("backGround"));
		Play.Click("BtnNext");
		Play.Click("BtnNext");
		Assert.Equal("help2", Play.Picture("backGround"));
		Assert.Equal(3, Engine.soundsPlayed.Count(s => s == "clickSound"));
	}

	[Fact]
	public void PlayShowsTheSplashAdAndOpensTheGame()
	{
		Play.Start("Help");
		Play.Click("BtnPlay");
		Assert.Equal("Game3", Application.loadedLevelName);
		Assert.Contains(banner + " hidden\nAd: interstitial ca-app-pub-0000000000000000/1111111111 shown", Play.log.ToString().Replace("\r", ""));
	}

	[Fact]
	public void LabelsAndPagesAreRussianWhereTheSystemLanguageIs()
	{
		// The set-up runs after Play.Start switches to the invariant culture, so the Russian UI
		// culture is the one the scene sees.
		Play.Start("Help", setUp: () => CultureInfo.CurrentUICulture = new CultureInfo("ru-RU"));
		Assert.Equal("help1_ru", Play.Picture("backGround"));
		Play.Click("BtnPlay");
		Assert.Equal(("УДАЧИ!", "Авто"), (Play.Text("goodLuckLabel"), Play.Text("autoLabel")));
	}

	[Theory]
	[InlineData("Help")]
	[InlineData("Game3")]
	[InlineData("FreeSpinGame")]
	[InlineData("DoubleUpGame")]
	public void EverySceneShowsTheBannerWhenItStarts(string scene)
	{
		Play.Start(scene, seconds: 0.03);
		// Trim drops the trailing newline, so in the first 0.03 s each scene logs the banner line
		// and nothing else.
		Assert.Equal(banner + " shown at TopRight", Play.log.ToString().Trim());
	}

	[Fact]
	public void TheUICameraFollowsItsAnchorsAndSetResolutionRemovesItself()
	{
		Play.Start("Help");
		Camera camera = Play.Get<Camera>("UICamera");
		// On the 1280 by 720 screen, this rect is 720 by 540 pixels, starting 100 pixels from the
		// left and 180 from the bottom.
		Assert.Equal(new Rect(100f / 1280, 0.25f, 0.5625f, 0.75f), camera.rect);
		Assert.Equal(0.75f, camera.orthographicSize);
		Assert.Null(Play.Get<SetResolution>("UICamera"));
		GameObject.Find("TopLeft").transform.position = new Vector3(-1.5f, 0.5f, 0f);
		// A zero-length run is enough for the camera to follow the moved TopLeft anchor and shrink
		// its size from 0.75 to 0.5.
		Program.Run(0, false);
		Assert.Equal(0.5f, camera.orthographicSize);
	}
}
