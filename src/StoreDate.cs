using UnityEngine;

/// <summary>
/// What the game keeps in PlayerPrefs: unlocked levels, each car's unlocks and upgrades, and the
/// records of each level and mode.
/// </summary>
public class StoreDate {

	public static void SetUnLockLevel(){
		for(int i=0;i<GlobalInf.unLockedLevel.Length;i++){
			PlayerPrefs.SetInt("unLockedLevel"+i, GlobalInf.unLockedLevel[i]);
		}
		PlayerPrefs.Save();
	}

	public static void GetUnLockLevel(){
		for(int i=0;i<GlobalInf.unLockedLevel.Length;i++){
			GlobalInf.unLockedLevel[i] = PlayerPrefs.GetInt("unLockedLevel"+i, i==0 ? 1 : 0);
		}
	}

	/// <summary>
	/// Colours and wheels are kept as bit masks: bit i set means item i is unlocked.
	/// </summary>
	public static void SetPlayerCarInfo(PlayerCarInfo car, int index){
		string key = "car"+index;
		PlayerPrefs.SetInt(key+"unLock", car.unLock);
		PlayerPrefs.SetInt(key+"speedLevel", car.speedLevel);
		PlayerPrefs.SetInt(key+"shiftLevel", car.shiftLevel);
		PlayerPrefs.SetInt(key+"brakeLevel", car.brakeLevel);
		PlayerPrefs.SetInt(key+"speedVal", car.speedVal);
		PlayerPrefs.SetInt(key+"shiftVal", car.shiftVal);
		PlayerPrefs.SetInt(key+"brakeVal", car.brakeVal);
		int colors = 0, wheels = 0;
		foreach(int c in car.unLockColor){
			colors |= 1<<c;
		}
		foreach(int w in car.unLockWheel){
			wheels |= 1<<w;
		}
		PlayerPrefs.SetInt(key+"colors", colors);
		PlayerPrefs.SetInt(key+"wheels", wheels);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Reads back what SetPlayerCarInfo stored; a car never stored keeps its first colour and wheel.
	/// </summary>
	public static void GetPlayerCarInfo(PlayerCarInfo car, int index){
		string key = "car"+index;
		car.unLock = IsCarUnlock(index) ? 1 : 0;
		car.speedLevel = PlayerPrefs.GetInt(key+"speedLevel", 0);
		car.shiftLevel = PlayerPrefs.GetInt(key+"shiftLevel", 0);
		car.brakeLevel = PlayerPrefs.GetInt(key+"brakeLevel", 0);
		car.speedVal = car.speed[car.speedLevel];
		car.shiftVal = car.shift[car.shiftLevel];
		car.brakeVal = car.braking[car.brakeLevel];
		int colors = PlayerPrefs.GetInt(key+"colors", 1), wheels = PlayerPrefs.GetInt(key+"wheels", 1);
		car.unLockColor.Clear();
		car.unLockWheel.Clear();
		for(int i=0;i<31;i++){
			if((colors & (1<<i)) != 0){
				car.unLockColor.Add(i);
			}
			if((wheels & (1<<i)) != 0){
				car.unLockWheel.Add(i);
			}
		}
	}

	public static bool IsCarUnlock(int index){
		return index == 0 || PlayerPrefs.GetInt("car"+index+"unLock", 0) == 1;
	}

	/// <summary>
	/// Unlocks car index of the count cars in the garage.
	/// </summary>
	public static void SetCarUnlock(int index, int count){
		if(index < count){
			PlayerPrefs.SetInt("car"+index+"unLock", 1);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Stores score and distance as the level's record for the mode when the score beats it; true
	/// when it does.
	/// </summary>
	public static bool SetRecord(GAMEMODE mode, int level, int score, int distance){
		string suffix = mode == GAMEMODE.ONE_WAY ? "" : "2_";
		if(score <= PlayerPrefs.GetInt("highestScore"+suffix+level, 0)){
			return false;
		}
		PlayerPrefs.SetInt("highestScore"+suffix+level, score);
		PlayerPrefs.SetInt("highestDistance"+suffix+level, distance);
		PlayerPrefs.Save();
		return true;
	}

	public static void GetHighestScore(){
		Load(GlobalInf.highestScore, "highestScore");
	}

	public static void GetHighestScore2(){
		Load(GlobalInf.highestScore2, "highestScore2_");
	}

	public static void GetHighestDistance(){
		Load(GlobalInf.highestDistance, "highestDistance");
	}

	public static void GetHighestDistance2(){
		Load(GlobalInf.highestDistance2, "highestDistance2_");
	}

	static void Load(int[] into, string key){
		for(int i=0;i<into.Length;i++){
			into[i] = PlayerPrefs.GetInt(key+i, 0);
		}
	}
}
