// Stand-in for the Unity engine's objects and components (UnityEngine): plain, with no rendering,
// collision detection or sound.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Copies a GameObject with its tag and each of its components, placed anew and active.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject (source.name + "(Clone)") { tag = source.tag };
			foreach (Component component in source.components.GetRange (1, source.components.Count - 1)) {
				Component copy = (Component)component.MemberwiseClone ();
				copy.gameObject = clone;
				clone.components.Add (copy);
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		// Now is at the end of this frame; the earliest time asked wins.
		public static void Destroy (Object obj, float t = 0)
		{
			GameObject target = (GameObject)obj;
			target.destroyAt = Math.Min (target.destroyAt, Time.time + t);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal float destroyAt = float.MaxValue;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			AddComponent (typeof (Transform));
			Engine.scene.Add (this);
		}

		public Transform transform => (Transform)components [0];
		public Rigidbody rigidbody => GetComponent<Rigidbody> ();
		public GUIText guiText => GetComponent<GUIText> ();

		// An inactive object, such as a prefab, is out of the scene: not found, not run.
		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public Component AddComponent (Type type)
		{
			Component component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));
		public Component GetComponent (Type type) => components.Find (type.IsInstanceOfType);
		public T GetComponent<T> () where T : Component => (T)GetComponent (typeof (T));

		public void SendMessage (string methodName, object value)
		{
			foreach (Component component in components.ToArray ())
				Engine.Call (component, methodName, value);
		}

		public static GameObject Find (string name) => Engine.Live ().Find (g => g.name == name);
		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.Live ().FindAll (g => g.tag == tag).ToArray ();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Animation animation => gameObject.GetComponent<Animation> ();
		public GUIText guiText => gameObject.guiText;
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		// Runs at once up to the routine's first wait, as Unity does.
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Resume (this, routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;

		public Vector3 forward {
			get {
				double x = rotation.x * Math.PI / 180, y = rotation.y * Math.PI / 180;
				return new Vector3 ((float)(Math.Sin (y) * Math.Cos (x)), (float)-Math.Sin (x), (float)(Math.Cos (y) * Math.Cos (x)));
			}
		}

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			rotation = new Quaternion { x = rotation.x + xAngle, y = rotation.y + yAngle, z = rotation.z + zAngle };
		}
	}

	// Unit mass: a force changes the velocity by force x deltaTime.
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForce (Vector3 force)
		{
			velocity = velocity + force * Time.deltaTime;
		}
	}

	public class AnimationState
	{
		public int layer;
		public float speed = 1;
	}

	public class Animation : Component
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		int askedIn = -1;
		// The clip shown: of those asked for in the last frame that asked, the last on the highest layer.
		public string clip;

		public AnimationState this [string name] {
			get {
				if (!states.ContainsKey (name))
					states [name] = new AnimationState ();
				return states [name];
			}
		}

		public void CrossFade (string animation)
		{
			if (askedIn != Time.frameCount || this [animation].layer >= this [clip].layer)
				clip = animation;
			askedIn = Time.frameCount;
		}

		public void Play (string animation)
		{
			CrossFade (animation);
		}
	}

	public class GUIText : Component
	{
		public string text = "";
		public bool enabled = true;
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;

		public bool HitTest (Vector3 screenPosition) => pixelInset.Contains (screenPosition);
	}

	public class AudioSource : Component
	{
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}
	}

	// A fixed top-down camera: the screen is 800 x 600 pixels, its centre is the world's origin and
	// 32 pixels make one unit on X (screen x) and Z (screen y), so X -12.5..12.5 is on screen.
	public class Camera : Component
	{
		public static Camera main { get; } = new Camera ();

		public Ray ScreenPointToRay (Vector3 position) => new Ray (new Vector3 ((position.x - 400) / 32, 20, (position.y - 300) / 32), new Vector3 (0, -1, 0));
	}

	public class Collision
	{
		public GameObject gameObject;

		public Collision (GameObject other)
		{
			gameObject = other;
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}
