using UnityEngine;
using Xunit;

public class StartTests : Game
{
	[Fact]
	public void SceneZeroLoadsTheMenuAndItsButtonsShowAfterTheIntro()
	{
		Wait(0.1f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Shown("bt_Play"));
		Wait(4);
		Assert.True(Shown("bt_Play"));
		Assert.True(Shown("bt_Options"));
		Assert.True(Shown("bt_MoreGames"));
	}
}
