/*
 * Plays level-0 runs through the in-run buttons and checks speed, stages, pause, view, crash and
 * continue, and the end screen. Car fetches the player's car afresh on each use, since scenes
 * reload within tests. Stage and score are set straight on LevelController, and one 0.02 s step
 * shows the result.
 */
using UnityEngine;
using Xunit;

public class RunTests : Game
{
	static CtrlPlayerCar Car { get { return Get<CtrlPlayerCar>(); } }

	// Puts a traffic car just in front of the player's car.
	static void Crash()
	{
		Get<MovePlaceAI>().cars[0].transform.position = Car.transform.position + Car.transform.forward * 2;
		// The 0.04 s wait lets the hit land, leaving the car at speed 0, before the caller checks.
		Wait(0.04f);
	}

	[Fact]
	public void ThePedalsDriveTheCarAndTheReadoutsCount()
	{
		ToRun();
		Player.Hold("bt_accelate", 2);
		Wait(0.2f);
		// 2 s of accelerator reads 36 to 41, in green, and a second 2 s press turns the gauge
		// yellow. The speed icon is 1.3 while the pedal is held and 1 after. Coasting loses about
		// 1.5 a second.
		Assert.InRange(int.Parse(Text("SPEEDGauge")), 36, 41);
		Assert.Equal(Color.green, Engine.Find("SPEEDGauge").guiText.material.color);
		Player.Hold("bt_accelate", 2);
		Assert.Equal(1.3f, Engine.Find("speed").transform.localScale.x);
		Wait(0.2f);
		Assert.Equal(Color.yellow, Engine.Find("SPEEDGauge").guiText.material.color);
		Assert.Equal(1f, Engine.Find("speed").transform.localScale.x);
		Assert.True(int.Parse(Text("DISTANCEGauge")) > 30);
		float coasting = Car.speed;
		Wait(1);
		Assert.InRange(Car.speed, coasting - 1.6f, coasting - 1.4f);
		Player.Hold("bt_barking", 3);
		Assert.Equal(0, Car.speed);
	}

	[Fact]
	public void SteeringButtonsShowAndMoveTheCarInStyleOne()
	{
		ToRun();
		Assert.False(Shown("bt_left"));
		Assert.False(Shown("leftPic"));
		PlayerPrefs.SetInt("controlStyle", 1);
		Application.LoadLevel(2);
		Wait(0.1f);
		Assert.True(Shown("leftPic"));
		Assert.False(Shown("leftTouchPic"));
		// Style 1 takes effect on the next scene load. Right for 0.5 s moves the car about 4 and
		// left for 0.25 s about 2 back, near 8 a second both ways.
		Player.Hold("bt_right", 0.5f);
		Assert.InRange(Car.transform.position.x, 3.5f, 4.5f);
		Player.Hold("bt_left", 0.25f);
		Assert.InRange(Car.transform.position.x, 1.5f, 2.5f);
	}

	[Fact]
	public void StagesEndAtTheirDistancesAndAreNumberedOnPastTheSeventh()
	{
		ToRun();
		RoadInfo road = Car.upRoad;
		Assert.False(Shown("changeStageNum"));
		// 1500 ends stage 1, scored 200, with the blue marker lit; the marker lights again at
		// 2480, 20 before the 2500 end. The six ends from 2500 to 25000 reach stage 8, and the
		// next end is 30000.
		LevelController.sumDistance = 1500;
		Wait(0.02f);
		Assert.Equal("2", Text("changeStageNum"));
		Assert.InRange(Engine.Find("littleCar").transform.localPosition.x, 0.14f, 0.15f);
		Assert.True(road.bluePix.activeSelf);
		Assert.Equal("2", Text("level"));
		Assert.Equal("200", Text("passLvVal"));
		Assert.Equal(200, (int)LevelController.score);
		road.bluePix.SetActiveRecursively(false);
		LevelController.sumDistance = 2480;
		Wait(0.02f);
		Assert.True(road.bluePix.activeSelf);
		foreach (int end in new[] { 2500, 4500, 7000, 11000, 17000, 25000 })
		{
			LevelController.sumDistance = end;
			Wait(0.02f);
		}
		Assert.Equal("8", Text("level"));
		LevelController.sumDistance = 29999;
		Wait(0.02f);
		Assert.Equal("8", Text("level"));
		LevelController.sumDistance = 30000;
		Wait(0.02f);
		Assert.Equal("9", Text("level"));
	}

	[Fact]
	public void PauseFreezesTimeAndResumeOrOptionsComeBack()
	{
		ToRun();
		// Pause stops time, and options opened from pause take 1.1 s to show. The first Escape
		// goes back to pause, still frozen, the second resumes after 1.1 s, and losing focus
		// pauses again.
		Tap("bt_Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("bt_Resume"));
		Tap("bt_Option");
		Wait(1.1f);
		Assert.True(Shown("bt_return"));
		Tap("bt_chooseStyle1");
		Assert.True(Shown("bt_left"));
		Key(KeyCode.Escape);
		Assert.True(Shown("bt_Resume"));
		Assert.Equal(0, Time.timeScale);
		Key(KeyCode.Escape);
		Wait(1.1f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("bt_Resume"));
		Engine.Broadcast("OnApplicationFocus", false);
		Wait(0.04f);
		Assert.Equal(0, Time.timeScale);
		Tap("bt_Main");
		Wait(0.2f);
		Assert.Equal(1, Application.loadedLevel);
		Wait(1.2f);
		Assert.True(Shown("bt_Play"));
	}

	[Fact]
	public void TheViewTogglesFarAndNearAndIsStored()
	{
		ToRun();
		// Traffic is kept at 55 near and 105 far; viewStyle stores 0 for far and 1 for near.
		Assert.Equal(55, Get<MovePlaceAI>().DISTANCE);
		Tap("changeView");
		Assert.Equal(105, Get<MovePlaceAI>().DISTANCE);
		Assert.Equal(6, Get<ButtonController>().camFCar.height);
		Assert.Equal(0, PlayerPrefs.GetInt("viewStyle"));
		Tap("changeView");
		Assert.Equal(55, Get<MovePlaceAI>().DISTANCE);
		Assert.Equal(1, PlayerPrefs.GetInt("viewStyle"));
	}

	[Fact]
	public void ACrashOffersOneContinueForThreeHundredCoins()
	{
		Money(300);
		ToRun();
		// No continue is offered before a crash. After one, it appears between 0.7 and 0.9 s and
		// the countdown 1 s later. 300 coins pay for it exactly, and a second crash goes straight
		// to the end screen.
		Wait(3);
		Assert.False(Shown("bt_Continue"));
		Crash();
		Assert.Equal(0, Car.speed);
		Wait(0.7f);
		Assert.False(Shown("bt_Continue"));
		Wait(0.2f);
		Assert.True(Shown("bt_Continue"));
		Assert.False(Shown("nums"));
		Wait(1);
		Assert.True(Shown("nums"));
		Tap("bt_Continue");
		Assert.Equal(0, GlobalInf.money);
		Assert.Equal(0, PlayerPrefs.GetInt("money"));
		Assert.False(Shown("bt_Continue"));
		Player.Hold("bt_accelate", 1);
		Assert.True(Car.speed > 0);
		Get<MovePlaceAI>().cars[1].transform.position = Car.transform.position + Car.transform.forward * 2;
		Wait(0.1f);
		Assert.True(Shown("bt_retry"));
	}

	[Fact]
	public void ARunsSoundsTakeTheStoredVolumesAndANewRunResumesNoneOfTheLast()
	{
		PlayerPrefs.SetInt("soundVal", 40);
		Money(300);
		ToRun();
		AudioController audio = Get<AudioController>();
		Assert.Equal(0.4f, audio.effect_ConsumeMoney.volume, 3);
		Crash();
		Wait(2);
		Tap("bt_Continue");
		Tap("bt_Pause");
		Assert.False(audio.effect_ConsumeMoney.isPlaying);
		Tap("bt_Main");
		Wait(0.2f);
		Application.LoadLevel(2);
		Wait(0.1f);
		Tap("bt_Pause");
		Tap("bt_Resume");
		Wait(1);
		Assert.False(audio.effect_ConsumeMoney.isPlaying);
	}

	[Fact]
	public void ShortOfCoinsTheShopPausesTheCountdownWhoseEndShowsTheEndScreen()
	{
		Money(299);
		ToRun();
		Crash();
		Wait(2);
		Tap("bt_Continue");
		// One coin short, the coin shop holds the countdown, so 2 s inside it advance the count by
		// under 0.2 s. After the shop closes, the end screen comes between 3 and 4.2 s, with no
		// coins spent.
		Assert.True(Shown("bt_closePaySence"));
		float at = Get<ButtonController>().nums.animation["countNum"].time;
		Wait(2);
		Tap("bt_closePaySence");
		Assert.InRange(Engine.Find("nums").animation["countNum"].time, at, at + 0.2f);
		Assert.Equal(REPAIRESTATE.COUNT, Get<ButtonController>().repaireState);
		Wait(3);
		Assert.False(Shown("bt_retry"));
		Wait(1.2f);
		Assert.True(Shown("bt_retry"));
		Assert.Equal(299, GlobalInf.money);
	}

	[Fact]
	public void TheEndScreenStoresARecordAndRetryCostsALife()
	{
		ToRun();
		LevelController.sumDistance = 800;
		LevelController.score = 900;
		Crash();
		Wait(6);
		// The set distance and score make a new record, stored as the shown score. Retry reloads
		// scene 2 and takes a life, from 4 to 3. With 0 lives, retry opens the life shop, where
		// one life costs 250.
		Assert.Equal("800", Text("distanceNum"));
		Assert.True(Shown("newRecord"));
		Assert.False(Shown("accPic"));
		Assert.Equal(int.Parse(Text("scoreNum")), PlayerPrefs.GetInt("highestScore0"));
		Tap("bt_retry");
		Wait(0.1f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(3, PlayerPrefs.GetInt("hart"));
		GlobalInf.hart = 0;
		Money(300);
		Crash();
		Wait(6);
		GlobalInf.hart = 5;
		Tap("bt_addHart");
		Assert.False(Shown("bt_Hart0"));
		GlobalInf.hart = 0;
		Tap("bt_retry");
		Assert.True(Shown("bt_Hart0"));
		Tap("bt_Hart0");
		Assert.Equal(50, GlobalInf.money);
		Assert.Equal(1, GlobalInf.hart);
		Tap("bt_map");
		Wait(0.2f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Shown("bt_chooseLevel0"));
		Assert.NotEqual("0", Text("levelRecordNum0"));
	}

	[Fact]
	public void TheFirstRunShowsTheTutorialOnce()
	{
		ToRun(true);
		// ToRun(true) leaves FirstOpenGame unset, so the tutorial shows with time frozen and pause
		// ignored. Finishing it stores 1, and a reload skips the tutorial.
		Assert.True(Shown("bt_check"));
		Assert.Equal(0, Time.timeScale);
		Tap("bt_Pause");
		Assert.False(Shown("bt_Resume"));
		Tap("bt_check");
		Wait(1.1f);
		Assert.True(Shown("bt_checkRight"));
		Tap("bt_checkRight");
		Wait(1.1f);
		Tap("bt_checkLeft");
		Wait(1.1f);
		Tap("bt_crashOk");
		Tap("bt_truckOk");
		Assert.Equal(1, PlayerPrefs.GetInt("FirstOpenGame"));
		Assert.Equal(1, Time.timeScale);
		Tap("bt_Pause");
		Assert.True(Shown("bt_Resume"));
		Application.LoadLevel(2);
		Wait(0.1f);
		Assert.False(Shown("bt_check"));
	}
}
