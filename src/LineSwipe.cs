using UnityEngine;

/// <summary>
/// The lines that mark the picked level on the map.
/// </summary>
public class LineSwipe : MonoBehaviour {

	public void LockToLevel(Transform dot){
		transform.position = dot.position;
		gameObject.SetActiveRecursively(true);
	}

	public void backToSwipe(){
		gameObject.SetActiveRecursively(false);
	}
}
