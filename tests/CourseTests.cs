/*
 * Checks finish lines, checkpoints, the off-road countdown, the camera, the door and Escape in the
 * game scene. It uses Play.Run scripts that start at the splash. Two tests then call Engine
 * directly, to fire a trigger or to step frames by hand.
 */
using UnityEngine;
using Xunit;

/// <summary>What the course does in the game scene.</summary>
public class CourseTests
{
	[Theory]
	[InlineData (1, "levelunlock")]
	[InlineData (2, "levelunlock2")]
	[InlineData (3, "levelunlock3")]
	public void AFinishLineRaisesTheModesProgressAndCompletesTheLevel (int region, string key)
	{
		// Finish5 raises the region's progress key to 6.
		string output = Play.Run (Play.Level (region, 1) + "enter Finish5\n");
		Assert.Equal (6, PlayerPrefs.GetInt (key));
		Assert.True (Play.Shows ("LevelComplete"));
		Assert.Equal (0, Time.timeScale);
		Assert.EndsWith ("ad: banner shown\nad: interstitial shown\n", output);
		// After a later Finish2 the key stays at 6, so progress never drops. The level list then
		// shows buttons up to 6 only.
		Play.Run (Play.Level (region, 1) + "enter Finish5\nclick Restart\nenter Finish2\nclick Menu\n" + Play.Menu + "click Play\nclick Region" + region + "\n");
		Assert.Equal (6, PlayerPrefs.GetInt (key));
		Assert.True (Play.Shows ("LevelButton6"));
		Assert.False (Play.Shows ("LevelButton7"));
	}

	[Fact]
	public void AnotherColliderAtAFinishLineLeavesPlayGoing ()
	{
		Play.Run (Play.Game);
		// A collider on a GameObject other than the bus enters the finish line, so neither
		// completion nor a pause may follow.
		Engine.Trigger (Play.Find ("Finish1"), new GameObject ("Car").AddComponent<Collider> (), true);
		Assert.Equal (1, Time.timeScale);
		Assert.False (Play.Shows ("LevelComplete"));
	}

	[Fact]
	public void TheCheckpointCountdownReloadsTheSceneAtZero ()
	{
		// Play.Level(1, 9) already loads scene 1 twice, once for level 1 and once for level 9. A
		// count of 2 at 68.5 s therefore means no reload yet, and 3 at 69.5 s means exactly one.
		string level = Play.Level (1, 9);
		string output = Play.Run (level + "wait 10\n");
		Assert.Equal ("59", Play.Text ("CheckpointTime"));
		output = Play.Run (level + "wait 68.5\n");
		Assert.Equal (2, Play.Count (output, "scene loaded: 1"));
		output = Play.Run (level + "wait 69.5\n");
		Assert.Equal (3, Play.Count (output, "scene loaded: 1"));
	}

	[Fact]
	public void ACheckpointSetsTheCountdownBackTo70 ()
	{
		// Checkpoints reached at 20 s and 40 s each reset the countdown, so 1 s after the second
		// it reads 69 and nothing has reloaded.
		string output = Play.Run (Play.Level (1, 9) + "wait 20\nenter Checkpoint1\nwait 20\nenter Checkpoint2\nwait 1\n");
		Assert.Equal ("69", Play.Text ("CheckpointTime"));
		Assert.Equal (2, Play.Count (output, "scene loaded: 1"));
	}

	[Fact]
	public void FiveSecondsOffTheRoadReloadTheScene ()
	{
		// The off-road seconds count down from 5, so 2 s on Terrain shows 3.
		Play.Run (Play.Game + "ground Terrain\nwait 2\n");
		Assert.Equal ("3", Play.Text ("OffRoadSeconds"));
		// After 5.1 s off the road the scene reloads once and the display starts again at 5.
		string output = Play.Run (Play.Game + "ground none\nwait 5.1\n");
		Assert.Equal (2, Play.Count (output, "scene loaded: 1"));
		Assert.Equal ("5", Play.Text ("OffRoadSeconds"));
		// One front wheel on Road is enough to stop the countdown, even over 6 s.
		output = Play.Run (Play.Game + "ground Terrain\nground Road FrontLeftWheel\nwait 6\n");
		Assert.Equal (1, Play.Count (output, "scene loaded: 1"));
		Assert.Equal ("5", Play.Text ("OffRoadSeconds"));
	}

	[Theory]
	[InlineData (0, "Bus")]
	[InlineData (1, "CameraPoint1")]
	[InlineData (3, "CameraPoint3")]
	[InlineData (4, "Bus")]
	public void TheCameraFollowsItsTargetFromBehindAndAbove (int clicks, string target)
	{
		// Camera clicks step through the targets: 0 is the bus, 1 and 3 are camera points, and 4
		// wraps back to the bus.
		Play.Run (Play.Game + "speed 5\n" + string.Concat (System.Linq.Enumerable.Repeat ("click Camera\n", clicks)) + "wait 5\n");
		Transform camera = Play.Find ("Camera").transform, followed = Play.Find (target).transform;
		// The camera is expected 10 units behind the target along its heading and 5 above it,
		// checked to one decimal.
		Vector3 behind = followed.position - Quaternion.Euler (0, Play.Heading (followed.rotation), 0) * Vector3.forward * 10;
		Assert.Equal (behind.x, camera.position.x, 1);
		Assert.Equal (behind.z, camera.position.z, 1);
		Assert.Equal (followed.position.y + 5, camera.position.y, 1);
		Assert.Equal (Play.Heading (followed.rotation), Play.Heading (camera.rotation), 1);
	}

	[Fact]
	public void EInsideTheDoorsTriggerOpensAndClosesIt ()
	{
		// E inside the door trigger swings the door to about 110° and a second E closes it. E
		// pressed outside the trigger, or after leaving it, does nothing.
		Play.Run (Play.Game + "enter Door\nkey E\nwait 3\n");
		Assert.InRange (Play.Heading (Play.Find ("Door").transform.rotation), 109, 110.01f);
		Play.Run (Play.Game + "enter Door\nkey E\nwait 3\nkey E\nwait 3\n");
		Assert.InRange (Play.Heading (Play.Find ("Door").transform.rotation), -0.01f, 1);
		Play.Run (Play.Game + "key E\nwait 3\n");
		Assert.Equal (0, Play.Heading (Play.Find ("Door").transform.rotation), 2);
		Play.Run (Play.Game + "enter Door\nleave Door\nkey E\nwait 3\n");
		Assert.Equal (0, Play.Heading (Play.Find ("Door").transform.rotation), 2);
	}

	[Fact]
	public void ATiltedDoorKeepsItsTiltAsItOpens ()
	{
		Play.Run (Play.Game + "enter Door\n");
		Transform door = Play.Find ("Door").transform;
		door.localRotation = Quaternion.Euler (0, 0, 10);
		Engine.Press (KeyCode.E);
		// 150 fixed steps give the swing time to finish while the z tilt is held at 10°.
		for (int i = 0; i < 150; i++)
			Engine.Frame (Engine.fixedDeltaTime);
		Assert.Equal (10, door.localEulerAngles.z, 1);
		Assert.InRange (Play.Heading (door.rotation), 109, 110.01f);
	}

	[Fact]
	public void SettingsOnThePausePanelShowsTheSettingsPanelUntilEscape ()
	{
		Play.Run (Play.Game + "click Pause\nclick Settings\n");
		Assert.True (Play.Shows ("SettingsPanel"));
		Play.Run (Play.Game + "click Pause\nclick Settings\nkey Escape\n");
		Assert.False (Play.Shows ("SettingsPanel"));
	}

	[Fact]
	public void EscapeShowsTheBackAdThenQuits ()
	{
		// The timer reads 39 after 1 s, so play goes on while the back ad shows. A second Escape
		// quits.
		string output = Play.Run (Play.Game + "key Escape\nwait 1\n");
		Assert.Contains ("ad: back ad loaded\n", output);
		Assert.EndsWith ("ad: back ad shown\n", output);
		Assert.Equal ("39", Play.Text ("Timer"));
		output = Play.Run (Play.Game + "key Escape\nkey Escape\nwait 1\n");
		Assert.EndsWith ("the game quits\n", output);
	}
}
