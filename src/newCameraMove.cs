/*
 * Moves this object along a queue of path nodes alongside the player car. Each Update drops the
 * first node once it is predicted to be passed by next frame. It then places the object on the
 * straight segment or circular arc between the previous node and the new first node.
 */
using UnityEngine;
using System.Collections.Generic;

public class newCameraMove : MonoBehaviour {

    public List<GameObject> pathList;

    public RoadInfo curRoad;

    public ManageRoad manageRoad;               
    
    public CtrlPlayerCar playerCar;

    public GameObject prePath;
    
    public Quaternion preForward;
	
	public float speed;

    public GameObject cam;
	
	public GameObject subCam;

    public GameObject camLook;

    public CamChangeTar cmChange;

    public GameObject camFollowCar;

    public GameObject camFollowRoad;

    public Vector3 circlePoint;

    public float circleLength;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
        // Update relies on curRoad, prePath and a non-empty pathList, also after the removal.
        if (PassPathCol())
        {
            prePath = pathList[0];
            preForward = pathList[0].transform.rotation;
            pathList.RemoveAt(0);
        }

        if (curRoad.roadType != ROADTYPE.LEFT && curRoad.roadType != ROADTYPE.RIGHT)
        {
            MoveCar(pathList[0], false);
        }
        else
        {
            MoveCar(pathList[0], true);
        }
	}

    public bool PassPathCol()
    {
        // Adding velocity * deltaTime tests where the body will be next frame, so the node is
        // dropped before it is overshot.
        Vector3 dir = transform.position + rigidbody.velocity * Time.deltaTime - pathList[0].transform.position;
        
        float result = Vector3.Dot(dir.normalized, pathList[0].transform.forward);

        if (result > 0)
        {
            return true;
        }
        return false;
    }

    private void MoveCar(GameObject des, bool curve)
    {
        if (prePath.transform.forward == pathList[0].transform.forward)
        {
            Vector3 dis = playerCar.transform.position - prePath.transform.position;

            float result = Vector3.Dot(des.transform.forward.normalized, dis.normalized);

            transform.position = prePath.transform.position + result * dis.magnitude *
                                                            (des.transform.position - prePath.transform.position).normalized;
        }
		else {
			
			CalCirclePoint(prePath, des);
			
			Vector3 dis = playerCar.transform.position - circlePoint;
			
			transform.position = circlePoint + dis.normalized * circleLength;
			
			// On arcs the heading is eased toward the target node's forward rather than set from
			// the car's angle.
			transform.forward = Vector3.Lerp(transform.forward, des.transform.forward, Time.deltaTime * 3);
		}
    }
    
    public void CalCirclePoint(GameObject source, GameObject to) {
		
		Vector3 midStraightPoint = (source.transform.position + to.transform.position) / 2;
		
		Vector3 dist = to.transform.position - source.transform.position;
		
		Vector3 forDir;
		
		Vector3 right = source.transform.InverseTransformDirection(to.transform.forward);
		
		if (right.x > 0)
		{
			// forDir is dist turned 90 degrees in xz toward the turn side; the centre is found
			// along it from the chord's midpoint.
			forDir = new Vector3(dist.z, 0, -dist.x);
		}else {
			forDir = new Vector3(-dist.z, 0, dist.x);
		}
		
		float circleZ = 0;
		
		if (forDir.z > 0)
		{
			circleZ = midStraightPoint.z + Mathf.Abs(dist.z / 2);
		}else {
			circleZ = midStraightPoint.z - Mathf.Abs(dist.z / 2);			
		}
		
		// For example, with the source at the origin facing +z and the target at (10,0,10) facing
		// +x: dist is (10,0,10), forDir (10,0,-10) and midpoint (5,0,5). The centre is then
		// (10,0,0) and circleLength 10.
		circlePoint = new Vector3(Mathf.Abs(dist.z / 2 / forDir.z) * forDir.x + midStraightPoint.x, 0, circleZ);
		
		circleLength = (circlePoint - source.transform.position).magnitude;
	}

}
