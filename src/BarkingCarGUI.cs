/*
 * On Android, sets the player car to BARKING when touch 0 begins inside this texture's screen
 * rect, and back to NORMAL when touch 0 ends or is cancelled; other platforms are ignored.
 */
using UnityEngine;

public class BarkingCarGUI : MonoBehaviour {
		
	public CtrlPlayerCar playerCar;
	
	private Rect rc;
	
	// Use this for initialization
	void Start () {
		// The hit rect is the pixel inset moved by the transform's viewport position, scaled to
		// screen pixels.
		rc = guiTexture.pixelInset;
		
		rc.x += transform.position.x * Screen.width;
		rc.y += transform.position.y * Screen.height;
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.platform == RuntimePlatform.Android) 
		{
			if (Input.touchCount > 0)
			{
				Touch touch = Input.GetTouch(0);
				
				if (touch.phase == TouchPhase.Began)
				{
					if (rc.Contains(Input.GetTouch(0).position))
					{
                        playerCar.vState = VERTICALSTATE.BARKING;
					}
				}
			}
			
			if (Input.touchCount > 0)
			{
				Touch touch = Input.GetTouch(0);
				
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					if (playerCar.vState == VERTICALSTATE.BARKING)
					{
						playerCar.vState = VERTICALSTATE.NORMAL;
					}
				}
			}
		}
		
	}
}
