/*
 * Eases the object's local position and rotation from startPos and startRotation to zero and
 * identity over a fixed number of frames, then disables itself. setSwitchTime and the start values
 * must be set before it is enabled.
 */
using UnityEngine;

public class CamChangeTar : MonoBehaviour {

    public bool changeTar;

    public bool toCar;
    
    public CamSmoothFollow sm;

    public GameObject camLook;

    public GameObject cam;
    
    public CtrlPlayerCar playerCar;

    public Vector3 target;

    public int changeTime;

    public GameObject parentCam;
	
	public float switchTime;
	
	public Vector3 startPos;
	
	public Quaternion startRotation;
	
	private int sumNum;
	
	private int count;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	
	}
	
	void LateUpdate () {
		float ratio = (float)count / sumNum;
		
		transform.localPosition = Vector3.Lerp(startPos, Vector3.zero, ratio);
		transform.localRotation = Quaternion.Lerp(startRotation, Quaternion.identity, ratio);
		
		if (count == sumNum) {
			enabled = false;
		}
		count++;
	}
	
	
	public void setSwitchTime(float sTime) {
		// Seconds become a frame count at the current frame time, e.g. 0.5 s at 0.02 s per frame
		// gives 25 frames.
		sumNum = Mathf.FloorToInt(sTime / Time.deltaTime);
		count = 0;
	}
}
