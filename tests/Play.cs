using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Runs the start on typed commands and reads back what it printed and the scene it left.</summary>
static class Play
{
	/// <summary>Waits out the splash: the main menu shows.</summary>
	public const string Menu = "wait 8.1\n";

	/// <summary>From the start to the game scene on level 1 of region 1.</summary>
	public const string Game = Menu + "click Play\nclick Region1\nclick LevelButton1\nwait 6.1\n";

	public static string Run (string commands)
	{
		var output = new StringWriter ();
		Program.Run (new StringReader (commands), output);
		return output.ToString ();
	}

	public static GameObject Find (string name) { return Program.Find (name); }

	public static bool Shows (string name) { return Find (name).activeInHierarchy; }

	public static string Text (string name) { return Find (name).GetComponent<Text> ().text; }

	public static int Count (string output, string line) { return output.Split ('\n').Count (l => l.Trim () == line); }
}
