/*
 * Taps through the garage, map and shops from a fresh save, checking coins, unlocks and stored
 * keys. Money sets both the live and the stored coin count, so it comes before the launch helper.
 * A second ToGarage relaunches on the same PlayerPrefs to read back what was saved.
 */
using UnityEngine;
using Xunit;

public class GarageTests : Game
{
	[Fact]
	public void TheGarageBuysACarThatStaysBoughtAndGoesToTheMap()
	{
		Money(25000);
		ToGarage();
		Assert.Equal(0, Get<PlayerCarList>().index);
		Tap("bt_Next");
		Assert.True(Shown("lockCarPic"));
		Assert.False(Shown("bt_Go"));
		Tap("bt_BuyCar");
		// Car 1 costs 20000, so 25000 leaves 5000.
		Assert.Equal("-20000", Text("money_text"));
		Tap("bt_yes");
		Assert.Equal(5000, GlobalInf.money);
		Assert.True(Shown("bt_Go"));
		Tap("bt_Go");
		Assert.True(Shown("bt_chooseLevel0"));
		Assert.Equal(1, PlayerPrefs.GetInt("carIndex"));
		ToGarage();
		Assert.Equal(1, Get<PlayerCarList>().index);
		Assert.False(Shown("lockCarPic"));
	}

	[Fact]
	public void AnUpgradeLevelsUpAndIsReadBackAfterARestart()
	{
		Money(1000);
		ToGarage();
		Tap("bt_upSpeed");
		Tap("bt_yes");
		Assert.Equal(0, GlobalInf.money);
		Assert.Equal("150", Text("speedNum"));
		ToGarage();
		Assert.Equal(1, Get<PlayerCarList>().car.speedLevel);
		Assert.Equal("150", Text("speedNum"));
	}

	[Fact]
	public void AColourShortOfCoinsOpensTheCoinShopAndComesBack()
	{
		// The colour costs 2000, so 1999 is one short: yes opens the coin shop and spends nothing,
		// and closing the shop returns to the same dialog.
		Money(1999);
		ToGarage();
		Tap("color1");
		Tap("bt_yes");
		Assert.True(Shown("bt_closePaySence"));
		Assert.Equal(1999, GlobalInf.money);
		Tap("bt_closePaySence");
		Assert.True(Shown("bt_yes"));
		Money(2000);
		Tap("bt_yes");
		Assert.False(Shown("bt_yes"));
		// colorIndex counts from 0, so color1 is the second colour.
		Assert.Equal(2, Get<ChooseCarController>().colorIndex + 1);
		ToGarage();
		Assert.False(Get<ChooseCarController>().colors[1].isLocked);
	}

	[Fact]
	public void CancelOrBackClosesTheDialogAndShowsTheCarsLockAgain()
	{
		ToGarage();
		Tap("bt_Next");
		Tap("bt_BuyCar");
		Assert.False(Shown("lockCarPic"));
		Key(KeyCode.Escape);
		Assert.False(Shown("bt_yes"));
		Assert.True(Shown("lockCarPic"));
		// A fresh save's 5 lives make the add-life button open nothing; at 4 the life shop opens.
		Tap("bt_AddHart");
		Assert.False(Shown("bt_Hart0"));
		GlobalInf.hart = 4;
		Tap("bt_AddHart");
		Assert.True(Shown("bt_Hart0"));
		Tap("bt_CloseBuyHart");
		Tap("bt_AddMoney");
		Assert.True(Shown("bt_closePaySence"));
	}

	[Fact]
	public void TheMapShowsRecordsAndBuysALevelWithExactlyEnoughCoins()
	{
		// highestScore0 is level 0's one-way record and highestScore2_0 is its two-way record.
		PlayerPrefs.SetInt("highestScore0", 1234);
		PlayerPrefs.SetInt("highestScore2_0", 99);
		ToMap();
		Assert.NotEqual(Engine.Find("bt_chooseLevel0").transform.position, Engine.Find("bt_chooseLevel1").transform.position);
		Tap("bt_chooseLevel0");
		Wait(0.6f);
		Assert.Equal("1234", Text("bestScore"));
		Assert.Equal("99", Text("bestScoreTwo"));
		Assert.True(Shown("bt_OneWay"));
		Tap("bt_chooseLevelBack");
		Wait(0.6f);
		// Level 1 costs 5000, so 4999 reaches the coin shop and 5000 spends every coin.
		Money(4999);
		Tap("bt_chooseLevel1");
		Wait(0.6f);
		Assert.False(Shown("bt_OneWay"));
		Tap("bt_buyLevel");
		Tap("bt_yes");
		Assert.True(Shown("bt_closePaySence"));
		Tap("bt_closePaySence");
		Tap("bt_buyLevel");
		Assert.True(Shown("bt_yes"));
		Money(5000);
		Tap("bt_yes");
		Wait(0.1f);
		Assert.Equal(0, GlobalInf.money);
		Assert.True(Shown("bt_OneWay"));
		Assert.Equal(1, PlayerPrefs.GetInt("unLockedLevel1"));
		Tap("bt_chooseLevelBack");
		Wait(0.6f);
		Tap("bt_chooseLevelBack");
		Wait(1.6f);
		Assert.True(Shown("bt_Go"));
	}

	[Fact]
	public void ASecondLevelDialogStaysOpenAfterBack()
	{
		ToLevel(2);
		Tap("bt_buyLevel");
		Tap("bt_back");
		Assert.False(Shown("bt_yes"));
		Tap("bt_buyLevel");
		Assert.True(Shown("bt_yes"));
	}

	[Fact]
	public void ARunCostsALifeAndLoadsThroughSceneZero()
	{
		// Choosing two-way takes a life at once, from 5 to 4.
		ToLevel(0);
		Tap("bt_TwoWay");
		Assert.Equal(4, PlayerPrefs.GetInt("hart"));
		Assert.Equal(GAMEMODE.TWO_WAY, GlobalInf.game_Mode);
		Wait(0.6f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void WithNoLivesBuyHartSellsThemForCoins()
	{
		PlayerPrefs.SetInt("hart", 0);
		Money(1250);
		ToLevel(0);
		Tap("bt_OneWay");
		Assert.Equal(1, Application.loadedLevel);
		// maxMoney shows the price of filling up to 5 lives: 1000 with 5 missing, 800 with 4, 250
		// with 1. bt_Hart0 buys one life for 250, and bt_Hart1 fills up, or opens the coin shop if
		// that costs more than is held.
		Assert.Equal("1000", Text("maxMoney"));
		Tap("bt_Hart0");
		Assert.Equal(1000, GlobalInf.money);
		Assert.Equal(1, PlayerPrefs.GetInt("hart"));
		Tap("bt_addHart");
		Assert.Equal("800", Text("maxMoney"));
		Tap("bt_Hart1");
		Assert.Equal(200, GlobalInf.money);
		Assert.Equal(5, GlobalInf.hart);
		GlobalInf.hart = 4;
		Tap("bt_addHart");
		Assert.Equal("250", Text("maxMoney"));
		Tap("bt_Hart1");
		Assert.True(Shown("bt_closePaySence"));
		Assert.Equal(200, GlobalInf.money);
	}

	[Fact]
	public void TheCoinShopAsksTheStoreAndPaysOnlyOnItsAnswer()
	{
		Money(100);
		ToGarage();
		Tap("bt_AddMoney");
		Tap("bt_Money2");
		// Buying the second pack only logs the billing call; the 70000 coins arrive with
		// onPaySuccess(2) and are stored.
		Assert.Equal(1, Logged("callBilling(2)"));
		Assert.Equal(100, GlobalInf.money);
		Platform.onPaySuccess(2);
		Wait(0.1f);
		Assert.Equal("70100", Text("moneyVal"));
		Assert.Equal(70100, PlayerPrefs.GetInt("money"));
		Key(KeyCode.Escape);
		Assert.False(Shown("bt_closePaySence"));
		Tap("bt_Next");
		Assert.Equal(1, Get<PlayerCarList>().index);
	}
}
