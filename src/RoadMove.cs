/*
 * Scrolls a renderer's shared material texture sideways at speed units per second. Subtracting 1
 * whenever the offset passes 1 keeps the value small.
 */
using UnityEngine;

public class RoadMove : MonoBehaviour {
	private float step = 0;
	private float offset = 0;
	public float speed;
	public Renderer wave;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		step = speed * Time.deltaTime;
		offset += step;
		if(offset > 1){
			offset -= 1;
		}
		wave.sharedMaterial.mainTextureOffset = new Vector2(offset,0);
	}
}
