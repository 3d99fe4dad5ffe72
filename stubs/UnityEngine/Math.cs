// Stand-in for the Unity engine's math types: Vector3, Vector2, Quaternion, Rect, Mathf and Random, with
// Unity's arithmetic (left-handed, degrees, Euler angles applied Z, X, then Y) done by System.Numerics.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		internal float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		internal static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		// Turns current toward target by at most maxRadiansDelta, and its length toward target's by at most maxMagnitudeDelta.
		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
		{
			float from = current.magnitude, to = target.magnitude;
			float length = to > from ? Math.Min(to, from + maxMagnitudeDelta) : Math.Max(to, from - maxMagnitudeDelta);
			float angle = (float)Math.Acos(Math.Clamp(Dot(current, target) / (from * to), -1, 1));
			if (angle <= maxRadiansDelta)
				return target * (length / to);
			float t = maxRadiansDelta / angle;
			Vector3 direction = current * ((float)Math.Sin((1 - t) * angle) / from) + target * ((float)Math.Sin(t * angle) / to);
			return direction * (length / (float)Math.Sin(angle));
		}

		public override string ToString()
		{
			return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		Quaternion(Numerics.Quaternion q)
		{
			x = q.X;
			y = q.Y;
			z = q.Z;
			w = q.W;
		}

		Numerics.Quaternion value { get { return new Numerics.Quaternion(x, y, z, w); } }
		public static Quaternion identity { get { return new Quaternion(Numerics.Quaternion.Identity); } }

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.value * b.value); }

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			Numerics.Vector3 turned = Numerics.Vector3.Transform(new Numerics.Vector3(point.x, point.y, point.z), rotation.value);
			return new Vector3(turned.X, turned.Y, turned.Z);
		}

		internal static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		}

		internal static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return new Quaternion(Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.Normalize(new Numerics.Vector3(axis.x, axis.y, axis.z)), angle * Mathf.Deg2Rad));
		}

		internal static Quaternion Inverse(Quaternion rotation)
		{
			return new Quaternion(Numerics.Quaternion.Inverse(rotation.value));
		}

		// Faces forward with the world's up kept up.
		public static Quaternion LookRotation(Vector3 forward)
		{
			// A zero forward vector gives NaN angles in this stub, where Unity returns the
			// identity rotation.
			float pitch = (float)Math.Asin(-forward.y / forward.magnitude), yaw = (float)Math.Atan2(forward.x, forward.z);
			return Euler(pitch / Mathf.Deg2Rad, yaw / Mathf.Deg2Rad, 0);
		}

		// Degrees from 0 to 360, such that Euler(x, y, z) gives this rotation back.
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 front = this * Vector3.forward, right = this * new Vector3(1, 0, 0), up = this * Vector3.up;
				float pitch = (float)Math.Asin(Math.Clamp(-front.y, -1, 1)), yaw = (float)Math.Atan2(front.x, front.z), roll = (float)Math.Atan2(right.y, up.y);
				return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
			}
		}

		static float Degrees(float radians)
		{
			return (radians / Mathf.Deg2Rad % 360 + 360) % 360;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		internal const float Deg2Rad = (float)(Math.PI / 180);
	}

	public static class Random
	{
		internal static System.Random generator = new System.Random();

		// The maximum is excluded.
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}
}
