using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The row of lives: one picture a life.
/// </summary>
public class HartUIController : MonoBehaviour {
	public List<GameObject> harts = new List<GameObject>();

	public void ShowHart(){
		for(int i=0;i<harts.Count;i++){
			harts[i].SetActiveRecursively(i < GlobalInf.hart);
		}
	}

	/// <summary>
	/// Called once a life is taken: the lost one plays its animation, then the row is shown again.
	/// </summary>
	public void LooseHart(){
		harts[GlobalInf.hart].animation.Play("looseHart");
		Invoke("ShowHart", harts[GlobalInf.hart].animation["looseHart"].length);
	}
}
