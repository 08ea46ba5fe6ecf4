// Scene 1, the menu and the garage, with the menu's prefabs (see Scenes.cs).
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds scene 1: the start screen, the level map, the sale button, the garage and the dialogs
	/// that sit over them. Each child is parented under the object that holds its field.
	/// </summary>
	static void Menu()
	{
		// Button places each new button from this shared count, so resetting it makes the first
		// button of the scene land at inset (4, 460), the next at (14, 460).
		cell = 0;
		Audio();
		MainMenuControl m = Obj("mainMenu", null).AddComponent<MainMenuControl>();
		Transform mt = m.transform;
		m.playerCamera = Obj("playerCamera", mt);
		m.playerCamera.AddComponent<Camera>();
		m.startSence = Obj("startSence", mt);
		// The four events below fire at 3.2, 4.4, 4.5 and 5 seconds, all inside this 6-second
		// clip.
		m.startSence.animation["HoleAnimi"].length = 6f;
		m.startSence.animation["StartSenceExit"].length = 1.5f;
		Fill(m.startSence.AddComponent<StartAnimiAudio>());
		AnimationState intro = m.startSence.animation["HoleAnimi"];
		intro.AddEvent(3.2f, "PlayAcc");
		intro.AddEvent(4.4f, "StopAcc");
		intro.AddEvent(4.5f, "PlayBrake");
		intro.AddEvent(5f, "Play3D");
		m.line = Pic("line", m.startSence.transform);
		// Each name must be a public field of MainMenuControl; GetField returns null for any other
		// name, and SetValue on null throws.
		foreach (string n in new[] { "bt_Play", "bt_Options", "bt_MoreGames", "bt_rate" })
			typeof(MainMenuControl).GetField(n).SetValue(m, Button<MyButton>(n, m.line.transform));
		foreach (string n in new[] { "upCar", "downCar", "upWord", "downWord", "num3", "letterD" })
			typeof(MainMenuControl).GetField(n).SetValue(m, Obj(n, m.startSence.transform));

		// the map
		m.chooseLevel = Obj("chooseLevel", mt);
		Transform map = m.chooseLevel.transform;
		// Thirty units above the map and pitched 90 degrees, so the camera looks straight down on
		// it.
		m.chooseLevelCam = Obj("chooseLevelCam", map, new Vector3(0, 30, 0)).AddComponent<ChooseLevelCamMove>();
		m.chooseLevelCam.transform.eulerAngles = new Vector3(90, 0, 0);
		m.chooseLevels = Obj("chooseLevels", map);
		// Five level buttons; the three arrays below are sized to match.
		m.bt_chooseLevels = Buttons<MyButton>("bt_chooseLevel", m.chooseLevels.transform, 5);
		m.levelsName = new GameObject[5];
		m.levelsRecord = new GUIText[5];
		m.levelsRecordObj = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// Level positions zigzag: i = 0 gives (-16, 0, -4), i = 1 gives (-8, 0, 4), i = 4
			// gives (16, 0, -4).
			Vector3 dot = new Vector3(-16 + 8 * i, 0, i % 2 == 0 ? -4 : 4);
			LevelInfo l = Make<LevelInfo>("level" + i, map, dot);
			// Appended in order, so index i in levels, levelsCamPos and the three arrays refers to
			// the same level; its camera spot is 12 above it, e.g. (-16, 12, -4).
			m.levels.Add(l);
			m.levelsCamPos.Add(dot + new Vector3(0, 12, 0));
			m.levelsName[i] = Pic("levelName" + i, m.chooseLevels.transform);
			m.levelsRecordObj[i] = Obj("levelRecord" + i, map);
			m.levelsRecord[i] = Text("levelRecordNum" + i, m.levelsRecordObj[i].transform);
		}
		m.lines = Make<LineSwipe>("lines", map);
		m.bt_chooseLevelBack = Button<MyButton>("bt_chooseLevelBack", map);
		m.levelCheck = Obj("levelCheck", map);
		Transform check = m.levelCheck.transform;
		foreach (string n in new[] { "bt_OneWay", "bt_TwoWay", "bt_buyLevel" })
			typeof(MainMenuControl).GetField(n).SetValue(m, Button<MyButton>(n, check));
		foreach (string n in new[] { "bestScore", "bestScoreTwo", "lvNum", "levelMoneyNum" })
			typeof(MainMenuControl).GetField(n).SetValue(m, Text(n, check));
		foreach (string n in new[] { "levelLock", "levelLockedWord", "levelunLockedWord", "chooseLevelLineUp", "chooseLevelLineDown", "oneWayRecord", "twoWayRecord",
			"word_city", "word_coastal", "word_plain", "word_random", "word_rural" })
			typeof(MainMenuControl).GetField(n).SetValue(m, Pic(n, check));
		// One price per level, negative like the garage prices; level 0 costs nothing.
		m.levelMoney = new[] { 0, -5000, -10000, -20000, -40000 };
		m.hartUI = Make<HartUIController>("hartUI", map);
		m.moneyUI = Make<MoneyUIController>("moneyUI", map);
		// These buttons hang under the lives and coins rows made just above, whose own Fill has
		// already run.
		m.bt_addHart = Button<MyButton>("bt_addHart", m.hartUI.transform);
		m.bt_addMoney = Button<MyButton>("bt_addMoney", m.moneyUI.transform);
		m.chooseLevelBlackPic = Pic("chooseLevelBlackPic", map);

		// the sale button with its clock
		m.saleBtnObj = Obj("saleBtnObj", m.startSence.transform);
		m.bt_Sale = Button<MyButton>("bt_Sale", m.saleBtnObj.transform);
		m.hours = Text("hours", m.saleBtnObj.transform);
		m.mins = Text("mins", m.saleBtnObj.transform);
		// Both paths match prefab keys that Register puts in Resources.prefabs.
		m.dailyBonusSource = "UI/DailyBonus";
		m.saleSource = "UI/Sale";

		// the garage
		m.chooseCar = Obj("chooseCar", mt);
		// The chained assignment makes the menu's field and cc name the same controller.
		ChooseCarController cc = m.chooseCarController = m.chooseCar.AddComponent<ChooseCarController>();
		cc.mainCtl = m;
		cc.carList = m.playerCarList = Make<PlayerCarList>("playerCarList", m.chooseCar.transform);
		for (int i = 0; i < 7; i++)
		{
			PlayerCarInfo car = Make<PlayerCarInfo>("car" + i, cc.carList.transform);
			// Five entries per table, one per upgrade level; car 0 runs 140 to 180 speed, car 6
			// runs 200 to 240, and each car's bar is scaled by its last entry.
			car.speed = new[] { 140 + 10 * i, 150 + 10 * i, 160 + 10 * i, 170 + 10 * i, 180 + 10 * i };
			car.shift = new[] { 20 + 2 * i, 24 + 2 * i, 28 + 2 * i, 32 + 2 * i, 36 + 2 * i };
			car.braking = new[] { 50 + 5 * i, 60 + 5 * i, 70 + 5 * i, 80 + 5 * i, 90 + 5 * i };
			cc.carList.cars.Add(car);
		}
		cc.colors = Buttons<LockButton>("color", m.chooseCar.transform, 4);
		cc.wheels = Buttons<LockButton>("wheel", m.chooseCar.transform, 4);
		// One price per car, indexed by the car list's index; car 0 is free.
		cc.carMoney = new[] { 0, -20000, -30000, -40000, -60000, -80000, -100000 };
		cc.colorMoney = -2000;
		cc.wheelMoney = -3000;
		// Indexed by an upgrade's current level; levels 0 to 3 can be bought, since the button is
		// disabled at level 4.
		cc.upGradeMoney = new[] { -1000, -2000, -4000, -8000 };
		// Runs after the fields above are set, so it only creates the still-empty buttons,
		// pictures and rows.
		Fill(cc);

		// dialogs over the menu
		CheckBuyController cb = m.checkBuyCtl = cc.checkBuyController = Obj("checkBuy", null).AddComponent<CheckBuyController>();
		cb.checkBuySence = cb.gameObject;
		cb.chooseCarCtl = cc;
		cb.mainCtl = m;
		Fill(cb);
		// Hidden after Fill, so its children exist but stay off until OpenDialog activates the
		// whole tree.
		cb.gameObject.SetActiveRecursively(false);
		m.exitController = Make<ExitGameController>("exitGame", null);
		m.exitController.mainCtl = m;
		m.exitController.gameObject.SetActiveRecursively(false);
		m.levelBuyHartBlackPic = Pic("levelBuyHartBlackPic", null);
		m.levelBuyHartBlackPic.SetActiveRecursively(false);

		// Last, so it only fills fields that are still empty and keeps every reference set above.
		Fill(m);
		m.startSence.SetActiveRecursively(false);
	}

	// ---- the menu's prefabs ----

	static GameObject Options()
	{
		return Make<OptionController>("options", null).gameObject;
	}

	static GameObject PaySence()
	{
		PaySenceController p = Obj("paySence", null).AddComponent<PaySenceController>();
		// One coin button per entry of Platform.COINS_ADD.
		p.bt_Moneys = Buttons<MyButton>("bt_Money", p.transform, Platform.COINS_ADD.Length).ToArray();
		Fill(p);
		return p.gameObject;
	}

	static GameObject BuyHart()
	{
		BuyHartController b = Make<BuyHartController>("buyHart", null);
		// Matches the "UI/PaySence" key that Register puts in Resources.prefabs.
		b.paySenceSource = "UI/PaySence";
		return b.gameObject;
	}

	static GameObject DailyBonus()
	{
		DailyBonusController d = Obj("dailyBonus", null).AddComponent<DailyBonusController>();
		d.blueDays = Pics("blueDay", d.transform, 7);
		d.grayDays = Pics("grayDay", d.transform, 7);
		d.goldenDays = Buttons<MyButton>("goldenDay", d.transform, 7);
		d.days = Pics("day", d.transform, 7);
		// Seven amounts, one per day, matching the rows of seven pictures and buttons.
		d.dailyMoney = new List<int> { 500, 1000, 1500, 2000, 3000, 4000, 5000 };
		Fill(d);
		return d.gameObject;
	}

	static GameObject Sale()
	{
		return Make<SaleController>("sale", null).gameObject;
	}
}
