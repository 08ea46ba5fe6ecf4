using UnityEngine;

public class AccelerateGUI : MonoBehaviour {
	
	public CtrlPlayerCar playerCar;
	
	private Rect rc;
	
	// Use this for initialization
	void Start () {
		// The touch rect is the inset moved by the object's viewport position scaled to screen
		// pixels.
		rc = guiTexture.pixelInset;
		
		rc.x += transform.position.x * Screen.width;
		rc.y += transform.position.y * Screen.height;
	}
	
	// Update is called once per frame
	void Update () {
		// On Android only touch 0 counts; pressing starts the action and lifting or cancelling it
		// anywhere clears it.
		if (Application.platform == RuntimePlatform.Android) 
		{
			if (Input.touchCount > 0)
			{
				Touch touch = Input.GetTouch(0);
				
				if (touch.phase == TouchPhase.Began)
				{
					if (rc.Contains(Input.GetTouch(0).position))
					{
                        playerCar.vState = VERTICALSTATE.ACCELERATE;
					}
				}
			}
			
			if (Input.touchCount > 0)
			{
				Touch touch = Input.GetTouch(0);
				
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					if (playerCar.vState == VERTICALSTATE.ACCELERATE)
					{
                        playerCar.vState = VERTICALSTATE.NORMAL;
					}
				}
			}
		}else {
			
			// With a mouse the state is set each frame the button is held and reset on release.
			if (rc.Contains(Input.mousePosition) && Input.GetMouseButton(0))
			{
                playerCar.vState = VERTICALSTATE.ACCELERATE;
			}
			if (playerCar.vState == VERTICALSTATE.ACCELERATE && Input.GetMouseButtonUp(0))
			{
                playerCar.vState = VERTICALSTATE.NORMAL;
			}
			
		}
	}
}
