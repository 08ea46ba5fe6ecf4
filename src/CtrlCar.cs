/*
 * Moves a Rigidbody car from the keyboard. Update reads A/D or the side arrows into a steering
 * state and W/S or the up/down arrows into a throttle state, and FixedUpdate turns the throttle
 * state into a forward force every physics step. Steering rotates the transform and re-aims the
 * velocity along the new forward at the same magnitude. sumDistance adds up the speed last
 * measured by the force methods.
 */
using UnityEngine;

public class CtrlCar : MonoBehaviour
{	
	public GameObject FLWheel;
	public GameObject FRWhell;
	
	[HideInInspector]
	public float sumDistance;
	
	
	
	public float maxSpeed;
	public float maxAccelerate;
	private float accelerateSpeed;
	private float speed;
	
	
	private enum TARGET{FORWARD,LEFT,RIGHT,ACC,BARKING,NORMAL,PUTDOWN,RASEUP};
	//which part it should handle relate to the key event
	private TARGET tar;
	
	/// <summary>
	/// Throttle state read by FixedUpdate. It starts at the enum's first value, FORWARD, which
	/// FixedUpdate handles through NormalState.
	/// </summary>
	private TARGET acc;
	
	
	public AnimationCurve curve;
	
	
	
	
	void Start () 
	{
		// Launches the car at 4 units per second along its facing.
		rigidbody.velocity = this.transform.forward*4;
		
		sumDistance = 0;
	}
	
	void Update () 
	{
		
		if(Input.GetKeyDown(KeyCode.A)||Input.GetKeyDown(KeyCode.LeftArrow))
			tar = TARGET.LEFT;
		else if(Input.GetKeyDown(KeyCode.D)||Input.GetKeyDown(KeyCode.RightArrow))
			tar = TARGET.RIGHT;
		else if(Input.GetKeyUp(KeyCode.A)||Input.GetKeyUp(KeyCode.D)||Input.GetKeyUp(KeyCode.LeftArrow)||Input.GetKeyUp(KeyCode.RightArrow))
			tar = TARGET.FORWARD;
		
		if(Input.GetKeyDown (KeyCode.W)||Input.GetKeyDown (KeyCode.UpArrow))
			setState(TARGET.ACC);
		else if(Input.GetKeyDown (KeyCode.S)||Input.GetKeyDown (KeyCode.DownArrow))
			setState(TARGET.BARKING);
		if(Input.GetKeyUp (KeyCode.W)||Input.GetKeyUp (KeyCode.UpArrow))
			acc = TARGET.NORMAL;
		if(Input.GetKeyUp (KeyCode.S)||Input.GetKeyUp (KeyCode.DownArrow))
			acc = TARGET.NORMAL;
		
		sumDistance = sumDistance + speed*Time.deltaTime;
		
		RotateCar(tar);
			

	}
	
	void setState(TARGET t)
	{
		if(acc == t)
			return;
		else
			acc = t;
	}
	
	void FixedUpdate()
	{
		if(acc == TARGET.ACC)
		{
			AccelerateCar();
		}
		else if(acc == TARGET.BARKING)
		{
		 	BrakingCar();	
		}
		else{
			NormalState();
		}
	}
	
	void RotateCar(TARGET des)
	{
		if(des == TARGET.LEFT)
		{
			// Turns at 40 degrees per second; copying the speed onto the new forward drops any
			// sideways velocity.
			transform.Rotate(Vector3.up,-40.0f*Time.deltaTime);
			rigidbody.velocity = this.transform.forward*rigidbody.velocity.magnitude;
		}
		else if(des == TARGET.RIGHT)
		{
			transform.Rotate(Vector3.up,40.0f*Time.deltaTime);
			rigidbody.velocity = this.transform.forward*rigidbody.velocity.magnitude;
		}
	}
	
	void AccelerateCar()
	{	
		speed = rigidbody.velocity.magnitude;
		
		// Below 10 m/s the curve is sampled at 10/maxSpeed, so a standing car still gets a push;
		// speed itself stays the real one for sumDistance.
		float sample = speed;
		if(sample < 10)
			sample = 10;
		accelerateSpeed =curve.Evaluate(sample/maxSpeed)*maxAccelerate*2;
		
		
		// Scaling by mass makes the default force mode apply accelerateSpeed as an acceleration;
		// for example, maxAccelerate 5 and a curve value of 0.8 give 8.
		rigidbody.AddForce(this.transform.forward*accelerateSpeed*rigidbody.mass);
		
	}
	
	void BrakingCar()
	{
		// The threshold of 10 compares the squared speed, so it means a real speed of about 3.16.
		speed = rigidbody.velocity.magnitude;
		
		if(rigidbody.velocity.sqrMagnitude < 10)
			return;
			accelerateSpeed = maxAccelerate*2*-1;
			
			
			rigidbody.AddForce(this.transform.forward*accelerateSpeed*rigidbody.mass);	
	}
	
	void NormalState()
	{ 
		speed = rigidbody.velocity.magnitude;
		
		if(rigidbody.velocity.sqrMagnitude >20)
		{
			// Coasting drag applies above a real speed of about 4.47 and is -3 * fixedDeltaTime *
			// 5, for example -0.3 at a 0.02 step.
			accelerateSpeed = -3.0f*Time.fixedDeltaTime*5.0f;
			rigidbody.AddForce(this.transform.forward*accelerateSpeed*rigidbody.mass);
		}
	}
}
