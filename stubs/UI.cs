// Stand-in for the Unity engine's UI, events and scene list, written from the game's scripts' calls:
// not Unity. Nothing is drawn; the components hold what they would show.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}

	public class Button : Behaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent ();
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction> ();
		public void AddListener (UnityAction call) { listeners.Add (call); }
		public void Invoke () { foreach (UnityAction call in listeners.ToArray ()) call (); }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>The build list that the host fills, and the loading of its scenes.</summary>
	public static class SceneManager
	{
		public static readonly List<KeyValuePair<string, Action>> buildList = new List<KeyValuePair<string, Action>> ();
		internal static int loaded = -1, pending = -1;
		internal static AsyncOperation operation;

		/// <summary>Drops the old scene's objects and coroutines and builds the scene at index.</summary>
		public static void LoadScene (int index)
		{
			pending = -1;
			Engine.objects = new List<GameObject> ();
			Engine.routines.Clear ();
			loaded = index;
			buildList[index].Value ();
			Engine.Print ("scene loaded: " + buildList[index].Key);
			if (operation != null)
				operation.isDone = true;
			operation = null;
			Engine.Awake ();
		}
	}
}
