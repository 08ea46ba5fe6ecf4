/*
 * Checks the road-following camera rig by driving a level-0 run in stages, each ended by a
 * position test, and checks the turn geometry of FollowTheRoad and newCameraMove on bare nodes
 * made by Node. The run's stages must stay in order, since each one starts where the last stopped.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CameraTests : Game
{
	static GameObject Node(Vector3 at, float heading)
	{
		GameObject g = new GameObject("node");
		g.transform.position = at;
		g.transform.eulerAngles = new Vector3(0, heading, 0);
		return g;
	}

	// Drives as a player watching the speedometer: the pedal in short presses, under the traffic's speed.
	static void Drive(CtrlPlayerCar car, System.Func<bool> there)
	{
		// The condition is checked before each 0.2 s step and nothing caps the passes, so the
		// place asked for must be reachable.
		while (!there())
			if (car.speed < 10) Player.Hold("bt_accelate", 0.2f);
			else Wait(0.2f);
	}

	[Fact]
	public void TheCarGoesRoundTheTurnAndTheRoadCameraFollowsIt()
	{
		// Style 1 is stored before ToRun so the run has the steering button that the later
		// bt_right hold needs.
		PlayerPrefs.SetInt("controlStyle", 1);
		ToRun();
		FollowTheRoad road = Get<FollowTheRoad>();
		FollowTheRoadCol col = Get<FollowTheRoadCol>();
		CtrlPlayerCar car = Get<CtrlPlayerCar>();
		Transform at = car.transform, cam = road.cam.transform;
		Drive(car, () => at.position.z > 70);
		Assert.Equal(new Vector3(0, 0, 50), road.prePath.transform.position);
		Assert.Equal(100, road.pathList[0].transform.position.z);
		Drive(car, () => at.position.z > 300);
		Assert.Equal(-7.2f, col.leftWall.transform.localPosition.x);
		Assert.Equal(7.2f, col.rightWall.transform.localPosition.x);
		// Past z 402 the right wall moves out from 7.2 to 13.6, on the side the road turns toward.
		Drive(car, () => at.position.z > 402);
		Assert.Equal(13.6f, col.rightWall.transform.localPosition.x);
		Assert.Equal(road.camFollowRoad.transform, cam.parent);
		Drive(car, () => at.position.z > 1000);
		Assert.Equal(road.camFollowCar.transform, cam.parent);
		Assert.True(road.cmChange.enabled);
		Drive(car, () => at.position.x > 14);
		// The turn is a quarter circle of radius 50 about this centre, from (0, 0, 1000) heading 0
		// to (50, 0, 1050) heading 90; at x 14 the car is about 44 degrees round, so its heading
		// lies between 40 and 50.
		Vector3 centre = new Vector3(50, 0, 1000);
		Assert.InRange((at.position - centre).magnitude, 49, 51);
		Assert.InRange(at.eulerAngles.y, 40, 50);
		Assert.InRange((road.transform.position - at.position).magnitude, 0, 1);
		Player.Hold("bt_right", 0.5f);
		Assert.InRange((at.position - centre).magnitude, 45, 47);
		// After the turn the car runs along +x, and its z stays under 1050 because of the inward
		// shift from the right steer.
		Drive(car, () => at.position.x > 100);
		Assert.InRange(at.position.z, 1044, 1050);
		Assert.Equal(90, at.eulerAngles.y, 1);
		Assert.Equal(road.camFollowRoad.transform, cam.parent);
		Assert.Equal(90, road.pathList[0].transform.eulerAngles.y, 1);
		Drive(car, () => at.position.x > 260);
		Assert.Equal("road13", car.upRoad.name);
		Assert.InRange((cam.position - at.position).magnitude, 0, 20);
		LevelController.sumDistance = 2500;
		Wait(0.02f);
		Assert.True(car.upRoad.bluePix.activeSelf);
		Assert.False(Engine.Find("road10").GetComponent<RoadInfo>().bluePix.activeSelf);
	}

	[Fact]
	public void BothFollowersFindTheTurnsCentreAndRadiusAndPassANodeAlongItsHeading()
	{
		FollowTheRoad road = new GameObject("road").AddComponent<FollowTheRoad>();
		newCameraMove move = new GameObject("move").AddComponent<newCameraMove>();
		move.gameObject.AddComponent<Rigidbody>();
		road.pathList = move.pathList = new List<GameObject> { Node(new Vector3(100, 0, 0), 0) };
		foreach (float z in new[] { -5f, 5f })
		{
			road.transform.position = move.transform.position = new Vector3(100, 0, z);
			Assert.Equal(z > 0, road.PassPathCol());
			Assert.Equal(z > 0, move.PassPathCol());
		}
		// to stands 50 across and 50 ahead, turned 90 toward that side, so side 1 is a right turn
		// about (50, 0, 0) of radius 50 and side -1 is its mirror.
		GameObject from = Node(Vector3.zero, 0);
		foreach (float side in new[] { 1f, -1f })
		{
			GameObject to = Node(new Vector3(50 * side, 0, 50), 90 * side);
			road.CalCirclePoint(from, to);
			move.CalCirclePoint(from, to);
			Assert.Equal(new Vector3(50 * side, 0, 0), road.circlePoint);
			Assert.Equal(new Vector3(50 * side, 0, 0), move.circlePoint);
			Assert.Equal(50, road.circleLength, 3);
			Assert.Equal(50, move.circleLength, 3);
		}
	}

	[Fact]
	public void TheRigBlendLastsSwitchTimeInFrames()
	{
		ToRun();
		CamChangeTar blend = Get<ButtonController>().camFRoad.transform.GetChild(0).GetComponent<CamChangeTar>();
		blend.startPos = new Vector3(0, 0, -10);
		blend.startRotation = Quaternion.identity;
		blend.setSwitchTime(0.5f);
		blend.enabled = true;
		// With a 0.5 s switch time, 0.24 s in it has covered 4.4 of the 10, and it switches off
		// between 0.50 and 0.52 s.
		Wait(0.24f);
		Assert.Equal(-5.6f, blend.transform.localPosition.z, 3);
		Wait(0.26f);
		Assert.True(blend.enabled);
		Wait(0.02f);
		Assert.False(blend.enabled);
		Assert.Equal(Vector3.zero, blend.transform.localPosition);
	}

	[Fact]
	public void TheIntroSoundsPlayOnlyWhileSoundIsOn()
	{
		Wait(1);
		StartAnimiAudio audio = Get<StartAnimiAudio>();
		Assert.True(audio.acc.isPlaying);
		Wait(1.3f);
		Assert.False(audio.acc.isPlaying);
		Assert.True(audio.brake.isPlaying);
		GlobalInf.soundFlag = 0;
		audio.PlayAcc();
		Assert.False(audio.acc.isPlaying);
	}
}
