/*
 * Drives the game scene by scripts for Play.Run, each opening with the menu steps that reach a
 * level and then adding driving, pausing or restart commands. Afterwards the tests read the state
 * of the bus's wheel colliders, wheel meshes, rigidbody, timers and panels. Every Run starts again
 * from the splash, so an assert reads only what the latest script left behind. The short "wait
 * 0.02" steps let one physics update apply the input before the values are read.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>What the bus does in the game scene.</summary>
public class BusTests
{
	/// <summary>
	/// Level equals region in each row, so each row also checks a different spawn point. The mode
	/// letter must also match the name of the terrain's first splat texture, and only "d" shows
	/// DayRoot in place of StageRoot.
	/// </summary>
	[Theory]
	[InlineData (1, 1, "40", "n")]
	[InlineData (2, 2, "50", "s")]
	[InlineData (3, 3, "65", "d")]
	public void TheLevelStartsAtItsSpawnWithItsTimeLimitAndTheModesLook (int region, int level, string limit, string mode)
	{
		string output = Play.Run (Play.Level (region, level));
		Transform bus = Play.Find ("Bus").transform, spawn = Play.Find ("Spawn" + level).transform;
		// Only the x and z positions are compared, and the rotation is compared through Heading.
		// Height and tilt are therefore left free.
		Assert.Equal (spawn.position.x, bus.position.x);
		Assert.Equal (spawn.position.z, bus.position.z);
		Assert.Equal (Play.Heading (spawn.rotation), Play.Heading (bus.rotation), 3);
		Assert.Equal (limit, Play.Text ("Timer"));
		Assert.Equal (mode == "d", Play.Shows ("DayRoot"));
		Assert.Equal (mode != "d", Play.Shows ("StageRoot"));
		Assert.Equal (mode, Play.Find ("Terrain").GetComponent<Terrain> ().terrainData.splatPrototypes[0].texture.name);
		// The tail of the output fixes the order: the scene loads, then the banner hides, then the
		// back ad loads, and nothing is printed after that.
		Assert.EndsWith ("scene loaded: 1\nad: banner hidden\nad: back ad loaded\n", output);
	}

	[Fact]
	public void AccelerateAndBrakeDriveEveryWheel ()
	{
		// A single click of Accelerate is enough to put +1.5 motor torque on all four wheels, with
		// no brake torque.
		Play.Run (Play.Game + "click Accelerate\nwait 0.02\n");
		foreach (string wheel in new[] { "FrontRightWheel", "FrontLeftWheel", "BackRightWheel", "BackLeftWheel" }) {
			Assert.Equal (1.5f, Play.Wheel (wheel).motorTorque);
			Assert.Equal (0, Play.Wheel (wheel).brakeTorque);
		}
		// Space is let go before DownArrow is held, so the -1.5 reverse torque and the zero rear
		// brake are read without Space held.
		Play.Run (Play.Game + "hold Space\nwait 0.02\nlet Space\nhold DownArrow\nwait 0.02\n");
		foreach (string wheel in new[] { "FrontRightWheel", "FrontLeftWheel", "BackRightWheel", "BackLeftWheel" })
			Assert.Equal (-1.5f, Play.Wheel (wheel).motorTorque);
		Assert.Equal (0, Play.Wheel ("BackLeftWheel").brakeTorque);
	}

	/// <summary>
	/// With no pedal pressed the wheels get no torque at rest, and -0.55 at speed 22. The same
	/// value is checked on a rear wheel and on a front wheel.
	/// </summary>
	[Theory]
	[InlineData ("", 0)]
	[InlineData ("speed 22\n", -0.55f)]
	public void WithNeitherTheBusCoasts (string speed, float torque)
	{
		Play.Run (Play.Game + speed + "wait 0.02\n");
		Assert.Equal (torque, Play.Wheel ("BackRightWheel").motorTorque);
		Assert.Equal (torque, Play.Wheel ("FrontLeftWheel").motorTorque);
	}

	/// <summary>
	/// Each row presses against the motion: Space at rest, Brake at +10, and Accelerate at -10. All
	/// three put 4 brake torque on both rear wheels and none on the front.
	/// </summary>
	[Theory]
	[InlineData ("hold Space\n", 0)]
	[InlineData ("click Brake\n", 10)]
	[InlineData ("click Accelerate\n", -10)]
	public void SpaceOrPressingAgainstTheMotionBrakesTheRearWheels (string press, float speed)
	{
		Play.Run (Play.Game + "speed " + speed + "\n" + press + "wait 0.02\n");
		Assert.Equal (4, Play.Wheel ("BackRightWheel").brakeTorque);
		Assert.Equal (4, Play.Wheel ("BackLeftWheel").brakeTorque);
		Assert.Equal (0, Play.Wheel ("FrontLeftWheel").brakeTorque);
		// The rerun scales the speed to a twentieth (10 → 0.5, -10 → -0.5, 0 stays 0) and turns
		// Space into an Accelerate click. At these low speeds no rear brake may remain.
		Play.Run (Play.Game + "speed " + (speed / 20) + "\n" + press.Replace ("hold Space", "click Accelerate") + "wait 0.02\n");
		Assert.Equal (0, Play.Wheel ("BackRightWheel").brakeTorque);
	}

	/// <summary>
	/// Left turns the wheels to -10.5 degrees and RightArrow to +10.5, both after 0.1 s at speed 5.
	/// The release line must match the press: a button press needs "release", a key press needs
	/// "let".
	/// </summary>
	[Theory]
	[InlineData ("click Left\n", "release Left\n", -10.5f)]
	[InlineData ("hold RightArrow\n", "let RightArrow\n", 10.5f)]
	public void SteeringTurnsTheFrontWheelsAndLettingGoStraightensThem (string press, string release, float angle)
	{
		Play.Run (Play.Game + "speed 5\n" + press + "wait 0.1\n");
		Assert.Equal (angle, Play.Wheel ("FrontRightWheel").steerAngle);
		Assert.Equal (angle, Play.Wheel ("FrontLeftWheel").steerAngle);
		Assert.Equal (0, Play.Wheel ("BackLeftWheel").steerAngle);
		// The front mesh must follow its collider to two decimals, while the rear mesh stays
		// straight.
		Assert.Equal (angle, Axle ("FrontLeftMesh"), 2);
		Assert.Equal (0, Axle ("BackLeftMesh"), 2);
		Play.Run (Play.Game + "speed 5\n" + press + "wait 0.1\n" + release + "wait 0.02\n");
		Assert.Equal (0, Play.Wheel ("FrontRightWheel").steerAngle);
		Assert.Equal (0, Axle ("FrontRightMesh"), 2);
	}

	/// <summary>Where a wheel mesh's axle points, as a steering angle: its spin does not change it.</summary>
	static float Axle (string mesh)
	{
		// The mesh's local x axis is used as the axle. Spinning about that axis does not move it,
		// so only steering changes it.
		Vector3 axle = Play.Find (mesh).transform.rotation * new Vector3 (1, 0, 0);
		// A yaw of θ turns (1,0,0) into (cos θ, 0, -sin θ), so Atan2(-z, x) gives back θ in the
		// same sign as Heading. For example, 90° gives (0,0,-1), and Atan2(1, 0) is 90.
		return (float)(System.Math.Atan2 (-axle.z, axle.x) * 180 / System.Math.PI);
	}

	[Fact]
	public void TheWheelMeshesSpinByTheirWheelsRpm ()
	{
		Play.Run (Play.Game + "wait 0.02\n");
		Assert.Equal (0, Play.Find ("BackLeftMesh").transform.eulerAngles.x, 2);
		Play.Run (Play.Game + "speed 0.1\nwait 0.02\n");
		// For a 0.5 radius wheel, 0.1 m/s is 6 / 3.1416 ≈ 1.91 rpm. That is 0.0318 rev/s, or ≈
		// 11.46°/s, which over one 0.02 s step gives ≈ 0.229°.
		float spin = 0.1f * 60 / (2 * System.MathF.PI * 0.5f) / 60 * 360 * 0.02f;
		Assert.Equal (spin, Play.Find ("BackLeftMesh").transform.eulerAngles.x, 2);
	}

	/// <summary>
	/// The displayed value is m/s times 3.6, so 10 shows 36 and 30 shows 90. The velocity is then
	/// capped at 25, so the text still shows the speed that was set before the cap.
	/// </summary>
	[Theory]
	[InlineData (10, "36", 10)]
	[InlineData (30, "90", 25)]
	public void SpeedShowsKilometresAnHourAndIsHeldAt25 (float speed, string shown, float held)
	{
		Play.Run (Play.Game + "speed " + speed + "\nwait 0.02\n");
		Assert.Equal (shown, Play.Text ("Speed"));
		Rigidbody body = Play.Find ("Bus").GetComponent<Rigidbody> ();
		Assert.Equal (held, body.velocity.magnitude, 3);
		// The velocity must point along Spawn1's heading, so the set speed runs along the
		// direction the bus faces.
		Assert.Equal (Play.Heading (Play.Find ("Spawn1").transform.rotation), (float)(System.Math.Atan2 (body.velocity.x, body.velocity.z) * 180 / System.Math.PI), 3);
	}

	[Fact]
	public void WhenTheLevelTimerRunsOutTheLevelFailsOnce ()
	{
		// At 39.7 s of the 40 s limit the level has not failed. The extra second after 40 s checks
		// that the fail log and both ads happen just once.
		string output = Play.Run (Play.Game + "wait 39.7\n");
		Assert.False (Play.Shows ("LevelFailed"));
		output = Play.Run (Play.Game + "wait 40\nwait 1\n");
		Assert.True (Play.Shows ("LevelFailed"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (1, Play.Count (output, "log: fail"));
		Assert.Equal (1, Play.Count (output, "ad: interstitial shown"));
		Assert.Equal (1, Play.Count (output, "ad: banner shown"));
	}

	[Fact]
	public void TheOffRoadAllowanceCountsDownOnlyWithEveryWheelOffTheRoad ()
	{
		// Two seconds with no ground under any wheel take the display from 1500 down to 1498.
		Play.Run (Play.Game + "ground none\nwait 2\n");
		Assert.Equal ("1498", Play.Text ("OffRoad"));
		// One rear wheel touching Road puts the display back to 1500, so the count is reset rather
		// than paused.
		Play.Run (Play.Game + "ground none\nwait 2\nground Road BackLeftWheel\nwait 0.02\n");
		Assert.Equal ("1500", Play.Text ("OffRoad"));
		// Terrain counts as off the road, the same as no ground at all.
		Play.Run (Play.Game + "ground Terrain\nwait 2\n");
		Assert.Equal ("1498", Play.Text ("OffRoad"));
	}

	[Fact]
	public void PauseStopsTimeAndResumeGoesOn ()
	{
		string output = Play.Run (Play.Game + "click Pause\nwait 2\n");
		Assert.True (Play.Shows ("PausePanel"));
		Assert.Equal (0, Time.timeScale);
		// The timer stays at 40 while paused. After Resume, 2 s later it shows 38.
		Assert.Equal ("40", Play.Text ("Timer"));
		Assert.EndsWith ("ad: banner shown\nad: interstitial shown\n", output);
		output = Play.Run (Play.Game + "click Pause\nclick Resume\nwait 2\n");
		Assert.False (Play.Shows ("PausePanel"));
		Assert.Equal ("38", Play.Text ("Timer"));
		Assert.EndsWith ("ad: banner hidden\n", output);
	}

	[Theory]
	[InlineData (1, "LeavesGreen")]
	[InlineData (2, "LeavesWhite")]
	public void RestartPutsTheBusBackWithTheShorterLimit (int region, string leaves)
	{
		// Restart stops the bus, puts it back on Spawn1's z, and sets the limit to 32 instead of
		// 40. The tree's second material depends on the region.
		string output = Play.Run (Play.Level (region, 1) + "speed 10\nwait 3\nclick Pause\nclick Restart\nwait 0.02\n");
		Assert.Equal (0, Play.Find ("Bus").GetComponent<Rigidbody> ().velocity.magnitude);
		Assert.Equal (Play.Find ("Spawn1").transform.position.z, Play.Find ("Bus").transform.position.z);
		Assert.Equal ("32", Play.Text ("Timer"));
		Assert.False (Play.Shows ("PausePanel"));
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (new[] { "Stem", leaves }, System.Array.ConvertAll (Play.Find ("Tree").GetComponent<Renderer> ().materials, m => m.name));
		Assert.EndsWith ("ad: banner hidden\n", output);
		// Restart also works from the failed screen, reached here by waiting past the 40 s limit.
		Play.Run (Play.Level (region, 1) + "wait 41\nclick Restart\nwait 0.02\n");
		Assert.False (Play.Shows ("LevelFailed"));
		Assert.Equal ("32", Play.Text ("Timer"));
	}

	[Theory]
	[InlineData (1, "playlevel")]
	[InlineData (3, "playlevel3")]
	public void NextLevelSetsUpTheNextSpawn (int region, string key)
	{
		// Finishing level 1 and pressing Next stores 2 under the region's key. It also moves the
		// bus to Spawn2 and sets the 45 s limit.
		Play.Run (Play.Level (region, 1) + "enter Finish1\nclick Next\nwait 0.02\n");
		Assert.Equal (2, PlayerPrefs.GetInt (key));
		Assert.Equal (Play.Find ("Spawn2").transform.position.x, Play.Find ("Bus").transform.position.x);
		Assert.Equal ("45", Play.Text ("Timer"));
		Assert.False (Play.Shows ("LevelComplete"));
	}

	[Fact]
	public void MenuLoadsTheMainMenu ()
	{
		string output = Play.Run (Play.Game + "click Pause\nclick Menu\nwait 0.02\n");
		Assert.EndsWith ("scene loaded: main menu\n", output);
		Assert.True (Play.Shows ("Splash"));
	}

	[Fact]
	public void HoldingRReloadsTheLevelFromStart ()
	{
		// Scene 1 counts two loads: entering the level, then holding R. The timer shows 40 again,
		// not Restart's 32.
		string output = Play.Run (Play.Game + "click Pause\nclick Restart\nwait 1\nhold R\nwait 0.02\nlet R\nwait 0.02\n");
		Assert.Equal (2, Play.Count (output, "scene loaded: 1"));
		Assert.Equal ("40", Play.Text ("Timer"));
	}
}
