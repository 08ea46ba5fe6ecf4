using UnityEngine;

public enum ButtonState { Normal, Disable }

/// <summary>
/// A picture that can be tapped: isClick is set when a touch begins and ends on its GUITexture (off
/// Android, a left click), unless the button is disabled. The reader clears isClick.
/// </summary>
public class MyButton : MonoBehaviour {
	public bool isClick = false;
	public ButtonState state = ButtonState.Normal;
	bool pressed = false;

	void Update(){
		if(state == ButtonState.Disable){
			pressed = false;
			return;
		}
		if(Application.platform == RuntimePlatform.Android){
			for(int i=0;i<Input.touchCount;i++){
				Touch touch = Input.GetTouch(i);
				bool on = guiTexture.HitTest(touch.position);
				if(touch.phase == TouchPhase.Began){
					pressed = on;
				}else if(touch.phase == TouchPhase.Ended){
					isClick |= pressed && on;
					pressed = false;
				}
			}
		}else{
			bool on = guiTexture.HitTest(Input.mousePosition);
			if(Input.GetMouseButtonDown(0)){
				pressed = on;
			}
			if(Input.GetMouseButtonUp(0)){
				isClick |= pressed && on;
				pressed = false;
			}
		}
	}
}
