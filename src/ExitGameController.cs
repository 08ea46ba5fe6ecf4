using UnityEngine;

/// <summary>
/// The exit question of the main menu. The menu opens it with Back and calls Reset; Back again, or
/// no, closes it and frees the menu; yes quits.
/// </summary>
public class ExitGameController : MonoBehaviour {
	public MyButton bt_yes;
	public MyButton bt_no;
	public MainMenuControl mainCtl;
	bool showing = false;

	public void Reset(){
		// The menu calls Reset on each Back press while it is idle, so a second one answers no.
		if(showing){
			bt_no.isClick = true;
		}
		showing = true;
	}

	void Update(){
		if(bt_yes.isClick){
			bt_yes.isClick = false;
			Application.Quit();
		}
		if(bt_no.isClick){
			bt_no.isClick = false;
			showing = false;
			mainCtl.mainBlackFLag = false;
			mainCtl.optblack.SetActiveRecursively(false);
			mainCtl.bt_Play.state = ButtonState.Normal;
			mainCtl.bt_MoreGames.state = ButtonState.Normal;
			mainCtl.bt_Options.state = ButtonState.Normal;
			mainCtl.bt_rate.state = ButtonState.Normal;
			mainCtl.bt_Sale.state = ButtonState.Normal;
			gameObject.SetActiveRecursively(false);
		}
	}
}
