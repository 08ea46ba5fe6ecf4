using UnityEngine;

/// <summary>
/// A colour or wheel button of the garage; its lock picture shows while it is locked.
/// </summary>
public class LockButton : MyButton {
	public bool isLocked = false;
	public GameObject lockPic;
}
