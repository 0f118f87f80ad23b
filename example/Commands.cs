/*
 * Reads one typed line and turns it into an action on the hosted engine, or into printed scene
 * state. Execute splits the line on spaces and tabs and echoes it. It skips blank lines and lines
 * starting with #, then dispatches on the first word. tap and show find objects by name, show
 * prints public fields through format, and prefs lists a JSON preference file. Bad input of the
 * expected kinds is reported and the read loop continues.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using Object = UnityEngine.Object;

// The typed commands of the example, one a line.
public static class Commands
{
	public static void Execute(string line)
	{
		string[] a = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0)
			return;
		Console.WriteLine("> " + line.Trim());
		if (a[0].StartsWith("#"))
			return;
		// IndexOutOfRangeException comes from a missing argument such as a bare "tap".
		// FormatException comes from number, and ArgumentException from Enum.Parse given an
		// unknown key name; all three print "bad command".
		try
		{
			switch (a[0])
			{
				case "tap": tap(a[1], a[2]); break;
				case "wait": EngineHost.Run(number(a[1])); break;
				case "key":
					EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true));
					// One frame of 1/30 s runs right after the press so the frame sees the key.
					EngineHost.Step(1f / 30f);
					break;
				case "drag":
					// Sets dragX on every joystick renderer of every object the host knows.
					foreach (GameObject g in EngineHost.Objects)
						foreach (TouchControlsKit.SpriteRender.JoystickSpriteRenderer js in g.GetComponents<TouchControlsKit.SpriteRender.JoystickSpriteRenderer>())
							js.dragX = number(a[1]);
					break;
				case "pause": EngineHost.SendToAll("OnApplicationPause", true); break;
				case "resume": EngineHost.SendToAll("OnApplicationPause", false); break;
				case "quit": EngineHost.SendToAll("OnApplicationQuit"); break;
				case "show": show(a[1]); break;
				case "prefs": prefs(); break;
				default: Console.WriteLine("unknown command: " + a[0]); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			Console.WriteLine("bad command: " + line.Trim());
		}
	}

	static float number(string s)
	{
		// Invariant culture makes "0.5" parse the same under any system locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void tap(string name, string method)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			Console.WriteLine("no active object named " + name);
			return;
		}
		Collider collider = go.GetComponent<Collider>();
		// An object with no collider still takes the tap; only a present but disabled collider
		// refuses it.
		if (collider != null && !collider.enabled)
		{
			Console.WriteLine(name + " does not take taps now");
			return;
		}
		// The message goes to the ButtonTarget's target when the object has one, otherwise to the
		// object itself.
		ButtonTarget button = go.GetComponent<ButtonTarget>();
		(button != null ? button.target : go).SendMessage(method);
	}

	static void show(string name)
	{
		GameObject go = GameObject.Find(name);
		// GameObject.Find returns only active objects, so this scan over all host objects also
		// finds inactive ones, keeping the first match.
		foreach (GameObject g in EngineHost.Objects)
			if (go == null && g.name == name)
				go = g;
		if (go == null)
		{
			Console.WriteLine("no object named " + name);
			return;
		}
		Console.WriteLine(name + ": active " + go.activeInHierarchy + ", position " + go.transform.position + ", rotation " + go.transform.eulerAngles);
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Transform)
				continue;
			List<string> fields = new List<string>();
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				fields.Add(f.Name + "=" + format(f.GetValue(c)));
			// Behaviours list their enabled state ahead of their fields.
			if (c is Behaviour b)
				fields.Insert(0, "enabled=" + b.enabled);
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", fields));
		}
	}

	static string format(object v)
	{
		// Checked before the null test: a destroyed Unity object compares equal to null through
		// Unity's operator while still not being a null reference, so it prints "null".
		if (v is Object o)
			return o == null ? "null" : o.name;
		if (v == null)
			return "null";
		// Strings are tested before IEnumerable, or a string would print as a bracketed list of
		// characters.
		if (v is string s)
			return "\"" + s + "\"";
		// For example 3.14159f prints "3.14" and 2f prints "2".
		if (v is float f)
			return f.ToString("0.##", CultureInfo.InvariantCulture);
		if (v is IEnumerable e)
		{
			List<string> items = new List<string>();
			foreach (object x in e)
				items.Add(format(x));
			return "[" + string.Join(" ", items) + "]";
		}
		return Convert.ToString(v, CultureInfo.InvariantCulture);
	}

	static void prefs()
	{
		// GAME_PREFS overrides the path; when it is unset or empty, game.prefs in the working
		// directory is used.
		string path = Environment.GetEnvironmentVariable("GAME_PREFS");
		if (string.IsNullOrEmpty(path))
			path = Path.Combine(Environment.CurrentDirectory, "game.prefs");
		if (!File.Exists(path))
		{
			Console.WriteLine("no preferences saved");
			return;
		}
		SortedDictionary<string, string> saved = JsonSerializer.Deserialize<SortedDictionary<string, string>>(File.ReadAllText(path));
		foreach (KeyValuePair<string, string> p in saved)
			Console.WriteLine("  " + p.Key + " = " + p.Value.Substring(2));
	}
}
