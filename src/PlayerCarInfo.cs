using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One car of the garage: whether it is bought, its upgrade levels with their values, and the
/// colours and wheels bought for it. speed, shift and braking hold the value of each level.
/// </summary>
public class PlayerCarInfo : MonoBehaviour {
	public int unLock;
	public int speedLevel;
	public int speedVal;
	public int shiftLevel;
	public int shiftVal;
	public int brakeLevel;
	public int brakeVal;
	public int[] speed;
	public int[] shift;
	public int[] braking;
	public List<int> unLockColor = new List<int>();
	public List<int> unLockWheel = new List<int>();
}
