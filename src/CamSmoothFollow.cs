/*
 * Keeps the camera behind and above a target, damping its yaw and height toward the target's each
 * frame. When car is false, it first advances the road follower so the target is placed before the
 * camera.
 */
using UnityEngine;

public class CamSmoothFollow : MonoBehaviour {
	
	public Transform target;

    public FollowTheRoad flRoad;

    public bool car;

	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	// Use this for initialization
	void Start () {		
	}
	
	// Update is called once per frame
	void Update () {				
	}
	
	public void LateUpdate() {

        if (!car)
        {
            // With no path node left, the camera is not moved at all this frame.
            if (flRoad.pathList.Count == 0)
            {
                return;
            }
            flRoad.MoveCar(flRoad.pathList[0]);
        }
        
		if (!target)
			return;
		
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		
		transform.position = target.position;
		// Moves back along the damped heading, e.g. with yaw 90 and distance 10 the camera ends 10
		// units on -x from the target.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
		
		transform.LookAt(target);
	}
}
