/*
 * Moves this object along a queue of path nodes that shadows the player car. Update drops each
 * node once the object is past it, and MoveCar, called by the camera follower, projects the car
 * onto the current segment. If the previous and next nodes face the same way the segment is
 * straight; otherwise the object sits on an arc from CalCirclePoint and turns by how far round it
 * the car is.
 */
using UnityEngine;
using System.Collections.Generic;

public class FollowTheRoad : MonoBehaviour {
	
	public List<GameObject> pathList;

    public RoadInfo curRoad;
    
    public ManageRoad manageRoad;
        
    public GameObject playerCar;
    
    public GameObject prePath;

    public CtrlPlayerCar plCar;

    public GameObject cam;

    public CamChangeTar cmChange;

    public GameObject camFollowCar;

    public GameObject camFollowRoad;

    public Vector3 circlePoint;
	
	public float circleLength;
	
	public GameObject pathCol;
	
	// Use this for initialization
	void Start () {
	}
	
	// Drops the passed node, as newCameraMove does, so pathList[0] is always the next target.
	void Update () {
		if (pathList.Count > 0 && PassPathCol())
		{
			prePath = pathList[0];
			pathList.RemoveAt(0);
		}
	}
	
	/// <summary>
	/// True once this object is ahead of the first path node, measured along the node's heading.
	/// </summary>
	public bool PassPathCol() {
		Vector3 dir = transform.position - pathList[0].transform.position;

		float result = Vector3.Dot(dir.normalized, pathList[0].transform.forward);

		if (result > 0)
		{
            return true;
		}
        return false;
	}
	
	public void MoveCar(GameObject des) {
		// Exact vector equality decides straight versus curved, so headings must match exactly for
		// a straight segment.
		if (prePath.transform.forward == pathList[0].transform.forward)
        {
            Vector3 dis = new Vector3(playerCar.transform.position.x - prePath.transform.position.x, 0, playerCar.transform.position.z - prePath.transform.position.z);
    
            // The car's offset from the previous node, flattened to xz, is projected on the
            // target's heading; result * dis.magnitude is the along-road distance.
            float result = Vector3.Dot(des.transform.forward.normalized, dis.normalized);        
    
            transform.position = prePath.transform.position + result * dis.magnitude * (des.transform.position - prePath.transform.position).normalized;
        }else{
			
			CalCirclePoint(prePath, des);
			
			Vector3 dis = new Vector3(playerCar.transform.position.x - circlePoint.x, 0, playerCar.transform.position.z - circlePoint.z);
			
			// The car's direction from the centre is kept, but its radius is replaced by
			// circleLength, putting the object on the arc.
			transform.position = circlePoint + dis.normalized * circleLength;
			
			transform.eulerAngles = new Vector3(0, Mathf.LerpAngle(prePath.transform.eulerAngles.y, des.transform.eulerAngles.y, calPercent(des)), 0);			
		}
	}
	
	public void CrashMove(GameObject des) {
		if (prePath.transform.forward == pathList[0].transform.forward)
        {
			transform.position = transform.position + plCar.speed * prePath.transform.forward * Time.deltaTime;
		}else{
			CalCirclePoint(prePath, des);
		}
	}
	
	private float calPercent(GameObject des) {
		float totalAngle, playerAngle;
		
		// Both angles are measured at the centre from the previous node, so the ratio runs from 0
		// at prePath to 1 at des. For example, 45 degrees round a 90 degree turn gives 0.5.
		totalAngle = Mathf.Acos(Vector3.Dot((des.transform.position - circlePoint).normalized, (prePath.transform.position - circlePoint).normalized));
				
		playerAngle = Mathf.Acos(Vector3.Dot((playerCar.transform.position - circlePoint).normalized, (prePath.transform.position - circlePoint).normalized));
		
		return playerAngle / totalAngle;
	}
	
	public void CalCirclePoint(GameObject source, GameObject to) {
		Vector3 dist = to.transform.position - source.transform.position;
		
		Vector3 right = source.transform.InverseTransformDirection(to.transform.forward);
		
		if (right.x > 0)
		{
			// Radius is half the chord over the cosine between chord and side axis. With the
			// source at the origin facing +z and the target at (10,0,10), that is 7.07 / 0.707 =
			// 10, giving centre (10,0,0).
			circleLength = dist.magnitude / 2 / Vector3.Dot(dist.normalized, source.transform.right.normalized);
			
			circlePoint = source.transform.position + source.transform.right.normalized * circleLength;
		}else {
			circleLength = dist.magnitude / 2 / Vector3.Dot(dist.normalized, source.transform.right.normalized * (-1.0f));
			
			circlePoint = source.transform.position + source.transform.right.normalized * circleLength * (-1.0f);
		}
	}
}
