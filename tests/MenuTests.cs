/*
 * Covers first and later launches, the daily bonus and sale clocks, options, the rate popup and
 * the exit question. Tests started from the constructor see a first launch. ToMenu marks the save
 * as opened and settles the day's bonus before it relaunches, so its menu comes after one tap.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void TheFirstLaunchPlaysTheWholeIntroStartsTheSaleAndShowsNoAd()
	{
		// A first launch plays the whole intro: Play is missing 1 s after the tap and is shown 3 s
		// after, with the sale clock at 71 or 72 hours.
		Wait(0.1f);
		Assert.Equal(1, Application.loadedLevel);
		Wait(0.4f);
		Tap("blackScreen");
		Wait(1);
		Assert.False(Shown("bt_Play"));
		Wait(2);
		Assert.True(Shown("bt_Play"));
		Assert.Contains(Text("hours"), new[] { "71", "72" });
		// No full-screen ad is shown on the first launch; a later launch logs one when scene 1
		// loads.
		Assert.Equal(0, Logged("showFullScreenSmall"));
		Launch();
		Wait(0.1f);
		Application.LoadLevel(1);
		Wait(0.1f);
		Assert.Equal(1, Logged("showFullScreenSmall"));
	}

	[Fact]
	public void ALaterLaunchSkipsTheIntroOnATap()
	{
		ToMenu();
		Assert.True(Shown("bt_Play"));
		Assert.True(Shown("bt_rate"));
	}

	[Fact]
	public void TheDailyBonusPaysTheDayAndFreesTheMenu()
	{
		Wait(5);
		Assert.True(Shown("goldenDay0"));
		Key(KeyCode.Escape);
		Assert.False(Shown("bt_yes"));
		Assert.Equal(500, PlayerPrefs.GetInt("money"));
		Assert.False(Shown("goldenDay0"));
		Tap("bt_Options");
		Assert.True(Shown("bt_return"));
	}

	[Fact]
	public void TheDayPlaceFollowsARunOfDays()
	{
		// today counts whole local days in the same unit as bonusDay. A second check in one day
		// pays nothing. A run ending yesterday at count 2 goes on to 3, one ending at 6 wraps to
		// 0, and a missed day restarts the count at 0.
		int today = (int)(DateTime.Now.Date - new DateTime(1970, 1, 1)).TotalDays;
		Assert.True(Platform.CheckDailyBonus());
		Assert.False(Platform.CheckDailyBonus());
		PlayerPrefs.SetInt("bonusDay", today - 1);
		PlayerPrefs.SetInt("bonusCount", 2);
		Assert.True(Platform.CheckDailyBonus());
		Assert.Equal(3, Platform.getDailyBonusCount());
		PlayerPrefs.SetInt("bonusDay", today - 1);
		PlayerPrefs.SetInt("bonusCount", 6);
		Platform.CheckDailyBonus();
		Assert.Equal(0, Platform.getDailyBonusCount());
		PlayerPrefs.SetInt("bonusDay", today - 2);
		PlayerPrefs.SetInt("bonusCount", 4);
		Platform.CheckDailyBonus();
		Assert.Equal(0, Platform.getDailyBonusCount());
	}

	[Fact]
	public void TheSaleTimeRunsOutAfterThreeDays()
	{
		// saleStart is in Unix seconds. One hour in, 71 hours remain, with 5 s of slack; past 72
		// hours, or with no start stored, the answer is -1.
		int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		PlayerPrefs.SetInt("saleStart", now - 3600);
		Assert.InRange(Platform.getRemainSaleTime(), 71 * 3600 - 5, 71 * 3600);
		PlayerPrefs.SetInt("saleStart", now - 73 * 3600);
		Assert.Equal(-1, Platform.getRemainSaleTime());
		PlayerPrefs.DeleteAll();
		Assert.Equal(-1, Platform.getRemainSaleTime());
	}

	[Fact]
	public void TheSaleSellsCarSixForItsPriceOrOpensTheCoinShop()
	{
		// The sale price is 50000, which leaves 10000 of 60000.
		Money(60000);
		ToMenu();
		Tap("bt_Sale");
		Tap("bt_buy");
		Wait(2);
		Assert.Equal(10000, GlobalInf.money);
		Assert.True(StoreDate.IsCarUnlock(6));
		Assert.Equal(6, Get<PlayerCarList>().index);

		Money(100);
		PlayerPrefs.DeleteKey("car6unLock");
		ToMenu();
		Tap("bt_Sale");
		Tap("bt_buy");
		Assert.True(Shown("bt_closePaySence"));
		Assert.False(Shown("car"));
		Tap("bt_closePaySence");
		Assert.True(Shown("car"));
		Tap("bt_Close");
		Tap("bt_Options");
		Assert.True(Shown("bt_return"));
	}

	[Fact]
	public void OptionsStoreTheStyleAndSoundAndOpenTheCredits()
	{
		ToMenu();
		Tap("bt_Options");
		Tap("bt_chooseStyle1");
		Tap("bt_sound");
		Assert.Equal(1, PlayerPrefs.GetInt("controlStyle"));
		Assert.Equal(0, PlayerPrefs.GetInt("soundFlag", 1));
		AudioController.playSound(AudioName.effect_BtnGo);
		Assert.False(AudioController.adCtl.effect_BtnGo.isPlaying);
		// Return is disabled under the credits; the first Escape closes the credits and the second
		// closes the options.
		Tap("bt_credits");
		Assert.Equal(ButtonState.Disable, Get<OptionController>().bt_return.state);
		Key(KeyCode.Escape);
		Assert.False(Shown("bt_close"));
		Assert.True(Shown("bt_return"));
		Key(KeyCode.Escape);
		Assert.False(Shown("bt_return"));
		Tap("bt_MoreGames");
		Assert.Equal(1, Logged("showMoreGames"));
	}

	[Fact]
	public void TheVolumeLineTakesWhereItIsTapped()
	{
		ToMenu();
		Tap("bt_Options");
		GUITexture line = Engine.Find("bt_soundLine").guiTexture;
		// The line spans x 100 to 300, so a touch at x 150 is a quarter along, giving soundVal 25
		// and volume 0.25.
		line.pixelInset = new Rect(100, 100, 200, 10);
		Input.BeginTouch(new Vector2(150, 105));
		Wait(0.02f);
		Input.EndTouches();
		Wait(0.04f);
		Assert.Equal(25, PlayerPrefs.GetInt("soundVal"));
		Assert.Equal(0.25f, AudioController.adCtl.effect_BtnGo.volume, 3);
	}

	static void BackFromRun()
	{
		Wait(0.1f);
		Tap("bt_Pause");
		Tap("bt_Main");
		Wait(0.2f);
	}

	[Fact]
	public void TheRatePopupAsksOnceBackFromARun()
	{
		ToRun();
		BackFromRun();
		// The first return from a run asks for a rating and Later puts it off. The next return
		// asks again, and Rate stores rateFlag 1; after that no popup comes.
		Assert.True(Shown("bt_later"));
		Tap("bt_later");
		Assert.False(Shown("bt_later"));
		Application.LoadLevel(2);
		BackFromRun();
		Tap("bt_Rate");
		Assert.Equal(1, PlayerPrefs.GetInt("rateFlag"));
		Assert.Equal(1, Logged("rating"));
		Application.LoadLevel(2);
		BackFromRun();
		Assert.False(Shown("bt_later"));
		Tap("bt_rate");
		Assert.Equal(2, Logged("rating"));
	}

	[Fact]
	public void BackOpensTheExitQuestion()
	{
		ToMenu();
		Key(KeyCode.Escape);
		Assert.True(Shown("bt_yes"));
		Key(KeyCode.Escape);
		Assert.False(Shown("bt_yes"));
		Tap("bt_Options");
		Assert.True(Shown("bt_return"));
		Key(KeyCode.Escape);
		Key(KeyCode.Escape);
		Tap("bt_yes");
		Assert.True(Application.isQuitting);
	}
}
