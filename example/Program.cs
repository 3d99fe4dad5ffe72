/*
 * Main builds the scene whose Scenes method matches its one argument, then reads standard input to
 * its end. Each line becomes words for Command, which drives Engine, PlayerPrefs or objects found
 * by name. An exception from a command, or from a script it reached, is printed with the usage
 * text and the loop goes on. After every line the engine log is printed grouped and then cleared,
 * so each block of output belongs to one command.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host: builds the scene named on the command line (Loading, Soldier or Sniper), then carries out
/// one command a line from standard input and prints the log lines that came since, each distinct
/// line once with its count.
/// </summary>
public static class Program
{
	const string Usage = "commands: wait S, pref KEY VALUE, key down|up, send OBJECT METHOD, move OBJECT X Y Z, show [OBJECT]";

	public static void Main(string[] args)
	{
		// Default binding flags find only public methods, so a private helper such as Make also
		// gives the usage line; the name match is case sensitive.
		MethodInfo scene = args.Length == 1 ? typeof(Scenes).GetMethod(args[0]) : null;
		if (scene == null)
		{
			Console.WriteLine("usage: example Loading|Soldier|Sniper");
			return;
		}
		scene.Invoke(null, null);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message + " (" + Usage + ")");
			}
			// GroupBy keeps first-seen order: a log of two "sound fire" lines and one other line
			// prints "sound fire (x2)", then the other.
			foreach (IGrouping<string, string> same in Engine.log.GroupBy(entry => entry))
				Console.WriteLine(same.Count() > 1 ? same.Key + " (x" + same.Count() + ")" : same.Key);
			Engine.log.Clear();
		}
	}

	static void Command(string[] words)
	{
		if (words.Length == 0)
			return;
		switch (words[0])
		{
			case "wait":
				Engine.Run(Number(words[1]));
				break;
			case "pref":
				PlayerPrefs.SetFloat(words[1], Number(words[2]));
				break;
			case "key":
				if (words[1] == "down")
					Engine.Press("Horizontal");
				else
					Engine.Release("Horizontal");
				break;
			case "send":
				Send(Find(words, 1), words[words.Length - 1]);
				break;
			case "move":
				// The last three words are X Y Z, so "move One Pistol 1 2 3" sets the world
				// position of the object named "One Pistol".
				Find(words, 3).transform.position = new Vector3(Number(words[words.Length - 3]), Number(words[words.Length - 2]), Number(words[words.Length - 1]));
				break;
			case "show":
				if (words.Length == 1)
					Console.WriteLine("prefs: " + PlayerPrefs.Dump() + "\nlevel loaded: " + Application.loadedLevelName + "\ndrawn: " + string.Join(", ", Engine.drawn));
				else
					Show(Find(words, 0));
				break;
			default:
				throw new Exception("unknown command " + words[0]);
		}
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// The object named by the words after the command, less the last ones (a name may hold spaces).
	static GameObject Find(string[] words, int last)
	{
		// The name takes words.Length - 1 - last words from index 1: for "send Respawn
		// SpwanEnemy1" that is 3 - 1 - 1 = 1 word. Too few words make the count negative,
		// string.Join throws, and Main reports it.
		string name = string.Join(" ", words, 1, words.Length - 1 - last);
		GameObject go = Engine.Find(name);
		if (go == null)
			throw new Exception("no object " + name);
		return go;
	}

	// A UI button's or an animation event's call: each script on the object with that public method.
	static void Send(GameObject go, string method)
	{
		bool found = false;
		foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
		{
			// Only public methods with no parameters match, so a method that takes an argument
			// cannot be sent.
			MethodInfo call = script.GetType().GetMethod(method, Type.EmptyTypes);
			if (call != null)
			{
				found = true;
				// DoNotWrapExceptions lets the script's own exception message reach Main, not a
				// TargetInvocationException.
				call.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
		if (!found)
			throw new Exception("no script of " + go.name + " has " + method);
	}

	static void Show(GameObject go)
	{
		Console.WriteLine(go.name + (go.activeInHierarchy ? " (live)" : " (not live)") + " at " + go.transform.position + ", turned " + go.transform.eulerAngles);
		for (int i = 0; i < go.transform.childCount; i++)
			Console.WriteLine("  child " + i + " " + go.transform.GetChild(i).name + (go.transform.GetChild(i).gameObject.activeSelf ? " active" : " inactive"));
		// Only public instance fields declared by the script's own class are listed, so inherited
		// ones such as enabled are left out.
		foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
			Console.WriteLine("  " + script.GetType().Name + (script.enabled ? "" : " (disabled)") + ": " + string.Join(", ", script.GetType().GetFields().Where(field => !field.IsStatic && field.DeclaringType == script.GetType()).Select(field => field.Name + "=" + Value(field.GetValue(script)))));
	}

	static string Value(object value)
	{
		if (value is UnityEngine.Object)
			return (UnityEngine.Object)value ? ((UnityEngine.Object)value).name : "null";
		if (value is GameObject[])
			return "[" + string.Join(" ", ((GameObject[])value).Select(Value)) + "]";
		return value == null ? "null" : value.ToString();
	}
}
