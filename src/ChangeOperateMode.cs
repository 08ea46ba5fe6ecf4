/*
 * Puts the player car in manual mode at start and reloads scene 0 when this texture is pressed. On
 * Android that means touch 0 beginning inside its rect; elsewhere, the left mouse button held over
 * it.
 */
using UnityEngine;

public class ChangeOperateMode : MonoBehaviour {

    public CtrlPlayerCar playerCar;
	
	public GUITexture accelerate;
	
	private Rect rc;
	
	// Use this for initialization
	void Start () {
        playerCar.operateMode = OPERATEMODE.MANUAL;
		// The rect is the pixel inset offset by the viewport position in screen pixels.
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
						Application.LoadLevel(0);
					}
				}
			}
		}else {
			if (rc.Contains(Input.mousePosition) && Input.GetMouseButton(0))
			{
                Application.LoadLevel(0);
			}
		}
	}
}
