/*
 * Shows a rate prompt that closes on Later or Escape. Rate opens the platform rating and stores
 * rateFlag as 1.
 */
using UnityEngine;

public class RateController : MonoBehaviour {
	public bool inGame;
	public MyButton bt_later;
	public MyButton bt_Rate;
	public MainMenuControl mainCtl;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			bt_later.isClick = true;
		}
		if(bt_Rate.isClick){
			bt_Rate.isClick = false;
			// Also raises Later, so the same frame closes the prompt.
			bt_later.isClick = true;
			Platform.rating();
			PlayerPrefs.SetInt("rateFlag",1);
		}
		if(bt_later.isClick){
			bt_later.isClick = false;
			Destroy(gameObject);
			Resources.UnloadUnusedAssets();
		}
	}
}
