// Starts the game as a new process would, on empty PlayerPrefs, and drives it as a player does.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game
{
	protected Game()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt"));
		PlayerPrefs.Reload();
		PlayerPrefs.DeleteAll();
		Launch();
	}

	// A new process on the same PlayerPrefs: the game's statics start over, scene 0 loads.
	protected static void Launch()
	{
		Engine.Reset();
		foreach (Type t in typeof(MainMenuControl).Assembly.GetTypes())
		{
			if (t.IsGenericTypeDefinition) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer != null) t.TypeInitializer.Invoke(null, null);
		}
		Application.platform = RuntimePlatform.Android;
		Scenes.Register();
		Engine.LoadScene(0);
	}

	protected static void Wait(float s) { Player.Wait(s); }
	protected static void Tap(string name) { Player.Tap(name); }
	protected static void Key(KeyCode k) { Player.Key(k); }
	protected static bool Shown(string name) { return Engine.Find(name) != null; }
	protected static string Text(string name) { return Engine.Find(name).guiText.text; }
	protected static T Get<T>() where T : Component { foreach (T c in Engine.Active<T>()) return c; return null; }
}
