// Stand-in for the Unity engine's static services (UnityEngine): input and time are set by the
// host, prefs are kept in memory, and there is no physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		Escape
	}

	// Set by the host; mouseDown and keyUp last one frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld, mouseDown;
		public static KeyCode keyUp;

		public static bool GetMouseButton (int button) => mouseHeld;
		public static bool GetMouseButtonDown (int button) => mouseDown;
		public static bool GetKeyUp (KeyCode key) => keyUp == key;
	}

	public static class Time
	{
		public const float deltaTime = 0.02f;
		public static int frameCount;
		public static float time => frameCount * deltaTime;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max) => random.Next (min, max);
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key) => values.TryGetValue (key, out int value) ? value : 0;

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	// Nothing collides here: collisions are sent by the host.
	public static class Physics
	{
		public static void IgnoreLayerCollision (int layer1, int layer2, bool ignore = true)
		{
		}
	}

	public static class Application
	{
		public static bool quitting;

		public static void Quit ()
		{
			quitting = true;
		}
	}
}
