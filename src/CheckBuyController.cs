/*
 * Confirmation dialog for spending coins on a color, wheel, car, handling upgrade or race level. A
 * caller sets it up through InitialiseCheckBuy or InitialiseCheckBuyUpGrade, which record the
 * signed coin change moneyNum, the item type and what to unlock, and show the matching caption.
 * Update then polls the yes, cancel and back buttons; level purchases report back to mainCtl and
 * every other type to chooseCarCtl. A confirmed item purchase applies its effect through
 * UnLockItem. When the balance would go negative, the dialog routes to the add-money button or to
 * a payment screen instead.
 */
using UnityEngine;

public class CheckBuyController : MonoBehaviour
{

    public MyButton bt_yes;
    public MyButton bt_cancel;
    public MyButton bt_back;
    public GameObject wordColor;
    public GameObject wordWheel;
    public GameObject wordCar;
    public GameObject wordUpGrade;
    public GameObject wordSence;
    public GUIText money_text;
    /// <summary>
    /// Added to GlobalInf.money on confirmation, so a price is held as a negative number; for
    /// example, a balance of 500 with moneyNum -300 leaves 200.
    /// </summary>
    public int moneyNum;
    public GameObject checkBuySence;
    /// <summary>
    /// For colors and wheels, UnLockItem unlocks entry unlockIndex and then clicks lockBtn.
    /// </summary>
    public LockButton lockBtn;
    public int unlockIndex;
    public ChooseCarController chooseCarCtl;
    public BUYTYPE bType;
    /// <summary>
    /// Handling stat to raise: 0 speed, 1 shift, 2 braking.
    /// </summary>
    public int upType;
    /// <summary>
    /// Index into GlobalInf.unLockedLevel that is set to 1 on a level purchase; neither initialiser
    /// assigns it, so the caller does.
    /// </summary>
    public int levelNum;
    public MainMenuControl mainCtl;
    public PaySenceController paySence;

    void OnEnable()
    {
        // Re-shows the caption for the current type each time the dialog is enabled. Any type
        // other than the four named ones, such as UPGRADE, falls to the upgrade caption.
        if (bType == BUYTYPE.COLOR)
        {
            wordColor.SetActiveRecursively(true);
            wordWheel.SetActiveRecursively(false);
            wordCar.SetActiveRecursively(false);
            wordUpGrade.SetActiveRecursively(false);
            wordSence.SetActiveRecursively(false);
		}
		else if(bType == BUYTYPE.WHEEL)
		{
			wordColor.SetActiveRecursively(false);
            wordWheel.SetActiveRecursively(true);
            wordCar.SetActiveRecursively(false);
            wordUpGrade.SetActiveRecursively(false);
            wordSence.SetActiveRecursively(false);
		}
		else if(bType == BUYTYPE.CAR)
		{
			wordColor.SetActiveRecursively(false);
            wordWheel.SetActiveRecursively(false);
            wordCar.SetActiveRecursively(true);
            wordUpGrade.SetActiveRecursively(false);
            wordSence.SetActiveRecursively(false);
		}
        else if (bType == BUYTYPE.LEVEL)
        {
            wordColor.SetActiveRecursively(false);
            wordWheel.SetActiveRecursively(false);
            wordCar.SetActiveRecursively(false);
            wordUpGrade.SetActiveRecursively(false);
            wordSence.SetActiveRecursively(true);
        }
		else
		{
			wordColor.SetActiveRecursively(false);
            wordWheel.SetActiveRecursively(false);
            wordCar.SetActiveRecursively(false);
            wordUpGrade.SetActiveRecursively(true);
            wordSence.SetActiveRecursively(false);
		}
    }
    void Update()
    {
        // Escape counts as cancel.
        if (Input.GetKeyDown(KeyCode.Escape))
            bt_cancel.isClick = true;
        if (bt_yes.isClick)
        {
            bt_yes.isClick = false;
            // Everything except levels goes through the car screen, and the other-view-car click
            // is cleared before either outcome.
            if (bType != BUYTYPE.LEVEL)
            {
                chooseCarCtl.bt_OtherViewCar.isClick = false;
                // Coins are taken and saved before UnLockItem runs, so the unlock follows a
                // recorded payment.
                if (GlobalInf.money + moneyNum >= 0)
                {
                    GlobalInf.money += moneyNum;
                    chooseCarCtl.SaveMoney();
                    UnLockItem();
                    checkBuySence.SetActiveRecursively(false);
                    chooseCarCtl.blackPix.SetActiveRecursively(false);
                    chooseCarCtl.exitBlackFlag = true;
                    AudioController.playSound(AudioName.effect_ConsumeMoney);
                }
                else
                {
                    // When coins are short, the car screen's add-money button is pressed and
                    // GlobalInf.buyMoneyFlag is raised. The right border plays its exit animation
                    // unless the screen is in the CHOOSECAR state.
                    chooseCarCtl.blackFlag = false;
                    chooseCarCtl.bt_AddMoney.isClick = true;
                    GlobalInf.buyMoneyFlag = true;
                    if (chooseCarCtl.switchState != MENUSWITCHSTATE.CHOOSECAR)
                    {
                        chooseCarCtl.rightBorder.animation.Play("rightBorderExit");
                    }
                    checkBuySence.SetActiveRecursively(false);
                }
            }
            else
            {
                // As for items, a purchase leaving exactly zero is allowed.
                if (GlobalInf.money + moneyNum >= 0)
                {
                    // The unlock flag and the new balance are written before StoreDate stores the
                    // unlocked levels. mainCtl then moves to the level, snaps chooseLevelCam to
                    // lerpPercent 1, swaps the money display for the heart display and returns its
                    // buttons to Normal.
                    GlobalInf.unLockedLevel[levelNum] = 1;
                    GlobalInf.money += moneyNum;
                    PlayerPrefs.SetInt("money", GlobalInf.money);
                    StoreDate.SetUnLockLevel();
                    mainCtl.menuState = MENUSWITCHSTATE.MOVETOLEVEL;
                    mainCtl.chooseLevelBlackFlag = false;
                    mainCtl.chooseLevelCam.lerpPercent = 1.0f;
                    mainCtl.levelBuyHartBlackPic.SetActiveRecursively(false);
                    mainCtl.levelLockFlag = false;
                    mainCtl.bt_OneWay.state = ButtonState.Normal;
                    mainCtl.bt_TwoWay.state = ButtonState.Normal;
                    mainCtl.moneyUI.gameObject.SetActiveRecursively(false);
                    mainCtl.hartUI.gameObject.SetActiveRecursively(true);
                    mainCtl.hartUI.ShowHart();
                    mainCtl.bt_addHart.state = ButtonState.Normal;
                }
                else
                {
                    // Without enough coins, a payment screen from the fixed path UI/PaySence opens
                    // in menu mode; the dialog is hidden in both outcomes.
                    GameObject paySenceObj = Instantiate(Resources.Load("UI/PaySence")) as GameObject;
                    paySence = paySenceObj.GetComponent<PaySenceController>();
                    paySence.inGame = false;
                    paySence.mainCtl = mainCtl;
                }
                checkBuySence.SetActiveRecursively(false);
            }
        }
        // Back and cancel do the same, for items and levels alike.
        if (bt_cancel.isClick || bt_back.isClick)
        {
            bt_cancel.isClick = false;
            bt_back.isClick = false;
            if (bType != BUYTYPE.LEVEL)
            {
                chooseCarCtl.blackFlag = false;
                chooseCarCtl.bt_OtherViewCar.isClick = false;
                checkBuySence.SetActiveRecursively(false);
                // A cancelled car purchase shows lockCarPic again.
                if(bType == BUYTYPE.CAR)
                {
                    
                    chooseCarCtl.lockCarPic.SetActiveRecursively(true);}
                chooseCarCtl.blackPix.SetActiveRecursively(false);
                chooseCarCtl.exitBlackFlag = true;

            }
            else
            {
                // On the main menu, cancel lifts the overlay and returns the buy-level, add-money
                // and add-heart buttons to Normal.
                mainCtl.chooseLevelBlackFlag = false;
                mainCtl.levelBuyHartBlackPic.SetActiveRecursively(false);
                checkBuySence.SetActiveRecursively(false);
                mainCtl.bt_buyLevel.state = ButtonState.Normal;
                mainCtl.bt_addMoney.state = ButtonState.Normal;
                mainCtl.bt_addHart.state = ButtonState.Normal;
            }
        }
    }

    /// <summary>
    /// Records the type and the signed amount, plus, for non-level purchases, the lock button, the
    /// index and the car screen's dim overlay. The dialog sits at the origin, except CAR and LEVEL,
    /// which go to (0.22, 0.1, 0); an UPGRADE passed here leaves the captions as they were. The
    /// label shows money exactly as given, sign included.
    /// </summary>
    public void InitialiseCheckBuy(int money, BUYTYPE type, LockButton btn, int index)
    {
        if (type != BUYTYPE.LEVEL)
        {
            chooseCarCtl.blackPix.SetActiveRecursively(true);
            unlockIndex = index;
            lockBtn = btn;
        }
        bType = type;
        moneyNum = money;
        transform.position = Vector3.zero;
        if (bType == BUYTYPE.COLOR)
        {
            wordColor.SetActiveRecursively(true);
            wordWheel.SetActiveRecursively(false);
            wordCar.SetActiveRecursively(false);
            wordUpGrade.SetActiveRecursively(false);
            wordSence.SetActiveRecursively(false);
        }
        else if (bType == BUYTYPE.WHEEL)
        {
            wordColor.SetActiveRecursively(false);
            wordWheel.SetActiveRecursively(true);
            wordCar.SetActiveRecursively(false);
            wordUpGrade.SetActiveRecursively(false);
            wordSence.SetActiveRecursively(false);
        }
        else if (bType == BUYTYPE.CAR)
        {
            transform.position = new Vector3(0.22f, 0.1f, 0.0f);
            wordColor.SetActiveRecursively(false);
            wordWheel.SetActiveRecursively(false);
            wordCar.SetActiveRecursively(true);
            wordUpGrade.SetActiveRecursively(false);
            wordSence.SetActiveRecursively(false);
        }
        else if (bType == BUYTYPE.LEVEL)
        {
            transform.position = new Vector3(0.22f, 0.1f, 0.0f);
            wordColor.SetActiveRecursively(false);
            wordWheel.SetActiveRecursively(false);
            wordCar.SetActiveRecursively(false);
            wordUpGrade.SetActiveRecursively(false);
            wordSence.SetActiveRecursively(true);
        }
        money_text.text = string.Empty + money;
    }
    /// <summary>
    /// Upgrade entry point: always darkens the car screen, sets UPGRADE and stores which stat index
    /// to raise; wordSence is left as it is.
    /// </summary>
    public void InitialiseCheckBuyUpGrade(int money, int index)
    {
        chooseCarCtl.blackPix.SetActiveRecursively(true);
        moneyNum = money;
        transform.position = Vector3.zero;
        bType = BUYTYPE.UPGRADE;
        wordColor.SetActiveRecursively(false);
        wordWheel.SetActiveRecursively(false);
        wordCar.SetActiveRecursively(false);
        wordUpGrade.SetActiveRecursively(true);
        money_text.text = string.Empty + money;
		upType = index;
    }

    /// <summary>
    /// Colors and wheels fall through to clicking lockBtn and clearing blackFlag at the end, while
    /// upgrades and cars return early and skip that step.
    /// </summary>
    public void UnLockItem()
    {
        if (bType == BUYTYPE.COLOR)//color
        {
            // The entry is unlocked, the list's lock state is rebuilt, the index is appended to
            // the car's unLockColor list and the purchase is reported through Platform.
            chooseCarCtl.colors[unlockIndex].isLocked = false;
            chooseCarCtl.InitializeLock(chooseCarCtl.colors);
            chooseCarCtl.carList.car.unLockColor.Add(unlockIndex);
            Platform.flurryEvent_onColorBuy(chooseCarCtl.carList.index, unlockIndex);
        }
        else if (bType == BUYTYPE.WHEEL)//wheel
        {
            chooseCarCtl.wheels[unlockIndex].isLocked = false;
            chooseCarCtl.InitializeLock(chooseCarCtl.wheels);
            chooseCarCtl.carList.car.unLockWheel.Add(unlockIndex);
            Platform.flurryEvent_onWheelBuy(chooseCarCtl.carList.index, unlockIndex);
        }
		else
		{
			if(bType == BUYTYPE.UPGRADE)
			{
				AudioController.playSound(AudioName.effect_UpgradeValue);
				switch(upType)
				{
				case 0:
					// Each case raises one level and reads the new value from the stat array at
					// that level, so before the purchase the level must be below the array's last
					// index. The percent is old over new, and the float cast makes it a float
					// division; for example, speed 100 then 120 gives 100/120 ≈ 0.83.
					chooseCarCtl.carList.car.speedLevel++;
					chooseCarCtl.carList.car.speedVal = chooseCarCtl.carList.car.speed[chooseCarCtl.carList.car.speedLevel];
                    chooseCarCtl.upSpeedPercent = (float)chooseCarCtl.carList.car.speed[chooseCarCtl.carList.car.speedLevel - 1] / chooseCarCtl.carList.car.speed[chooseCarCtl.carList.car.speedLevel];
                    Platform.flurryEvent_onHandlingBuy(chooseCarCtl.carList.index, 0);
					break;
				case 1:
					chooseCarCtl.carList.car.shiftLevel++;
					chooseCarCtl.carList.car.shiftVal = chooseCarCtl.carList.car.shift[chooseCarCtl.carList.car.shiftLevel];
					chooseCarCtl.upShiftPercent = (float)chooseCarCtl.carList.car.shift[chooseCarCtl.carList.car.shiftLevel - 1] / chooseCarCtl.carList.car.shift[chooseCarCtl.carList.car.shiftLevel];
                    Platform.flurryEvent_onHandlingBuy(chooseCarCtl.carList.index, 1);
					break;
				case 2:
					chooseCarCtl.carList.car.brakeLevel++;
					chooseCarCtl.carList.car.brakeVal = chooseCarCtl.carList.car.braking[chooseCarCtl.carList.car.brakeLevel];
					chooseCarCtl.upBrakePercent = (float)chooseCarCtl.carList.car.braking[chooseCarCtl.carList.car.brakeLevel - 1] / chooseCarCtl.carList.car.braking[chooseCarCtl.carList.car.brakeLevel];
                    Platform.flurryEvent_onHandlingBuy(chooseCarCtl.carList.index, 2);
					break;
				}
				// Sets needToStore instead of saving here. An upType outside 0 to 2 changes no
				// stat but still reaches these lines and CountUpVal.
				chooseCarCtl.blackFlag = false;
				chooseCarCtl.needToStore = true;
				
				chooseCarCtl.CountUpVal(chooseCarCtl.carList.car);
				return;
			}
			else if(bType == BUYTYPE.CAR)
			{
				AudioController.playSound(AudioName.effect_UnlockCar);
				// A car is unlocked by setting unLock to 1; its buy button is rebuilt, its data is
				// stored with StoreDate under carList.index, and PlayerPrefs is flushed.
				chooseCarCtl.carList.car.unLock = 1;
				chooseCarCtl.InitBuyBtn();
				chooseCarCtl.blackFlag = false;
                StoreDate.SetPlayerCarInfo(chooseCarCtl.carList.car, chooseCarCtl.carList.index);
                Platform.flurryEvent_onBuyCar(chooseCarCtl.carList.index);
                chooseCarCtl.moneyLabel.animation.Play("moneyExit");
                PlayerPrefs.Save();
				return;
			}
		}
		lockBtn.isClick = true;
		chooseCarCtl.blackFlag = false;
		
    }
}
