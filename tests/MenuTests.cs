/*
 * Checks the menu scene: the splash fill, the sound toggle, the store links, the quit panel and
 * help panels, region and level selection, and the loading screen. Play.Menu waits out the splash
 * before the menu is used.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>What the menu scene does.</summary>
public class MenuTests
{
	[Fact]
	public void TheSplashFillRisesAndWrapsWhileTheMenuWaits ()
	{
		Play.Run ("wait 0.5\n");
		// Half a second in, the fill is at 0.3. By 2.2 s it has wrapped to near zero.
		Assert.Equal (0.3f, Play.Find ("SplashFill").GetComponent<Image> ().fillAmount, 2);
		Assert.True (Play.Shows ("Splash"));
		Assert.False (Play.Shows ("MainMenu"));
		Play.Run ("wait 1.7\n");
		Assert.InRange (Play.Find ("SplashFill").GetComponent<Image> ().fillAmount, 0f, 0.1f);
	}

	[Fact]
	public void SoundTurnsTheMusicOffAndOnAgain ()
	{
		Play.Run (Play.Menu);
		Assert.True (Play.Find ("Music").GetComponent<AudioSource> ().enabled);
		Assert.True (Play.Shows ("SoundOn"));
		// Each Sound click switches the music's AudioSource and swaps the SoundOn and SoundOff
		// icons.
		Play.Run (Play.Menu + "click Sound\nwait 0.02\n");
		Assert.False (Play.Find ("Music").GetComponent<AudioSource> ().enabled);
		Assert.True (Play.Shows ("SoundOff"));
		Assert.False (Play.Shows ("SoundOn"));
		Play.Run (Play.Menu + "click Sound\nwait 0.02\nclick Sound\nwait 0.02\n");
		Assert.True (Play.Find ("Music").GetComponent<AudioSource> ().enabled);
		Assert.True (Play.Shows ("SoundOn"));
	}

	[Fact]
	public void MoreGamesAndRateOpenTheStorePages ()
	{
		// Each button must open its store page exactly once. Rate builds its link from the
		// application identifier.
		string output = Play.Run (Play.Menu + "click MoreGames\nclick Rate\n");
		Assert.Equal (1, Play.Count (output, "open URL https://play.google.com/store/apps/developer?id=Example+Games"));
		Assert.Equal (1, Play.Count (output, "open URL https://play.google.com/store/apps/details?id=" + Application.identifier));
	}

	[Fact]
	public void EscapeOpensAndClosesTheQuitPanel ()
	{
		Play.Run (Play.Menu + "key Escape\n");
		Assert.True (Play.Shows ("QuitPanel"));
		// A second Escape closes the quit panel.
		Play.Run (Play.Menu + "key Escape\nkey Escape\n");
		Assert.False (Play.Shows ("QuitPanel"));
	}

	[Fact]
	public void AfterNoTheNextEscapeOpensTheQuitPanelAgain ()
	{
		// After No, the next Escape must open the panel again.
		Play.Run (Play.Menu + "key Escape\nclick No\n");
		Assert.False (Play.Shows ("QuitPanel"));
		Play.Run (Play.Menu + "key Escape\nclick No\nkey Escape\n");
		Assert.True (Play.Shows ("QuitPanel"));
	}

	[Fact]
	public void YesQuitsTheGame ()
	{
		// The trailing Play click must add no output after the quit line.
		string output = Play.Run (Play.Menu + "key Escape\nclick Yes\nclick Play\n");
		Assert.EndsWith ("the game quits\n", output);
	}

	[Theory]
	[InlineData ("Help", "HelpPanel")]
	[InlineData ("Settings", "SettingsPanel")]
	public void EscapeClosesTheOpenPanelAndOpensNoQuitPanel (string button, string panel)
	{
		// With the quit panel open, clicking the button opens its panel and closes the quit panel.
		Play.Run (Play.Menu + "key Escape\nclick " + button + "\n");
		Assert.True (Play.Shows (panel));
		Assert.False (Play.Shows ("QuitPanel"));
		// Escape then closes only the open panel and does not open the quit panel.
		Play.Run (Play.Menu + "click " + button + "\nkey Escape\n");
		Assert.False (Play.Shows (panel));
		Assert.False (Play.Shows ("QuitPanel"));
	}

	[Fact]
	public void EscapeClosesSettingsOpenedAfterHelp ()
	{
		// Opening Settings after Help leaves Help closed, so Escape leaves neither panel showing.
		Play.Run (Play.Menu + "click Help\nclick Settings\nkey Escape\n");
		Assert.False (Play.Shows ("HelpPanel"));
		Assert.False (Play.Shows ("SettingsPanel"));
	}

	[Theory]
	[InlineData (1, "n")]
	[InlineData (2, "s")]
	[InlineData (3, "d")]
	public void ARegionStoresItsNumberAndModeAndShowsItsLevels (int region, string mode)
	{
		Play.Run (Play.Menu + "click Play\n");
		Assert.False (Play.Shows ("MainMenu"));
		Assert.True (Play.Shows ("GeoSelection"));
		// Each region writes its number to "ls1" and a mode letter to "mode". It then shows only
		// its own level list, and Back returns one screen at a time.
		Play.Run (Play.Menu + "click Play\nclick Region" + region + "\n");
		Assert.Equal (region, PlayerPrefs.GetInt ("ls1"));
		Assert.Equal (mode, PlayerPrefs.GetString ("mode"));
		Assert.False (Play.Shows ("GeoSelection"));
		for (int i = 1; i <= 3; i++)
			Assert.Equal (i == region, Play.Shows ("LevelSelection" + i));
		Play.Run (Play.Menu + "click Play\nclick Region" + region + "\nclick Back\n");
		Assert.True (Play.Shows ("GeoSelection"));
		Assert.False (Play.Shows ("LevelSelection" + region));
		Play.Run (Play.Menu + "click Play\nclick Region" + region + "\nclick Back\nclick Back\n");
		Assert.True (Play.Shows ("MainMenu"));
		Assert.False (Play.Shows ("GeoSelection"));
	}

	[Theory]
	[InlineData (1)]
	[InlineData (2)]
	[InlineData (3)]
	public void WithNothingSavedOnlyTheFirstLevelShows (int region)
	{
		// LevelButton2 is hidden, so clicking it only produces the "no visible button" line.
		string output = Play.Run (Play.Menu + "click Play\nclick Region" + region + "\nclick LevelButton2\n");
		Assert.True (Play.Shows ("LevelButton1"));
		for (int i = 2; i <= 10; i++)
			Assert.False (Play.Shows ("LevelButton" + i));
		Assert.Contains ("no visible button LevelButton2", output);
	}

	[Theory]
	[InlineData (1)]
	[InlineData (2)]
	[InlineData (3)]
	public void SavedProgressShowsTheLevelsUpToIt (int region)
	{
		// Play.Level(region, 4) finishes level 3, so exactly buttons 1 to 4 show.
		Play.Run (Play.Level (region, 4) + "click Pause\nclick Menu\n" + Play.Menu + "click Play\nclick Region" + region + "\n");
		for (int i = 1; i <= 10; i++)
			Assert.Equal (i <= 4, Play.Shows ("LevelButton" + i));
	}

	[Theory]
	[InlineData (1, "playlevel")]
	[InlineData (2, "playlevel2")]
	[InlineData (3, "playlevel3")]
	public void ALevelButtonStoresItsLevelAndLoadsTheGameOnceAfterTheLoadingScreen (int region, string key)
	{
		string choose = Play.Menu + "click Play\nclick Region" + region + "\nclick LevelButton1\n";
		// At 0.9 s the loading screen shows with an empty fill and the level is already stored.
		// The scene has still not loaded at 5.9 s, and at 6.2 s it loads once, right after the
		// banner hides.
		Play.Run (choose + "wait 0.9\n");
		Assert.Equal (1, PlayerPrefs.GetInt (key));
		Assert.True (Play.Shows ("Loading"));
		Assert.False (Play.Shows ("LevelSelection" + region));
		Assert.Equal (0, Play.Find ("Loading").GetComponent<Image> ().fillAmount);
		string output = Play.Run (choose + "wait 5.9\n");
		Assert.True (Play.Find ("Loading").GetComponent<Image> ().fillAmount > 0);
		Assert.DoesNotContain ("scene loaded: 1", output);
		output = Play.Run (choose + "wait 6.2\n");
		Assert.Equal (1, Play.Count (output, "scene loaded: 1"));
		Assert.Contains ("ad: banner hidden\nscene loaded: 1", output);
	}
}
