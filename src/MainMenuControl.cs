using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Drives the whole main menu as a state machine held in menuState. Update polls each MyButton's
/// isClick flag every frame, acts on it and clears it. The normal path runs BEGIN (intro
/// animation), BEGINDONE (buttons and line slide in), BEGINEND (idle main menu), BEGINTOCHOOSE and
/// CHOOSECAR. The level map uses CHOOSELEVEL, MOVETOLEVEL, DECIDELEVEL and BACKTOCHOOSELEVEL.
/// </summary>
public class MainMenuControl : MonoBehaviour {

	/// <summary>
	/// Set by a tap during the intro, or by ReStart when coming back from a run. Update consumes it
	/// once and snaps the intro scene to its end pose.
	/// </summary>
	public bool bt_Skip = false;
	public MyButton bt_Play;
	public MyButton bt_MoreGames;
	public MyButton bt_Options;
	
	public GameObject line;
	public GameObject startSence;
	public GameObject chooseMode;		//select 1 or 2 way
	public GameObject chooseCar;
	public GameObject chooseLevel;
	
	public PlayerCarList playerCarList;
	public GameObject playerCamera;
	/// <summary>
	/// Static handle to the menu camera, assigned in ReStart only on the normal intro path, not on
	/// the garage or map return paths.
	/// </summary>
	public static GameObject P_TransformCamera;
	
	public GameObject firstCamPos;
	public GameObject chooseCarCamPos;
	
	public GameObject upCar;
	public GameObject downCar;
	
	public GameObject upWord;
	public GameObject downWord;
	
	public GameObject loading;
	public GameObject blackScreen;
	
	public GameObject optblack;
	
	public MENUSWITCHSTATE menuState;
	
	//lensflare
	public LensFlare upCarFrontLeftLight;
	public LensFlare upCarFrontRightLight;
	public LensFlare upCarBackLeftLight;
	public LensFlare upCarBackRightLight;
	public LensFlare downCarFrontLeftLight;
	public LensFlare downCarFrontRightLight;
	public LensFlare downCarBackLeftLight;
	public LensFlare downCarBackRightLight;
	
	public ChooseCarController chooseCarController;
	
	public ChooseLevelCamMove chooseLevelCam;
	/// <summary>
	/// levels, bt_chooseLevels, levelsCamPos, levelsName, levelsRecord and levelsRecordObj are all
	/// indexed by the same level number. Update hard-codes indices 0 to 4, so each list needs at
	/// least five entries.
	/// </summary>
	public List<LevelInfo> levels = new List<LevelInfo>();
	public GameObject chooseLevels;
	public List<MyButton> bt_chooseLevels = new List<MyButton>();
	public MyButton bt_buyLevel;
	/// <summary>
	/// True while the focused level is locked. It routes the detail panel to the buy and add-money
	/// buttons instead of the one-way and two-way start buttons.
	/// </summary>
	public bool levelLockFlag=false;
	public GameObject levelLock;
	
	public List<Vector3> levelsCamPos = new List<Vector3>();
	public LineSwipe lines;
	
	
	public MyButton bt_chooseLevelBack;
	
	public GameObject levelCheck;
	public List<GameObject> levelPics = new List<GameObject>();
	public GameObject chooseLevelBlackPic;
	public MyButton bt_DecideLevel;
	
	public GameObject borders;
	public GUITexture LUBorder;
	public GUITexture LDBorder;
	public GUITexture RUBorder;
	public GUITexture RDBorder;

	public GameObject words;
	public GameObject word_city;
	public GameObject word_coastal;
	public GameObject word_plain;
	public GameObject word_random;
	public GameObject word_rural;
	
	public GameObject levelLockedWord;
	public GameObject levelunLockedWord;
	
	public GUIText bestScore;
	public GUIText bestScoreTwo;
	
	public GUIText lvNum;
	/// <summary>
	/// Index 0 to 4 of the level last picked on the map; it selects the price in levelMoney, the
	/// title word and the scene style.
	/// </summary>
	public int choosedLevel;
	
	public OptionController optCtrl;
	
	/// <summary>
	/// While true, Update discards clicks on Play, Options and More Games every frame, so the
	/// options panel cannot be stacked or bypassed.
	/// </summary>
	public bool optFlag=false;
	
	public string dailyBonusSource;
	public DailyBonusController dailyBonusCtl;	
	/// <summary>
	/// Once a daily bonus popup has been spawned, this blocks the Escape handling at the end of
	/// Update.
	/// </summary>
	public bool dailyBonusFlag=false;
	/// <summary>
	/// When true, the main-menu buttons are forced to Disable each frame and none of their clicks
	/// are handled; it is set by the sale popup and the exit dialog.
	/// </summary>
	public bool mainBlackFLag;
	
	public ExitGameController exitController;
	
	public GameObject num3;
	public GameObject letterD;
	
	public GameObject saleBtnObj;
	public MyButton bt_rate;
	public MyButton bt_Sale;
	public MyButton bt_OneWay;
	public MyButton bt_TwoWay;
	public GameObject saleSence;

	public GUIText hours;
	public GUIText mins;
	/// <summary>
	/// Remaining sale time in seconds from Platform.getRemainSaleTime; -1 means no sale is running,
	/// which hides the sale button and stops the per-frame refresh.
	/// </summary>
	public int t;
	int timePart;
	
	public SaleController saleCtl;
	
	public RateController rateCtl;
	
	public string saleSource;
	
	public MyButton bt_ChangeMode;
	public GameObject chooseWay;
	
	public BuyHartController buyHartSence;
	
	/// <summary>
	/// Set whenever an overlay (buy hart, confirm purchase, pay) opens over the level panel. While
	/// set, the start, buy and back handlers ignore clicks.
	/// </summary>
	public bool chooseLevelBlackFlag=false;
	public GameObject levelBuyHartBlackPic;
	
	public GameObject[] levelsName;
	
	public GUIText[] levelsRecord;
	public GameObject[] levelsRecordObj;
	
	public GameObject chooseLevelLineUp;
	public GameObject chooseLevelLineDown;
	public GameObject oneWayRecord;
	public GameObject twoWayRecord;
	
	public CheckBuyController checkBuyCtl;
	/// <summary>
	/// Level prices indexed by choosedLevel; the locked-level branch writes entries 1 to 4 into
	/// levelMoneyNum, and the buy handler passes the entry to the purchase check.
	/// </summary>
	public int[] levelMoney=new int[5];
	public GUIText levelMoneyNum;
	
	public HartUIController hartUI;
	public MoneyUIController moneyUI;
	public MyButton bt_addHart;
	public MyButton bt_addMoney;
	
	public bool hasShowFullScreenSmall = false;
	
	/// <summary>
	/// Set once a run has been paid for; the scene load at the end of Update waits on it until the
	/// choose-level sound stops, and it also blocks a second start click.
	/// </summary>
	bool StartGameFlag = false;
	void Start () {
	
	}
	/// <summary>
	/// Awake reads money before anything else, then picks the launch popup. The first launch calls
	/// FirstStartSale and writes firstOpen=1. Later launches show the full-screen call only once
	/// per session, guarded by the static GlobalInf.startAdd, which survives scene reloads. The
	/// garage and map return paths in ReStart exit before ReadDate, so there the money read here is
	/// the one that stands.
	/// </summary>
	void Awake(){
		GlobalInf.money=PlayerPrefs.GetInt("money",82032038);
		
		if(PlayerPrefs.GetInt("firstOpen",0)==1){ //not first open
			GlobalInf.firstOpen=false;
			if(!GlobalInf.startAdd){
				GlobalInf.startAdd=true;
				Platform.showFullScreenSmall();
				hasShowFullScreenSmall = true;
			}
		}else{
			Platform.FirstStartSale();
			GlobalInf.firstOpen=true;
			PlayerPrefs.SetInt("firstOpen",1);
			GlobalInf.startAdd = true;
		}
		
		// Cached before ReStart because ReStart and later states reparent playerCamera under
		// different anchors.
		GlobalInf.chooseCarCam=playerCamera.transform;
		
		ReStart();
	}
	/// <summary>
	/// ReStart has three entry paths: back from the garage, back to the level map, or the normal
	/// intro. The first two return early and skip intro setup, ReadDate and the volume setup.
	/// </summary>
	public void ReStart(){
		
		// All three sub-screens are hidden first, so each path enables only what it needs.
		chooseCar.SetActiveRecursively(false);
		chooseLevel.SetActiveRecursively(false);
		chooseMode.SetActiveRecursively(false);
		
		// Coming back from the garage only sets BEGINTOCHOOSE. The BEGINTOCHOOSE block in Update
		// then places the camera and opens car selection once startSence's animation is not
		// playing.
		if(GlobalInf.returnToGarage){
			GlobalInf.returnToGarage=false;
			menuState=MENUSWITCHSTATE.BEGINTOCHOOSE;
			AudioController.playMusic(AudioName.music_Menu);
			return;
		}else if(GlobalInf.returnToMap){
			GlobalInf.returnToMap=false;
			
			AudioController.playMusic(AudioName.music_Menu);
			
			chooseLevel.SetActiveRecursively(true);
			playerCamera.transform.parent=chooseLevelCam.gameObject.transform;
			playerCamera.transform.localPosition=Vector3.zero;
			playerCamera.transform.localRotation=Quaternion.identity;
			// Stops any animation on the camera so it cannot move the camera off the rig pose just
			// set.
			playerCamera.animation.Stop();
			
			InitialLevelIcon();
			levelCheck.SetActiveRecursively(false);
			chooseLevelBlackPic.SetActiveRecursively(false);
			
			hartUI.gameObject.SetActiveRecursively(false);
			moneyUI.gameObject.SetActiveRecursively(false);
			
			menuState=MENUSWITCHSTATE.CHOOSELEVEL;
			
			// Both score tables are reloaded so the record labels built below reflect results from
			// the run just finished.
			StoreDate.GetHighestScore();
			StoreDate.GetHighestScore2();
			
			StoreDate.GetHighestDistance();
			StoreDate.GetHighestDistance2();
			// Each level's record label shows the larger of the one-way and two-way bests, and a
			// tie shows the two-way value. For example, 120 against 90 shows "120".
			for(int i=0;i<5;i++){
				if(GlobalInf.highestScore[i]>GlobalInf.highestScore2[i]){
					levelsRecord[i].text=""+GlobalInf.highestScore[i];
				}else{
					levelsRecord[i].text=""+GlobalInf.highestScore2[i];
				}
			}
			GlobalInf.game_Mode=GAMEMODE.ONE_WAY;
			return;
		}
		
		// Normal path: the intro scene plays from the start of its hole animation.
		startSence.SetActiveRecursively(true);
		startSence.animation.Play("HoleAnimi");
		optblack.SetActiveRecursively(false);
		line.SetActiveRecursively(false);
		
		// Moves playback of HoleAnimi to 3 seconds into the clip instead of starting at 0.
		startSence.animation["HoleAnimi"].time=3f;
		
		menuState=MENUSWITCHSTATE.BEGIN;
		
		P_TransformCamera=playerCamera;
		
		
		playerCamera.transform.parent=firstCamPos.transform;
		playerCamera.transform.localPosition=Vector3.zero;
		playerCamera.transform.localRotation=Quaternion.identity;
		
		// Returning from a run skips the intro through bt_Skip. The rate dialog opens unless the
		// rateFlag pref is already nonzero.
		if(GlobalInf.isReturnBack){
			GlobalInf.isReturnBack=false;
			bt_Skip=true;
			if(PlayerPrefs.GetInt("rateFlag",0)==0){
				rateCtl=((GameObject)Instantiate(Resources.Load("UI/Rate"))).GetComponent<RateController>();
				rateCtl.mainCtl=this;
			}
		}
		
		// ReadDate has to run before the volume block below, because it refreshes soundFlag and
		// musicFlag from PlayerPrefs.
		ReadDate();
		
		// The rate and sale buttons stay hidden until the intro ends; Update re-enables them on
		// the BEGIN to BEGINDONE transition.
		bt_rate.gameObject.SetActiveRecursively(false);
		saleBtnObj.SetActiveRecursively(false);
		
		// Volumes are stored as 0 to 100 and scaled to 0 to 1. A stored 75 gives 0.75, and the
		// default 100 gives 1.0.
		if(GlobalInf.soundFlag==1){
			int temp=PlayerPrefs.GetInt("soundVal",100);
			AudioController.setEffectVolume(temp/100f);
		}
		if(GlobalInf.musicFlag==1){
			int temp=PlayerPrefs.GetInt("musicVal",100);
			AudioController.setMusicVolume(temp/100f);
			AudioController.playMusic(AudioName.music_Menu);
		}
	}
	
	/// <summary>
	/// This resets per-run globals and reloads coins and the other stored values from PlayerPrefs.
	/// Here the coins' default is 0, unlike the default used in Awake.
	/// </summary>
	public void ReadDate(){
		// nextSence=1 and loadFlag=false reset the loading hand-off that the start handler in
		// Update later sets to loadFlag=true and nextSence=2.
		GlobalInf.wheelIndex=0;
		GlobalInf.repaireFlag=false;
		GlobalInf.isReturnBack=false;
		GlobalInf.loadFlag=false;
		GlobalInf.nextSence=1;
		GlobalInf.money=PlayerPrefs.GetInt("money",0);
		// Harts default to 5 on a fresh install; each one-way or two-way start spends one.
		GlobalInf.hart=PlayerPrefs.GetInt("hart",5);
		GlobalInf.soundFlag=PlayerPrefs.GetInt("soundFlag",1);
		GlobalInf.musicFlag=PlayerPrefs.GetInt("musicFlag",1);
		GlobalInf.controlStyle=PlayerPrefs.GetInt("controlStyle",0);
		GlobalInf.carIndex=PlayerPrefs.GetInt("carIndex",0);
		// Loads the unlock table that InitialLevelIcon reads as GlobalInf.unLockedLevel.
		StoreDate.GetUnLockLevel();
		StoreDate.GetHighestScore();
		StoreDate.GetHighestScore2();
	}
	
	/// <summary>
	/// Update runs its blocks in a fixed order each frame, and a state set by one block can trigger
	/// a later block in the same frame. Reordering the blocks changes which transitions take one
	/// frame and which take two.
	/// </summary>
	void Update () {
		// The intro can be skipped by a tap or click only while it plays, and never on the first
		// launch.
		if(startSence.animation.isPlaying && menuState==MENUSWITCHSTATE.BEGIN && !GlobalInf.firstOpen){
			if(Application.platform==RuntimePlatform.Android){
				if (Input.touchCount > 0) {
					bt_Skip = true;
				}
			}else{
				if (Input.GetMouseButtonDown(0)){
					bt_Skip=true;
				}
			}
		}
		
		// The end of the intro animation moves to BEGINDONE, reveals the main buttons and starts
		// the line entry animation.
		if(!startSence.animation.isPlaying && menuState==MENUSWITCHSTATE.BEGIN){
			menuState=MENUSWITCHSTATE.BEGINDONE;
			
			bt_Play.gameObject.SetActiveRecursively(true);
			bt_Options.gameObject.SetActiveRecursively(true);
			bt_MoreGames.gameObject.SetActiveRecursively(true);
			
			line.SetActiveRecursively(true);
			line.animation.Play("lineEnter");
			
			bt_rate.gameObject.SetActiveRecursively(true);
			
			// The sale button appears only when sale time remains and car 6 is still locked.
			// popSale fakes a click so the sale handler further down opens the popup in this same
			// frame.
			SetSaleTime();
			
			if(t!=-1 && !StoreDate.IsCarUnlock(6)){
				saleBtnObj.SetActiveRecursively(true);
				GlobalInf.saleFlag=true;
				if(GlobalInf.popSale){
					GlobalInf.popSale=false;
					bt_Sale.isClick=true;
				}
			}
			
			startSence.animation.Play("CamRelease");
			
		}
		
		// When the line animation finishes, the menu is idle (BEGINEND). A daily bonus prefab is
		// spawned inactive and handed optblack for its backdrop.
		if(!line.animation.isPlaying && menuState==MENUSWITCHSTATE.BEGINDONE){
			
			menuState=MENUSWITCHSTATE.BEGINEND;
			
			if(Platform.CheckDailyBonus()){
				GameObject dailyBonusPrefab = (GameObject)Instantiate(Resources.Load(dailyBonusSource));
				dailyBonusPrefab.SetActiveRecursively(false);
				dailyBonusCtl = dailyBonusPrefab.GetComponent<DailyBonusController>();
				dailyBonusCtl.mCtl=this;
				dailyBonusCtl.blackPic=optblack;
				
				dailyBonusCtl.InitialiseDailyBonus(Platform.getDailyBonusCount());
				dailyBonusFlag=true;
			}
		}
		
		// The sale countdown labels refresh every frame on the idle menu until Platform reports
		// -1.
		if(menuState==MENUSWITCHSTATE.BEGINEND && t!=-1){
			SetSaleTime();
		}
		
		if(optFlag){
			bt_Options.isClick=false;
			bt_Play.isClick=false;
			bt_MoreGames.isClick=false;
		}
		
		
		if(!mainBlackFLag){
			if(bt_Options.isClick && !optFlag){
				bt_Options.isClick=false;
				
				optFlag=true;
				
				GameObject optPrefab = (GameObject)Instantiate(Resources.Load("UI/Options"));
				optCtrl=optPrefab.GetComponent<OptionController>();
				optCtrl.mainCtrl=this;	
				optCtrl.inGame=false;
				optCtrl.Reset();
				
				line.animation.Play("lineExit");
				
				optblack.SetActiveRecursively(true);
			}
			
			// Play starts the intro exit animation. The BEGINTOCHOOSE block below waits for that
			// animation to stop before switching to car selection.
			if(bt_Play.isClick && !optFlag){
				bt_Play.isClick=false;
				
				startSence.animation.Play("StartSenceExit");
				
				menuState=MENUSWITCHSTATE.BEGINTOCHOOSE;
				AudioController.playSound(AudioName.effect_BtnGo);
				Platform.flurryEvent_onPlayPress();
			}
			
			if(bt_MoreGames.isClick && !optFlag){
				bt_MoreGames.isClick=false;
				Platform.showMoreGames();
			}
			
			if(bt_rate.isClick){
				bt_rate.isClick=false;
				Platform.rating();
			}
			
			// The sale handler does not check optFlag; it sets mainBlackFLag, which disables all
			// main buttons on later frames.
			if(bt_Sale.isClick){
				bt_Sale.isClick=false;
				optblack.SetActiveRecursively(true);
				mainBlackFLag=true;
				
				GameObject saleprefab = (GameObject)Instantiate(Resources.Load(saleSource));
				saleCtl=saleprefab.GetComponent<SaleController>();
				saleCtl.mainCtl=this;
				
				menuState=MENUSWITCHSTATE.SALE;
			}
		}else{
			bt_Options.state=ButtonState.Disable;
			bt_Play.state=ButtonState.Disable;
			bt_MoreGames.state=ButtonState.Disable;
			bt_rate.state=ButtonState.Disable;
			bt_Sale.state=ButtonState.Disable;
		}
		
		// Skip stops the intro and places the cars, words, camera anchor and lens flares at their
		// end-of-intro values. It sets BEGIN again, so on the next frame the stopped animation
		// triggers the BEGIN to BEGINDONE transition.
		if(bt_Skip){
			bt_Skip=false;
			
			startSence.animation.Stop();
			
			optblack.SetActiveRecursively(false);
			blackScreen.animation.Play("BlackPix");
			
			upCar.transform.localPosition=new Vector3(-3.608529f,0.1359861f,2.997459f);
			upWord.transform.localPosition=new Vector3(-1.537439f,0.1f,5.703148f);
			
			downCar.transform.localPosition=new Vector3(2.169691f,0.1593785f,10.40542f);
			downWord.transform.localPosition=new Vector3(0.2479992f,0.1f,9.187f);
			
			num3.transform.localPosition=new Vector3(-1.95295f,0.1f,10.11866f);
			letterD.transform.localPosition=new Vector3(-1.809828f,0.1f,12.17485f);
			
			upCar.transform.localRotation=Quaternion.identity;
			upWord.transform.localRotation=Quaternion.identity;
			downCar.transform.localRotation=Quaternion.identity;
			downWord.transform.localRotation=Quaternion.identity;
			
			firstCamPos.transform.localPosition=new Vector3(0.01082134f,12.90621f,7.314384f);
			firstCamPos.transform.localEulerAngles=new Vector3(90f, 280.6372f, 0f);
			
			upCarFrontLeftLight.brightness=0.6f;
			upCarFrontRightLight.brightness=0.6f;
			upCarBackLeftLight.brightness=0.6f;
			upCarBackRightLight.brightness=0.6f;
			
			downCarFrontLeftLight.brightness=0.6f;
			downCarFrontRightLight.brightness=0.6f;
			// The lower car's back lights are set brighter (0.8) than its other lights (0.6).
			downCarBackLeftLight.brightness=0.8f;
			downCarBackRightLight.brightness=0.8f;
			
			menuState=MENUSWITCHSTATE.BEGIN;	
		}
		
		// Car selection opens only after the intro exit animation finishes. The camera moves to a
		// fixed pose under chooseCarCamPos and the level screen is hidden.
		if(!startSence.animation.isPlaying && menuState==MENUSWITCHSTATE.BEGINTOCHOOSE){
			chooseCarCamPos.transform.localPosition=new Vector3(0.04877685f,1.440223f,-5.275801f);
			chooseCarCamPos.transform.localEulerAngles=new Vector3(16.82568f,357.6177f,359.2925f);
			playerCamera.transform.parent=chooseCarCamPos.transform;
			playerCamera.transform.localPosition=Vector3.zero;
			playerCamera.transform.localRotation=Quaternion.identity;
			startSence.SetActiveRecursively(false);
			
			chooseCar.SetActiveRecursively(true);
			
			blackScreen.SetActiveRecursively(true);
			blackScreen.animation.Play("BlackPix");
			
			chooseCarController.Initialize();
			
			chooseLevel.SetActiveRecursively(false);
			
			menuState=MENUSWITCHSTATE.CHOOSECAR;
		}
		
		// Level buttons and names track their map dots each frame. WorldToViewportPoint gives 0 to
		// 1 screen coordinates, which are then offset. A dot at viewport (0.5, 0.5) puts its
		// button at (0.45, 0.4167) and its name at (0.5, 0.385).
		if(menuState==MENUSWITCHSTATE.CHOOSELEVEL || menuState==MENUSWITCHSTATE.BACKTOCHOOSELEVEL){
			for(int i=0;i<levels.Count;i++){
				bt_chooseLevels[i].transform.position=
					playerCamera.camera.WorldToViewportPoint(levels[i].dot.transform.position)+
					new Vector3(-0.05f,-0.08333f,0f);
				
				levelsName[i].transform.position=
					playerCamera.camera.WorldToViewportPoint(levels[i].dot.transform.position)+
					new Vector3(0f,-0.115f,0f);
			}
		}
		
		// The five level handlers differ only in index. A locked level shows its lock icon, zeroes
		// both best-score labels and disables the start buttons; levels 1 to 4 also write lvNum
		// and their price.
		if(bt_chooseLevels[0].isClick){
			bt_chooseLevels[0].isClick=false;
			
			// HideLevelIcon deactivates every level object; only the picked level's dot (or lock
			// icon) is switched back on.
			HideLevelIcon();
			
			if(levels[0].isLock){
				levelLockFlag=true;
				
				bt_OneWay.state=ButtonState.Disable;
				bt_TwoWay.state=ButtonState.Disable;
				
				levels[0].lockIcon.SetActiveRecursively(true);
				
				bestScore.text="0";
				bestScoreTwo.text="0";
			}else{
				
				levels[0].dot.SetActiveRecursively(true);
				if(!GlobalDefine.smallPhone){
					levels[0].outCircle.animation.Play("outCircleChange");
				}
				
				levelLockFlag=false;
				bestScore.text=""+GlobalInf.highestScore[0];
				bestScoreTwo.text=""+GlobalInf.highestScore2[0];
				bt_OneWay.state=ButtonState.Normal;
				bt_TwoWay.state=ButtonState.Normal;
			}
			
			
			chooseLevels.SetActiveRecursively(false);
			
			// MOVETOLEVEL holds until the level camera's lerpPercent reaches 1, which the arrival
			// block below checks.
			menuState=MENUSWITCHSTATE.MOVETOLEVEL;
			lines.LockToLevel(levels[0].dot.transform);
			MoveToLevel(levelsCamPos[0]);
			
			choosedLevel=0;
			AudioController.playSound(AudioName.effect_BtnChooseLevel);
		}
		if(bt_chooseLevels[1].isClick){
			bt_chooseLevels[1].isClick=false;
			
			HideLevelIcon();
			
			if(levels[1].isLock){
				levelLockFlag=true;
				
				bt_OneWay.state=ButtonState.Disable;
				bt_TwoWay.state=ButtonState.Disable;
				
				levels[1].lockIcon.SetActiveRecursively(true);
				
				lvNum.text=""+3;
				bestScore.text="0";
				bestScoreTwo.text="0";
				
				levelMoneyNum.text=""+levelMoney[1];
			}else{
				levels[1].dot.SetActiveRecursively(true);
				if(!GlobalDefine.smallPhone){
					levels[1].outCircle.animation.Play("outCircleChange");
				}
				
				levelLockFlag=false;
				bt_OneWay.state=ButtonState.Normal;
				bt_TwoWay.state=ButtonState.Normal;
				bestScore.text=""+GlobalInf.highestScore[1];
				bestScoreTwo.text=""+GlobalInf.highestScore2[1];
			}
			
			
			chooseLevels.SetActiveRecursively(false);
			menuState=MENUSWITCHSTATE.MOVETOLEVEL;
			lines.LockToLevel(levels[1].dot.transform);
			MoveToLevel(levelsCamPos[1]);
			AudioController.playSound(AudioName.effect_BtnChooseLevel);
			choosedLevel=1;
		}
		if(bt_chooseLevels[2].isClick){
			bt_chooseLevels[2].isClick=false;
			
			HideLevelIcon();
			
			if(levels[2].isLock){
				levelLockFlag=true;
				
				bt_OneWay.state=ButtonState.Disable;
				bt_TwoWay.state=ButtonState.Disable;
				
				levels[2].lockIcon.SetActiveRecursively(true);
				
				lvNum.text=""+6;
				bestScore.text="0";
				bestScoreTwo.text="0";
				
				levelMoneyNum.text=""+levelMoney[2];
			}else{
				levels[2].dot.SetActiveRecursively(true);
				if(!GlobalDefine.smallPhone){
					levels[2].outCircle.animation.Play("outCircleChange");
				}
				
				levelLockFlag=false;
				bt_OneWay.state=ButtonState.Normal;
				bt_TwoWay.state=ButtonState.Normal;
				bestScore.text=""+GlobalInf.highestScore[2];
				bestScoreTwo.text=""+GlobalInf.highestScore2[2];
			}
			
			
			chooseLevels.SetActiveRecursively(false);
			menuState=MENUSWITCHSTATE.MOVETOLEVEL;
			lines.LockToLevel(levels[2].dot.transform);
			MoveToLevel(levelsCamPos[2]);
			AudioController.playSound(AudioName.effect_BtnChooseLevel);
			choosedLevel=2;
		}
		if(bt_chooseLevels[3].isClick){
			bt_chooseLevels[3].isClick=false;
			HideLevelIcon();
			
			if(levels[3].isLock){
				levelLockFlag=true;
				
				bt_OneWay.state=ButtonState.Disable;
				bt_TwoWay.state=ButtonState.Disable;
				
				levels[3].lockIcon.SetActiveRecursively(true);
				
				lvNum.text=""+9;
				bestScore.text="0";
				bestScoreTwo.text="0";
				
				levelMoneyNum.text=""+levelMoney[3];
			}else{
				levels[3].dot.SetActiveRecursively(true);
				if(!GlobalDefine.smallPhone){
					levels[3].outCircle.animation.Play("outCircleChange");
				}
				
				levelLockFlag=false;
				bt_OneWay.state=ButtonState.Normal;
				bt_TwoWay.state=ButtonState.Normal;
				bestScore.text=""+GlobalInf.highestScore[3];
				bestScoreTwo.text=""+GlobalInf.highestScore2[3];
			}
			
			
			chooseLevels.SetActiveRecursively(false);
			menuState=MENUSWITCHSTATE.MOVETOLEVEL;
			lines.LockToLevel(levels[3].dot.transform);
			MoveToLevel(levelsCamPos[3]);
			AudioController.playSound(AudioName.effect_BtnChooseLevel);
			choosedLevel=3;
		}
		if(bt_chooseLevels[4].isClick){
			bt_chooseLevels[4].isClick=false;
			HideLevelIcon();
			
			if(levels[4].isLock){
				levelLockFlag=true;
				
				bt_OneWay.state=ButtonState.Disable;
				bt_TwoWay.state=ButtonState.Disable;
				
				levels[4].lockIcon.SetActiveRecursively(true);
				
				lvNum.text=""+12;
				bestScore.text="0";
				bestScoreTwo.text="0";
				
				levelMoneyNum.text=""+levelMoney[4];
			}else{
				levels[4].dot.SetActiveRecursively(true);
				
				if(!GlobalDefine.smallPhone){
					levels[4].outCircle.animation.Play("outCircleChange");
				}
				
				levelLockFlag=false;
				bt_OneWay.state=ButtonState.Normal;
				bt_TwoWay.state=ButtonState.Normal;
				bestScore.text=""+GlobalInf.highestScore[4];
				bestScoreTwo.text=""+GlobalInf.highestScore2[4];
			}
			
			
			chooseLevels.SetActiveRecursively(false);
			menuState=MENUSWITCHSTATE.MOVETOLEVEL;
			lines.LockToLevel(levels[4].dot.transform);
			MoveToLevel(levelsCamPos[4]);
			AudioController.playSound(AudioName.effect_BtnChooseLevel);
			choosedLevel=4;
		}
		
		// Arrival at the level builds the detail panel. Locked levels show the lock, the buy
		// button and the money UI. Unlocked levels show the one-way and two-way buttons, the
		// records and the hart UI.
		if(menuState==MENUSWITCHSTATE.MOVETOLEVEL && chooseLevelCam.lerpPercent>=1f){
			menuState=MENUSWITCHSTATE.DECIDELEVEL;
			levelCheck.SetActiveRecursively(true);
			
			if(levelLockFlag){
				levelCheck.transform.localPosition=new Vector3(0.25f,0.22f,0f);
				levelLockedWord.SetActiveRecursively(true);
				levelLock.SetActiveRecursively(true);
				
				bt_OneWay.gameObject.SetActiveRecursively(false);
				bt_TwoWay.gameObject.SetActiveRecursively(false);
				
				chooseLevelLineUp.SetActiveRecursively(false);
				chooseLevelLineDown.SetActiveRecursively(false);
				oneWayRecord.SetActiveRecursively(false);
				twoWayRecord.SetActiveRecursively(false);
				
				bt_buyLevel.state=ButtonState.Normal;
				moneyUI.gameObject.SetActiveRecursively(true);
				moneyUI.SetMoney();
			}else{
				levelCheck.transform.localPosition=new Vector3(0.14f,0.22f,0f);
				levelLockedWord.SetActiveRecursively(false);
				levelLock.SetActiveRecursively(false);
				
				bt_OneWay.gameObject.SetActiveRecursively(true);
				bt_TwoWay.gameObject.SetActiveRecursively(true);
				
				chooseLevelLineUp.SetActiveRecursively(true);
				chooseLevelLineDown.SetActiveRecursively(true);
				oneWayRecord.SetActiveRecursively(true);
				twoWayRecord.SetActiveRecursively(true);
				
				bt_buyLevel.state=ButtonState.Disable;
				
				hartUI.gameObject.SetActiveRecursively(true);
				hartUI.ShowHart();
			}
			
			
			
			words.SetActiveRecursively(false);
			chooseLevelBlackPic.SetActiveRecursively(true);
			
			Platform.showFeatureView(FeatureViewPosType.MIDDLE);
			
			// Title words map by index: 0 plain, 1 city, 2 rural, 3 coastal, 4 random. This
			// matches the scene style switch in the start handlers.
			switch(choosedLevel){
				case 0:
					word_plain.SetActiveRecursively(true);
					break;
				case 1:
					word_city.SetActiveRecursively(true);
					break;
				case 2:
					word_rural.SetActiveRecursively(true);
					break;
				case 3:
					word_coastal.SetActiveRecursively(true);
					break;
				case 4:
					word_random.SetActiveRecursively(true);
					break;
			}
		}
		
		// Leaving the detail panel lerps the camera from its current position back to the rig's
		// own position with the camera unlocked, then restores the level icons and hides the hart
		// and money UI.
		if(bt_chooseLevelBack.isClick && menuState==MENUSWITCHSTATE.DECIDELEVEL && !chooseLevelBlackFlag){
			bt_chooseLevelBack.isClick=false;
			GlobalInf.game_Mode=GAMEMODE.ONE_WAY;
			
			chooseLevels.SetActiveRecursively(true);
			chooseLevelCam.lerpCam=true;
			chooseLevelCam.lerpPercent=0f;
			chooseLevelCam.camStartPos=playerCamera.transform.position;
			chooseLevelCam.target=chooseLevelCam.transform.position;
			chooseLevelCam.lockCamera=false;
			
			lines.backToSwipe();
			
			menuState=MENUSWITCHSTATE.BACKTOCHOOSELEVEL;
			
			InitialLevelIcon();
			levelCheck.SetActiveRecursively(false);
			chooseLevelBlackPic.SetActiveRecursively(false);
			
			Platform.hideFeatureView();
			
			hartUI.gameObject.SetActiveRecursively(false);
			moneyUI.gameObject.SetActiveRecursively(false);
		}
		
		// While the camera is still returning, back clicks are discarded so they cannot fall
		// through to the map-exit block below.
		if(menuState==MENUSWITCHSTATE.BACKTOCHOOSELEVEL){
			if(chooseLevelCam.lerpPercent>=1f){
				menuState=MENUSWITCHSTATE.CHOOSELEVEL;
			}else{
				bt_chooseLevelBack.isClick=false;
			}
		}
		
		// Back on the map unparents the camera and returns to BEGINTOCHOOSE, where the
		// car-selection block reparents it under chooseCarCamPos.
		if(bt_chooseLevelBack.isClick && menuState==MENUSWITCHSTATE.CHOOSELEVEL){
			bt_chooseLevelBack.isClick=false;
			
			playerCamera.transform.parent=null;
			
			bt_chooseLevelBack.gameObject.SetActiveRecursively(false);
			menuState=MENUSWITCHSTATE.BEGINTOCHOOSE;
		}
		
		
		// One-way start spends a hart and saves the new count at once. With zero harts it opens
		// the buy-hart overlay instead and returns from Update, skipping every later block this
		// frame.
		if(bt_OneWay.isClick && !chooseLevelBlackFlag && !levelLockFlag && !StartGameFlag){
			bt_OneWay.isClick=false;
			
			if(GlobalInf.hart>0){
				GlobalInf.hart--;
				PlayerPrefs.SetInt("hart",GlobalInf.hart);
				hartUI.LooseHart();
			}else{
				GameObject buyHartPrefab = (GameObject)Instantiate(Resources.Load("UI/BuyHartSence"));
				buyHartSence=buyHartPrefab.GetComponent<BuyHartController>();
				buyHartSence.mainCtl=this;
				levelBuyHartBlackPic.SetActiveRecursively(true);
				chooseLevelBlackFlag=true;
				bt_OneWay.state=ButtonState.Disable;
				bt_TwoWay.state=ButtonState.Disable;
				bt_addHart.state=ButtonState.Disable;
				return;
			}
			
			
			GlobalInf.game_Mode=GAMEMODE.ONE_WAY;
			GlobalInf.choosedLevel=choosedLevel;
			
			AudioController.playSound(AudioName.effect_BtnChooseLevel);
			
			switch(choosedLevel){
				case 0:
					GlobalInf.sence_Style=SENCE_STYLE.HIGHWAY;
					break;
				case 1:
					GlobalInf.sence_Style=SENCE_STYLE.CITY;
					break;
				case 2:
					GlobalInf.sence_Style=SENCE_STYLE.COUNTRY;
					break;
				case 3:
					GlobalInf.sence_Style=SENCE_STYLE.BEACH;
					break;
				case 4:
					GlobalInf.sence_Style=SENCE_STYLE.RANDOM;
					break;
			}
			
			
			
			// StartGameFlag and the disabled buttons keep a second click from spending another
			// hart before the scene loads.
			StartGameFlag=true;
			
			bt_OneWay.state=ButtonState.Disable;
			bt_TwoWay.state=ButtonState.Disable;
			bt_addHart.state=ButtonState.Disable;
			
			Platform.flurryEvent_onStartGame(GlobalInf.carIndex);
			Platform.flurryEvent_onPlayOneWay(choosedLevel);
		}
		// Same flow as the one-way start, except that the mode is TWO_WAY.
		if(bt_TwoWay.isClick && !chooseLevelBlackFlag && !levelLockFlag && !StartGameFlag){
			bt_TwoWay.isClick=false;
			
			if(GlobalInf.hart>0){
				GlobalInf.hart--;
				PlayerPrefs.SetInt("hart",GlobalInf.hart);
				hartUI.LooseHart();
			}else{
				GameObject buyHartPrefab = (GameObject)Instantiate(Resources.Load("UI/BuyHartSence"));
				buyHartSence=buyHartPrefab.GetComponent<BuyHartController>();
				buyHartSence.mainCtl=this;
				levelBuyHartBlackPic.SetActiveRecursively(true);
				chooseLevelBlackFlag=true;
				bt_OneWay.state=ButtonState.Disable;
				bt_TwoWay.state=ButtonState.Disable;
				bt_addHart.state=ButtonState.Disable;
				return;
			}
			
			GlobalInf.game_Mode=GAMEMODE.TWO_WAY;
			GlobalInf.choosedLevel=choosedLevel;
			
			AudioController.playSound(AudioName.effect_BtnChooseLevel);
			
			switch(choosedLevel){
				case 0:
					GlobalInf.sence_Style=SENCE_STYLE.HIGHWAY;
					break;
				case 1:
					GlobalInf.sence_Style=SENCE_STYLE.CITY;
					break;
				case 2:
					GlobalInf.sence_Style=SENCE_STYLE.COUNTRY;
					break;
				case 3:
					GlobalInf.sence_Style=SENCE_STYLE.BEACH;
					break;
				case 4:
					GlobalInf.sence_Style=SENCE_STYLE.RANDOM;
					break;
			}
			
			
			StartGameFlag=true;
			
			bt_OneWay.state=ButtonState.Disable;
			bt_TwoWay.state=ButtonState.Disable;
			bt_addHart.state=ButtonState.Disable;
			
			Platform.flurryEvent_onStartGame(GlobalInf.carIndex);
			Platform.flurryEvent_onPlayTwoWay(choosedLevel);
		}
		
		// Buying a locked level opens the purchase check with that level's price; checkBuyCtl
		// receives the level index after initialisation.
		if(bt_buyLevel.isClick && !chooseLevelBlackFlag && levelLockFlag){
			bt_buyLevel.isClick=false;
			bt_buyLevel.state=ButtonState.Disable;
			
			levelBuyHartBlackPic.SetActiveRecursively(true);
			
			checkBuyCtl.InitialiseCheckBuy(levelMoney[choosedLevel],BUYTYPE.LEVEL,null,0);
			chooseLevelBlackFlag=true;
			
			checkBuyCtl.levelNum=choosedLevel;
			checkBuyCtl.gameObject.SetActiveRecursively(true);
		}
		
		// Adding harts is offered only below 5. In every other case the else branch clears the
		// click, so it cannot linger and fire later.
		if(bt_addHart.isClick && !chooseLevelBlackFlag && !levelLockFlag && GlobalInf.hart<5){
			bt_addHart.isClick=false;
			
			GameObject buyHartPrefab = (GameObject)Instantiate(Resources.Load("UI/BuyHartSence"));
			buyHartSence=buyHartPrefab.GetComponent<BuyHartController>();
			buyHartSence.mainCtl=this;
			levelBuyHartBlackPic.SetActiveRecursively(true);
			chooseLevelBlackFlag=true;
			bt_OneWay.state=ButtonState.Disable;
			bt_TwoWay.state=ButtonState.Disable;
			bt_addHart.state=ButtonState.Disable;
			return;
		}else{
			bt_addHart.isClick=false;
		}
		

		// The pay scene opens only for a locked level, as in-menu (inGame=false), with the buy and
		// add-money buttons disabled behind it.
		if(bt_addMoney.isClick && !chooseLevelBlackFlag && levelLockFlag){
			bt_addMoney.isClick=false;
			
			
			GameObject paySenceprefab = (GameObject)Instantiate(Resources.Load("UI/PaySence"));
			PaySenceController temp=paySenceprefab.GetComponent<PaySenceController>();
			temp.inGame=false;
			temp.mainCtl=this;
			
			levelBuyHartBlackPic.SetActiveRecursively(true);
			chooseLevelBlackFlag=true;
			bt_buyLevel.state=ButtonState.Disable;
			bt_addMoney.state=ButtonState.Disable;
			
			Platform.hideFeatureView();
		}
		
		
		
		
		
		// The scene load waits for the choose-level sound to finish so it is not cut off. loadFlag
		// and nextSence=2 are set first so the loaded scene can read them.
		if(StartGameFlag && !AudioController.adCtl.effect_BtnChooseLevel.isPlaying){
			StartGameFlag=false;
			
			GlobalInf.loadFlag=true;
			GlobalInf.nextSence=2;
			
			Platform.hideFeatureView();
			
			Application.LoadLevel(0);
		}
		
		// Escape hides the full-screen view. On the idle menu it opens the exit dialog. On the
		// level screens it fakes a back click, which the back handlers read on the next frame.
		// During MOVETOLEVEL the click stays set until arrival at DECIDELEVEL and then fires.
		if(Input.GetKeyDown(KeyCode.Escape) && !dailyBonusFlag){
			
			Platform.hideFullScreenSmall();
			hasShowFullScreenSmall = false;
			
			if(menuState==MENUSWITCHSTATE.BEGINEND && !optFlag){
				mainBlackFLag=true;
				optblack.SetActiveRecursively(true);
				
				exitController.gameObject.SetActiveRecursively(true);
				exitController.Reset();
			}
			if(menuState==MENUSWITCHSTATE.CHOOSELEVEL){
				bt_chooseLevelBack.isClick=true;
			}
			if(menuState==MENUSWITCHSTATE.MOVETOLEVEL){
				bt_chooseLevelBack.isClick=true;
			}
			if(menuState==MENUSWITCHSTATE.DECIDELEVEL){
				bt_chooseLevelBack.isClick=true;
			}
		}
	}
	
	/// <summary>
	/// Starts a camera lerp from the current camera position to target, with the camera locked to
	/// the rig, and shows the back button. The back handler in Update reverses this with lockCamera
	/// false.
	/// </summary>
	public void MoveToLevel(Vector3 target){
		chooseLevelCam.lockCamera=true;
		chooseLevelCam.lerpCam=true;
		chooseLevelCam.camStartPos=playerCamera.transform.position;
		chooseLevelCam.target=target;
		chooseLevelCam.lerpPercent=0f;
		
		bt_chooseLevelBack.gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Splits t seconds into zero-padded hours and minutes, dropping seconds. For example, t=7385
	/// gives hours 7385/3600=2 and minutes (7385/60)%60=123%60=3, shown as "02" and "03". Hours
	/// above 99 print three digits.
	/// </summary>
	public void SetSaleTime(){
		t=Platform.getRemainSaleTime();
		if(t!=-1){
			timePart=t/3600;
			if(timePart<10){
				hours.text="0"+timePart;
			}else{
				hours.text=""+timePart;
			}
			
			timePart=(t/60)%60;
			if(timePart<10){
				mins.text="0"+timePart;
			}else{
				mins.text=""+timePart;
			}
		}
	}
	/// <summary>
	/// A level counts as unlocked only when its unLockedLevel entry is exactly 1; any other value
	/// locks it. The unlock table, levelsRecordObj and bt_chooseLevels each need at least
	/// levels.Count entries.
	/// </summary>
	public void InitialLevelIcon(){
		
		for(int i=0;i<levels.Count;i++){
			if(GlobalInf.unLockedLevel[i]==1){
				levels[i].isLock=false;
			}else{
				levels[i].isLock=true;
			}
		}
		
		for(int i=0;i<levels.Count;i++){
			if(levels[i].isLock){
				levels[i].dot.SetActiveRecursively(false);
				levels[i].lockIcon.SetActiveRecursively(true);
				levelsRecordObj[i].SetActiveRecursively(false);
			}else{
				levels[i].dot.SetActiveRecursively(true);
				levels[i].lockIcon.SetActiveRecursively(false);
				
				if(!GlobalDefine.smallPhone){
					levels[i].outCircle.animation.Play("outCircleChange");
				}
				
				levelsRecordObj[i].SetActiveRecursively(true);
			}
			bt_chooseLevels[i].gameObject.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Deactivates each level's whole object; InitialLevelIcon or the level click handlers turn the
	/// needed parts back on.
	/// </summary>
	public void HideLevelIcon(){
		
		for(int i=0;i<levels.Count;i++){
			levels[i].gameObject.SetActiveRecursively(false);
		}
	}
	
	void InvokeBtnAnimi(){
		
	}
	
	void CloseLoading(){
		loading.SetActiveRecursively(false);
	}
}
