/*
 * Checks that waiting out the splash loads and shows the main menu first.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void TheMainMenuShowsOnceTheSplashIsOver ()
	{
		string output = Play.Run (Play.Menu);
		Assert.StartsWith ("scene loaded: main menu", output);
		Assert.True (Play.Shows ("MainMenu"));
		Assert.False (Play.Shows ("Splash"));
	}
}
