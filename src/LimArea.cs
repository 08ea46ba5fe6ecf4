using UnityEngine;

public class LimArea : MonoBehaviour {

	
	public CtrlPlayerCar playerCar;
	public bool isLeft;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Only the left zone is tracked; leftLimit is true while the player car is within 1 unit
		// of this object.
		if(isLeft)
		{
			if(Vector3.Distance(playerCar.transform.position,this.transform.position)<1)
			{
				playerCar.leftLimit = true;
			}
			else 
			{
				playerCar.leftLimit =false;
			}
		}
	}
}
