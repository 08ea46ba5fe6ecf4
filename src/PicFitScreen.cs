/*
 * Scales this GUI texture's pixel inset by GlobalDefine.screenScale. The static flag makes
 * GlobalDefine.init run only while flag is still false.
 */
using UnityEngine;

public class PicFitScreen : MonoBehaviour {
	
	public static bool flag = false;
	
	// Use this for initialization
	void Start () {
		
		if (!flag)
		{
			GlobalDefine.init();
		}
		
		flag = true;
		
		guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x * GlobalDefine.screenScale.x,
			guiTexture.pixelInset.y * GlobalDefine.screenScale.y,
			guiTexture.pixelInset.width * GlobalDefine.screenScale.x,
			guiTexture.pixelInset.height * GlobalDefine.screenScale.y);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
