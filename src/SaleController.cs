/*
 * Drives a timed sale panel. Each frame it shows the remaining sale time. Buy either spends 50000
 * coins to unlock and select a car, or, when money is short, opens the coin-purchase panel with
 * itself as the caller. Buying or closing returns the main menu to its normal state and destroys
 * the panel.
 */
using UnityEngine;

public class SaleController : MonoBehaviour {
	public GUIText hour;
	public GUIText min;
	public GUIText sec;
	public MyButton bt_buy;
	public MyButton bt_Close;
	public int t;
	public int temp;
	public MainMenuControl mainCtl;
	public GameObject backLight;
	public GameObject car;
	void Start () {
	
	}
	
	void Awake(){
		// On small phones the back light object is switched off once, before the first frame.
		if(GlobalDefine.smallPhone){
			backLight.SetActiveRecursively(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		SetSaleTime();
		if(Input.GetKeyDown(KeyCode.Escape)){
			bt_Close.isClick = true;
		}
		if(bt_buy.isClick){
			bt_buy.isClick = false;
			if(GlobalInf.money >= 50000){
				AudioController.playSound(AudioName.effect_UnlockCar);
				GlobalInf.money -= 50000;
				PlayerPrefs.SetInt("money",GlobalInf.money);
				StoreDate.SetCarUnlock(6,7);
				
				mainCtl.mainBlackFLag = false;
				mainCtl.optblack.SetActiveRecursively(false);
				mainCtl.menuState = MENUSWITCHSTATE.BEGINEND;
				// Destroy takes effect at the end of the frame, so the lines after it still run.
				// Setting bt_Play.isClick passes a Play click on to the main menu.
				Destroy(gameObject);
				Resources.UnloadUnusedAssets();
				mainCtl.bt_Play.isClick = true;
				PlayerPrefs.SetInt("carIndex",6);
				mainCtl.bt_Play.state = ButtonState.Normal;
				mainCtl.bt_MoreGames.state = ButtonState.Normal;
				mainCtl.bt_Options.state = ButtonState.Normal;
				mainCtl.bt_rate.state = ButtonState.Normal;
				mainCtl.bt_Sale.state = ButtonState.Normal;
			
				PlayerPrefs.Save();
			}else{
				// The buttons and car stay disabled until the purchase panel's close path
				// re-enables them.
				bt_buy.state = ButtonState.Disable;
				bt_Close.state = ButtonState.Disable;
				car.SetActiveRecursively(false);
				GameObject go1 = Instantiate(Resources.Load("UI/PaySence")) as GameObject;
				PaySenceController paySenceController = go1.GetComponent<PaySenceController>();
				paySenceController.saleCtl = this;
			}
		}
		if(bt_Close.isClick){
			bt_Close.isClick = false;
			gameObject.SetActiveRecursively(false);
			mainCtl.mainBlackFLag = false;
			mainCtl.optblack.SetActiveRecursively(false);
			mainCtl.menuState = MENUSWITCHSTATE.BEGINEND;
			Destroy(gameObject);
			Resources.UnloadUnusedAssets();
			mainCtl.bt_Play.state = ButtonState.Normal;
			mainCtl.bt_MoreGames.state = ButtonState.Normal;
			mainCtl.bt_Options.state = ButtonState.Normal;
			mainCtl.bt_rate.state = ButtonState.Normal;
			mainCtl.bt_Sale.state = ButtonState.Normal;
		}
	}
	
	public void SetSaleTime(){
		t = Platform.getRemainSaleTime();
		// A value of -1 leaves the previous texts unchanged. For t = 3725 the fields read 01, 02
		// and 05. Hours are not capped, so they can exceed two digits.
		if(t != -1){
			temp = t/3600;
			if(temp < 10){
				hour.text = "0" + temp;
			}else{
				hour.text = string.Empty + temp;
			}
			
			temp = t/60%60;
			if(temp < 10){
				min.text = "0" + temp;
			}else{
				min.text = string.Empty + temp;
			}
			
			temp = t % 60;
			if(temp < 10){
				sec.text = "0" + temp;
			}else{
				sec.text = string.Empty + temp;
			}
		}
	}
}
