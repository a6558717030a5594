// Stand-in for the Unity engine's math types (UnityEngine): only what the game's scripts and the
// example use.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance (Vector3 a, Vector3 b) => (float)Math.Sqrt (Dot (a - b, a - b));
		public Vector3 normalized {
			get {
				float length = Distance (this, zero);
				return length > 0.00001f ? this * (1 / length) : zero;
			}
		}
	}

	// Held as Euler angles in degrees, which is all that Rotate and forward need.
	public struct Quaternion
	{
		public float x, y, z;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}

		public Vector3 GetPoint (float distance) => origin + direction * distance;
	}

	public struct Plane
	{
		Vector3 normal;
		float distance;

		public Plane (Vector3 inNormal, Vector3 inPoint)
		{
			// The normal is kept as given, whereas Unity normalises it; enter comes out the same,
			// since the scale cancels.
			normal = inNormal;
			distance = -Vector3.Dot (inNormal, inPoint);
		}

		public bool Raycast (Ray ray, out float enter)
		{
			float along = Vector3.Dot (ray.direction, normal);
			enter = along == 0 ? 0 : (-Vector3.Dot (ray.origin, normal) - distance) / along;
			return enter > 0;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}
}
