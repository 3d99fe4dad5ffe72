// Stand-in for the Unity engine's animation, sound, textures, immediate GUI and UI text: nothing is
// shown or heard; each records what was asked of it for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
	// Parameters by name; a trigger stays set until it is read.
	public class Animator : Behaviour
	{
		Dictionary<string, float> values = new Dictionary<string, float>();
		HashSet<string> triggers = new HashSet<string>();

		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetInteger(string name, int value) { values[name] = value; }
		public void SetBool(string name, bool value) { values[name] = value ? 1 : 0; }
		public void SetTrigger(string name) { triggers.Add(name); }

		public float GetFloat(string name)
		{
			float value;
			values.TryGetValue(name, out value);
			return value;
		}

		public int GetInteger(string name) { return (int)GetFloat(name); }
		public bool GetBool(string name) { return triggers.Remove(name) || GetFloat(name) != 0; }
	}

	public class Animation : Behaviour
	{
		string playing;

		public void CrossFade(string animation) { playing = animation; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class AnimationState
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip)
		{
			Engine.log.Add("sound " + clip.name);
		}
	}

	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public static class GUI
	{
		// Recorded in Engine.drawn as "NAME at (X, Y)".
		public static void DrawTexture(Rect position, Texture2D image)
		{
			Engine.drawn.Add(image.name + " at (" + position.x + ", " + position.y + ")");
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}
}
