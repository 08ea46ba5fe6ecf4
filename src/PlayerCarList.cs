using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The garage's cars; index is the one shown and car its info.
/// </summary>
public class PlayerCarList : MonoBehaviour {
	public List<PlayerCarInfo> cars = new List<PlayerCarInfo>();
	public int index;
	public PlayerCarInfo car;
}
