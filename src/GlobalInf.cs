/*
 * Static fields outlive scene loads, so scenes pass state through them: a crash in a run sets
 * repaireFlag, the loading scene consumes loadFlag and nextSence, a paid pack sets payDone, and
 * the map camera moves through chooseCarCam. hart starts at 5, the end screen's limit for buying
 * lives.
 */
using UnityEngine;

public enum GAMEMODE { ONE_WAY, TWO_WAY }
public enum SENCE_STYLE { HIGHWAY, CITY, COUNTRY, BEACH, RANDOM }
public enum MENUSWITCHSTATE { BEGIN, BEGINDONE, BEGINEND, BEGINTOCHOOSE, CHOOSECAR, CHOOSELEVEL, MOVETOLEVEL, DECIDELEVEL, BACKTOCHOOSELEVEL, SALE }
public enum BUYTYPE { COLOR, WHEEL, CAR, LEVEL, UPGRADE }
public enum REPAIRESTATE { NONE, START, COUNT, EXIT }

/// <summary>
/// What the scenes share while the game runs. The stored values are read once at start, in
/// MainMenuControl.ReadDate.
/// </summary>
public static class GlobalInf {
	public static int money;
	public static int hart = 5;
	public static int controlStyle;
	public static int soundFlag = 1;
	public static int musicFlag = 1;
	public static int carIndex;
	public static int wheelIndex;
	public static int choosedLevel;
	public static int nextSence = 1;

	public static bool firstOpen;
	public static bool startAdd;
	public static bool isReturnBack;
	/// <summary>
	/// Set with nextSence before scene 0 loads; LoadingController clears it and loads nextSence, so
	/// the pair holds for one hop.
	/// </summary>
	public static bool loadFlag;
	public static bool repaireFlag;
	public static bool returnToGarage;
	public static bool returnToMap;
	public static bool popSale;
	public static bool saleFlag;
	public static bool payDone;
	public static bool buyMoneyFlag;

	/// <summary>
	/// One entry a level; StoreDate fills these from keys ending in the level index, the 2 arrays
	/// from the two-way keys.
	/// </summary>
	public static int[] unLockedLevel = new int[5];
	public static int[] highestScore = new int[5];
	public static int[] highestScore2 = new int[5];
	public static int[] highestDistance = new int[5];
	public static int[] highestDistance2 = new int[5];

	public static GAMEMODE game_Mode;
	public static SENCE_STYLE sence_Style;
	public static Transform chooseCarCam;
}
