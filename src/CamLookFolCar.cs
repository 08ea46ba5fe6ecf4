using UnityEngine;

public class CamLookFolCar : MonoBehaviour {
	
    public GameObject player;

    public GameObject camFol;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 tmp;
        // Keeps y and z and moves x toward 80% of the car's sideways offset from camFol.
        tmp = new Vector3((player.transform.position.x - camFol.transform.position.x) * 0.8f, transform.localPosition.y, transform.localPosition.z);
        // Eases toward that point at a rate of three times the frame time rather than jumping.
        transform.localPosition = Vector3.Lerp(transform.localPosition, tmp, Time.deltaTime * 3);
	}
}
