using System;
using System.Collections;
using System.Reflection;
using ServerStandIn;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;

// The account jobs of the Game scene's login screen (J1 to J12), against the server stand-in.
public class AccountTests
{
	/// <summary>
	/// Looked up by type name through Host.FindScript on every read, so it gives the LoginControl
	/// of whatever scene is loaded at that moment.
	/// </summary>
	static LoginControl Login { get { return Harness.Script<LoginControl> (); } }

	/// <summary>
	/// Sets UIInput.value directly, as if a player had typed the text; the box must carry a
	/// UIInput.
	/// </summary>
	static void Type (GameObject box, string text) { box.GetComponent<UIInput> ().value = text; }

	// A device that has seen the tutorial, on the login screen once readContent2 has answered.
	static void LoginScreen ()
	{
		Harness.NewDevice ();
		PlayerPrefs.SetInt ("chaygamelandau", 1);
		// The failure message joins Host.Errors, so a failed start shows what the host logged.
		Assert.True (Harness.Until (() => ShareNetWork.isdoccongxong), "readContent2 answered " + string.Join ("\n", Host.Errors));
	}

	static string Register (string pass = "pw1", string repass = "pw1")
	{
		// Eight random hex characters, for example "u3f9a0c12", keep names from clashing with
		// accounts that earlier tests left on the shared server.
		string name = "u" + Guid.NewGuid ().ToString ("N").Substring (0, 8);
		Host.Click ("LoginControl.CallDialogSignUp");
		Type (Login.sRUserName, name); Type (Login.sRPass, pass); Type (Login.sRRePass, repass);
		Host.Click ("LoginControl.CallRegister");
		return name;
	}

	/// <summary>
	/// True only when the login flag is set and the menu frame is shown, so a login that never
	/// leaves the login screen does not count.
	/// </summary>
	static bool InMenu () { return ShareNetWork.isLogin && Harness.Script<PublicControl> ().FrameMenu.activeSelf; }

	[Fact]
	public void GuestLoginReachesTheServerAndOpensTheTutorialOnFirstLaunch ()
	{
		Harness.NewDevice ();
		Assert.True (Harness.Until (() => ShareNetWork.isdoccongxong), "readContent2 answered");
		Host.Click ("LoginControl.CallLoginQuest");
		// This test skips LoginScreen, so the tutorial pref is never set and a guest login goes to
		// the tutorial scene instead of the menu.
		Assert.True (Harness.Until (() => Host.CurrentScene == "GamePlayHelpScene"));
		Assert.True (ShareNetWork.isLogin);
		Assert.StartsWith ("khach", ShareNetWork.player.nick);
		Assert.Equal (2, PlayerPrefs.GetInt ("stylelogin"));
	}

	[Fact]
	public void RegisterLogsInAndMismatchedPasswordsAreRefused ()
	{
		LoginScreen ();
		Register ("pw1", "pw2");
		// A second try is taken only 10 s after the first.
		Assert.False (Harness.Until (InMenu, 11f));
		Register ();
		Assert.True (Harness.Until (InMenu));
		Assert.Equal (1, ShareNetWork.player.ilogin);
	}

	[Fact]
	public void AccountLoginRefusesAWrongPasswordAndRemembersTheRightOne ()
	{
		LoginScreen ();
		string name = Register ();
		Assert.True (Harness.Until (InMenu));
		// A second fresh device, so the account login starts with empty PlayerPrefs and no saved
		// name.
		LoginScreen ();
		Host.Click ("LoginControl.CallDialogLoginUserZalravan");
		Type (Login.sUserName, name); Type (Login.sPass, "wrong");
		Host.Click ("LoginControl.CallLogin");
		Assert.False (Harness.Until (InMenu, 5f));
		Type (Login.sPass, "pw1");
		// CallNote is clicked before the good login; the test then expects the name saved under
		// "loginname".
		Host.Click ("LoginControl.CallNote");
		Host.Click ("LoginControl.CallLogin");
		Assert.True (Harness.Until (InMenu));
		Assert.Equal (name, PlayerPrefs.GetString ("loginname"));
		Assert.Equal (3, PlayerPrefs.GetInt ("stylelogin"));
	}

	[Fact]
	public void IdProviderLogin ()
	{
		LoginScreen ();
		Host.Click ("LoginControl.CallDialogLoginUserTelsaVel");
		Type (Login.sUserName, "idp" + Guid.NewGuid ().ToString ("N").Substring (0, 6)); Type (Login.sPass, "pw");
		Host.Click ("LoginControl.CallLogin");
		Assert.True (Harness.Until (InMenu));
		Assert.Equal (4, PlayerPrefs.GetInt ("stylelogin"));
	}

	[Fact]
	public void SettingSwitchesToTheIdProviderWhichLogsInAgainWhenTheGameStartsAgain ()
	{
		LoginScreen ();
		Host.Click ("LoginControl.CallLoginQuest");
		Assert.True (Harness.Until (InMenu));
		Host.LoadLevel ("Setting");
		Assert.True (Harness.Until (() => Host.CurrentScene == "Setting"));
		Host.Click ("SettingControl.CallSettingThapThanh");
		Assert.True (Harness.Until (() => Host.CurrentScene == "Game" && Login.DialogLoginUser.activeSelf));
		string name = "idp" + Guid.NewGuid ().ToString ("N").Substring (0, 6);
		Type (Login.sUserName, name); Type (Login.sPass, "pw");
		Host.Click ("LoginControl.CallNote");
		Host.Click ("LoginControl.CallLogin");
		Assert.True (Harness.Until (InMenu));
		Assert.Equal (3, ShareNetWork.player.ilogin);
		// Same device and prefs: the remembered ID-provider login must reach the menu with no
		// click, as the same user.
		Harness.NewDevice (again: true);
		Assert.True (Harness.Until (InMenu), "logged in with no click");
		Assert.Equal (name, ShareNetWork.player.name);
	}

	[Fact]
	public void OfflineGamesPlayedLoggedOutArePaidAtTheNextLoginAndStayPaid ()
	{
		LoginScreen ();
		Host.Click ("LoginControl.CallPlayOffline");
		Host.Click ("LoginControl.CallComPlay");
		Assert.True (Harness.Until (() => Host.CurrentScene == "GamePlayLowAIComputerScene"));
		// The game is restarted while the offline match is still open.
		Harness.NewDevice (again: true);
		Assert.True (Harness.Until (() => ShareNetWork.isdoccongxong));
		Host.Click ("LoginControl.CallLoginQuest");
		Assert.True (Harness.Until (InMenu));
		// The expected gold must also hold after the next restart, which is why the test waits for
		// the server's copy before that restart.
		Assert.Equal (9950, ShareNetWork.player.moneys);
		// The server reads the gold on its own thread; the game is started again once it has.
		IDictionary players = (IDictionary)typeof(GameServer).GetField ("byId", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (Harness.Server);
		// Waits with a limit of 250 instead of the default 30.
		Assert.True (Harness.Until (() => ((PlayerData)players[ShareNetWork.player.userid]).Moneys == 9950, 250));
		Harness.NewDevice (again: true);
		Assert.True (Harness.Until (InMenu));
		Assert.Equal (9950, ShareNetWork.player.moneys);
	}

	[Fact]
	public void FacebookLoginSignsInTheTestIdentityAndCancelsWithoutOne ()
	{
		// With no test identity set, the Facebook login must not reach the menu. The finally block
		// clears the variable again so later tests start without one.
		Environment.SetEnvironmentVariable ("FB_TEST_USER", null);
		LoginScreen ();
		Host.Click ("LoginControl.CallLoginFace");
		Assert.False (Harness.Until (InMenu, 5f));
		Environment.SetEnvironmentVariable ("FB_TEST_USER", "fb42:Anna");
		try {
			Host.Click ("LoginControl.CallLoginFace");
			Assert.True (Harness.Until (InMenu));
			Assert.Equal ("Anna", ShareNetWork.player.name);
		} finally { Environment.SetEnvironmentVariable ("FB_TEST_USER", null); }
	}

	[Fact]
	public void ChangePasswordRefusesAWrongOldPasswordThenLogoutReturnsToLogin ()
	{
		LoginScreen ();
		Register ();
		Assert.True (Harness.Until (InMenu));
		Host.LoadLevel ("Setting");
		Assert.True (Harness.Until (() => Host.CurrentScene == "Setting"));
		SettingControl setting = Harness.Script<SettingControl> ();
		Host.Click ("SettingControl.CallRePass");
		Type (setting.tvoldpass, "wrong"); Type (setting.tvnewpass, "pw2"); Type (setting.tvrenewpass, "pw2");
		Host.Click ("SettingControl.CallYes");
		Assert.False (Harness.Until (() => !setting.DialogRepass.activeSelf, 5f));
		Type (setting.tvoldpass, "pw1");
		Host.Click ("SettingControl.CallYes");
		Assert.True (Harness.Until (() => !setting.DialogRepass.activeSelf));
		Host.Click ("SettingControl.CallSettingQuest");
		Assert.True (Harness.Until (() => Host.CurrentScene == "Game" && InMenu ()));
		Assert.StartsWith ("khach", ShareNetWork.player.nick);
	}

	[Fact]
	public void ForcedUpdateAndMaintenanceStopTheLogin ()
	{
		LoginScreen ();
		// A MinVersion above the game's version must bring up the update dialog and not log in.
		Harness.Server.MinVersion = 99;
		try {
			Host.Click ("LoginControl.CallLoginQuest");
			Assert.True (Harness.Until (() => Login.sDialogUpdate.activeSelf));
		} finally { Harness.Server.MinVersion = 0; }
		Host.Click ("LoginControl.CallNoUpdate");
		Harness.Server.MaintenanceMinutes = 15;
		try {
			Host.Click ("LoginControl.CallLoginQuest");
			// With maintenance set, baotri becomes 1 and isLogin stays false.
			Assert.True (Harness.Until (() => ShareNetWork.baotri == 1));
			Assert.False (ShareNetWork.isLogin);
		} finally { Harness.Server.MaintenanceMinutes = 0; }
	}

	[Fact]
	public void BackKeyAsksBeforeQuitting ()
	{
		LoginScreen ();
		Input.PressKey (KeyCode.Escape);
		// One frame lets the script read the Escape key before the dialog is checked.
		Host.Frame ();
		Assert.True (Login.sDialogQuit.activeSelf);
		Host.Click ("LoginControl.CallYes");
		Assert.True (Host.QuitRequested);
	}
}
