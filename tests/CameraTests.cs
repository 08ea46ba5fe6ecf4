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

	[Fact]
	public void TheRoadCameraDropsPassedNodesAndChangesRigAndWallsByRoadType()
	{
		ToRun();
		FollowTheRoad road = Get<FollowTheRoad>();
		FollowTheRoadCol col = Get<FollowTheRoadCol>();
		Car(new Vector3(0, 0, 70));
		Assert.Equal(new Vector3(0, 0, 50), road.prePath.transform.position);
		Assert.Equal(100, road.pathList[0].transform.position.z);
		Car(new Vector3(0, 0, 299));
		Assert.Equal(-7.2f, col.leftWall.transform.localPosition.x);
		Assert.Equal(7.2f, col.rightWall.transform.localPosition.x);
		Car(new Vector3(0, 0, 401));
		Assert.Equal(13.6f, col.rightWall.transform.localPosition.x);
		Assert.Equal(road.camFollowRoad.transform, road.cam.transform.parent);
		Car(new Vector3(0, 0, 999));
		Assert.Equal(road.camFollowCar.transform, road.cam.transform.parent);
		Assert.True(road.cmChange.enabled);
		Car(new Vector3(14.6f, 0, 1035.4f));
		Assert.InRange(road.transform.position.x, 14, 15);
		Assert.InRange(road.transform.eulerAngles.y, 40, 50);
		Car(new Vector3(51, 0, 1050));
		Assert.Equal(road.camFollowRoad.transform, road.cam.transform.parent);
		Assert.Equal(90, road.pathList[0].transform.eulerAngles.y, 1);
	}

	static void Car(Vector3 at)
	{
		Get<CtrlPlayerCar>().transform.position = at;
		Wait(0.5f);
	}

	[Fact]
	public void BothFollowersFindTheTurnsCentreAndRadius()
	{
		FollowTheRoad road = new GameObject("road").AddComponent<FollowTheRoad>();
		newCameraMove move = new GameObject("move").AddComponent<newCameraMove>();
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
