// Stand-in for the Unity engine's physics and camera: box colliders found by rays and turned into
// contacts by Engine.cs, a Rigidbody that only holds its settings, a perspective camera and the screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = new Vector3(1, 1, 1);

		// The box in the world: its middle, its three axes and its half sizes along them.
		void Box(out Vector3 middle, out Vector3[] axes, out float[] half)
		{
			Quaternion rotation = transform.rotation;
			Vector3 scaled = Vector3.Scale(size, transform.localScale);
			middle = transform.position + rotation * Vector3.Scale(center, transform.localScale);
			axes = new Vector3[] { rotation * new Vector3(1, 0, 0), rotation * Vector3.up, rotation * Vector3.forward };
			half = new float[] { Math.Abs(scaled.x) / 2, Math.Abs(scaled.y) / 2, Math.Abs(scaled.z) / 2 };
		}

		// The distance along the ray to where it enters the box, or -1 when it misses or starts inside.
		internal float Hit(Ray ray)
		{
			Vector3 middle;
			Vector3[] axes;
			float[] half;
			Box(out middle, out axes, out half);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float from = Vector3.Dot(axes[i], ray.origin - middle), along = Vector3.Dot(axes[i], ray.direction);
				if (Math.Abs(along) < 1e-9f)
				{
					if (Math.Abs(from) > half[i])
						return -1;
					continue;
				}
				float enter = (-half[i] - from) / along, leave = (half[i] - from) / along;
				near = Math.Max(near, Math.Min(enter, leave));
				far = Math.Min(far, Math.Max(enter, leave));
			}
			return near <= far && near >= 0 ? near : -1;
		}

		// Separating axis test of two turned boxes.
		internal bool Overlaps(BoxCollider other)
		{
			Vector3 middle, otherMiddle;
			Vector3[] axes, otherAxes;
			float[] half, otherHalf;
			Box(out middle, out axes, out half);
			other.Box(out otherMiddle, out otherAxes, out otherHalf);
			List<Vector3> tests = new List<Vector3>(axes);
			tests.AddRange(otherAxes);
			foreach (Vector3 a in axes)
				foreach (Vector3 b in otherAxes)
					tests.Add(Vector3.Cross(a, b));
			foreach (Vector3 axis in tests)
			{
				if (Vector3.Dot(axis, axis) < 1e-6f)
					continue;
				float reach = 0;
				for (int i = 0; i < 3; i++)
					reach += Math.Abs(Vector3.Dot(axis, axes[i])) * half[i] + Math.Abs(Vector3.Dot(axis, otherAxes[i])) * otherHalf[i];
				if (Math.Abs(Vector3.Dot(axis, otherMiddle - middle)) > reach)
					return false;
			}
			return true;
		}
	}

	// Handed to OnCollisionEnter; the scripts read nothing from it.
	public class Collision
	{
	}

	public class Rigidbody : Component
	{
		public float drag;
		public bool useGravity = true;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction * (1 / direction.magnitude);
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// The nearest enabled box collider of a live object on the ray.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (BoxCollider box in Engine.Colliders())
			{
				float distance = box.Hit(ray);
				if (distance >= 0 && distance <= nearest)
				{
					nearest = distance;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public static class Screen
	{
		public const int width = 1920, height = 1080;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		// The first enabled camera of a live object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					Camera camera = go.GetComponent<Camera>();
					if (go.tag == "MainCamera" && go.live && camera != null && camera.enabled)
						return camera;
				}
				return null;
			}
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			float height = 2 * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), width = height * Screen.width / Screen.height;
			Vector3 direction = new Vector3((position.x - 0.5f) * width, (position.y - 0.5f) * height, 1);
			return new Ray(transform.position, transform.rotation * direction);
		}
	}
}
