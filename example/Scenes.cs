/*
 * Builds in code the object trees of the two scenes that Program registers. MainMenu makes the
 * menu canvases, level lists and panels and wires each button to a method of the menu scripts.
 * Game makes the bus with four wheels, the road, spawn points, HUD, panels, checkpoints, finish
 * lines and camera. Both first clear releases, the static map from a button to the action that
 * Program's release command runs. Make, Button, Add and Wheel are the small builders; every new
 * GameObject joins Engine.objects, which LoadScene has just replaced before calling these methods,
 * so the objects land in the new scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The host's part that Unity's scene files would hold: the two scenes of the build list, built in
/// code with their objects, components, field values and button wiring.
/// </summary>
public static class Scenes
{
	/// <summary>What a button does when the finger lifts from it, as an event trigger would.</summary>
	public static readonly Dictionary<Button, UnityAction> releases = new Dictionary<Button, UnityAction> ();

	/// <summary>
	/// With no parent the object is a root; an inactive one also hides all of its children from
	/// activeInHierarchy.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		var o = new GameObject (name);
		o.transform.parent = parent ? parent.transform : null;
		o.SetActive (active);
		return o;
	}

	/// <summary>
	/// A null click leaves the button with no listener, so clicking it runs nothing; LevelButton10
	/// is made this way.
	/// </summary>
	static Button Button (string name, GameObject parent, UnityAction click)
	{
		Button b = Make (name, parent).AddComponent<Button> ();
		if (click != null)
			b.onClick.AddListener (click);
		return b;
	}

	/// <summary>
	/// Puts a component of type T on a new object named name under parent and returns that
	/// component.
	/// </summary>
	static T Add<T> (string name, GameObject parent) where T : Component, new ()
	{
		return Make (name, parent).AddComponent<T> ();
	}

	/// <summary>A region's level list: LevelButton1..9 start that region's levels, 10 has no click.</summary>
	static Canvas LevelList (string name, bool active, MonoBehaviour menu, UnityAction[] levels, UnityAction back)
	{
		// Every level list is a root object; the active flag decides which list shows when the
		// menu starts.
		GameObject list = Make (name, null, active);
		for (int i = 1; i <= 10; i++) {
			// levels holds the nine actions for buttons 1 to 9, with levels[0] going to
			// LevelButton1; button 10 gets none.
			Button b = Button ("LevelButton" + i, list, i < 10 ? levels[i - 1] : null);
			// Buttons 2 to 10 are also stored in the menu script's public field LevelButtonN,
			// found by reflection. If the script lacks such a field, GetField gives null and
			// SetValue throws. LevelButton1 is not stored.
			if (i > 1)
				menu.GetType ().GetField ("LevelButton" + i).SetValue (menu, b);
		}
		Button ("Back", list, back);
		// The Canvas goes on the list's root object, which the menu scripts receive in their
		// level-selection fields.
		return list.AddComponent<Canvas> ();
	}

	public static void MainMenu ()
	{
		// releases outlives a scene load, so it is emptied before new buttons are made; the main
		// menu registers no release actions.
		releases.Clear ();
		GameObject menus = Make ("Menus");
		// Four menu scripts share the Menus parent. m1, m2 and m3 each open one region, and m1
		// also supplies Play, the region screen's Back and every level list's Back.
		mainmenu m1 = Make ("mainmenu", menus).AddComponent<mainmenu> ();
		menum2 m2 = Make ("menum2", menus).AddComponent<menum2> ();
		menum3 m3 = Make ("menum3", menus).AddComponent<menum3> ();
		escape esc = Make ("escape", menus).AddComponent<escape> ();

		GameObject music = Make ("Music");
		music.AddComponent<AudioSource> ();
		// The music object holds both the audio source and the script whose methods back the
		// Sound, MoreGames and Rate buttons.
		AudioScript audio = music.AddComponent<AudioScript> ();

		GameObject splash = Make ("Splash");
		imageColor fill = splash.AddComponent<imageColor> ();
		// SplashFill is a child Image of Splash and becomes the image that imageColor fills; it is
		// given the main canvas further down.
		fill.fillImage = Add<Image> ("SplashFill", splash);

		Canvas main = Make ("MainMenu").AddComponent<Canvas> ();
		Button ("Play", main.gameObject, m1.play);
		Button ("Sound", main.gameObject, audio.Off);
		audio.onIcon = Make ("SoundOn", main.gameObject);
		audio.OFF = Make ("SoundOff", main.gameObject);
		Button ("MoreGames", main.gameObject, audio.OpenDeveloperPage);
		Button ("Rate", main.gameObject, audio.RateGame);
		Button ("Settings", main.gameObject, esc.setting);
		Button ("Help", main.gameObject, esc.help);
		fill.MainMneu = main.gameObject;

		Canvas geo = Make ("GeoSelection").AddComponent<Canvas> ();
		Button ("Region1", geo.gameObject, m1.nature);
		Button ("Region2", geo.gameObject, m2.nature);
		Button ("Region3", geo.gameObject, m3.nature);
		Button ("Back", geo.gameObject, m1.mainscreen);

		// Each level list's Back button calls m1.modescreen, whichever region the list belongs to;
		// only LevelSelection1 starts visible.
		Canvas list1 = LevelList ("LevelSelection1", true, m1, new UnityAction[] { m1.one, m1.two, m1.three, m1.four, m1.five, m1.six, m1.seven, m1.eight, m1.nine }, m1.modescreen);
		Canvas list2 = LevelList ("LevelSelection2", false, m2, new UnityAction[] { m2.one, m2.two, m2.three, m2.four, m2.five, m2.six, m2.seven, m2.eight, m2.nine }, m1.modescreen);
		Canvas list3 = LevelList ("LevelSelection3", false, m3, new UnityAction[] { m3.one, m3.two, m3.three, m3.four, m3.five, m3.six, m3.seven, m3.eight, m3.nine }, m1.modescreen);

		GameObject loading = Make ("Loading", null, false);
		// The hidden loading object carries both loadingscript and the Image that it is given as
		// circleimg.
		loading.AddComponent<loadingscript> ().circleimg = loading.AddComponent<Image> ();

		// The quit, settings and help panels start hidden and are held by escape; Yes and No on
		// the quit panel call its quit and noquit.
		GameObject quit = Make ("QuitPanel", null, false);
		Button ("Yes", quit, esc.quit);
		Button ("No", quit, esc.noquit);
		esc.quitpanal = quit;
		esc.set = Make ("SettingsPanel", null, false);
		esc.helpPanel = Make ("HelpPanel", null, false);

		// All three region scripts share the same main canvas, region canvas and loading object.
		m1.main = m2.main = m3.main = main;
		m1.geoselection = m2.geoselection = m3.geoselection = geo;
		// The lists are spread over differently named fields. A region script's own list sits in
		// levelselection (m2 gets list2, m3 gets list3) and the others sit in its numbered fields.
		// m1 has no plain levelselection and keeps list1, list2 and list3 in levelselection1, 2
		// and 3; for m3, levelselection2 is list1 and levelselection3 is list2.
		m1.levelselection1 = m2.levelselection2 = m3.levelselection2 = list1;
		m1.levelselection2 = m2.levelselection = m3.levelselection3 = list2;
		m1.levelselection3 = m2.levelselection3 = m3.levelselection = list3;
		m1.loading = m2.loading = m3.loading = loading;
	}

	public static void Game ()
	{
		// The Left and Right buttons below add this scene's only release actions.
		releases.Clear ();
		GameObject bus = Make ("Bus");
		// The bus carries the Player tag, a Rigidbody that each fixed step moves by its velocity,
		// and the Collider that Program's enter and leave commands pass to triggers.
		bus.tag = "Player";
		bus.AddComponent<Rigidbody> ();
		bus.AddComponent<Collider> ();
		movement m = bus.AddComponent<movement> ();

		GameObject road = Make ("Road");
		road.tag = "road";
		// Every wheel starts standing on the road's collider; Program's ground command can change
		// that per wheel.
		Collider ground = road.AddComponent<Collider> ();
		m.FrontRightCollider = Wheel ("FrontRightWheel", bus, ground);
		m.FrontLeftCollider = Wheel ("FrontLeftWheel", bus, ground);
		m.BackRightCollider = Wheel ("BackRightWheel", bus, ground);
		m.BackLeftCollider = Wheel ("BackLeftWheel", bus, ground);
		m.FrontRightWheelMesh = Make ("FrontRightMesh", bus).transform;
		m.FrontLeftWheelMesh = Make ("FrontLeftMesh", bus).transform;
		m.BackLeftWheelMesh = Make ("BackLeftMesh", bus).transform;
		m.BackRightWheelMesh = Make ("BackRightMesh", bus).transform;
		// Nine spawn points are stored in movement's fields Spawn1 to Spawn9 by reflection. Spawn
		// i sits at (100·i, 0, 50·i), turned 40·i degrees about y, so Spawn3 is at (300, 0, 150)
		// facing 120°.
		for (int i = 1; i <= 9; i++) {
			GameObject spawn = Make ("Spawn" + i);
			spawn.transform.position = new Vector3 (100 * i, 0, 50 * i);
			spawn.transform.rotation = Quaternion.Euler (0, 40 * i, 0);
			typeof (movement).GetField ("Spawn" + i).SetValue (m, spawn);
		}
		m.DayRoot = Make ("DayRoot");
		m.StageRoot = Make ("StageRoot");
		// movement receives all three named materials, but the tree's renderer gets only stem and
		// green leaves.
		m.stem = new Material { name = "Stem" };
		m.leaveswhite = new Material { name = "LeavesWhite" };
		m.leavesgreen = new Material { name = "LeavesGreen" };
		m.prefabtree = Make ("Tree");
		m.prefabtree.AddComponent<Renderer> ().materials = new[] { m.stem, m.leavesgreen };

		GameObject terrain = Make ("Terrain");
		// The terrain has an empty TerrainData with no splat textures, a collider and the
		// EasyRoads3DTerrainID component.
		terrain.AddComponent<Terrain> ().terrainData = new TerrainData ();
		terrain.AddComponent<Collider> ();
		terrain.AddComponent<EasyRoads3DTerrainID> ();

		GameObject hud = Make ("Hud");
		hud.AddComponent<Canvas> ();
		// Timer, speed and off-road texts go to movement; the checkpoint time and off-road seconds
		// texts go to the game manager below.
		m.obj = Add<Text> ("Timer", hud).gameObject;
		m.objspeed = Add<Text> ("Speed", hud).gameObject;
		m.obj5sec = Add<Text> ("OffRoad", hud).gameObject;
		GameObject checkpointTime = Add<Text> ("CheckpointTime", hud).gameObject;
		GameObject offRoadSeconds = Add<Text> ("OffRoadSeconds", hud).gameObject;
		Button ("Accelerate", hud, m.up);
		Button ("Brake", hud, m.down);
		// Left and Right steer on click, and both call leftrightup on release through Program's
		// release command; Accelerate, Brake and Pause have only click actions.
		releases[Button ("Left", hud, m.left)] = m.leftrightup;
		releases[Button ("Right", hud, m.right)] = m.leftrightup;
		Button ("Pause", hud, m.Pause);

		GameObject manager = Make ("GameManager");
		gamemanager gm = manager.AddComponent<gamemanager> ();
		// gamemanager and settings share the GameManager object, which the checkpoints receive
		// below as their obj.
		settings set = manager.AddComponent<settings> ();
		gm.bus = bus;
		gm.obj = offRoadSeconds;
		gm.checkpoint = checkpointTime;

		// The pause, level-failed and level-complete panels start hidden and are root objects, so
		// they are not under the HUD.
		m.pause = Make ("PausePanel", null, false);
		Button ("Resume", m.pause, m.resume);
		Button ("Restart", m.pause, m.restart);
		Button ("Menu", m.pause, m.mainmenu);
		Button ("Settings", m.pause, set.setting);
		m.levelfailed = Make ("LevelFailed", null, false);
		Button ("Restart", m.levelfailed, m.restart);
		Button ("Menu", m.levelfailed, m.mainmenu);
		m.levelcomp = Make ("LevelComplete", null, false);
		Button ("Next", m.levelcomp, m.nextlevel);
		Button ("Restart", m.levelcomp, m.restart);
		Button ("Menu", m.levelcomp, m.mainmenu);
		set.set = Make ("SettingsPanel", null, false);

		Make ("StartAppBack").AddComponent<StartAppBackPlugin> ();
		// There are three checkpoints, each a collider with an updatetime that points at the
		// GameManager object.
		for (int i = 1; i <= 3; i++) {
			GameObject checkpoint = Make ("Checkpoint" + i);
			checkpoint.AddComponent<Collider> ();
			checkpoint.AddComponent<updatetime> ().obj = manager;
		}
		// Finish line i unlocks level i + 1, so Finish1 sets 2 and Finish9 sets 10; each also gets
		// the bus and the level-complete panel.
		for (int i = 1; i <= 9; i++) {
			GameObject finish = Make ("Finish" + i);
			finish.AddComponent<Collider> ();
			nextlevel line = finish.AddComponent<nextlevel> ();
			line.levelunlock = i + 1;
			line.bus = bus;
			line.levelcomp = m.levelcomp;
		}
		// Program's "enter Door" command sends OnTriggerEnter to open_door with the bus's
		// collider.
		GameObject door = Make ("Door");
		door.AddComponent<Collider> ();
		door.AddComponent<open_door> ();

		CameraFollow follow = Make ("Camera").AddComponent<CameraFollow> ();
		// Slot 0 of the camera targets is the bus; slots 1 to 3 are fixed points at (−50·i, 20,
		// 0), so CameraPoint2 is at (−100, 20, 0). The HUD's Camera button calls change.
		follow.target = new Transform[4];
		follow.target[0] = bus.transform;
		for (int i = 1; i <= 3; i++) {
			follow.target[i] = Make ("CameraPoint" + i).transform;
			follow.target[i].position = new Vector3 (-50 * i, 20, 0);
		}
		Button ("Camera", hud, follow.change);
	}

	static WheelCollider Wheel (string name, GameObject bus, Collider ground)
	{
		// Wheels are children of the bus, which is how Program's speed command finds them to set
		// their rpm.
		WheelCollider wheel = Make (name, bus).AddComponent<WheelCollider> ();
		wheel.ground = ground;
		return wheel;
	}
}
