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
	public static readonly string Game = Level (1, 1);

	/// <summary>From the start to the game scene on a level of a region, unlocked by finishing the one before.</summary>
	public static string Level (int region, int level)
	{
		string start = Menu + "click Play\nclick Region" + region + "\nclick LevelButton1\nwait 6.1\n";
		if (level == 1)
			return start;
		return start + "enter Finish" + (level - 1) + "\nclick Menu\n" + Menu + "click Play\nclick Region" + region + "\nclick LevelButton" + level + "\nwait 6.1\n";
	}

	public static string Run (string commands)
	{
		var output = new StringWriter ();
		Program.Run (new StringReader (commands), output);
		return output.ToString ();
	}

	public static GameObject Find (string name) { return Program.Find (name); }

	public static bool Shows (string name) { return Find (name).activeInHierarchy; }

	public static string Text (string name) { return Find (name).GetComponent<Text> ().text; }

	public static WheelCollider Wheel (string name) { return Find (name).GetComponent<WheelCollider> (); }

	/// <summary>How many lines of the output are this line.</summary>
	public static int Count (string output, string line) { return output.Split ('\n').Count (l => l.Trim () == line); }

	/// <summary>The heading, in degrees from +z toward +x, of the direction that a rotation turns forward to.</summary>
	public static float Heading (Quaternion rotation)
	{
		Vector3 f = rotation * Vector3.forward;
		return (float)(System.Math.Atan2 (f.x, f.z) * 180 / System.Math.PI);
	}
}
