// The player: starts scene 0 and runs the typed commands that the README lists, one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Reads commands until input ends or the application asks to quit, then saves the prefs. The
	/// word "quit" is printed only in the second case.
	/// </summary>
	public static void Main()
	{
		Scenes.Register();
		Engine.LoadScene(0);
		Engine.Frame(); // scene 0's first frame runs before any input, as on the device
		string line;
		while (!Application.isQuitting && (line = Console.ReadLine()) != null)
		{
			// Splits on spaces with empty entries dropped, so runs of spaces act as one.
			string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are skipped as comments.
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			// A bad command, such as a missing argument or an unparsable number, prints its error
			// and the loop goes on.
			try { Player.Run(w); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
		PlayerPrefs.Save();
		if (Application.isQuitting) Console.WriteLine("quit");
	}
}

// What a person does with the device: taps, holds, keys, focus; and what the screen shows.
public static class Player
{
	public static void Run(string[] w)
	{
		switch (w[0])
		{
			// The invariant culture makes "0.5" parse the same whatever the machine's locale.
			case "wait": Wait(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
			case "tap": Tap(w[1]); break;
			case "hold": Hold(w[1], float.Parse(w[2], CultureInfo.InvariantCulture)); break;
			case "key": Key(Key(w[1])); break;
			case "keydown": Input.PressKey(Key(w[1])); Engine.Frame(); break;
			case "keyup": Input.ReleaseKey(Key(w[1])); Engine.Frame(); break;
			case "focus": Engine.Broadcast("OnApplicationFocus", bool.Parse(w[1])); Engine.Frame(); break;
			// Press and Release read this to choose between touch and mouse.
			case "platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), w[1]); break;
			case "scene": Application.LoadLevel(int.Parse(w[1])); Engine.Frame(); break;
			case "show": Console.Write(Show()); break;
			case "where": Console.WriteLine(Where(w[1])); break;
			case "prefs": foreach (var kv in PlayerPrefs.All) Console.WriteLine(kv.Key + "=" + kv.Value); break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
		}
	}

	static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name); }

	// A press and release: the scripts see it in the first frame, what it opens runs in the next.
	public static void Key(KeyCode k)
	{
		Input.PressKey(k);
		Engine.Frame();
		Input.ReleaseKey(k);
		Engine.Frame();
	}

	public static void Wait(float seconds)
	{
		// Runs round(seconds / step) frames, so a step of 0.02 makes "wait 1" 50 frames;
		// Math.Round rounds halves to even, and quitting ends the loop early.
		for (int i = 0; i < Math.Round(seconds / Time.step) && !Application.isQuitting; i++) Engine.Frame();
	}

	static Vector2 Centre(string name)
	{
		GameObject g = Engine.Find(name);
		// Only active objects that carry a picture can be tapped; anything else throws, and Main
		// prints the error.
		if (g == null || g.guiTexture == null) throw new ArgumentException("no active picture named " + name);
		Rect r = g.guiTexture.GetScreenRect();
		return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
	}

	static void Press(Vector2 at)
	{
		if (Application.platform == RuntimePlatform.Android) Input.BeginTouch(at);
		else Input.PressMouse(at);
	}

	static void Release()
	{
		if (Application.platform == RuntimePlatform.Android) Input.EndTouches();
		else Input.ReleaseMouse();
	}

	public static void Tap(string name)
	{
		// Pressing at the picture's centre, one frame sees the press and one the release, and the
		// third frame runs whatever the tap opened.
		Press(Centre(name));
		Engine.Frame();
		Release();
		Engine.Frame();
		Engine.Frame();
	}

	public static void Hold(string name, float seconds)
	{
		// The press stays down for every frame of the wait, and one frame after the release lets
		// the scripts see it.
		Press(Centre(name));
		Wait(seconds);
		Release();
		Engine.Frame();
	}

	static string Where(string name)
	{
		GameObject g = Engine.Find(name);
		if (g == null) throw new ArgumentException("no active object named " + name);
		return name + ": " + g.transform.position + " yaw " + g.transform.eulerAngles.y.ToString("F1", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// One line per active text as name: text, then the names of all active pictures on a single
	/// line.
	/// </summary>
	public static string Show()
	{
		var s = new System.Text.StringBuilder();
		foreach (GUIText t in Engine.Active<GUIText>()) s.AppendLine(t.name + ": " + t.text);
		s.Append("pictures:");
		foreach (GUITexture t in Engine.Active<GUITexture>()) s.Append(" " + t.name);
		s.AppendLine();
		return s.ToString();
	}
}
