// Stand-in for the Unity engine's objects: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with only the members that the game's scripts use. Engine.cs runs them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : (object)a == (object)b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			// Only GameObjects are removed at the end of the frame, so a component passed here
			// stays, unlike Unity, which removes the component.
			Engine.destroys.Add(obj);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The cast makes a Component original throw in this stub, where Unity clones the
			// component's GameObject.
			GameObject copy = Engine.Copy((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		// Live: not destroyed, and it and all its parents are active.
		internal bool live { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.live); } }
		public bool activeInHierarchy { get { return live; } }

		public void SetActive(bool value)
		{
			active = value;
			foreach (Coroutine routine in Engine.coroutines)
				if (!routine.owner.gameObject.live)
					routine.done = true;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
				if (component is T)
					return (T)component;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.FindAll(component => component is T).ConvertAll(component => (T)component).ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Awake waits for the next frame in this stub, whereas Unity calls it inside
			// AddComponent on an active object.
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal Component Copy(GameObject owner)
		{
			// This is a shallow copy: fields pointing at objects inside the copied hierarchy still
			// point at the original's objects, whereas Unity points them at the clone's.
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			Engine.log.Add(message.ToString());
		}

		// Runs the named method of this script to its first yield at once.
		public void StartCoroutine(string methodName)
		{
			Engine.Step(new Coroutine { owner = this, name = methodName, routine = (System.Collections.IEnumerator)Engine.Send(this, methodName) });
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine routine in Engine.coroutines)
				if (routine.owner == this && routine.name == methodName)
					routine.done = true;
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}
	}
}
