using UnityEngine;

public enum NUM { SPEED, DISTANCE, SCORE }

/// <summary>
/// The stages of a run. levelDistance holds where each of the first seven stages ends; past the
/// seventh every 5000 is a stage.
/// </summary>
public class LevelController : MonoBehaviour {
	public static int levelN;
	public static float sumDistance;
	public static float score;
	public static int[] levelDistance = {1000, 2500, 4500, 7000, 11000, 17000, 25000};

	public ButtonController btCtl;
	float nextEnd;

	void Awake(){
		levelN = 0;
		sumDistance = 0;
		score = 0;
		nextEnd = levelDistance[0];
	}

	void Update(){
		if(sumDistance >= nextEnd){
			levelN++;
			nextEnd = levelN < levelDistance.Length ? levelDistance[levelN] : nextEnd+5000;
			btCtl.ChangeLevel();
		}
	}
}
