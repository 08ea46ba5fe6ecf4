using UnityEngine;

/// <summary>
/// The end screen of a run: its score and distance, the record of the level and mode, and the ways
/// on: retry (a life), the map, the garage, and buying lives.
/// </summary>
public class EndUIController : MonoBehaviour {
	public ButtonController btController;
	public GameObject gameUI;
	public GameObject blackPix_hart;
	public HartUIController hartUI;
	public MoneyUIController moneyUI;
	public GameObject newRecord;
	public GameObject looseHart;

	public MyButton bt_retry;
	public MyButton bt_map;
	public MyButton bt_garage;
	public MyButton bt_addHart;
	public GUIText scoreNum;
	public GUIText distanceNum;

	public bool blackFlag = false;
	public string buyHartSource = "UI/BuyHartSence";
	bool recordFlag = false;

	/// <summary>
	/// Shows the run's score and distance and stores them when they beat the level's record.
	/// </summary>
	public void Reset(){
		int score = (int)LevelController.score;
		int distance = (int)LevelController.sumDistance;
		scoreNum.text = string.Empty + score;
		distanceNum.text = string.Empty + distance;
		recordFlag = StoreDate.SetRecord(GlobalInf.game_Mode, GlobalInf.choosedLevel, score, distance);
		moneyUI.SetMoney();
		gameUI.SetActiveRecursively(false);
		Platform.showFeatureView(FeatureViewPosType.MIDDLE_LONG);
	}

	// The callers hide newRecord after Reset; it shows from the screen's first frame on.
	void Start(){
		newRecord.SetActiveRecursively(recordFlag);
	}

	public void ReAbleBtn(){
		bt_retry.state = ButtonState.Normal;
		bt_map.state = ButtonState.Normal;
		bt_garage.state = ButtonState.Normal;
		bt_addHart.state = ButtonState.Normal;
	}

	void OpenBuyHart(){
		blackFlag = true;
		blackPix_hart.SetActiveRecursively(true);
		bt_retry.state = bt_map.state = bt_garage.state = bt_addHart.state = ButtonState.Disable;
		BuyHartController buyHart = ((GameObject)Instantiate(Resources.Load(buyHartSource))).GetComponent<BuyHartController>();
		buyHart.inGame = true;
		buyHart.endUI = this;
		buyHart.blackPix_hart = blackPix_hart;
	}

	void BackToMenu(){
		Platform.hideFeatureView();
		Time.timeScale = 1;
		GlobalInf.loadFlag = true;
		GlobalInf.nextSence = 1;
		Application.LoadLevel(0);
	}

	void Update(){
		if(blackFlag){
			bt_retry.isClick = bt_map.isClick = bt_garage.isClick = bt_addHart.isClick = false;
			return;
		}
		if(bt_retry.isClick){
			bt_retry.isClick = false;
			if(GlobalInf.hart > 0){
				GlobalInf.hart--;
				PlayerPrefs.SetInt("hart", GlobalInf.hart);
				PlayerPrefs.Save();
				looseHart.SetActiveRecursively(true);
				hartUI.LooseHart();
				Platform.hideFeatureView();
				btController.gameController.ResetGame();
			}else{
				OpenBuyHart();
			}
		}
		// Lives are bought only while they are below 5.
		if(bt_addHart.isClick){
			bt_addHart.isClick = false;
			if(GlobalInf.hart < 5){
				OpenBuyHart();
			}
		}
		if(bt_map.isClick){
			bt_map.isClick = false;
			GlobalInf.returnToMap = true;
			BackToMenu();
		}
		if(bt_garage.isClick){
			bt_garage.isClick = false;
			GlobalInf.returnToGarage = true;
			BackToMenu();
		}
	}
}
