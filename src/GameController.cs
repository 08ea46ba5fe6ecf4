using UnityEngine;

/// <summary>
/// Starts a run: the stored view, and the tutorial on the very first run. ResetGame starts the run
/// over through scene 0.
/// </summary>
public class GameController : MonoBehaviour {
	public ButtonController btCtl;

	void Start(){
		if(btCtl != null){
			btCtl.SetView(PlayerPrefs.GetInt("viewStyle", 1));
			if(PlayerPrefs.GetInt("FirstOpenGame", 0) != 1){
				btCtl.courseFlag = true;
			}
		}
	}

	public void ResetGame(){
		Time.timeScale = 1;
		GlobalInf.loadFlag = true;
		GlobalInf.nextSence = 2;
		Application.LoadLevel(0);
	}
}
