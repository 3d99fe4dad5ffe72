// Stand-in for the Unity engine's player loop, time, input, saved settings and scene loading.
//
// The host's API (class Engine):
//   Engine.Reset()                 empties the scene, PlayerPrefs, the log, the time and the input.
//   Engine.Run(seconds)            runs frames of 0.02 s: Awake, Start and Update, coroutines, contacts, OnGUI, destroys.
//   Engine.Find(name)              any object of that name that is not destroyed, live or not.
//   Engine.Press(button), Engine.Release(button)   seen by Input in the next frame.
//   Engine.log                     what print, PlayOneShot and scene loads wrote; the host may clear it.
//   Engine.drawn                   what the last OnGUI drew.
//   PlayerPrefs.Dump()             every saved setting as KEY=VALUE.
// Contacts: pairs of enabled box colliders on live objects under different topmost parents that overlap.
// Each side's object, and the object of the Rigidbody it is part of, gets OnTriggerExit when a trigger
// contact has ended, then OnTriggerEnter (either is a trigger) or OnCollisionEnter once when a contact begins.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<string> log = new List<string>();
		public static List<string> drawn = new List<string>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> destroys = new List<Object>();
		internal static double time;
		internal static HashSet<string> pressed = new HashSet<string>(), released = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static HashSet<(GameObject, Collider, bool)> contacts = new HashSet<(GameObject, Collider, bool)>();

		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			destroys.Clear();
			contacts.Clear();
			log.Clear();
			drawn.Clear();
			pressed.Clear();
			released.Clear();
			PlayerPrefs.DeleteAll();
			SceneManagement.SceneManager.loaded = "";
			time = 0;
			Time.timeScale = 1;
		}

		public static GameObject Find(string name)
		{
			return objects.Find(go => go.name == name);
		}

		public static void Press(string button) { pressed.Add(button); }
		public static void Release(string button) { released.Add(button); }

		public static void Run(float seconds)
		{
			for (int frame = (int)Math.Round(seconds / 0.02); frame > 0; frame--)
				Frame();
		}

		static void Frame()
		{
			time += Time.deltaTime;
			down = pressed;
			up = released;
			pressed = new HashSet<string>();
			released = new HashSet<string>();
			List<GameObject> scene = new List<GameObject>(objects);
			foreach (GameObject go in scene)
				foreach (Component component in go.components.ToArray())
					if (go.live && !component.awoken)
					{
						component.awoken = true;
						Send(component, "Awake");
					}
			foreach (GameObject go in scene)
				foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
					if (go.live && script.enabled)
					{
						if (!script.started)
						{
							script.started = true;
							Send(script, "Start");
						}
						Send(script, "Update");
					}
			foreach (Coroutine routine in coroutines.ToArray())
				if (!routine.done && time >= routine.wake - 1e-6)
					Step(routine);
			coroutines.RemoveAll(routine => routine.done);
			Contacts();
			drawn.Clear();
			foreach (GameObject go in objects.ToArray())
				foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
					if (go.live && script.enabled)
						Send(script, "OnGUI");
			foreach (Object obj in destroys)
				if (obj is GameObject)
					Remove(((GameObject)obj).transform);
			destroys.Clear();
		}

		static void Remove(Transform transform)
		{
			foreach (Transform child in transform.children.ToArray())
				Remove(child);
			if (transform.parent != null)
				transform.parent.children.Remove(transform);
			GameObject go = transform.gameObject;
			go.destroyed = transform.destroyed = true;
			foreach (Component component in go.components)
				component.destroyed = true;
			objects.Remove(go);
			foreach (Coroutine routine in coroutines)
				if (routine.owner.destroyed)
					routine.done = true;
		}

		internal static List<BoxCollider> Colliders()
		{
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach (GameObject go in objects)
				foreach (Component component in go.components)
					if (go.live && component is BoxCollider && ((BoxCollider)component).enabled)
						boxes.Add((BoxCollider)component);
			return boxes;
		}

		static Transform Root(Transform transform)
		{
			return transform.parent == null ? transform : Root(transform.parent);
		}

		// The collider's object, and the object of the Rigidbody nearest above it.
		static List<GameObject> Receivers(Collider collider)
		{
			List<GameObject> receivers = new List<GameObject> { collider.gameObject };
			for (Transform body = collider.transform; body != null; body = body.parent)
				if (body.GetComponent<Rigidbody>() != null)
				{
					if (body.gameObject != collider.gameObject)
						receivers.Add(body.gameObject);
					break;
				}
			return receivers;
		}

		static void Contacts()
		{
			HashSet<(GameObject, Collider, bool)> now = new HashSet<(GameObject, Collider, bool)>();
			List<BoxCollider> boxes = Colliders();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (Root(boxes[i].transform) != Root(boxes[j].transform) && boxes[i].Overlaps(boxes[j]))
					{
						bool trigger = boxes[i].isTrigger || boxes[j].isTrigger;
						foreach (GameObject go in Receivers(boxes[i]))
							now.Add((go, boxes[j], trigger));
						foreach (GameObject go in Receivers(boxes[j]))
							now.Add((go, boxes[i], trigger));
					}
			foreach ((GameObject go, Collider other, bool trigger) in contacts)
				if (trigger && !now.Contains((go, other, trigger)))
					SendAll(go, "OnTriggerExit", other);
			foreach ((GameObject go, Collider other, bool trigger) in now)
				if (!contacts.Contains((go, other, trigger)))
					SendAll(go, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)other : new Collision());
			contacts = now;
		}

		static void SendAll(GameObject go, string message, object argument)
		{
			foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
				if (go.live)
					Send(script, message, argument);
		}

		// Calls the named method, private ones too, when the component has it.
		internal static object Send(Component component, string message, params object[] arguments)
		{
			MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method == null ? null : method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
		}

		internal static void Step(Coroutine routine)
		{
			if (!coroutines.Contains(routine))
				coroutines.Add(routine);
			if (routine.routine.MoveNext())
			{
				WaitForSeconds wait = routine.routine.Current as WaitForSeconds;
				routine.wake = time + (wait == null ? 0 : wait.seconds);
			}
			else
				routine.done = true;
		}

		internal static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			copy.tag = original.tag;
			copy.active = original.active;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component component in original.components)
				copy.components.Add(component.Copy(copy));
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform);
			return copy;
		}
	}

	internal class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal double wake;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public static class Input
	{
		// True in the one frame after the host pressed or released the button.
		public static bool GetButtonDown(string buttonName) { return Engine.down.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return Engine.up.Contains(buttonName); }
	}

	// Numbers are one store, so GetInt reads what SetFloat wrote and the other way round; strings apart.
	public static class PlayerPrefs
	{
		static Dictionary<string, float> numbers = new Dictionary<string, float>();
		static Dictionary<string, string> strings = new Dictionary<string, string>();

		public static void SetInt(string key, int value) { numbers[key] = value; }
		public static void SetFloat(string key, float value) { numbers[key] = value; }
		public static void SetString(string key, string value) { strings[key] = value; }
		public static int GetInt(string key) { return (int)GetFloat(key); }

		public static float GetFloat(string key)
		{
			float value;
			numbers.TryGetValue(key, out value);
			return value;
		}

		internal static void DeleteAll()
		{
			numbers.Clear();
			strings.Clear();
		}

		// All of them, as KEY=VALUE, for the host.
		public static string Dump()
		{
			List<string> all = new List<string>();
			foreach (KeyValuePair<string, float> pair in numbers)
				all.Add(pair.Key + "=" + pair.Value);
			foreach (KeyValuePair<string, string> pair in strings)
				all.Add(pair.Key + "=\"" + pair.Value + "\"");
			return string.Join(" ", all);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get { return SceneManagement.SceneManager.loaded; } }

		public static void LoadLevel(string name)
		{
			SceneManagement.SceneManager.LoadScene(name);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// Records and logs the level as loaded; no other scene is held.
	public static class SceneManager
	{
		internal static string loaded = "";

		public static void LoadScene(string sceneName)
		{
			loaded = sceneName;
			Engine.log.Add("level loaded: " + sceneName);
		}
	}
}
