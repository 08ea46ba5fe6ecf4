using UnityEngine;

public class ResetGUI : MonoBehaviour {
	
	public ManageRoad manageRoad;
	
	public CtrlPlayerCar playerCar;
	
	public GameController gameController;
	
	private Rect rc;
	
	// Use this for initialization
	void Start () {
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
						gameController.ResetGame();
					}
				}
			}
		}else {
			// With a mouse, reset runs once per press, as a touch's Began does.
			if (rc.Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
			{
				gameController.ResetGame();
			}
		}
	}	
}
