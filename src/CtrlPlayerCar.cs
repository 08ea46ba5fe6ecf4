using UnityEngine;

public enum VERTICALSTATE { ACCELERATE, BARKING, NORMAL }
public enum HORIZONTALSTATE { FORWARD, LEFT, RIGHT }
public enum OPERATEMODE { MANUAL }

/// <summary>
/// The player's car in a run. vState works the pedals, hState steers across the road; the top
/// speed, acceleration and braking are the chosen car's stored values, in km/h and km/h a second.
/// </summary>
public class CtrlPlayerCar : MonoBehaviour {
	public VERTICALSTATE vState = VERTICALSTATE.NORMAL;
	public HORIZONTALSTATE hState = HORIZONTALSTATE.FORWARD;
	public OPERATEMODE operateMode;
	public float speed;
	public bool leftLimit = false;
	public RoadInfo upRoad;

	public float maxSpeed = 140;
	public float accelerate = 20;
	public float brake = 60;
	public float slowDown = 1.5f;
	public float sideSpeed = 8;
	public float roadHalfWidth = 6;
	public float turnSpeed = 3;

	bool crashed = false;
	GameObject lastHit;
	float ignoreUntil;

	void Start(){
		string key = "car"+GlobalInf.carIndex;
		maxSpeed = PlayerPrefs.GetInt(key+"speedVal", (int)maxSpeed)/3.6f;
		accelerate = PlayerPrefs.GetInt(key+"shiftVal", (int)accelerate)/3.6f;
		brake = PlayerPrefs.GetInt(key+"brakeVal", (int)brake)/3.6f;
	}

	void Update(){
		if(crashed){
			return;
		}
		if(vState == VERTICALSTATE.ACCELERATE){
			speed = Mathf.Min(maxSpeed, speed + accelerate*Time.deltaTime);
		}else if(vState == VERTICALSTATE.BARKING){
			speed = Mathf.Max(0f, speed - brake*Time.deltaTime);
		}else{
			speed = Mathf.Max(0f, speed - slowDown*Time.deltaTime);
		}
		if(upRoad != null){
			transform.rotation = Quaternion.Lerp(transform.rotation, upRoad.transform.rotation, Time.deltaTime*turnSpeed);
		}
		Vector3 move = transform.forward*speed*Time.deltaTime;
		if(hState == HORIZONTALSTATE.LEFT && !leftLimit){
			move -= transform.right*sideSpeed*Time.deltaTime;
		}else if(hState == HORIZONTALSTATE.RIGHT){
			move += transform.right*sideSpeed*Time.deltaTime;
		}
		transform.position += move;
		if(upRoad != null){
			Vector3 off = transform.position - upRoad.transform.position;
			float side = Vector3.Dot(off, upRoad.transform.right);
			transform.position -= upRoad.transform.right*(side - Mathf.Clamp(side, -roadHalfWidth, roadHalfWidth));
		}
		LevelController.sumDistance += speed*Time.deltaTime;
		LevelController.score += speed*Time.deltaTime;
	}

	void OnTriggerEnter(Collider other){
		LoadPathCol path = other.GetComponent<LoadPathCol>();
		if(path != null){
			upRoad = path.road;
		}
	}

	/// <summary>
	/// A traffic car stops the run's car and asks for the continue offer.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		if(crashed || collision.gameObject.layer != LayerMask.NameToLayer("AICar")){
			return;
		}
		if(collision.gameObject == lastHit && Time.time < ignoreUntil){
			return;
		}
		crashed = true;
		lastHit = collision.gameObject;
		speed = 0;
		GlobalInf.repaireFlag = true;
	}

	/// <summary>
	/// Goes on after a continue; the car it hit is let through for two seconds.
	/// </summary>
	public void ResetCarNow(){
		crashed = false;
		ignoreUntil = Time.time + 2f;
		vState = VERTICALSTATE.NORMAL;
	}
}
