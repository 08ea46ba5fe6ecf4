using UnityEngine;

/// <summary>
/// A pedal or steering button: inBtn is true while a touch is on it.
/// </summary>
public class GameButton : MonoBehaviour {
	public bool inBtn = false;

	void Update(){
		inBtn = false;
		for(int i=0;i<Input.touchCount;i++){
			Touch touch = Input.GetTouch(i);
			if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && guiTexture.HitTest(touch.position)){
				inBtn = true;
			}
		}
	}
}
