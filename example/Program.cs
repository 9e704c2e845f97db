/*
 * Drives the game from typed text. Run resets the engine, registers the two scenes by name and
 * builder, and loads the main menu. It then reads one command per line until the input ends, a
 * "quit" line comes, or the game sets Engine.quit. Command looks up objects by name and turns each
 * verb into engine calls: button clicks and releases, key presses, runs of frames, trigger events,
 * ground and speed changes for the bus's wheels, or printed reports. Find, ShowChildren, Show and
 * Format build those reports, printing the scene tree or one object's components with their public
 * fields and writable properties through reflection.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: loads "main menu" on the stand-in engine and plays the game from typed commands, one a
/// line, running frames of 0.02 s, until the input ends or the game quits.
/// </summary>
public static class Program
{
	/// <summary>The wheels' radius in metres, for the rpm that the physics engine would give them.</summary>
	const float wheelRadius = 0.5f;

	public static void Main ()
	{
		Run (Console.In, Console.Out);
	}

	public static void Run (TextReader input, TextWriter output)
	{
		// The invariant culture makes "wait 1.5" and "speed 12.5" read a dot as the decimal point
		// and makes Format write one, whatever the machine's settings.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Engine.Print and this class both write through Console, so this redirect sends every
		// line, engine message or report, to the given writer.
		Console.SetOut (output);
		// Clears saved values, held keys, the time scale, the quit flag and the back ad left by an
		// earlier Run, so each run starts from the same state.
		Engine.Reset ();
		Application.identifier = "com.examplegames.busdriver";
		// The build list is static, so it is emptied before adding; index 0 becomes the main menu
		// and index 1 the game scene named "1".
		SceneManager.buildList.Clear ();
		SceneManager.buildList.Add (new ("main menu", Scenes.MainMenu));
		SceneManager.buildList.Add (new ("1", Scenes.Game));
		// Builds the menu at once and awakes its behaviours; Start and the first updates wait for
		// the first frame that a command runs.
		SceneManager.LoadScene (0);
		string line;
		while (!Engine.quit && (line = input.ReadLine ()) != null) {
			// Repeated spaces give no empty words, and a blank line is skipped.
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words[0] == "quit")
				break;
			// Only the first three words count: the verb, then an object name, key name or number,
			// then a wheel name for ground; missing words arrive as null.
			Command (words[0], words.Length > 1 ? words[1] : null, words.Length > 2 ? words[2] : null);
		}
	}

	static void Command (string verb, string name, string wheel)
	{
		// The bus is looked up for every verb because enter, leave and speed act on it; in the
		// menu scene it is null.
		GameObject bus = Find ("Bus"), target = name == null ? null : Find (name);
		switch (verb) {
		case "click":
		case "release":
			// Of the visible objects with that name, the first one carrying a Button is taken, so
			// a button on a hidden panel counts as absent.
			Button button = Engine.objects.Where (o => o.name == name && o.activeInHierarchy).Select (o => o.GetComponent<Button> ()).FirstOrDefault (b => b != null);
			if (button == null)
				Console.WriteLine ("no visible button " + name);
			else if (verb == "click")
				button.onClick.Invoke ();
			else if (Scenes.releases.TryGetValue (button, out var release))
				release ();
			break;
		// Runs one frame with the key newly down and held, then one with it released. GetKeyDown
		// is true only in the first and GetKeyUp only in the second, because Frame clears both
		// sets at its end.
		case "key":
			Engine.Press (Key (name));
			Engine.Frame (Engine.fixedDeltaTime);
			Engine.Release (Key (name));
			Engine.Frame (Engine.fixedDeltaTime);
			break;
		// hold and let run no frame; the key stays held through whatever frames later commands
		// run.
		case "hold":
			Engine.Press (Key (name));
			break;
		case "let":
			Engine.Release (Key (name));
			break;
		case "wait":
			// Rounds the seconds to whole 0.02 s frames, so "wait 1" runs 50 frames and "wait 0.1"
			// runs 5; it stops early if a frame quits the game.
			for (int i = (int)Math.Round (double.Parse (name) / Engine.fixedDeltaTime); i > 0 && !Engine.quit; i--)
				Engine.Frame (Engine.fixedDeltaTime);
			break;
		case "enter":
		case "leave":
			if (target == null || bus == null)
				Console.WriteLine ("no object " + (bus == null ? "Bus" : name));
			else
				Engine.Trigger (target, bus.GetComponent<Collider> (), verb == "enter");
			break;
		case "ground":
			// With no name, or a name that finds nothing, ground is null and the chosen wheels are
			// in the air. A third word limits the change to the wheel of that name; otherwise
			// every wheel collider in the scene is set.
			Collider ground = target?.GetComponent<Collider> ();
			foreach (WheelCollider w in Engine.objects.Where (o => wheel == null || o.name == wheel).Select (o => o.GetComponent<WheelCollider> ()).Where (w => w != null))
				w.ground = ground;
			break;
		case "speed":
			if (bus == null) {
				Console.WriteLine ("no object Bus");
				break;
			}
			float speed = float.Parse (name);
			// Velocity points along the bus's facing; each fixed step of a frame then moves the
			// bus by velocity × 0.02.
			bus.GetComponent<Rigidbody> ().velocity = bus.transform.rotation * Vector3.forward * speed;
			foreach (WheelCollider w in Engine.objects.Where (o => o.transform.parent == bus.transform).Select (o => o.GetComponent<WheelCollider> ()).Where (w => w != null))
				w.rpm = speed * 60 / (2 * MathF.PI * wheelRadius);
			break;
		case "show":
			if (name == null)
				ShowScene ();
			else if (target == null)
				Console.WriteLine ("no object " + name);
			else
				Show (target);
			break;
		default:
			Console.WriteLine ("unknown command " + verb);
			break;
		}
	}

	static KeyCode Key (string name)
	{
		// Case is ignored, so "space" and "Space" both give KeyCode.Space; a name outside KeyCode
		// throws.
		return Enum.Parse<KeyCode> (name, true);
	}

	/// <summary>The object of that name, a visible one first.</summary>
	public static GameObject Find (string name)
	{
		// OrderBy is stable and sorts false before true, so a visible object wins and ties keep
		// scene order; the result is null when no object has the name.
		return Engine.objects.Where (o => o.name == name).OrderBy (o => !o.activeInHierarchy).FirstOrDefault ();
	}

	static void ShowScene ()
	{
		// loadedLevel indexes the build list, so this prints the scene's registered name.
		Console.WriteLine ("scene \"{0}\", time scale {1}", SceneManager.buildList[Application.loadedLevel].Key, Format (Time.timeScale));
		ShowChildren (null, "  ");
	}

	/// <summary>Each visible child of parent, with the text or fill that it shows.</summary>
	static void ShowChildren (Transform parent, string indent)
	{
		// Lists only objects whose own flag is on, and never descends under a hidden one, so the
		// tree shows what is visible; a null parent selects the root objects.
		foreach (GameObject o in Engine.objects.Where (o => o.transform.parent == parent && o.activeSelf)) {
			// When an object has both a Text and an Image, only the text is shown.
			string shows = o.GetComponent<Text> () is Text t ? ": \"" + t.text + "\"" : o.GetComponent<Image> () is Image i ? ": fill " + Format (i.fillAmount) : "";
			Console.WriteLine (indent + o.name + shows);
			ShowChildren (o.transform, indent + "  ");
		}
	}

	static void Show (GameObject o)
	{
		Console.WriteLine ("{0}: position {1}, rotation {2}, tag {3}, {4}", o.name, o.transform.position, o.transform.rotation, o.tag, o.activeInHierarchy ? "visible" : "hidden");
		// Transform is skipped because the header line already prints its position and rotation.
		foreach (Component c in o.all.Where (c => !(c is Transform))) {
			Console.WriteLine ("  " + c.GetType ().Name);
			// The name field from UnityEngine.Object is left out because the header prints it;
			// inherited public fields such as Behaviour.enabled are still listed.
			foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance).Where (f => f.DeclaringType != typeof (UnityEngine.Object)))
				Console.WriteLine ("    {0}: {1}", f.Name, Format (f.GetValue (c)));
			// DeclaredOnly and CanWrite keep only the settable properties that the component's own
			// type defines, dropping read-only ones such as transform and tag.
			foreach (PropertyInfo p in c.GetType ().GetProperties (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where (p => p.CanWrite))
				Console.WriteLine ("    {0}: {1}", p.Name, Format (p.GetValue (c)));
		}
	}

	static string Format (object value)
	{
		// Case order matters. A string is also IEnumerable, so it is caught first. A float comes
		// before ValueType so it gets at most two decimals (0.5f prints 0.5, 1/3f prints 0.33).
		// Lists print as [a, b], engine objects by name, other structs by ToString, and other
		// classes as their public fields in braces.
		switch (value) {
		case null:
			return "None";
		case UnityEngine.Object o:
			return o.name;
		case float f:
			return f.ToString ("0.##");
		case string s:
			return "\"" + s + "\"";
		case IEnumerable items:
			return "[" + string.Join (", ", items.Cast<object> ().Select (Format)) + "]";
		case ValueType _:
			return value.ToString ();
		default:
			return "{" + string.Join (", ", value.GetType ().GetFields ().Select (f => f.Name + ": " + Format (f.GetValue (value)))) + "}";
		}
	}
}
