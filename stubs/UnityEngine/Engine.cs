// Stand-in for the Unity engine's player loop (UnityEngine), the host's part: it holds the scene and
// runs one frame in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> waiting = new List<(MonoBehaviour, IEnumerator, float)> ();

		// A new scene, at time 0, with no input and no quit asked.
		public static void Reset ()
		{
			scene.Clear ();
			waiting.Clear ();
			Time.frameCount = 0;
			Input.mouseHeld = Input.mouseDown = false;
			Input.keyUp = KeyCode.None;
			Application.quitting = false;
		}

		public static List<GameObject> Live () => scene.FindAll (g => g.activeSelf);

		// Awake and Start of new behaviours, bodies moved, the host's events (collisions, level
		// loads), Update, coroutines whose wait is over, due Destroys; then one-frame input ends.
		public static void Frame (Action events = null)
		{
			foreach (MonoBehaviour b in Behaviours ())
				if (!b.awoken) {
					b.awoken = true;
					Call (b, "Awake", null);
				}
			foreach (MonoBehaviour b in Behaviours ())
				if (!b.started) {
					b.started = true;
					Call (b, "Start", null);
				}
			foreach (GameObject g in Live ())
				if (g.rigidbody != null)
					g.transform.position = g.transform.position + g.rigidbody.velocity * Time.deltaTime;
			events?.Invoke ();
			foreach (MonoBehaviour b in Behaviours ())
				Call (b, "Update", null);
			foreach (var w in waiting.FindAll (w => Due (w.at))) {
				waiting.Remove (w);
				if (scene.Contains (w.owner.gameObject))
					Resume (w.owner, w.routine);
			}
			scene.RemoveAll (g => Due (g.destroyAt));
			Input.mouseDown = false;
			Input.keyUp = KeyCode.None;
			Time.frameCount++;
		}

		// Times are sums of deltaTime in floats: a hair of slack keeps "after 1 s" at 1 s.
		static bool Due (float at) => at <= Time.time + 0.001f;

		static List<MonoBehaviour> Behaviours ()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour> ();
			foreach (GameObject g in Live ())
				foreach (Component c in g.components)
					if (c is MonoBehaviour b)
						found.Add (b);
			return found;
		}

		internal static void Resume (MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext ())
				waiting.Add ((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		// Calls a method by name, public or not, as Unity's messages do.
		internal static void Call (object target, string methodName, object value)
		{
			MethodInfo method = target.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new[] { value }, null);
		}
	}
}
