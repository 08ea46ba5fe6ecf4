/*
 * Each frame polls the option buttons, writes any change to GlobalInf and PlayerPrefs at once, and
 * calls Reset to redraw the marks and volume numbers from those values. Whether btControl is set
 * decides where return goes: back to the run's pause screen, or else to the main menu. The credits
 * screen is loaded from Resources and stops this Update until creditsFlag clears.
 */
using UnityEngine;

/// <summary>
/// The options screen, opened from the main menu (mainCtrl) or from the pause menu of a run
/// (btControl): control style, sound and music on or off with their volume lines, and credits.
/// </summary>
public class OptionController : MonoBehaviour {
	public MainMenuControl mainCtrl;
	public ButtonController btControl;
	public bool inGame = false;
	public bool creditsFlag = false;
	public string creditsSource = "UI/Credits";

	public MyButton bt_chooseStyle0;
	public MyButton bt_chooseStyle1;
	public MyButton bt_sound;
	public MyButton bt_music;
	public MyButton bt_soundLine;
	public MyButton bt_musicLine;
	public MyButton bt_credits;
	public MyButton bt_return;

	public GameObject style0Mark;
	public GameObject style1Mark;
	public GameObject soundOff;
	public GameObject musicOff;
	public GUIText soundVal;
	public GUIText musicVal;

	/// <summary>
	/// Draws only from GlobalInf and PlayerPrefs, so every handler calls it after a change; both
	/// volumes show 100 until one is stored.
	/// </summary>
	public void Reset(){
		style0Mark.SetActiveRecursively(GlobalInf.controlStyle == 0);
		style1Mark.SetActiveRecursively(GlobalInf.controlStyle == 1);
		soundOff.SetActiveRecursively(GlobalInf.soundFlag == 0);
		musicOff.SetActiveRecursively(GlobalInf.musicFlag == 0);
		soundVal.text = string.Empty + PlayerPrefs.GetInt("soundVal", 100);
		musicVal.text = string.Empty + PlayerPrefs.GetInt("musicVal", 100);
	}

	void Update(){
		if(creditsFlag){
			return;
		}
		// If both style buttons click in one frame, style 0 wins and both are cleared; a run's
		// ButtonController is told so its controls switch at once.
		if(bt_chooseStyle0.isClick || bt_chooseStyle1.isClick){
			GlobalInf.controlStyle = bt_chooseStyle0.isClick ? 0 : 1;
			bt_chooseStyle0.isClick = bt_chooseStyle1.isClick = false;
			PlayerPrefs.SetInt("controlStyle", GlobalInf.controlStyle);
			if(btControl != null){
				btControl.SetControlStyle();
			}
			Reset();
		}
		if(bt_sound.isClick){
			bt_sound.isClick = false;
			// 1 - flag turns 0 into 1 and 1 into 0.
			GlobalInf.soundFlag = 1 - GlobalInf.soundFlag;
			PlayerPrefs.SetInt("soundFlag", GlobalInf.soundFlag);
			Reset();
		}
		if(bt_music.isClick){
			bt_music.isClick = false;
			GlobalInf.musicFlag = 1 - GlobalInf.musicFlag;
			PlayerPrefs.SetInt("musicFlag", GlobalInf.musicFlag);
			if(GlobalInf.musicFlag == 1){
				AudioController.playMusic(AudioName.music_Menu);
			}else{
				AudioController.stopSound(AudioName.music_Menu);
			}
			Reset();
		}
		if(bt_soundLine.isClick){
			bt_soundLine.isClick = false;
			int v = LineValue(bt_soundLine);
			PlayerPrefs.SetInt("soundVal", v);
			AudioController.setEffectVolume(v/100f);
			Reset();
		}
		if(bt_musicLine.isClick){
			bt_musicLine.isClick = false;
			int v = LineValue(bt_musicLine);
			PlayerPrefs.SetInt("musicVal", v);
			AudioController.setMusicVolume(v/100f);
			Reset();
		}
		if(bt_credits.isClick){
			bt_credits.isClick = false;
			creditsFlag = true;
			// Every button is disabled and the rest of the frame is skipped; while creditsFlag
			// stays set, Update returns at its top.
			CreditsController credits = ((GameObject)Instantiate(Resources.Load(creditsSource))).GetComponent<CreditsController>();
			credits.optCtl = this;
			bt_chooseStyle0.state = bt_chooseStyle1.state = bt_credits.state = bt_music.state = ButtonState.Disable;
			bt_musicLine.state = bt_return.state = bt_sound.state = bt_soundLine.state = ButtonState.Disable;
			return;
		}
		// The Back key (Escape) counts as a return press; it is not seen while credits are open.
		if(Input.GetKeyDown(KeyCode.Escape)){
			bt_return.isClick = true;
		}
		if(bt_return.isClick){
			bt_return.isClick = false;
			PlayerPrefs.Save();
			// Opened from a run's pause menu: the pause screen comes back with its enter
			// animation, given the real-time clock, and the banner shows again.
			if(btControl != null){
				btControl.optFLag = false;
				btControl.pauseSence.SetActiveRecursively(true);
				btControl.pauseSence.animation.Play("pauseEnter");
				btControl.PlayAnimi("pauseEnter", Time.realtimeSinceStartup);
				Platform.showFeatureView(FeatureViewPosType.MIDDLE);
			}else{
				mainCtrl.optFlag = false;
				mainCtrl.optblack.SetActiveRecursively(false);
				mainCtrl.line.animation.Play("lineEnter");
			}
			// The save above keeps every change made here; the screen is then destroyed and assets
			// no longer referenced are unloaded.
			Destroy(gameObject);
			Resources.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// Where the line was tapped, from 0 at its left end to 100 at its right.
	/// </summary>
	int LineValue(MyButton line){
		// Uses the mouse x against the line's screen rect: with x 100 and width 200, a tap at 150
		// gives 25; taps past either end clamp to 0 or 100.
		Rect r = line.guiTexture.GetScreenRect();
		return (int)Mathf.Clamp((Input.mousePosition.x - r.x)/r.width*100f, 0f, 100f);
	}
}
