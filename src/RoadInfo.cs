using UnityEngine;

public enum ROADTYPE { STRAIGHT, LEFT, RIGHT, DIVIDE, NARROW }

/// <summary>
/// One piece of road: its kind and the blue picture that marks a stage's end.
/// </summary>
public class RoadInfo : MonoBehaviour {
	public ROADTYPE roadType;
	public GameObject bluePix;

	public void SetBluePix(){
		bluePix.SetActiveRecursively(true);
	}
}
