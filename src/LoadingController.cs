using UnityEngine;

/// <summary>
/// Scene 0: goes on to GlobalInf.nextSence when loadFlag is set, else to the menu.
/// </summary>
public class LoadingController : MonoBehaviour {

	void Start(){
		if(GlobalInf.loadFlag){
			GlobalInf.loadFlag = false;
			Application.LoadLevel(GlobalInf.nextSence);
		}else{
			Application.LoadLevel(1);
		}
	}
}
