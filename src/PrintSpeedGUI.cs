/*
 * Refreshes the GUI text every sixth frame with the car's speed, the level distance or the score,
 * chosen by type.
 */
using UnityEngine;

public class PrintSpeedGUI : MonoBehaviour {
	
    public CtrlPlayerCar playerCar;

	int countNum;
	
	public NUM type;
	
	// Use this for initialization
	void Start () {
		countNum = 5;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (countNum == 0)
		{
			countNum = 5;
			
			string str = string.Empty;
			
			switch (type)
			{
			case NUM.SPEED:
				
				// Shown speed is speed * 3.6, so these limits read 120 and 60: red above 120,
				// yellow above 60, green otherwise.
				if (playerCar.speed > 100 / 3.0f)
				{
					guiText.material.color = new Color32( 255, 55, 55, 255);
				}else if (playerCar.speed > 50 / 3.0f)
				{
					guiText.material.color = Color.yellow;
				}else {
					guiText.material.color = Color.green;
				}
                // The parent is enlarged to 1.3 while accelerating.
                if (playerCar.vState == VERTICALSTATE.ACCELERATE)
				{
					transform.parent.localScale = new Vector3(1.3f, 1.3f, 1);
				}else {
					transform.parent.localScale = new Vector3(1.0f, 1.0f, 1);
				}
				str = string.Format("{0}", (int)(playerCar.speed * 3.6));
				break;
			case NUM.DISTANCE:
				str = string.Format("{0}", (int)LevelController.sumDistance);
				break;
			case NUM.SCORE:
				str = string.Format("{0}", (int)LevelController.score);
				break;
				
			}
			
			guiText.text = str;
		}else{
			countNum--;
		}
	}
}
