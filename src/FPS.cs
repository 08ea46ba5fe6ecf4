/*
 * Shows the average frames per second over each updateInterval in the GUI text, coloured red below
 * 20, yellow below 30, else green.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
	public float updateInterval = 0.5f;
	
	private float accum = 0;
	private int frames = 0;
	private float timeleft;
	
	void Start()
	{
		if( !guiText )
		{
			enabled = false;
			return;
		}
		
		timeleft = updateInterval;
	}
	
	void Update()
	{
		timeleft -= Time.deltaTime;
		// Summing timeScale/deltaTime and dividing by frames gives the mean, e.g. three frames at
		// 0.02 s sum 150, giving 50.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		if( timeleft <= 0.0 )
		{
			float fps = accum/frames;
			string format = string.Format("{0:F2}",fps);
			guiText.text = format;
			
			if(fps < 20)
				guiText.material.color = Color.red;
			else
			if(fps < 30)
				guiText.material.color = Color.yellow;
			else
				guiText.material.color = Color.green;
			
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
