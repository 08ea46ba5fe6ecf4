using System;
using UnityEngine;

public enum FeatureViewPosType { MIDDLE, MIDDLE_LONG }

/// <summary>
/// The game's bridge to its Android side: ads, analytics, store pages and billing pass to the
/// activity. The first-start sale and the daily bonus are kept here, on PlayerPrefs and the clock.
/// </summary>
public class Platform {
	public static AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

	// Coins of each pack, in the order of the coin shop's buttons.
	public static int[] COINS_ADD = {10000, 30000, 70000, 150000};

	public const int SALE_TIME = 72*3600;

	public static void showFeatureView(FeatureViewPosType type){ currentActivity.Call("showFeatureView", type.ToString()); }
	public static void hideFeatureView(){ currentActivity.Call("hideFeatureView"); }
	public static void showFullScreenSmall(){ currentActivity.Call("showFullScreenSmall"); }
	public static void hideFullScreenSmall(){ currentActivity.Call("hideFullScreenSmall"); }

	public static void flurryEvent_onPlayPress(){ currentActivity.Call("flurryEvent_onPlayPress"); }
	public static void flurryEvent_onStartGame(int car){ currentActivity.Call("flurryEvent_onStartGame", car); }
	public static void flurryEvent_onPlayOneWay(int level){ currentActivity.Call("flurryEvent_onPlayOneWay", level); }
	public static void flurryEvent_onPlayTwoWay(int level){ currentActivity.Call("flurryEvent_onPlayTwoWay", level); }
	public static void flurryEvent_onSightStyle(int style){ currentActivity.Call("flurryEvent_onSightStyle", style); }
	public static void flurryEvent_onContinue(){ currentActivity.Call("flurryEvent_onContinue"); }
	public static void flurryEvent_onHandlingBuy(int car, int type){ currentActivity.Call("flurryEvent_onHandlingBuy", car, type); }
	public static void flurryEvent_onColorBuy(int car, int color){ currentActivity.Call("flurryEvent_onColorBuy", car, color); }
	public static void flurryEvent_onWheelBuy(int car, int wheel){ currentActivity.Call("flurryEvent_onWheelBuy", car, wheel); }
	public static void flurryEvent_onBuyCar(int car){ currentActivity.Call("flurryEvent_onBuyCar", car); }

	public static void rating(){ currentActivity.Call("rating"); }
	public static void showMoreGames(){ currentActivity.Call("showMoreGames"); }
	public static void callBilling(int index){ currentActivity.Call("callBilling", index); }

	/// <summary>
	/// The store's answer once pack index is paid: the coins are added and saved, and payDone tells
	/// the open coin shop to show them.
	/// </summary>
	public static void onPaySuccess(int index){
		GlobalInf.money += COINS_ADD[index];
		PlayerPrefs.SetInt("money", GlobalInf.money);
		PlayerPrefs.Save();
		GlobalInf.payDone = true;
	}

	static int Now(){
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	public static void FirstStartSale(){
		PlayerPrefs.SetInt("saleStart", Now());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Seconds left of the first-start sale, or -1 when there is none or it is over.
	/// </summary>
	public static int getRemainSaleTime(){
		if(!PlayerPrefs.HasKey("saleStart")){
			return -1;
		}
		int left = SALE_TIME - (Now() - PlayerPrefs.GetInt("saleStart"));
		return left > 0 ? left : -1;
	}

	/// <summary>
	/// True once a calendar day. The day's place in a run of consecutive days goes 0 to 6 and then
	/// back to 0; a missed day starts the run again.
	/// </summary>
	public static bool CheckDailyBonus(){
		int today = (int)(DateTime.Now.Date - new DateTime(1970, 1, 1)).TotalDays;
		int last = PlayerPrefs.GetInt("bonusDay", -1);
		if(last == today){
			return false;
		}
		int count = 0;
		if(last == today - 1){
			count = (PlayerPrefs.GetInt("bonusCount", 0) + 1) % 7;
		}
		PlayerPrefs.SetInt("bonusDay", today);
		PlayerPrefs.SetInt("bonusCount", count);
		PlayerPrefs.Save();
		return true;
	}

	public static int getDailyBonusCount(){
		return PlayerPrefs.GetInt("bonusCount", 0);
	}
}
