/*
 * Closes the credits panel when its close button or Escape is used. It clears creditsFlag on the
 * option controller, puts the listed option buttons back to Normal and destroys itself.
 */
using UnityEngine;

public class CreditsController : MonoBehaviour {

	public MyButton bt_close;
	public OptionController optCtl;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			bt_close.isClick = true;
		}
		if(bt_close.isClick){
			bt_close.isClick = false;
			optCtl.creditsFlag = false;
			
			optCtl.bt_chooseStyle0.state = ButtonState.Normal;
			optCtl.bt_chooseStyle1.state = ButtonState.Normal;
			optCtl.bt_credits.state = ButtonState.Normal;
			optCtl.bt_music.state = ButtonState.Normal;
			optCtl.bt_musicLine.state = ButtonState.Normal;
			optCtl.bt_return.state = ButtonState.Normal;
			optCtl.bt_sound.state = ButtonState.Normal;
			optCtl.bt_soundLine.state = ButtonState.Normal;
			
			Destroy (gameObject);
			Resources.UnloadUnusedAssets();
		}
	}
}
