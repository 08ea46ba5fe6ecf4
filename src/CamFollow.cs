using UnityEngine;

/// <summary>
/// Has no behaviour; every callback is empty.
/// </summary>
public class CamFollow : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void LateUpdate() {		
    }
}
