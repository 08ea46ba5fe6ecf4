// Scene 2, the run, and scene 3, the prototype pieces (see Scenes.cs).
using UnityEngine;

public static partial class Scenes
{
	static void Run() { cell = 0; Audio(); }
	static void Prototype() { cell = 0; }
	static GameObject Course() { return Make<CouseController>("course", null).gameObject; }
	static GameObject EndUI() { return Make<EndUIController>("endUI", null).gameObject; }
}
