using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;

// The account jobs of the Game scene's login screen (J1...).
public class AccountTests
{
	[Fact]
	public void GuestLoginReachesTheServerAndOpensTheTutorialOnFirstLaunch ()
	{
		Harness.NewDevice ();
		Assert.True (Harness.Until (() => ShareNetWork.isdoccongxong), "readContent2 answered");
		Host.Click ("LoginControl.CallLoginQuest");
		Assert.True (Harness.Until (() => Host.CurrentScene == "GamePlayHelpScene"));
		Assert.True (ShareNetWork.isLogin);
		Assert.StartsWith ("khach", ShareNetWork.player.nick);
		Assert.Equal (2, PlayerPrefs.GetInt ("stylelogin"));
	}
}
