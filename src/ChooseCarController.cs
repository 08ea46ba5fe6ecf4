/*
 * The garage screen, driven frame by frame from Update. Initialize reads the stored car index,
 * shows that car, saves and displays the coins and shows the lives. Each Update first clears the
 * dialog flag when exitBlackFlag asks for it, saves the shown car one frame after a colour or
 * wheel pick, and grows the stat bars. While blackFlag is up it stops there; otherwise it handles
 * the clicked buttons, and any that opens a dialog returns at once, so at most one dialog opens
 * per frame. Go saves the choice and hands control back to mainCtl through ReStart.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The garage: shows the chosen car with its colours, wheels and upgrades, and opens the buy
/// dialogs. Prices are the amounts the buy dialog adds to the coins, so they are negative.
/// </summary>
public class ChooseCarController : MonoBehaviour {
	public MainMenuControl mainCtl;
	public PlayerCarList carList;
	public CheckBuyController checkBuyController;
	public HartUIController hartUI;
	public MoneyUIController moneyUI;

	public MyButton bt_Next;
	public MyButton bt_Previous;
	public MyButton bt_Go;
	public MyButton bt_BuyCar;
	public MyButton bt_AddMoney;
	public MyButton bt_AddHart;
	public MyButton bt_OtherViewCar;
	public MyButton bt_upSpeed;
	public MyButton bt_upShift;
	public MyButton bt_upBrake;
	/// <summary>
	/// Button i is colour or wheel i; its lock comes from whether the car's unlocked list holds i.
	/// </summary>
	public List<LockButton> colors = new List<LockButton>();
	public List<LockButton> wheels = new List<LockButton>();

	public GameObject blackPix;
	public GameObject lockCarPic;
	public GameObject moneyLabel;
	public GameObject rightBorder;
	public GUIText carMoneyNum;

	public GUITexture speedLine;
	public GUITexture shiftLine;
	public GUITexture brakeLine;
	public GUIText speedNum;
	public GUIText shiftNum;
	public GUIText brakeNum;
	public float lineWidth = 150f;

	public int[] carMoney = new int[7];
	public int colorMoney;
	public int wheelMoney;
	public int[] upGradeMoney = new int[4];

	/// <summary>
	/// While true, Update skips all button handling, so the garage ignores clicks under a dialog.
	/// </summary>
	public bool blackFlag = false;
	/// <summary>
	/// Only cleared here; once it is set, the next Update drops blackFlag.
	/// </summary>
	public bool exitBlackFlag = false;
	/// <summary>
	/// Set on a colour or wheel pick so the car is saved at the start of the next frame.
	/// </summary>
	public bool needToStore = false;
	public MENUSWITCHSTATE switchState = MENUSWITCHSTATE.CHOOSECAR;

	/// <summary>
	/// A value below 1 makes that bar grow toward full length; 1 means fully drawn.
	/// </summary>
	public float upSpeedPercent = 1f;
	public float upShiftPercent = 1f;
	public float upBrakePercent = 1f;

	public int colorIndex;
	public string buyHartSource = "UI/BuyHartSence";
	public string paySenceSource = "UI/PaySence";

	/// <summary>
	/// The car has to be shown before the coins and lives, since ShowCar loads the car's stored
	/// data first.
	/// </summary>
	public void Initialize(){
		GlobalInf.carIndex = PlayerPrefs.GetInt("carIndex", 0);
		blackPix.SetActiveRecursively(false);
		blackFlag = false;
		ShowCar(GlobalInf.carIndex);
		SaveMoney();
		ShowHart();
	}

	/// <summary>
	/// Only the chosen car is left active; its stored data is loaded, the colour and wheel locks
	/// follow it, and the bars are redrawn at full length with no growth.
	/// </summary>
	void ShowCar(int index){
		carList.index = index;
		for(int i=0;i<carList.cars.Count;i++){
			carList.cars[i].gameObject.SetActiveRecursively(i == index);
		}
		carList.car = carList.cars[index];
		StoreDate.GetPlayerCarInfo(carList.car, index);
		for(int i=0;i<colors.Count;i++){
			colors[i].isLocked = !carList.car.unLockColor.Contains(i);
		}
		for(int i=0;i<wheels.Count;i++){
			wheels[i].isLocked = !carList.car.unLockWheel.Contains(i);
		}
		InitializeLock(colors);
		InitializeLock(wheels);
		upSpeedPercent = upShiftPercent = upBrakePercent = 1f;
		CountUpVal(carList.car);
		InitBuyBtn();
	}

	public void InitializeLock(List<LockButton> btns){
		foreach(LockButton b in btns){
			b.lockPic.SetActiveRecursively(b.isLocked);
		}
	}

	/// <summary>
	/// Shows the three values and their bars; each bar grows from its upXPercent to its full length.
	/// </summary>
	public void CountUpVal(PlayerCarInfo car){
		speedNum.text = string.Empty + car.speedVal;
		shiftNum.text = string.Empty + car.shiftVal;
		brakeNum.text = string.Empty + car.brakeVal;
		SetLine(speedLine, car.speedVal, car.speed, upSpeedPercent);
		SetLine(shiftLine, car.shiftVal, car.shift, upShiftPercent);
		SetLine(brakeLine, car.brakeVal, car.braking, upBrakePercent);
		// With five table entries, levels 0 to 3 leave the button clickable and level 4 disables
		// it.
		bt_upSpeed.state = car.speedLevel < car.speed.Length-1 ? ButtonState.Normal : ButtonState.Disable;
		bt_upShift.state = car.shiftLevel < car.shift.Length-1 ? ButtonState.Normal : ButtonState.Disable;
		bt_upBrake.state = car.brakeLevel < car.braking.Length-1 ? ButtonState.Normal : ButtonState.Disable;
	}

	void SetLine(GUITexture line, int val, int[] table, float percent){
		Rect r = line.pixelInset;
		// Bar width is lineWidth × val / last entry × percent × screen scale: 150 × 160 / 180 × 1
		// × 1 gives 133.3, and 66.7 at percent 0.5.
		line.pixelInset = new Rect(r.x, r.y, lineWidth*val/table[table.Length-1]*percent*GlobalDefine.screenScale.x, r.height);
	}

	public void InitBuyBtn(){
		// Any value other than 1 counts as locked, showing Buy and the lock picture instead of Go.
		bool locked = carList.car.unLock != 1;
		bt_Go.gameObject.SetActiveRecursively(!locked);
		bt_BuyCar.gameObject.SetActiveRecursively(locked);
		lockCarPic.SetActiveRecursively(locked);
		carMoneyNum.text = string.Empty + carMoney[carList.index];
	}

	public void SaveMoney(){
		PlayerPrefs.SetInt("money", GlobalInf.money);
		PlayerPrefs.Save();
		moneyUI.SetMoney();
	}

	public void ShowHart(){
		hartUI.ShowHart();
	}

	void OpenDialog(){
		blackFlag = true;
		checkBuyController.gameObject.SetActiveRecursively(true);
	}

	void Update(){
		if(exitBlackFlag){
			exitBlackFlag = false;
			blackFlag = false;
		}
		if(needToStore){
			needToStore = false;
			StoreDate.SetPlayerCarInfo(carList.car, carList.index);
		}
		// Each percent gains deltaTime per frame and is capped at 1, so bars starting at 0 take
		// about one second to fill.
		if(upSpeedPercent < 1f || upShiftPercent < 1f || upBrakePercent < 1f){
			upSpeedPercent = Mathf.Min(1f, upSpeedPercent + Time.deltaTime);
			upShiftPercent = Mathf.Min(1f, upShiftPercent + Time.deltaTime);
			upBrakePercent = Mathf.Min(1f, upBrakePercent + Time.deltaTime);
			CountUpVal(carList.car);
		}
		if(blackFlag){
			return;
		}
		PlayerCarInfo car = carList.car;
		if(bt_Next.isClick){
			bt_Next.isClick = false;
			// Wraps around: from car 6 of 7, Next gives (6 + 1) % 7 = 0, and from car 0, Previous
			// gives (0 + 7 - 1) % 7 = 6.
			ShowCar((carList.index+1)%carList.cars.Count);
		}
		if(bt_Previous.isClick){
			bt_Previous.isClick = false;
			ShowCar((carList.index+carList.cars.Count-1)%carList.cars.Count);
		}
		if(bt_OtherViewCar.isClick){
			bt_OtherViewCar.isClick = false;
			carList.transform.Rotate(Vector3.up, 90f);
		}
		for(int i=0;i<colors.Count;i++){
			if(colors[i].isClick){
				colors[i].isClick = false;
				// A locked colour opens the buy dialog with its price and returns, so no other
				// button is read this frame.
				if(colors[i].isLocked){
					checkBuyController.InitialiseCheckBuy(colorMoney, BUYTYPE.COLOR, colors[i], i);
					OpenDialog();
					return;
				}
				colorIndex = i;
				needToStore = true;
			}
		}
		for(int i=0;i<wheels.Count;i++){
			if(wheels[i].isClick){
				wheels[i].isClick = false;
				if(wheels[i].isLocked){
					checkBuyController.InitialiseCheckBuy(wheelMoney, BUYTYPE.WHEEL, wheels[i], i);
					OpenDialog();
					return;
				}
				GlobalInf.wheelIndex = i;
				needToStore = true;
			}
		}
		MyButton[] ups = {bt_upSpeed, bt_upShift, bt_upBrake};
		// The levels are read before any purchase, so the price is upGradeMoney at the current
		// level; speed level 2 costs -4000.
		int[] levels = {car.speedLevel, car.shiftLevel, car.brakeLevel};
		for(int i=0;i<3;i++){
			if(ups[i].isClick){
				ups[i].isClick = false;
				checkBuyController.InitialiseCheckBuyUpGrade(upGradeMoney[levels[i]], i);
				OpenDialog();
				return;
			}
		}
		if(bt_BuyCar.isClick){
			bt_BuyCar.isClick = false;
			lockCarPic.SetActiveRecursively(false);
			// No button is passed; the car is named by its index.
			checkBuyController.InitialiseCheckBuy(carMoney[carList.index], BUYTYPE.CAR, null, carList.index);
			OpenDialog();
			return;
		}
		if(bt_AddMoney.isClick){
			bt_AddMoney.isClick = false;
			blackFlag = true;
			blackPix.SetActiveRecursively(true);
			PaySenceController pay = ((GameObject)Instantiate(Resources.Load(paySenceSource))).GetComponent<PaySenceController>();
			pay.inGame = false;
			pay.chooseCarCtl = this;
			return;
		}
		// Lives are bought only while they are below 5.
		if(bt_AddHart.isClick){
			bt_AddHart.isClick = false;
			if(GlobalInf.hart < 5){
				blackFlag = true;
				blackPix.SetActiveRecursively(true);
				BuyHartController buyHart = ((GameObject)Instantiate(Resources.Load(buyHartSource))).GetComponent<BuyHartController>();
				buyHart.inGame = false;
				buyHart.chooseCarCtl = this;
				return;
			}
		}
		if(bt_Go.isClick){
			bt_Go.isClick = false;
			// Go only acts on an unlocked car; it saves the index and the car's data before the
			// menu restarts.
			if(car.unLock == 1){
				GlobalInf.carIndex = carList.index;
				PlayerPrefs.SetInt("carIndex", carList.index);
				StoreDate.SetPlayerCarInfo(car, carList.index);
				AudioController.playSound(AudioName.effect_BtnGo);
				GlobalInf.returnToMap = true;
				mainCtl.ReStart();
			}
		}
	}
}
