// Starts the game as a new process would, on empty PlayerPrefs, and drives it as a player does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game
{
	protected static readonly List<string> Log = new List<string>();

	protected Game()
	{
		Log.Clear();
		Engine.Log = Log.Add;
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt"));
		PlayerPrefs.Reload();
		PlayerPrefs.DeleteAll();
		Launch();
	}

	// The game's statics as a new process has them, taken before any test runs.
	static readonly Dictionary<FieldInfo, object> statics = new Dictionary<FieldInfo, object>();

	static Game()
	{
		foreach (Type t in typeof(MainMenuControl).Assembly.GetTypes())
			if (!t.IsGenericTypeDefinition)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) statics[f] = f.GetValue(null);
	}

	// A new process on the same PlayerPrefs: the game's statics start over, scene 0 loads.
	protected static void Launch()
	{
		Engine.Reset();
		foreach (KeyValuePair<FieldInfo, object> kv in statics)
		{
			object v = kv.Value;
			if (v is Array) v = ((Array)v).Clone();
			else if (v is System.Collections.IList) v = Activator.CreateInstance(v.GetType(), v);
			kv.Key.SetValue(null, v);
		}
		Application.platform = RuntimePlatform.Android;
		Scenes.Register();
		Engine.LoadScene(0);
	}

	// A later launch: the intro can be skipped and the day's bonus is taken; then the idle menu.
	protected static void ToMenu()
	{
		PlayerPrefs.SetInt("firstOpen", 1);
		if (!PlayerPrefs.HasKey("saleStart")) Platform.FirstStartSale();
		Platform.CheckDailyBonus();
		Launch();
		Wait(0.3f);
		Tap("blackScreen");
		Wait(1.2f);
	}

	protected static void ToGarage() { ToMenu(); Tap("bt_Play"); Wait(1.6f); }
	protected static void ToMap() { ToGarage(); Tap("bt_Go"); Wait(0.1f); }
	protected static void ToLevel(int level) { ToMap(); Tap("bt_chooseLevel" + level); Wait(0.6f); }

	// A run of level 0, one way; the tutorial is over unless the test wants it.
	protected static void ToRun(bool tutorial = false)
	{
		if (!tutorial) PlayerPrefs.SetInt("FirstOpenGame", 1);
		ToLevel(0);
		Tap("bt_OneWay");
		Wait(0.6f);
	}

	protected static void Money(int coins) { GlobalInf.money = coins; PlayerPrefs.SetInt("money", coins); }
	protected static int Logged(string call) { return Log.FindAll(l => l.StartsWith("android: " + call)).Count; }

	protected static void Wait(float s) { Player.Wait(s); }
	protected static void Tap(string name) { Player.Tap(name); Wait(0.06f); }
	protected static void Key(KeyCode k) { Player.Key(k); }
	protected static bool Shown(string name) { return Engine.Find(name) != null; }
	protected static string Text(string name) { return Engine.Find(name).guiText.text; }
	protected static T Get<T>() where T : Component { foreach (T c in Engine.Active<T>()) return c; return null; }
}
