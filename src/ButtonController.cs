/*
 * Drives the in-game HUD every frame: it turns on-screen button flags into the player car's
 * throttle and steering states, and runs the pause, options, tutorial, continue-offer and
 * end-screen overlays. Buttons report taps through an isClick flag that Update reads and then
 * clears. blackFlag works as a shared modal lock: while it is true, pause and view clicks are
 * dropped and car input is not updated. Pausing sets Time.timeScale to 0, so the pause panel's
 * animations are stepped by hand from Time.realtimeSinceStartup through PlayAnimi. The tutorial,
 * pay, option and end-screen objects it loads from Resources each get a back-reference to this
 * component.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour {

	public GameButton bt_accelate;
	public GameButton bt_barking;
	public MyButton bt_Pause;
	public MyButton bt_Resume;
	public MyButton bt_Main;
	public MyButton bt_Option;
	public MyButton changeView;
	public MyButton bt_Continue;
	public MyButton bt_ContinueClose;
	/// <summary>
	/// True means the far view: camera height 6, fog shown and mvPlaceAI.DISTANCE 105. False means
	/// height 10 and DISTANCE 55.
	/// </summary>
	public bool viewFlag = false;
	public bool pauseFlag = false;
	public bool animiPlayFlag = false;
	public CtrlPlayerCar playerCar;
	public GameController gameController;
	public CamSmoothFollow camFRoad;
	public CamSmoothFollow camFCar;
	public GameObject fog;
	public GameObject blackPix;
	/// <summary>
	/// Modal lock. While it is true, Update discards pause and view-change clicks and leaves the
	/// car's input states untouched.
	/// </summary>
	public bool blackFlag = false;
	public GameObject pauseSence;
	/// <summary>
	/// Real time at which the hand-stepped pause-panel animation started. Update subtracts it from
	/// Time.realtimeSinceStartup to get the clip time.
	/// </summary>
	public float stTime;
	public float norTime;
	public string animiName;

	/// <summary>
	/// Continue-offer state machine: START (enter animation; the countdown starts once it has
	/// ended) -&gt; COUNT -&gt; EXIT -&gt; end screen, and NONE while no offer runs.
	/// </summary>
	public REPAIRESTATE repaireState = REPAIRESTATE.NONE;
	/// <summary>
	/// True means the next repair request shows the continue offer. DelayRepaire sets it to false,
	/// so a second request in the same run goes straight to the end screen.
	/// </summary>
	public bool repaireOnceFlag = false;
	public bool repaireAnimiFlag = false;
	public GameObject repaireSence;
	public GameObject nums;
	public string paySenceSource;
	public PaySenceController payCtl;

	public GUITexture blueLine;
	public GameObject littleCar;

	public GUIText level;

	public GameObject gameUI;

	public EndUIController endUICtl;
	public string endUIResource;

	public string optSource;
	public OptionController optCtl;
	public bool optionFlag = false;

	public MovePlaceAI mvPlaceAI;

	public GameObject blackPix_hart;
	/**
	 * 当pauseSence打开后此标志为true；表示暂停界面的resume和option可以被点击
	 * */
	public bool exitPauseFlag = false;

	/// <summary>
	/// Setting this makes the next Update spawn the tutorial prefab and clear the flag again.
	/// </summary>
	public bool courseFlag = false;
	public string courseSource;
	public CouseController course;
	/// <summary>
	/// While true, a pause click is consumed and ignored. The tutorial sets it and clears it when
	/// it finishes.
	/// </summary>
	public bool disablePause = false;

	public GameObject accPic;
	public GameObject accTouchPic;
	public GameObject brakePic;
	public GameObject brakeTouchPic;
	public GameObject leftPic;
	public GameObject leftTouchPic;
	public GameObject rightPic;
	public GameObject rightTouchPic;

	/// <summary>
	/// Countdown ticks still to sound. It is set to 2 when counting starts and lowered once per
	/// tick.
	/// </summary>
	public int countnum;
	public bool playBrake = false;
	public bool playAcc = false;

	public GameObject moneyNum;

	public float repaireAnimiTime;

	/// <summary>
	/// Set when options are opened from the pause panel. Escape then leaves bt_Resume unclicked
	/// instead of resuming. It is separate from optionFlag, which only waits for the exit
	/// animation.
	/// </summary>
	public bool optFLag = false;

	public GameObject brakPic;//left:(0.08,0.1,-1) right:(0.68,0.1,-1)
	public GameButton bt_left;//左
	public GameButton bt_right;//右

	public GameObject leftArrow;
	public GameObject rightArrow;

	public GameObject changeStageNum;
	/// <summary>
	/// Freezes the progress bar once progress passes 0.99. ChangeLevel clears it.
	/// </summary>
	public bool stopMoveLittleCar;

	/// <summary>
	/// Ensures upRoad.SetBluePix runs only once per level. ChangeLevel clears it.
	/// </summary>
	public bool blueFlag=false;
	public GameObject passLvAnimi;
	public GUIText passLvVal;

	// Use this for initialization
	void Start () {
	
	}
	
	void Awake(){
		// The HUD is shown and the pause, dimming and continue-offer overlays start hidden.
		// repaireOnceFlag starts true, so the first crash gets a continue offer.
		gameUI.SetActiveRecursively(true);
		repaireState = REPAIRESTATE.NONE;
		repaireOnceFlag = true;
		pauseSence.SetActiveRecursively(false);
		blackPix.SetActiveRecursively(false);
		repaireSence.SetActiveRecursively(false);
		blackFlag = false;
		// The stored control style (default 0) must be read before SetControlStyle lays out the
		// buttons for it.
		GlobalInf.controlStyle = PlayerPrefs.GetInt("controlStyle",0);
		SetControlStyle();
	}
	
	// Update is called once per frame
	void Update () {
		// This sets the tutorial's state to 1 directly, so it waits for its first OK button. Its
		// own state-0 setup is skipped because that setup (time frozen, HUD locked, middle panel
		// shown) has already been done here.
		if(courseFlag){
			courseFlag=false;
			GameObject obj = Instantiate(Resources.Load(courseSource)) as GameObject;
			course = obj.GetComponent<CouseController>();
			course.btCtl = this;
			course.gameObject.SetActiveRecursively(true);
			Time.timeScale = 0;
			blackFlag = true;
			course.StartMid();
			course.couseState = 1;
			disablePause = true;
		}
		// The progress bar is updated every frame, even while paused or locked.
		MoveLittleCar();
		// Escape is mapped onto button flags so it takes the same path as a tap. With the pause
		// panel open it resumes, unless options were opened from that panel. Otherwise it requests
		// a pause, which the lock or disablePause can still drop.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(exitPauseFlag){
				if(optFLag){
					bt_Resume.isClick=false;
				}else{
					bt_Resume.isClick=true;
				}
			}else{
				bt_Pause.isClick=true;
			}
		}
		if(blackFlag==false){
			if(bt_Pause.isClick){//Pause
				bt_Pause.isClick=false;
				if(disablePause){
					return;
				}
				// Game time stops here. The panel's enter animation is then advanced from real
				// time by the PlayAnimi block further down.
				Time.timeScale = 0;
				norTime = 0;
				exitPauseFlag = true;
				pauseSence.SetActiveRecursively(true);
				pauseSence.animation.Play("pauseEnter");
				this.PlayAnimi("pauseEnter",Time.realtimeSinceStartup);
				blackPix.SetActiveRecursively(true);
				blackFlag = true;
				Platform.showFeatureView(FeatureViewPosType.MIDDLE);
				AudioController.pauseSounds();
			}
			// This toggles between the far and near views, with the same values as SetView, and
			// also stores the choice. viewStyle 0 is far and 1 is near.
			if(changeView.isClick){//changView
				changeView.isClick=false;
				if(viewFlag==false){
					PlayerPrefs.SetInt("viewStyle",0);
					viewFlag = true;
					camFCar.height=6;
					camFRoad.height=6;
					fog.animation.Play("fogAppear");
					mvPlaceAI.DISTANCE = 105;
					Platform.flurryEvent_onSightStyle(0);
				}else{
					PlayerPrefs.SetInt("viewStyle",1);
					viewFlag = false;
					camFCar.height=10;
					camFRoad.height=10;
					fog.animation.Play("fogDispear");
					mvPlaceAI.DISTANCE = 55;
					Platform.flurryEvent_onSightStyle(1);
				}
			}
			// Pedal and steering input is applied only on Android. If both pedals are held, brake
			// wins. If neither is held, the state returns to NORMAL.
			if(Application.platform==RuntimePlatform.Android){
				if(bt_barking.inBtn){
					brakeTouchPic.SetActiveRecursively(true);
					brakePic.SetActiveRecursively(false);
					playerCar.vState = VERTICALSTATE.BARKING;
				}else if(bt_accelate.inBtn){
					accPic.SetActiveRecursively(false);
					accTouchPic.SetActiveRecursively(true);
					playerCar.vState = VERTICALSTATE.ACCELERATE;
				}else{
					brakePic.SetActiveRecursively(true);
					brakeTouchPic.SetActiveRecursively(false);
					accPic.SetActiveRecursively(true);
					accTouchPic.SetActiveRecursively(false);
					playerCar.vState = VERTICALSTATE.NORMAL;
				}
				// Each pedal that is not held gets its idle icon back, whichever branch ran above.
				// For example, holding accelerate after releasing brake restores the brake icon,
				// which the accelerate branch never touches.
				if(!bt_barking.inBtn){
					brakePic.SetActiveRecursively(true);
					brakeTouchPic.SetActiveRecursively(false);
				}
				if(!bt_accelate.inBtn){
					accPic.SetActiveRecursively(true);
					accTouchPic.SetActiveRecursively(false);
				}
				// The touch icons swap only in control style 1, where the steering buttons are
				// visible. hState is set in either style.
				if(bt_left.inBtn){
					if(GlobalInf.controlStyle==1){
						leftPic.SetActiveRecursively(false);
						leftTouchPic.SetActiveRecursively(true);
						rightPic.SetActiveRecursively(true);
						rightTouchPic.SetActiveRecursively(false);
					}
					playerCar.hState = HORIZONTALSTATE.LEFT;
				}else if(bt_right.inBtn){
					if(GlobalInf.controlStyle==1){
						leftPic.SetActiveRecursively(true);
						leftTouchPic.SetActiveRecursively(false);
						rightPic.SetActiveRecursively(false);
						rightTouchPic.SetActiveRecursively(true);
					}
					playerCar.hState = HORIZONTALSTATE.RIGHT;
				}else{
					if(GlobalInf.controlStyle==1){
						leftPic.SetActiveRecursively(true);
						leftTouchPic.SetActiveRecursively(false);
						rightPic.SetActiveRecursively(true);
						rightTouchPic.SetActiveRecursively(false);
					}
					playerCar.hState = HORIZONTALSTATE.FORWARD;
				}
			}
		}else{
			// While locked, these clicks are thrown away rather than queued, so they do not fire
			// when the lock lifts.
			bt_Pause.isClick = false;
			changeView.isClick=false;
		}
		
		
		// Each frame the clip is sampled at the elapsed real time, with weight 1 and enabled. The
		// flag clears once the elapsed time reaches the clip length, but that frame still sets the
		// time. For example, a 0.5 s clip started at 10.0 is last set to 0.6 at real time 10.6.
		if(animiPlayFlag){
			if(Time.realtimeSinceStartup - stTime >= pauseSence.animation[animiName].length){
				animiPlayFlag = false;
			}
			pauseSence.animation[animiName].time = Time.realtimeSinceStartup - stTime;
			pauseSence.animation[animiName].weight = 1;
			pauseSence.animation[animiName].enabled = true;
		}
		
		
		// Resume only starts the exit animation. The panel is hidden and time restored by the next
		// block, once animiPlayFlag has dropped.
		if(bt_Resume.isClick){
			bt_Resume.isClick = false;
			pauseSence.animation.Play ("pauseExit");
			this.PlayAnimi("pauseExit",Time.realtimeSinceStartup);
			pauseFlag = true;
			exitPauseFlag = false;
			Platform.hideFeatureView();
			AudioController.resumeSounds();
		}
		// pauseFlag is raised only by resume, so this closes the pause panel, lifts the lock and
		// restores timeScale 1 only after the exit animation has finished.
		if(pauseFlag && animiPlayFlag==false){
			pauseSence.SetActiveRecursively(false);
			pauseFlag = false;
			blackPix.SetActiveRecursively(false);
			blackFlag = false;
			Time.timeScale = 1;
		}
		// timeScale is put back to 1 before loading scene 0, because Time.timeScale is global and
		// would otherwise stay at 0 after the level load.
		if(bt_Main.isClick){
			bt_Main.isClick = false;
			repaireOnceFlag = true;
			blackFlag = false;
			GlobalInf.isReturnBack = true;
			Time.timeScale = 1;
			GlobalInf.loadFlag = true;
			GlobalInf.nextSence = 1;
			Application.LoadLevel(0);
			Platform.hideFeatureView();
			exitPauseFlag = false;
		}
		// The repair request is consumed here. On the first request it opens the continue offer
		// 0.8 s later through DelayRepaire. Once the offer has been used, the end screen opens at
		// once under the dimming overlay.
		if(GlobalInf.repaireFlag && repaireOnceFlag){
			GlobalInf.repaireFlag = false;
			Invoke("DelayRepaire",0.8f);
		}else if(GlobalInf.repaireFlag && repaireOnceFlag==false){
			GlobalInf.repaireFlag = false;
			repaireOnceFlag = true;
			blackPix.SetActiveRecursively(true);
			blackFlag = true;
			// The end screen's references and btController are assigned before Reset and
			// activation.
			GameObject obj = Instantiate(Resources.Load(endUIResource)) as GameObject;
			endUICtl = obj.GetComponent<EndUIController>();
			endUICtl.blackPix_hart = blackPix_hart;
			endUICtl.gameUI = gameUI;
			endUICtl.btController = this;
			endUICtl.Reset();
			endUICtl.gameObject.SetActiveRecursively(true);
			endUICtl.hartUI.ShowHart();
			if(GlobalDefine.smallPhone){
				endUICtl.moneyUI.gameObject.SetActiveRecursively(false);
			}
			endUICtl.newRecord.SetActiveRecursively(false);
			endUICtl.looseHart.SetActiveRecursively(false);
		}

		// Runs once the offer panel's enter animation has ended. It starts the countdown clip at
		// time 2 and sets countnum to 2 so that one tick sounds at time 3 and another at time 4.
		if((repaireState==REPAIRESTATE.START) && !repaireSence.animation.isPlaying){
			repaireAnimiFlag = false;
			nums.SetActiveRecursively(true);
			nums.animation.Play("countNum");
			nums.animation["countNum"].time = 2;
			AudioController.playSound(AudioName.effect_BtnChooseLevel);
			countnum = 2;
			moneyNum.SetActiveRecursively(true);
			repaireState = REPAIRESTATE.COUNT;
		}
		// Testing the 4-second mark first, guarded by countnum==1, keeps it to one tick per frame.
		// If a frame jumps from 2.9 to 4.1, only the 3-second tick sounds in that frame, and the
		// 4-second tick sounds on the next one.
		if(repaireState==REPAIRESTATE.COUNT){
			if(nums.animation["countNum"].time > 4 && countnum==1){
				countnum--;
				AudioController.playSound(AudioName.effect_BtnChooseLevel);
			}else if(nums.animation["countNum"].time > 3 && countnum==2){
				countnum--;
				AudioController.playSound(AudioName.effect_BtnChooseLevel);
			}
		}
		// The countdown clip ended without Continue being pressed, so the offer panel plays its
		// exit animation and the cost display is hidden.
		if(repaireState==REPAIRESTATE.COUNT && !nums.animation.isPlaying){
			repaireState = REPAIRESTATE.EXIT;
			AudioController.stopSound(AudioName.effect_CountNum);
			repaireSence.animation.Play("reStartExit");
			moneyNum.SetActiveRecursively(false);
		}
		// After the exit animation the offer panel is removed and the end screen is built. The
		// dimming overlay stays on from DelayRepaire.
		if(repaireState==REPAIRESTATE.EXIT && !repaireSence.animation.isPlaying){
			repaireState = REPAIRESTATE.NONE;
			repaireSence.SetActiveRecursively(false);
			AudioController.resumeSounds();
			GameObject obj = Instantiate(Resources.Load(endUIResource)) as GameObject;
			endUICtl = obj.GetComponent<EndUIController>();
			endUICtl.gameUI = gameUI;
			endUICtl.blackPix_hart = blackPix_hart;
			endUICtl.btController = this;
			endUICtl.Reset();
			endUICtl.gameObject.SetActiveRecursively(true);
			endUICtl.newRecord.SetActiveRecursively(false);
			endUICtl.looseHart.SetActiveRecursively(false);
			
			endUICtl.hartUI.ShowHart();
			if(GlobalDefine.smallPhone){
				endUICtl.moneyUI.gameObject.SetActiveRecursively(false);
			}
			repaireState = REPAIRESTATE.NONE;
		}
		if(bt_Continue.isClick){
			bt_Continue.isClick = false;
			Platform.flurryEvent_onContinue();
			// Continue costs 300 coins, saves the money and restarts the car. Otherwise the pay
			// screen opens, and the countdown position is kept in repaireAnimiTime.
			if(GlobalInf.money-300>=0){
				// Paying closes the offer and unlocks the HUD. repaireOnceFlag stays false, so the
				// next crash goes straight to the end screen.
				blackPix.SetActiveRecursively(false);
				blackFlag=false;
				repaireSence.SetActiveRecursively(false);
				playerCar.ResetCarNow();
				repaireState = REPAIRESTATE.NONE;
				GlobalInf.money-=300;
				PlayerPrefs.SetInt("money",GlobalInf.money);
				PlayerPrefs.Save();
				AudioController.playSound(AudioName.effect_ConsumeMoney);
			}else{
				// blackPix and blackFlag stay set, so the HUD remains locked while the pay screen
				// is open.
				repaireAnimiTime = nums.animation["countNum"].time;
				repaireState = REPAIRESTATE.NONE;
				GameObject obj = Instantiate(Resources.Load(paySenceSource)) as GameObject;
				payCtl = obj.GetComponent<PaySenceController>();
				payCtl.gameObject.SetActiveRecursively(true);
				payCtl.btCtl = this;
				payCtl.inGame = true;
				payCtl.continueFlag = true;
				payCtl.hartFlag=false;
				repaireSence.SetActiveRecursively(false);
			}
		}
		
		// The pause panel plays its options-exit variant. optionFlag defers creating the options
		// screen until that animation stops, and optFLag changes how Escape behaves.
		if(bt_Option.isClick){
			bt_Option.isClick = false;
			pauseSence.animation.Play ("pauseExitOpt");
			this.PlayAnimi("pauseExitOpt",Time.realtimeSinceStartup);
			optionFlag = true;
			optFLag = true;
			Platform.hideFeatureView();
		}
		
		// The pause panel is hidden before the options prefab is created and given this component.
		if(optionFlag && pauseSence.animation.isPlaying==false){
			optionFlag = false;
			pauseSence.SetActiveRecursively(false);
			GameObject obj = Instantiate(Resources.Load(optSource)) as GameObject;
			optCtl = obj.GetComponent<OptionController>();
			optCtl.btControl = this;
			optCtl.gameObject.SetActiveRecursively(true);
			optCtl.Reset();
		}
		
	}
	
	/// <summary>
	/// Opens the continue offer. It locks the HUD and marks the offer as used. The countdown and
	/// cost stay hidden until the enter animation ends, when Update moves the state on from START.
	/// </summary>
	public void DelayRepaire(){
		blackPix.SetActiveRecursively(true);
		repaireOnceFlag = false;
		blackFlag = true;
		repaireState = REPAIRESTATE.START;
		GlobalInf.repaireFlag = false;
		repaireSence.SetActiveRecursively(true);
		nums.SetActiveRecursively(false);
		moneyNum.SetActiveRecursively(false);
		repaireSence.animation.Play("reStartEnter");
		
	}
	
	/// <summary>
	/// Applies a view without writing PlayerPrefs. v==0 selects the far view; any other value
	/// selects the near view.
	/// </summary>
	public void SetView(int v){
		if(v==0){//far
			viewFlag = true;
			camFCar.height=6;
			camFRoad.height=6;
			fog.animation.Play("fogAppear");
			mvPlaceAI.DISTANCE = 105;
			Platform.flurryEvent_onSightStyle(0);
		}else{//near
			viewFlag = false;
			camFCar.height=10;
			camFRoad.height=10;
			fog.animation.Play("fogDispear");
			mvPlaceAI.DISTANCE = 55;
			Platform.flurryEvent_onSightStyle(1);
		}
	}
	
	/// <summary>
	/// Style 0 uses two wide pedal areas (350x200, scaled) and hides the steering buttons and
	/// arrows. Any other style narrows the pedals, moves them right and shows steering. Both styles
	/// reset every icon to idle. Positions are GUITexture viewport fractions.
	/// </summary>
	public void SetControlStyle(){
		if(GlobalInf.controlStyle==0){
			bt_left.gameObject.SetActiveRecursively(false);
			bt_right.gameObject.SetActiveRecursively(false);
			leftArrow.SetActiveRecursively(false);
			rightArrow.SetActiveRecursively(false);
			
			brakPic.transform.position = new Vector3(0.08f,0.1f,-1);
			bt_accelate.transform.position = new Vector3(0.57f,0,0);
			bt_barking.transform.position = new Vector3(0f,0,-1);
			bt_accelate.gameObject.guiTexture.pixelInset = new Rect(0,0,350*GlobalDefine.screenScale.x,200*GlobalDefine.screenScale.y);
			bt_barking.gameObject.guiTexture.pixelInset = new Rect(0,0,350*GlobalDefine.screenScale.x,200*GlobalDefine.screenScale.y);
			brakePic.SetActiveRecursively(true);
			brakeTouchPic.SetActiveRecursively(false);
			accPic.SetActiveRecursively(true);
			accTouchPic.SetActiveRecursively(false);
		}else{
			brakPic.transform.position = new Vector3(0.68f,0.1f,-1);
			bt_accelate.gameObject.guiTexture.pixelInset = new Rect(0,0,160*GlobalDefine.screenScale.x,200*GlobalDefine.screenScale.y);
			bt_barking.gameObject.guiTexture.pixelInset = new Rect(0,0,200*GlobalDefine.screenScale.x,200*GlobalDefine.screenScale.y);
			bt_accelate.transform.position = new Vector3(0.5f+0.325f,0,-1);
			bt_barking.transform.position = new Vector3(0.57f,0,-1);
			bt_left.gameObject.SetActiveRecursively(true);
			bt_right.gameObject.SetActiveRecursively(true);
			leftArrow.SetActiveRecursively(true);
			rightArrow.SetActiveRecursively(true);

			brakePic.SetActiveRecursively(true);
			brakeTouchPic.SetActiveRecursively(false);
			accPic.SetActiveRecursively(true);
			accTouchPic.SetActiveRecursively(false);
			leftPic.SetActiveRecursively(true);
			leftTouchPic.SetActiveRecursively(false);
			rightPic.SetActiveRecursively(true);
			rightTouchPic.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// percent is progress within the current level. For level 0 it is sumDistance over the first
	/// threshold. For levels 1–6 it is measured between the previous and current thresholds, so
	/// thresholds of 1000 and 3000 with sumDistance 2000 give 0.5. From level 7 on it repeats every
	/// 5000: 12500 gives 2.5 − 2 = 0.5.
	/// </summary>
	public void MoveLittleCar(){
		if(stopMoveLittleCar==false){
			float percent;
			if(LevelController.levelN==0){
				percent = Mathf.Clamp01(LevelController.sumDistance/LevelController.levelDistance[LevelController.levelN]);
			}else if(LevelController.levelN<7){
				percent = Mathf.Clamp01((LevelController.sumDistance-LevelController.levelDistance[LevelController.levelN-1])/(LevelController.levelDistance[LevelController.levelN]-LevelController.levelDistance[LevelController.levelN-1]));
			}else{
				percent = Mathf.Clamp01(LevelController.sumDistance/5000-(int)LevelController.sumDistance/5000);
			}
			if(percent>0.99f){
				stopMoveLittleCar=true;
			}
			if(percent>0.98f && blueFlag==false){
				blueFlag=true;
				playerCar.upRoad.SetBluePix();
			}
			// The bar width runs from 4 to 130 scaled pixels, and the little car's x runs from
			// 0.01 to 0.15, both linear in percent.
			blueLine.pixelInset = new Rect(0,0,(4f+126*percent)*GlobalDefine.screenScale.x,3*GlobalDefine.screenScale.y);
			littleCar.transform.localPosition = new Vector3(0.01f+0.14f*percent,0.82f,-1);
		}
	}
	
	//LevelController.levelN=0 1 2 3 4 5 6 
	
	public void ChangeLevel(){
		// For levels 0–6 the shown number and bonus come from levelN: levelN 2 shows "3" and adds
		// 300 to the score. From level 7 on they come from distance: sumDistance 12500 gives 3 + 2
		// = 5 and adds 500.
		if(LevelController.levelN<7){
			level.text=""+(LevelController.levelN+1);
			passLvVal.text=""+((LevelController.levelN+1)*100);
			LevelController.score += (LevelController.levelN+1)*100;
			passLvAnimi.animation.Play("overTakeWordAnimi");
			changeStageNum.guiText.text = level.text;
			changeStageNum.transform.parent.gameObject.SetActiveRecursively(true);
			Invoke ("DelayDisAppearStageNum",0.5f);
		}else{
			level.text=""+(3+(int)LevelController.sumDistance/5000);
			passLvVal.text=""+((3+(int)LevelController.sumDistance/5000)*100);
			LevelController.score += (3+(int)LevelController.sumDistance/5000)*100;
			passLvAnimi.animation.Play("overTakeWordAnimi");
			changeStageNum.guiText.text = level.text;
			changeStageNum.transform.parent.gameObject.SetActiveRecursively(true);
			Invoke ("DelayDisAppearStageNum",0.5f);
		}
		// These are cleared so the progress bar moves again and the blue road marker can fire for
		// the new level.
		stopMoveLittleCar=false;
		blueFlag=false;
	}
	
	/// <summary>
	/// Called through Invoke 0.5 s after ChangeLevel to hide the stage-number popup.
	/// </summary>
	public void DelayDisAppearStageNum(){
		changeStageNum.transform.parent.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// This only records the clip and its start time. Callers also call animation.Play, and
	/// Update's animiPlayFlag block advances the clip.
	/// </summary>
	public void PlayAnimi(string name,float sT){
		stTime = sT;
		animiPlayFlag = true;
		animiName = name;
	}
	
	/// <summary>
	/// Losing focus raises a pause request through the same flag as a tap, so the lock and
	/// disablePause can still drop it.
	/// </summary>
	void OnApplicationFocus(bool focus) {
		if(!focus){
			bt_Pause.isClick=true;
		}
	} 
}
