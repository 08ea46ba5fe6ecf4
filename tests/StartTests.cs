/*
 * Checks that scene 0 follows loadFlag to nextSence and clears the flag, and that a disabled
 * button ignores taps while a normal one, also under WindowsPlayer, opens the garage.
 */
using UnityEngine;
using Xunit;

public class StartTests : Game
{
	[Fact]
	public void TheLoaderGoesOnToTheSceneAskedFor()
	{
		GlobalInf.loadFlag = true;
		GlobalInf.nextSence = 3;
		Application.LoadLevel(0);
		Wait(0.1f);
		Assert.Equal(3, Application.loadedLevel);
		Assert.False(GlobalInf.loadFlag);
	}

	[Fact]
	public void AButtonTakesATapOnlyWhenItIsNotDisabled()
	{
		ToMenu();
		MyButton play = Engine.Find("bt_Play").GetComponent<MyButton>();
		play.state = ButtonState.Disable;
		Tap("bt_Play");
		Assert.False(play.isClick);
		play.state = ButtonState.Normal;
		Application.platform = RuntimePlatform.WindowsPlayer;
		Tap("bt_Play");
		Wait(2);
		Assert.True(Shown("bt_Go"));
	}
}
