// Scene 2, the run, and scene 3, the prototype pieces, with the run's prefabs (see Scenes.cs).
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// The road: ten straight pieces of 100 along z (the fourth narrow), a right turn of radius 50,
	// then twenty pieces along x. Path nodes every 50, facing the way the road goes.
	static List<GameObject> Road(out RoadInfo first)
	{
		// Thirty-one pieces: 0 to 10 sit at z = 100i, piece 10 being the turn, and 11 to 30 sit at
		// x = 50 + 100(i - 11), z = 1050, so piece 30 is at x = 1950. Pieces 10 and up are turned
		// 90 degrees.
		List<GameObject> nodes = new List<GameObject>();
		first = null;
		for (int i = 0; i < 31; i++)
		{
			bool alongX = i > 10;
			Vector3 at = alongX ? new Vector3(50 + 100 * (i - 11), 0, 1050) : new Vector3(0, 0, 100 * i);
			RoadInfo piece = Make<RoadInfo>("road" + i, null, at);
			piece.roadType = i == 3 ? ROADTYPE.NARROW : i == 10 ? ROADTYPE.RIGHT : ROADTYPE.STRAIGHT;
			piece.transform.eulerAngles = new Vector3(0, i >= 10 ? 90 : 0, 0);
			piece.bluePix.SetActiveRecursively(false);
			if (first == null) first = piece;
			GameObject col = Obj("loadPathCol" + i, piece.transform);
			// The layer number comes from the name Register maps it to.
			col.layer = LayerMask.NameToLayer("LoadPathCol");
			Collider c = col.AddComponent<Collider>();
			c.isTrigger = true;
			c.size = alongX ? new Vector3(2, 5, 30) : new Vector3(30, 5, 2);
			col.AddComponent<LoadPathCol>().road = piece;
			// Two path nodes per piece at local z 0 and 50, but only one on the turn, so 30 × 2 +
			// 1 = 61 nodes. On the turned pieces, local z runs along world x.
			for (int k = 0; k < (i == 10 ? 1 : 2); k++)
			{
				GameObject node = Obj("path" + nodes.Count, piece.transform, new Vector3(0, 0, 50 * k));
				node.transform.eulerAngles = new Vector3(0, alongX ? 90 : 0, 0);
				nodes.Add(node);
			}
		}
		return nodes;
	}

	/// <summary>
	/// Builds scene 2: the road, the player car, four AI cars, the two camera rigs and the HUD.
	/// </summary>
	static void Run()
	{
		cell = 0;
		Audio();
		RoadInfo firstRoad;
		List<GameObject> nodes = Road(out firstRoad);

		CtrlPlayerCar car = Obj("playerCar", null).AddComponent<CtrlPlayerCar>();
		car.gameObject.AddComponent<Rigidbody>();
		car.gameObject.AddComponent<Collider>().size = new Vector3(2, 1.5f, 4);
		car.upRoad = firstRoad;

		MovePlaceAI ai = Obj("movePlaceAI", null).AddComponent<MovePlaceAI>();
		ai.playerCar = car;
		for (int i = 0; i < 4; i++)
		{
			// Cars 0 to 3 take lanes 2, 3, 0 and 1, at z 60, 120, 180 and 240; lanes needs at
			// least four entries.
			GameObject t = Obj("aiCar" + i, ai.transform, new Vector3(ai.lanes[(i + 2) % 4], 0, 60 + 60 * i));
			t.layer = LayerMask.NameToLayer("AICar");
			t.AddComponent<Collider>().size = new Vector3(2, 1.5f, 4);
			ai.cars.Add(t);
		}

		// the camera rigs
		GameObject cam = Obj("mainCamera", null, new Vector3(0, 10, -10));
		cam.AddComponent<Camera>();
		CamChangeTar change = cam.AddComponent<CamChangeTar>();
		FollowTheRoad road = Obj("followTheRoad", null).AddComponent<FollowTheRoad>();
		CamSmoothFollow camFCar = Obj("camFollowCar", null).AddComponent<CamSmoothFollow>();
		CamSmoothFollow camFRoad = Obj("camFollowRoad", null).AddComponent<CamSmoothFollow>();
		camFCar.car = true;
		camFCar.target = car.transform;
		camFRoad.target = road.transform;
		camFRoad.flRoad = road;
		// The camera rides under the road-following rig, so it moves with that rig.
		cam.transform.parent = camFRoad.transform;
		// Both followers start at node 0 and head for the remaining 60 nodes. Each gets a list of
		// its own, so a change to one list never shows in the other.
		road.pathList = new List<GameObject>(nodes.GetRange(1, nodes.Count - 1));
		road.prePath = nodes[0];
		road.curRoad = firstRoad;
		road.playerCar = car.gameObject;
		road.plCar = car;
		car.fRoad = road;
		road.cam = cam;
		road.cmChange = change;
		road.camFollowCar = camFCar.gameObject;
		road.camFollowRoad = camFRoad.gameObject;
		change.sm = camFRoad;
		change.cam = cam;
		change.playerCar = car;
		change.switchTime = 0.5f;
		Fill(change);
		// Disabled after Fill, so its fields are complete but it does not run until enabled.
		change.enabled = false;
		FollowTheRoadCol roadCol = Obj("followTheRoadCol", road.transform).AddComponent<FollowTheRoadCol>();
		// The trigger collider rides on a child of the road follower.
		roadCol.gameObject.AddComponent<Rigidbody>();
		roadCol.gameObject.AddComponent<Collider>().isTrigger = true;
		roadCol.fRoad = road;
		roadCol.switchTime = 0.5f;
		Fill(roadCol);
		Fill(road);
		newCameraMove move = Obj("newCameraMove", null).AddComponent<newCameraMove>();
		move.gameObject.AddComponent<Rigidbody>();
		move.pathList = new List<GameObject>(nodes.GetRange(1, nodes.Count - 1));
		move.prePath = nodes[0];
		move.curRoad = firstRoad;
		move.playerCar = car;
		move.cam = cam;
		move.cmChange = change;
		move.camFollowCar = camFCar.gameObject;
		move.camFollowRoad = camFRoad.gameObject;
		Fill(move);
		CamLookFolCar look = Obj("camLookFolCar", move.transform).AddComponent<CamLookFolCar>();
		look.player = car.gameObject;
		look.camFol = move.gameObject;

		// the HUD
		ButtonController bc = Obj("buttonController", null).AddComponent<ButtonController>();
		bc.playerCar = car;
		bc.camFCar = camFCar;
		bc.camFRoad = camFRoad;
		bc.mvPlaceAI = ai;
		bc.gameUI = Obj("gameUI", bc.transform);
		Transform ui = bc.gameUI.transform;
		// Names must be public fields of ButtonController, or SetValue throws on the null GetField
		// result.
		foreach (string n in new[] { "bt_accelate", "bt_barking", "bt_left", "bt_right" })
			typeof(ButtonController).GetField(n).SetValue(bc, Button<GameButton>(n, ui));
		// each pedal's and side button's pictures go with it; the HUD's others with the HUD
		string[] pics = { "accPic", "accTouchPic", "brakePic", "brakeTouchPic", "leftPic", "leftTouchPic", "rightPic", "rightTouchPic" };
		GameButton[] under = { bc.bt_accelate, bc.bt_barking, bc.bt_left, bc.bt_right };
		for (int i = 0; i < pics.Length; i++)
			typeof(ButtonController).GetField(pics[i]).SetValue(bc, Pic(pics[i], under[i / 2].transform));
		foreach (string n in new[] { "brakPic", "leftArrow", "rightArrow", "passLvAnimi" })
			typeof(ButtonController).GetField(n).SetValue(bc, Pic(n, ui));
		foreach (string n in new[] { "bt_Pause", "changeView" })
			typeof(ButtonController).GetField(n).SetValue(bc, Button<MyButton>(n, ui));
		bc.level = Text("level", ui);
		bc.level.text = "1";
		bc.blueLine = Pic("blueLine", ui).guiTexture;
		bc.littleCar = Pic("littleCar", ui);
		GameObject stage = Obj("stageNum", bc.transform);
		bc.changeStageNum = Obj("changeStageNum", stage.transform);
		bc.changeStageNum.AddComponent<GUIText>();
		bc.pauseSence = Obj("pauseSence", bc.transform);
		foreach (string n in new[] { "bt_Resume", "bt_Main", "bt_Option" })
			typeof(ButtonController).GetField(n).SetValue(bc, Button<MyButton>(n, bc.pauseSence.transform));
		bc.repaireSence = Obj("repaireSence", bc.transform);
		bc.nums = Pic("nums", bc.repaireSence.transform);
		// The countdown clip is made to last five seconds.
		bc.nums.animation["countNum"].length = 5f;
		bc.moneyNum = Pic("moneyNum", bc.repaireSence.transform);
		bc.bt_Continue = Button<MyButton>("bt_Continue", bc.repaireSence.transform);
		bc.bt_ContinueClose = Button<MyButton>("bt_ContinueClose", bc.repaireSence.transform);
		// All four paths match prefab keys that Register puts in Resources.prefabs.
		bc.paySenceSource = "UI/PaySence";
		bc.endUIResource = "UI/EndUI";
		bc.optSource = "UI/Options";
		bc.courseSource = "UI/Course";
		// After every field set above, so Fill only adds what is still empty.
		Fill(bc);
		// Turned off after Fill, which also hides changeStageNum beneath it.
		stage.SetActiveRecursively(false);
		foreach (NUM n in new[] { NUM.SPEED, NUM.DISTANCE, NUM.SCORE })
		{
			// Each gauge is made under the HUD, then moved under an object named by the lower-case
			// value: NUM.SPEED gives "SPEEDGauge" under "speed".
			PrintSpeedGUI p = Obj(n + "Gauge", ui).AddComponent<PrintSpeedGUI>();
			p.transform.parent = Obj(n.ToString().ToLower(), ui).transform;
			p.gameObject.AddComponent<GUIText>();
			p.playerCar = car;
			p.type = n;
		}
		// The game and level controllers both reach the HUD through bc.
		bc.gameController = Obj("gameController", null).AddComponent<GameController>();
		bc.gameController.btCtl = bc;
		Obj("levelController", null).AddComponent<LevelController>().btCtl = bc;
		Obj("fps", null).AddComponent<GUIText>().gameObject.AddComponent<FPS>();
		// The boundary sits at x = -3, z = 150, on the left.
		LimArea lim = Obj("limArea", null, new Vector3(-3, 0, 150)).AddComponent<LimArea>();
		lim.playerCar = car;
		lim.isLeft = true;
	}

	static GameObject Course()
	{
		CouseController c = Obj("course", null).AddComponent<CouseController>();
		c.middleObj = Obj("middleObj", c.transform);
		c.rightObj = Obj("rightObj", c.transform);
		c.leftObj = Obj("leftObj", c.transform);
		c.crashObj = Obj("crashObj", c.transform);
		c.truckObj = Obj("truckObj", c.transform);
		c.bt_check = Button<MyButton>("bt_check", c.middleObj.transform);
		c.wordMid = Pic("wordMid", c.middleObj.transform);
		c.midPic = Pic("midPic", c.middleObj.transform);
		c.bt_checkRight = Button<MyButton>("bt_checkRight", c.rightObj.transform);
		c.wordRight = Pic("wordRight", c.rightObj.transform);
		// The two dark overlays are stored as their pictures rather than as objects.
		c.rightBlack = Pic("rightBlack", c.rightObj.transform).guiTexture;
		c.bt_checkLeft = Button<MyButton>("bt_checkLeft", c.leftObj.transform);
		c.wordLeft = Pic("wordLeft", c.leftObj.transform);
		c.leftBlack = Pic("leftBlack", c.leftObj.transform).guiTexture;
		c.bt_crashOk = Button<MyButton>("bt_crashOk", c.crashObj.transform);
		c.bt_truckOk = Button<MyButton>("bt_truckOk", c.truckObj.transform);
		Fill(c);
		return c.gameObject;
	}

	static GameObject EndUI()
	{
		return Make<EndUIController>("endUI", null).gameObject;
	}

	// ---- scene 3: the prototype pieces the game's own flow never loads ----

	static GUITexture Pad(string name, Rect inset)
	{
		// A picture placed by its own inset rather than by the shared button grid.
		GUITexture g = Pic(name, null).guiTexture;
		g.pixelInset = inset;
		return g;
	}

	/// <summary>
	/// Builds scene 3; unlike the menu and the run, it makes no AudioController.
	/// </summary>
	static void Prototype()
	{
		cell = 0;
		CtrlCar ctrl = Obj("ctrlCar", null).AddComponent<CtrlCar>();
		ctrl.gameObject.AddComponent<Rigidbody>();
		ctrl.maxSpeed = 50;
		ctrl.maxAccelerate = 5;
		// The curve runs from 1 at time 0 down to 0.2 at time 1.
		ctrl.curve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0.2f));
		Fill(ctrl);

		// This player car gets neither a Rigidbody nor a collider.
		CtrlPlayerCar car = Obj("playerCar", null).AddComponent<CtrlPlayerCar>();
		GameController game = Obj("gameController", null).AddComponent<GameController>();
		// The pedals are 200 × 150 pads, accelerate at x = 600 and brake at x = 0; reset and mode
		// are 100 × 80 at y = 400.
		Pad("accelerate", new Rect(600, 0, 200, 150)).gameObject.AddComponent<AccelerateGUI>().playerCar = car;
		Pad("brake", new Rect(0, 0, 200, 150)).gameObject.AddComponent<BarkingCarGUI>().playerCar = car;
		ResetGUI reset = Pad("reset", new Rect(700, 400, 100, 80)).gameObject.AddComponent<ResetGUI>();
		reset.playerCar = car;
		reset.gameController = game;
		ChangeOperateMode mode = Pad("operateMode", new Rect(0, 400, 100, 80)).gameObject.AddComponent<ChangeOperateMode>();
		mode.playerCar = car;
		Fill(mode);
		LimArea lim = Obj("limArea", null, new Vector3(-2, 0, 30)).AddComponent<LimArea>();
		lim.playerCar = car;
		lim.isLeft = true;
		RoadMove roadMove = Obj("roadMove", null).AddComponent<RoadMove>();
		roadMove.speed = 0.5f;
		Fill(roadMove);
		Obj("camFollow", null).AddComponent<CamFollow>();
		Obj("printDistance", null).AddComponent<PrintDistance>();
		Obj("fps", null).AddComponent<GUIText>().gameObject.AddComponent<FPS>();
		Pic("picture", null).AddComponent<PicFitScreen>();
	}
}
