// What Unity would load from the project's scene and prefab files, which are not written here:
// the objects, their scripts and the values and references of the scripts' public fields. Every
// picture is blank. Objects are named after the field that holds them.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static int cell;

	public static void Register()
	{
		LayerMask.layers["LoadPathCol"] = 8;
		LayerMask.layers["AICar"] = 9;
		Engine.scenes[0] = Loader;
		Engine.scenes[1] = Menu;
		Engine.scenes[2] = Run;
		Engine.scenes[3] = Prototype;
		Resources.prefabs["UI/Options"] = Options;
		Resources.prefabs["UI/PaySence"] = PaySence;
		Resources.prefabs["UI/BuyHartSence"] = BuyHart;
		Resources.prefabs["UI/DailyBonus"] = DailyBonus;
		Resources.prefabs["UI/Sale"] = Sale;
		Resources.prefabs["UI/Credits"] = () => Make<CreditsController>("Credits", null).gameObject;
		Resources.prefabs["UI/Rate"] = () => Make<RateController>("Rate", null).gameObject;
		Resources.prefabs["UI/Course"] = Course;
		Resources.prefabs["UI/EndUI"] = EndUI;
	}

	// ---- helpers ----

	// A new object at local position at under parent, as a scene file places it.
	public static GameObject Obj(string name, Transform parent, Vector3 at = default(Vector3))
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		g.transform.localPosition = at;
		return g;
	}

	// A blank picture; it takes no taps.
	public static GameObject Pic(string name, Transform parent)
	{
		GameObject g = Obj(name, parent);
		g.AddComponent<GUITexture>();
		return g;
	}

	public static GUIText Text(string name, Transform parent)
	{
		return Obj(name, parent).AddComponent<GUIText>();
	}

	// A tappable picture: each button gets a small spot of the screen of its own.
	public static T Button<T>(string name, Transform parent) where T : Component, new()
	{
		GameObject g = Obj(name, parent);
		g.AddComponent<GUITexture>().pixelInset = new Rect(4 + cell % 78 * 10, 460 - cell / 78 % 26 * 10, 6, 6);
		cell++;
		T b = g.AddComponent<T>();
		if (b is MonoBehaviour) Fill(b);
		return b;
	}

	public static T Make<T>(string name, Transform parent, Vector3 at = default(Vector3)) where T : Component, new()
	{
		T c = Obj(name, parent, at).AddComponent<T>();
		Fill(c);
		return c;
	}

	public static List<T> Buttons<T>(string name, Transform parent, int n) where T : Component, new()
	{
		List<T> l = new List<T>();
		for (int i = 0; i < n; i++) l.Add(Button<T>(name + i, parent));
		return l;
	}

	public static List<GameObject> Pics(string name, Transform parent, int n)
	{
		List<GameObject> l = new List<GameObject>();
		for (int i = 0; i < n; i++) l.Add(Pic(name + i, parent));
		return l;
	}

	static readonly MethodInfo addComponent = typeof(GameObject).GetMethod("AddComponent");

	// Fills each empty public field of a picture, text, sound, button, lives row or coins line with
	// a child named after the field. References to other scripts are the scene's to set.
	public static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			object v = f.GetValue(c);
			if (v != null && !(v is UnityEngine.Object && (UnityEngine.Object)v == null)) continue;
			if (t == typeof(GameObject)) f.SetValue(c, Pic(f.Name, c.transform));
			else if (t == typeof(MyButton)) f.SetValue(c, Button<MyButton>(f.Name, c.transform));
			else if (t == typeof(GameButton)) f.SetValue(c, Button<GameButton>(f.Name, c.transform));
			else if (t == typeof(HartUIController) || t == typeof(MoneyUIController) || t.Namespace == "UnityEngine" && t.IsSubclassOf(typeof(Component)) && t != typeof(Transform))
			{
				Component n = (Component)addComponent.MakeGenericMethod(t).Invoke(Obj(f.Name, c.transform), null);
				if (n is MonoBehaviour) Fill(n);
				f.SetValue(c, n);
			}
		}
		if (c is HartUIController) ((HartUIController)c).harts = Pics("hart", c.transform, 5);
	}

	static void Audio()
	{
		AudioController a = Make<AudioController>("audio", null);
		a.effect_BtnChooseLevel.length = 0.5f;
		a.music_Menu.loop = true;
	}

	// ---- scene 0: the loader ----

	static void Loader()
	{
		cell = 0;
		Make<LoadingController>("loading", null);
		Pic("loadingPic", null).AddComponent<PicFitScreen>();
	}
}
