/*
 * On entering a LoadPathCol object, takes its road as the follower's current road. It reparents
 * the camera to the car follower on LEFT, DIVIDE or RIGHT roads and to the road follower
 * otherwise, then starts CamChangeTar to ease the camera into its new parent. Side walls sit at
 * 7.2 on NARROW roads and 13.6 on all others.
 */
using UnityEngine;

public class FollowTheRoadCol : MonoBehaviour {
	
    public FollowTheRoad fRoad;
	
	public float switchTime;
	
	public GameObject leftWall;
	public GameObject rightWall;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {		
	}
	
	void OnTriggerEnter(Collider other) {

        if (other.gameObject.layer == LayerMask.NameToLayer("LoadPathCol"))
        {
            fRoad.curRoad = other.gameObject.GetComponent<LoadPathCol>().road;

            // A collider without a road leaves curRoad null and skips the camera and wall changes.
            if (fRoad.curRoad == null)
            {
                return;
            }

            if (fRoad.curRoad.roadType == ROADTYPE.LEFT || fRoad.curRoad.roadType == ROADTYPE.DIVIDE || fRoad.curRoad.roadType == ROADTYPE.RIGHT)
            {
                fRoad.cam.gameObject.transform.parent = fRoad.camFollowCar.transform;

                // The frame count, start pose and enable go together, because CamChangeTar lerps
                // from the pose in the new parent's local space to zero.
                fRoad.cmChange.setSwitchTime(switchTime);

                fRoad.cmChange.startPos = fRoad.cam.transform.localPosition;

                fRoad.cmChange.startRotation = fRoad.cam.transform.localRotation;

                fRoad.cmChange.enabled = true;
            }

            if (fRoad.curRoad.roadType != ROADTYPE.LEFT && fRoad.curRoad.roadType != ROADTYPE.DIVIDE && fRoad.curRoad.roadType != ROADTYPE.RIGHT)
            {
                fRoad.cam.gameObject.transform.parent = fRoad.camFollowRoad.transform;

                fRoad.cmChange.setSwitchTime(switchTime);

                fRoad.cmChange.startPos = fRoad.cam.transform.localPosition;

                fRoad.cmChange.startRotation = fRoad.cam.transform.localRotation;

                fRoad.cmChange.enabled = true;
            }


            if (fRoad.curRoad.roadType == ROADTYPE.NARROW)
            {
				leftWall.transform.localPosition = new Vector3(-7.2f, 0f, 0f);
				rightWall.transform.localPosition = new Vector3(7.2f, 0f, 0f);
			}else if (fRoad.curRoad.roadType != ROADTYPE.NARROW) {
				leftWall.transform.localPosition = new Vector3(-13.6f, 0f, 0f);
				rightWall.transform.localPosition = new Vector3(13.6f, 0f, 0f);
			}			
        }

	}
}
