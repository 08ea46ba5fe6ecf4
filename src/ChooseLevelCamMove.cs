using UnityEngine;

/// <summary>
/// Moves the menu camera over the map: while lerpCam it goes from camStartPos to target as
/// lerpPercent runs from 0 to 1.
/// </summary>
public class ChooseLevelCamMove : MonoBehaviour {
	public bool lerpCam = false;
	public bool lockCamera = false;
	public float lerpPercent = 0f;
	public float lerpSpeed = 2f;
	public Vector3 camStartPos;
	public Vector3 target;

	void Update(){
		if(lerpCam){
			lerpPercent = Mathf.Clamp01(lerpPercent + Time.deltaTime*lerpSpeed);
			GlobalInf.chooseCarCam.position = Vector3.Lerp(camStartPos, target, lerpPercent);
			if(lerpPercent >= 1f){
				lerpCam = false;
			}
		}
	}
}
