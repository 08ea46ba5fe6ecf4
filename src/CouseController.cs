/*
 * Runs the first-play tutorial as an integer state machine stepped in Update. Each stage first
 * sets up: it freezes time, locks the HUD through ButtonController.blackFlag and shows one panel.
 * It then waits for that stage's OK button, and after closing, ChangeStateNum moves to the next
 * stage one second later with time running. The stages run middle (0–2), right steering (3–5),
 * left steering (6–8), crash (9–10) and truck (11), and then the object destroys itself.
 */
using UnityEngine;

public class CouseController : MonoBehaviour {

	public GameObject leftObj;
	public GameObject rightObj;
	public GameObject middleObj;
	public GameObject truckObj;
	public GameObject crashObj;
	public GUITexture leftBlack;
	public GUITexture rightBlack;
	/// <summary>
	/// −1 matches no branch, so nothing runs until a caller sets a state.
	/// </summary>
	public int couseState=-1;
	public float startTime;

	public GameObject wordMid;
	public GameObject wordLeft;
	public GameObject wordRight;
	public GameObject midPic;

	public GameObject brake;
	public GameObject acc;

	public ButtonController btCtl;

	/// <summary>
	/// Target state that ChangeStateNum applies when Invoke fires.
	/// </summary>
	public int stateNum;

	public MyButton bt_check;
	public MyButton bt_checkRight;
	public MyButton bt_checkLeft;
	public MyButton bt_crashOk;
	public MyButton bt_truckOk;

	public bool flashLeft=false;
	public bool flashRight=false;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Setup for state 0, used when a caller starts at 0 rather than at 1.
		if(couseState==0){
			couseState=1;
			Time.timeScale=0;
			btCtl.blackFlag = true;
			StartMid();
		}

		// Time runs again before the Invoke, so the next stage appears after one second of game
		// play.
		if(couseState==1 && bt_check.isClick){
			bt_check.isClick=false;
			couseState=2;
			Time.timeScale=1;
			CloseCourse();
			stateNum=3;
			Invoke ("ChangeStateNum",1);
		}

		if(couseState==3){
			Time.timeScale=0;
			btCtl.blackFlag = true;
			StartRight();
			couseState=4;
			startTime = Time.realtimeSinceStartup;
		}
		if(couseState==4){
			if(bt_checkRight.isClick){
				bt_checkRight.isClick=false;
				couseState=5;
				Time.timeScale=1;
				CloseCourse();
				stateNum=6;
				Invoke ("ChangeStateNum",1);
			}else if(Time.realtimeSinceStartup - startTime >0.3f){
				flashLeft = !flashLeft;
				startTime = Time.realtimeSinceStartup;
				if(flashLeft){
					rightBlack.color = new Color(rightBlack.color.r,rightBlack.color.g,rightBlack.color.b,0.156f);
				}else{
					rightBlack.color = new Color(rightBlack.color.r,rightBlack.color.g,rightBlack.color.b,0.31f);
				}
			}
		}

		if(couseState==6){
			Time.timeScale=0;
			btCtl.blackFlag = true;
			StartLeft();
			couseState=7;
			startTime = Time.realtimeSinceStartup;
		}
		if(couseState==7){
			if(bt_checkLeft.isClick){
				bt_checkLeft.isClick=false;
				couseState=8;
				Time.timeScale=1;
				CloseCourse();
				stateNum=9;
				Invoke ("ChangeStateNum",1);
			}else if(Time.realtimeSinceStartup - startTime >0.3f){
				flashLeft = !flashLeft;
				startTime = Time.realtimeSinceStartup;
				if(flashLeft){
					leftBlack.color = new Color(leftBlack.color.r,leftBlack.color.g,leftBlack.color.b,0.156f);
				}else{
					leftBlack.color = new Color(leftBlack.color.r,leftBlack.color.g,leftBlack.color.b,0.31f);
				}
			}
		}

		// The crash panel freezes time without setting blackFlag.
		if(couseState==9){
			crashObj.SetActiveRecursively(true);
			Time.timeScale=0;
			couseState = 10;
		}
		if(couseState==10 && bt_crashOk.isClick){
			bt_crashOk.isClick=false;
			crashObj.SetActiveRecursively(false);
			truckObj.SetActiveRecursively(true);
			couseState=11;
		}
		// Finishing records FirstOpenGame=1 and re-enables pausing. It also releases the
		// tutorial's assets and restores timeScale 1.
		if(couseState==11 && bt_truckOk.isClick){
			bt_truckOk.isClick = false;
			truckObj.SetActiveRecursively(false);
			couseState = 12;
			Destroy(gameObject);
			Resources.UnloadUnusedAssets();
			btCtl.courseFlag=false;
			PlayerPrefs.SetInt("FirstOpenGame",1);
			btCtl.disablePause=false;
			Time.timeScale = 1;
			GlobalInf.popSale = true;
		}
	}

	/// <summary>
	/// Each Start helper shows one panel and hides the other four.
	/// </summary>
	public void StartLeft(){
		leftObj.SetActiveRecursively(true);
		rightObj.SetActiveRecursively(false);
		middleObj.SetActiveRecursively(false);
		truckObj.SetActiveRecursively(false);
		crashObj.SetActiveRecursively(false);
	}

	public void StartRight(){
		rightObj.SetActiveRecursively(true);
		leftObj.SetActiveRecursively(false);
		middleObj.SetActiveRecursively(false);
		truckObj.SetActiveRecursively(false);
		crashObj.SetActiveRecursively(false);
	}

	public void StartMid(){
		leftObj.SetActiveRecursively(false);
		rightObj.SetActiveRecursively(false);
		middleObj.SetActiveRecursively(true);
		truckObj.SetActiveRecursively(false);
		crashObj.SetActiveRecursively(false);
	}

	/// <summary>
	/// Hides every panel and lifts the HUD lock. Time is left for the caller to restore.
	/// </summary>
	public void CloseCourse(){
		leftObj.SetActiveRecursively(false);
		middleObj.SetActiveRecursively(false);
		rightObj.SetActiveRecursively(false);
		truckObj.SetActiveRecursively(false);
		crashObj.SetActiveRecursively(false);
		btCtl.blackFlag=false;
	}

	public void ChangeStateNum(){
		couseState = stateNum;
	}
}
