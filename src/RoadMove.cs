using UnityEngine;

public class RoadMove : MonoBehaviour {
	private float random = 0;
	private float xx = 0;
	public float speed;
	public Renderer wave;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		random = speed * Time.deltaTime;
		xx += random;
		if(xx > 1){
			xx -= 1;
		}
		wave.sharedMaterial.mainTextureOffset = new Vector2(xx,0);
	}
}
