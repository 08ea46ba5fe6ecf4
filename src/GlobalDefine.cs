using UnityEngine;

/// <summary>
/// The pictures are laid out for an 800x480 screen; screenScale stretches them to the real one.
/// </summary>
public static class GlobalDefine {
	public static Vector2 screenScale = new Vector2(1f, 1f);
	public static bool smallPhone = false;

	public static void init(){
		screenScale = new Vector2(Screen.width/800f, Screen.height/480f);
		smallPhone = Screen.width < 800;
	}
}
