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
	public FollowTheRoad fRoad;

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
		bool curvePiece = upRoad != null && (upRoad.roadType == ROADTYPE.LEFT || upRoad.roadType == ROADTYPE.RIGHT);
		float turn = 0;
		if(curvePiece && fRoad != null && fRoad.pathList.Count > 0 && fRoad.prePath.transform.forward != fRoad.pathList[0].transform.forward){
			// On a turn the car goes round the road follower's circle, heading along this frame's chord.
			fRoad.CalCirclePoint(fRoad.prePath, fRoad.pathList[0]);
			turn = upRoad.roadType == ROADTYPE.RIGHT ? 1 : -1;
			Vector3 fromCentre = transform.position - fRoad.circlePoint;
			fromCentre.y = 0;
			transform.forward = Quaternion.Euler(0, turn*(90 + speed*Time.deltaTime/2/fromCentre.magnitude*Mathf.Rad2Deg), 0)*fromCentre;
		}else if(upRoad != null && !curvePiece){
			transform.rotation = Quaternion.Lerp(transform.rotation, upRoad.transform.rotation, Time.deltaTime*turnSpeed);
		}
		Vector3 move = transform.forward*speed*Time.deltaTime;
		if(hState == HORIZONTALSTATE.LEFT && !leftLimit){
			move -= transform.right*sideSpeed*Time.deltaTime;
		}else if(hState == HORIZONTALSTATE.RIGHT){
			move += transform.right*sideSpeed*Time.deltaTime;
		}
		transform.position += move;
		if(turn != 0){
			Vector3 fromCentre = transform.position - fRoad.circlePoint;
			fromCentre.y = 0;
			float r = fromCentre.magnitude;
			transform.position -= fromCentre/r*(r - Mathf.Clamp(r, fRoad.circleLength - roadHalfWidth, fRoad.circleLength + roadHalfWidth));
		}else if(upRoad != null && !curvePiece){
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
