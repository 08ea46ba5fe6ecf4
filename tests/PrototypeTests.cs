/*
 * Checks the prototype scene, 3, which the constructor loads over the base launch before each
 * test, through keyboard, touch and mouse input. Hold presses a key for the given time, then waits
 * 0.02 s after the release so it is handled before the next check.
 */
using UnityEngine;
using Xunit;

public class PrototypeTests : Game
{
	public PrototypeTests()
	{
		Engine.LoadScene(3);
		Wait(0.04f);
	}

	static CtrlCar Car { get { return Get<CtrlCar>(); } }

	static void Hold(KeyCode k, float s)
	{
		Input.PressKey(k);
		Wait(s);
		Input.ReleaseKey(k);
		Wait(0.02f);
	}

	[Fact]
	public void CtrlCarDrivesAndItsDistanceGrowsByTheSpeed()
	{
		// Over the second after 2 s of W, the distance grows by between the speed less 1 and the
		// speed.
		Hold(KeyCode.W, 2);
		float speed = Car.rigidbody.velocity.magnitude;
		Assert.True(speed > 10);
		float before = Car.sumDistance;
		Wait(1);
		Assert.InRange(Car.sumDistance - before, speed - 1, speed);
		Hold(KeyCode.S, 1);
		Assert.True(Car.rigidbody.velocity.magnitude < speed - 5);
		before = Car.sumDistance;
		Hold(KeyCode.DownArrow, 0.5f);
		Assert.InRange(Car.sumDistance - before, 0, speed / 2);
	}

	[Fact]
	public void LettingGoOfAnArrowStopsTheTurn()
	{
		// 0.5 s of left arrow turns the car 20 degrees, to about 340. The heading then holds, and
		// D turns it back.
		Hold(KeyCode.LeftArrow, 0.5f);
		float heading = Car.transform.eulerAngles.y;
		Assert.InRange(heading, 339, 341);
		Wait(0.5f);
		Assert.Equal(heading, Car.transform.eulerAngles.y, 2);
		Hold(KeyCode.D, 0.5f);
		Wait(0.5f);
		Assert.InRange(Car.transform.eulerAngles.y, 359, 360.01f);
	}

	[Fact]
	public void TheOnScreenPadsSetThePedalsAndStartOver()
	{
		CtrlPlayerCar car = Get<CtrlPlayerCar>();
		Assert.Equal(OPERATEMODE.MANUAL, car.operateMode);
		// On Android a touch at x 700 accelerates and one at x 100 brakes, while holding the
		// objects named brake or accelerate changes nothing. On WindowsPlayer, releasing the mouse
		// away from the pad leaves the pedal NORMAL.
		Input.BeginTouch(new Vector2(700, 50));
		Wait(0.1f);
		Assert.Equal(VERTICALSTATE.ACCELERATE, car.vState);
		Input.EndTouches();
		Wait(0.04f);
		Assert.Equal(VERTICALSTATE.NORMAL, car.vState);
		Player.Hold("brake", 0.1f);
		Assert.Equal(VERTICALSTATE.NORMAL, car.vState);
		Input.BeginTouch(new Vector2(100, 50));
		Wait(0.04f);
		Assert.Equal(VERTICALSTATE.BARKING, car.vState);
		Input.EndTouches();
		Wait(0.04f);
		Application.platform = RuntimePlatform.WindowsPlayer;
		Player.Hold("accelerate", 0.1f);
		Assert.Equal(VERTICALSTATE.NORMAL, car.vState);
		Input.PressMouse(new Vector3(700, 50, 0));
		Wait(0.04f);
		Input.mousePosition = new Vector3(400, 240, 0);
		Input.ReleaseMouse();
		Wait(0.04f);
		Assert.Equal(VERTICALSTATE.NORMAL, car.vState);
		Assert.True(car.speed > 0);
		// reset reloads scene 2 and operateMode loads scene 1.
		Player.Tap("reset");
		Wait(0.04f);
		Assert.Equal(2, Application.loadedLevel);
		Application.platform = RuntimePlatform.Android;
		Application.LoadLevel(3);
		Wait(0.04f);
		Player.Tap("operateMode");
		Wait(0.04f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LimAreaHoldsTheLeftWhileTheCarIsNear()
	{
		CtrlPlayerCar car = Get<CtrlPlayerCar>();
		car.transform.position = new Vector3(-2, 0, 29.5f);
		Wait(0.04f);
		Assert.True(car.leftLimit);
		car.transform.position = new Vector3(0, 0, 29.5f);
		Wait(0.04f);
		Assert.False(car.leftLimit);
	}

	[Fact]
	public void TheTextureScrollsTheFpsShowsAndPicturesFitTheScreenOnce()
	{
		RoadMove road = Get<RoadMove>();
		Wait(1);
		// The offset is about 0.52 after 1 s and about 0.11 after 2.2 s, a steady scroll that
		// wraps past 1.
		Assert.InRange(road.wave.sharedMaterial.mainTextureOffset.x, 0.5f, 0.54f);
		Wait(1.2f);
		Assert.InRange(road.wave.sharedMaterial.mainTextureOffset.x, 0.08f, 0.14f);
		Assert.Equal(Color.green, Engine.Find("fps").guiText.material.color);

		// The 400 by 240 screen at launch sets the 0.5 scale; the later 800 by 480 screen and
		// scene load leave it unchanged.
		Screen.width = 400;
		Screen.height = 240;
		Launch();
		GUITexture pic = Engine.Find("loadingPic").guiTexture;
		pic.pixelInset = new Rect(10, 10, 100, 50);
		Wait(0.02f);
		Screen.width = 800;
		Screen.height = 480;
		Assert.True(GlobalDefine.smallPhone);
		Assert.Equal(0.5f, GlobalDefine.screenScale.x);
		Application.LoadLevel(3);
		Wait(0.04f);
		Assert.Equal(0.5f, GlobalDefine.screenScale.y);
	}
}
