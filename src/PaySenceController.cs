/*
 * Runs a coin-purchase panel. Each frame it polls its coin buttons, starts billing for the clicked
 * one, and on close restores the screen that opened it before destroying itself. That screen is
 * recognised by which of chooseCarCtl, mainCtl, saleCtl or endCtl is set, together with inGame,
 * continueFlag and hartFlag. Whoever opens the panel must set the references its close path uses.
 */
using UnityEngine;

public class PaySenceController : MonoBehaviour {
	public MyButton[] bt_Moneys;
	public ChooseCarController chooseCarCtl;
	public MyButton bt_closePaySence;
	
	public bool inGame;
	public bool continueFlag;
	public bool hartFlag;
	
	public ButtonController btCtl;
	public EndUIController endCtl;
	public SaleController saleCtl;
	public MainMenuControl mainCtl;

	// Update is called once per frame
	void Update(){
		
		// The button index is used as the billing index and as the index into Platform.COINS_ADD,
		// so the button order must match that table. The break handles at most one purchase per
		// frame.
		for(int i = 0; i < bt_Moneys.Length;i++){
			if(bt_Moneys[i].isClick){
				bt_Moneys[i].isClick = false;
				
				Platform.callBilling(i);
				// When currentActivity is null, the coins are credited and saved here at once.
				// Otherwise this method adds no money until it sees GlobalInf.payDone below.
				if(Platform.currentActivity == null){
					GlobalInf.money += Platform.COINS_ADD[i];
					if(!inGame){
						if(chooseCarCtl != null){
							chooseCarCtl.SaveMoney();
						}else if(mainCtl != null){
							PlayerPrefs.SetInt("money",GlobalInf.money);
					       	PlayerPrefs.Save();
							mainCtl.bt_OneWay.state = ButtonState.Normal;
							mainCtl.bt_TwoWay.state = ButtonState.Normal;
							mainCtl.moneyUI.SetMoney();
						}else if(saleCtl != null){
							PlayerPrefs.SetInt("money",GlobalInf.money);
					       	PlayerPrefs.Save();
						}
					}else{
						PlayerPrefs.SetInt("money",GlobalInf.money);
				       	PlayerPrefs.Save();
					}
				}
				break;
			}
		}
		// When a payment is reported, every linked money display is refreshed. The flag is cleared
		// first, so each report is handled once.
		if(GlobalInf.payDone){
			GlobalInf.payDone = false;
			if(chooseCarCtl != null){
				chooseCarCtl.SaveMoney();
			}
			if(mainCtl != null){
				mainCtl.moneyUI.SetMoney();
			}
			if(endCtl != null){
				endCtl.moneyUI.SetMoney();
			}
		}
		// Escape is routed through the close button, so both take the same close path below.
		if(Input.GetKeyDown(KeyCode.Escape)){
			bt_closePaySence.isClick = true;
		}
		if(bt_closePaySence.isClick){
			bt_closePaySence.isClick = false;
			// The sale screen returns early. It only re-enables its own buttons and car and skips
			// every other branch.
			if(saleCtl != null){
				saleCtl.bt_buy.state = ButtonState.Normal;
				saleCtl.bt_Close.state = ButtonState.Normal;
				saleCtl.car.SetActiveRecursively(true);
				gameObject.SetActiveRecursively(false);
				Destroy(gameObject);
				Resources.UnloadUnusedAssets();
				return;
			}
			if(!inGame){
				if(mainCtl != null){
					mainCtl.chooseLevelBlackFlag = false;
					mainCtl.levelBuyHartBlackPic.SetActiveRecursively(false);
					// Re-enables the buttons that were usable before the panel opened. Which ones
					// depends on whether the chosen level is still locked.
					if(mainCtl.levels[mainCtl.choosedLevel].isLock){
						mainCtl.bt_buyLevel.state = ButtonState.Normal;
						mainCtl.bt_addMoney.state = ButtonState.Normal;
					}else{
						mainCtl.bt_OneWay.state = ButtonState.Normal;
						mainCtl.bt_TwoWay.state = ButtonState.Normal;
						mainCtl.bt_addHart.state = ButtonState.Normal;
					}
					Platform.showFeatureView(FeatureViewPosType.MIDDLE);
					
				}else{
					// Without mainCtl this path dereferences chooseCarCtl directly, so
					// chooseCarCtl must be set.
					if(GlobalInf.buyMoneyFlag){
						GlobalInf.buyMoneyFlag = false;
						if(chooseCarCtl.switchState != MENUSWITCHSTATE.CHOOSECAR){
							chooseCarCtl.rightBorder.animation.Play("rightBorderEnter");
						}
						chooseCarCtl.checkBuyController.gameObject.SetActiveRecursively(true);
					}else{
						chooseCarCtl.blackPix.SetActiveRecursively(false);
						
						chooseCarCtl.blackFlag = false;
						chooseCarCtl.exitBlackFlag = true;
						
					}
				}
				gameObject.SetActiveRecursively(false);
				Destroy(gameObject);
				Resources.UnloadUnusedAssets();
			}else{
				// In game, continueFlag restarts the repair countdown animation from
				// btCtl.repaireAnimiTime, and hartFlag returns to the end screen. With neither
				// flag set, the panel stays open.
				if(continueFlag){
					btCtl.nums.animation.Play("countNum");
					btCtl.nums.animation["countNum"].time = btCtl.repaireAnimiTime;
					btCtl.repaireSence.SetActiveRecursively(true);
					gameObject.SetActiveRecursively(false);
					Destroy(gameObject);
					Resources.UnloadUnusedAssets();
					btCtl.repaireState = REPAIRESTATE.COUNT;
				}else if(hartFlag){
					endCtl.blackFlag = false;
					endCtl.blackPix_hart.SetActiveRecursively(false);
					endCtl.ReAbleBtn();
					gameObject.SetActiveRecursively(false);
					endCtl.moneyUI.SetMoney();
					Destroy(gameObject);
					Resources.UnloadUnusedAssets();
					Platform.showFeatureView(FeatureViewPosType.MIDDLE_LONG);
				}
			}
		}
	}
}
