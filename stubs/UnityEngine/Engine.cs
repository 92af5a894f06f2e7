// Stand-in for the Unity engine, which can't run here and is not rebuilt: Engine is the frame
// loop that the host (example/) and the tests drive. It runs scripts in Unity's order: Main and
// Start before a script's first Update; each frame Update, then the coroutines, Invoke calls and
// Destroys that are due, then OnGUI; messages are found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		// What the last frame drew: buttons with their Rect and style, labels with neither.
		public static readonly List<(string text, Rect? rect, GUIStyle style)> drawn = new List<(string, Rect?, GUIStyle)>();
		// Mouse buttons pressed and released, and the left click (GUI space), for the next frame.
		public static readonly HashSet<int> down = new HashSet<int>(), up = new HashSet<int>();
		public static (float x, float y)? click;
		// The host's scene builder, called at the end of a frame in which a script loaded a level.
		public static Action<int> LoadScene;
		public static int frame, levelToLoad = -1;
		public static bool quit;
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
		internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(GameObject target, float due)> destroys = new List<(GameObject, float)>();

		// An empty scene, empty PlayerPrefs, time 0.
		public static void Reset () {
			Clear();
			PlayerPrefs.DeleteAll();
			frame = 0;
			levelToLoad = -1;
			Application.loadedLevel = 0;
			quit = false;
		}

		static void Clear () {
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			drawn.Clear();
		}

		public static void Run (float seconds) {
			for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0 && !quit; n--) Frame();
		}

		public static void Frame () {
			foreach (MonoBehaviour script in Scripts()) {
				if (!Alive(script)) continue;
				if (!script.started) {
					script.started = true;
					Call(script, "Main");
					if (Call(script, "Start") is IEnumerator routine) script.StartCoroutine(routine);
				}
				Call(script, "Update");
			}
			foreach (var c in coroutines.Where(c => Due(c.due)).ToList()) {
				coroutines.Remove(c);
				if (Alive(c.owner)) Step(c.owner, c.routine);
			}
			foreach (var i in invokes.Where(i => Due(i.due)).ToList()) {
				invokes.Remove(i);
				if (Alive(i.owner)) Call(i.owner, i.method);
			}
			foreach (var d in destroys.Where(d => Due(d.due)).ToList()) {
				destroys.Remove(d);
				Remove(d.target);
			}
			drawn.Clear();
			foreach (MonoBehaviour script in Scripts()) if (Alive(script)) Call(script, "OnGUI");
			down.Clear();
			up.Clear();
			click = null;
			frame++;
			if (levelToLoad >= 0 && LoadScene != null) {
				Application.loadedLevel = levelToLoad;
				levelToLoad = -1;
				Clear();
				Console.WriteLine("Level " + Application.loadedLevel + " loaded");
				LoadScene(Application.loadedLevel);
			}
		}

		static List<MonoBehaviour> Scripts () => objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		static bool Alive (MonoBehaviour script) => script.gameObject.active && objects.Contains(script.gameObject);

		static bool Due (float due) => Time.time >= due - 0.001f;

		// Runs a coroutine to its next yield: WaitForSeconds resumes that much later, anything else
		// the next frame.
		internal static void Step (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) coroutines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime)));
		}

		internal static void Remove (GameObject target) {
			foreach (Transform t in target.transform.Tree().ToList()) objects.Remove(t.gameObject);
			target.transform.parent = null;
		}

		internal static MethodInfo Method (object target, string name) => target.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

		internal static object Call (object target, string name, params object[] args) => Method(target, name)?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
	}
}
