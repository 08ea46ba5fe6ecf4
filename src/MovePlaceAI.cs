using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The traffic: each car drives on at its speed, and one that falls behind the player is placed
/// again DISTANCE ahead, in a lane. In two-way mode the lanes left of the middle come the other way.
/// </summary>
public class MovePlaceAI : MonoBehaviour {
	public CtrlPlayerCar playerCar;
	public List<GameObject> cars = new List<GameObject>();
	public float[] lanes = {-4.5f, -1.5f, 1.5f, 4.5f};
	public float DISTANCE = 55;
	public float carSpeed = 12;
	public float behind = 10;
	int nextLane = 0;

	void Update(){
		Transform player = playerCar.transform;
		foreach(GameObject car in cars){
			Vector3 off = car.transform.position - player.position;
			float along = Vector3.Dot(off, player.forward);
			bool oncoming = GlobalInf.game_Mode == GAMEMODE.TWO_WAY && Vector3.Dot(off, player.right) < 0;
			car.transform.position += player.forward*(oncoming ? -carSpeed : carSpeed)*Time.deltaTime;
			if(along < -behind){
				nextLane = (nextLane + 1) % lanes.Length;
				car.transform.position = player.position + player.forward*DISTANCE + player.right*lanes[nextLane];
				car.transform.rotation = player.rotation;
			}
		}
	}
}
