using UnityEngine;

/// <summary>
/// One level on the map: its dot, the circle round it and its lock.
/// </summary>
public class LevelInfo : MonoBehaviour {
	public GameObject dot;
	public GameObject outCircle;
	public GameObject lockIcon;
	public bool isLock = true;
}
