/*
 * Drives the shop, billing, lucky box, free gold, settings, help and sharing screens through
 * Harness and Host against the harness server. LogIn gives each test a fresh guest by setting a
 * new device id and the new player's xp and jewels, then waits for the menu login to fill
 * ShareNetWork.player. Load, Banner and Printed wait for a scene, read the banner after a short
 * delay, and capture Host.Out to see which links and posts were sent. Some tests call private
 * members by reflection (getnumitem, curtimefreegold, refreshgold) to check thresholds and time
 * arithmetic directly.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;

// The shop, billing, lucky box, free gold, settings, help and sharing jobs (J28, J29, J31-J39),
// then the branches they rest on.
public class ShopTests
{
	// A new guest (own device id) with this xp and these jewels, logged in on the menu.
	static void LogIn (long xp = 0, long jewel = 0, string freegold = null)
	{
		// Set before the device starts, so the server applies them when it creates the guest.
		Harness.Server.NewPlayerXp = xp;
		Harness.Server.NewPlayerJewel = jewel;
		// An unseen device id makes the server create a new guest instead of reusing an earlier
		// test's account.
		Environment.SetEnvironmentVariable ("DEVICE_ID", Guid.NewGuid ().ToString ("N"));
		Harness.NewDevice ();
		PlayerPrefs.SetInt ("chaygamelandau", 1);
		// The saved free-gold time uses the year:month:day:hour:minute:second form built in the
		// free-gold tests.
		if (freegold != null) PlayerPrefs.SetString ("luulaifreegold", freegold);
		// The login button is clicked only after isdoccongxong turns true.
		Assert.True (Harness.Until (() => ShareNetWork.isdoccongxong));
		Host.Click ("LoginControl.CallLoginQuest");
		Assert.True (Harness.Until (() => ShareNetWork.isLogin && ShareNetWork.player != null));
	}

	static void Load (string scene)
	{
		Host.LoadLevel (scene);
		Host.Wait (0.5f);
	}

	static string Banner ()
	{
		// The short wait gives the clicked handler time to set the banner text.
		Host.Wait (0.2f);
		return MessagePublic.tvmessage;
	}

	static string Printed (Action a)
	{
		TextWriter was = Host.Out;
		StringWriter w = new StringWriter ();
		Host.Out = w;
		// Output is restored even if the action throws.
		try { a (); } finally { Host.Out = was; }
		return w.ToString ();
	}

	[Fact]
	public void CuesAreBoughtWithGoldAndJewelsAndUsed ()
	{
		LogIn (11000, 25);
		Host.Click ("PublicControl.CallShop");
		Assert.True (Harness.Until (() => Host.FindScript ("buy3/clickbuystick") != null));
		Assert.False (Harness.Script<ShopPublic> ().bangvip.activeSelf);	// the VIP table waits for its button
		Host.Click ("buy1/clickbuystick.OnClick");
		// With xp 11000, cue 1 is allowed and costs 5000, so the starting 10000 gold drops to
		// 5000.
		Assert.True (Harness.Until (() => ShareNetWork.player.shopstick == "1&1:2&0"));
		Assert.Equal (5000, ShareNetWork.player.moneys);
		Host.Click ("buy3/clickbuystick.OnClick");
		// Cue 3 is paid in jewels: 25 becomes 5, so it costs 20.
		Assert.True (Harness.Until (() => ShareNetWork.player.jewel == 5));
		Host.Click ("buy1/clickbuystick.OnClick");
		// The test waits for this third shopstick string as its sign that the server answered the
		// repeat click on cue 1.
		Assert.True (Harness.Until (() => ShareNetWork.player.shopstick == "1&0:2&1:4&0"));
	}

	[Fact]
	public void APromotionTakesItsShareOffTheListedAndChargedPrice ()
	{
		LogIn (11000);
		// The 20 matches a 20% cut: the 5000 price shows as 4000, and 10000 gold becomes 6000.
		ShareNetWork.player.vKhuyenMai.Add (new KhuyenMai (1, 1, 20, "", "gaydanh", "2;5"));
		Load ("Shop");
		Assert.Equal ("4000", GameObject.Find ("itemstick1").transform.Find ("tvmoney").GetComponent<UILabel> ().text);
		Host.Click ("buy1/clickbuystick.OnClick");
		Assert.True (Harness.Until (() => ShareNetWork.player.moneys == 6000));
	}

	[Fact]
	public void ACueAboveTheLevelIsLockedAndRefused ()
	{
		LogIn ();
		Load ("Shop");
		// A new guest with xp 0 sees that cue 1 needs level 2.
		Assert.Equal (VN.capdo + 2, GameObject.Find ("itemstick1").transform.Find ("tvlevelbuy").GetComponent<UILabel> ().text);
		Host.Click ("buy1/clickbuystick.OnClick");
		Assert.Equal (VN.banchuaducapdodesudunggaynay, Banner ());
		Host.Wait (1f);
		// The one-second wait lets any late answer arrive; shopstick is still the starting value.
		Assert.Equal ("1&1", ShareNetWork.player.shopstick);
	}

	[Fact]
	public void WithoutEnoughJewelsOrGoldTheShopOpensThatTab ()
	{
		LogIn (11000);
		Load ("Shop");
		Host.Click ("buy3/clickbuystick.OnClick");
		// With no jewels, cue 3 opens the jewel tab (MuaKimCuong) instead of buying.
		Assert.True (Harness.Until (() => MuaKimCuong.inmuagold));
		ShareNetWork.iCallShop = 0;
		Load ("Shop");
		Host.Click ("buy2/clickbuystick.OnClick");
		Assert.True (Harness.Until (() => MuaGoldControl.inmuagold));
		// Gold is untouched: cue 2 costs more than the 10000 held, so the gold tab opens and
		// nothing is charged.
		Assert.Equal (10000, ShareNetWork.player.moneys);
	}

	[Fact]
	public void AGoldPurchaseIsUnpaidHereAndCreditedWhenPaid ()
	{
		Environment.SetEnvironmentVariable ("UNIBILL_ITEMS", "gold1,jewel1");
		LogIn ();
		Host.Click ("PublicControl.CallMuaGold");
		Assert.True (Harness.Until (() => WinphoneBilling.isreadybuy && MuaGoldControl.inmuagold));
		Host.Wait (0.1f);
		// Package 0 fails while Unibiller.Paid is false, and the banner reports the failed
		// purchase.
		Host.Click ("MuaGoldControl.CallMuaGoi", 0);
		Assert.Equal ("Purchase false.", Banner ());
		Unibiller.Paid = true;
		try {
			Host.Click ("MuaGoldControl.CallMuaGoi", 0);
			Assert.True (Harness.Until (() => ShareNetWork.player.moneys == 20000));
		} finally {
			// Put back in finally so later tests start with unpaid billing.
			Unibiller.Paid = false;
		}
		// A paid package of 10000 gold also adds the same amount to vip.
		Assert.Equal (10000, ShareNetWork.player.vip);
		Assert.Equal ("Bạn nhận được 10000 Gold", Banner ());
	}

	[Fact]
	public void TheLuckyBoxSpinsSellsSpinsAndAsksToBuyWhenNoneLeft ()
	{
		LogIn (0, 3);
		ShareNetWork.iGameOver = 13;
		Load ("Game");
		Luckybox box = Harness.Script<Luckybox> ();
		long gold = ShareNetWork.player.moneys;
		Host.Click ("Luckybox.CallStartSpin");
		Assert.True (Harness.Until (() => box.sbonus.activeInHierarchy));
		// The prize is random, so any sign of a win is accepted: more gold, a spin left, or item
		// slot 1.
		Assert.True (ShareNetWork.player.moneys > gold || ShareNetWork.player.numspin != 0 || box.vi_tri_item_nhan_duoc == 1);
		// The wait lets the spin finish before the dialog is closed.
		Host.Wait (5f);
		Host.Click ("Luckybox.CallClose");
		ShareNetWork.player.numspin = 0;
		Host.Click ("Luckybox.CallStartSpin");
		// With no spins left, the start button opens the buy-spin dialog instead.
		Assert.True (box.DialogBuySpin.activeInHierarchy);
		Host.Click ("Luckybox.Call10Spin");
		Assert.True (Harness.Until (() => Host.CurrentScene == "Shop" && MuaKimCuong.inmuagold));
		ShareNetWork.iGameOver = 13;
		Load ("Game");
		Host.Click ("Luckybox.CallBuy1Spin");
		// One bought spin costs one jewel: 3 becomes 2.
		Assert.True (Harness.Until (() => ShareNetWork.player.numspin == 1 && ShareNetWork.player.jewel == 2));
	}

	[Fact]
	public void LuckyBoxThresholdsPickTheItem ()
	{
		Harness.NewDevice ();
		Assert.True (Harness.Until (() => ShareNetWork.isdoccongxong));
		MethodInfo item = typeof(Luckybox).GetMethod ("getnumitem", BindingFlags.NonPublic | BindingFlags.Instance);
		Luckybox box = Harness.Script<Luckybox> ();
		int[] num = { 1, 200, 201, 1480, 1481, 1482, 1640, 1641, 1642, 1957, 1958 };
		int[] want = { 0, 0, 1, 11, 12, 13, 14, 15, 16, 24, 13 };
		// Each number sits on one side of a threshold: 200 gives 0 and 201 gives 1, 1957 gives 24,
		// and 1958, past the last threshold, gives 13.
		for (int i = 0; i < num.Length; i++) Assert.Equal (want[i], item.Invoke (box, new object[] { num[i] }));
	}

	[Fact]
	public void FreeGoldIsReadyOnALaterDayAndCreditedThenCountsDownAgain ()
	{
		// A saved time of 23:59:59 yesterday makes any moment today a later day, so the gold is
		// ready.
		DateTime y = DateTime.Now.AddDays (-1);
		LogIn (freegold: y.Year + ":" + y.Month + ":" + y.Day + ":23:59:59");
		PublicControl menu = Harness.Script<PublicControl> ();
		Assert.True (Harness.Until (() => ShareNetWork.isdonefreegold));
		// A guest with vip 0 is offered 500 gold.
		Assert.Equal (VN.nhancach + 500 + " G", menu.tvFreeGold.GetComponent<UILabel> ().text);
		Host.Click ("PublicControl.CallDoneFreeGold");
		// 10000 plus 500 gives 10500, and the countdown restarts at 59 minutes.
		Assert.True (Harness.Until (() => ShareNetWork.player.moneys == 10500 && ShareNetWork.iscallfreegold));
		Assert.Equal (59, ShareNetWork.minfreegold);
	}

	// The server time and the saved one, through the menu's own refresh.
	static void Refresh (string saved, string now, long vip)
	{
		// Sets vip, clears both flags, saves the given time, and feeds 'now' through the private
		// field before calling the menu's private refreshgold.
		PublicControl menu = Harness.Script<PublicControl> ();
		ShareNetWork.player.vip = vip;
		ShareNetWork.isdonefreegold = ShareNetWork.iscallfreegold = false;
		PlayerPrefs.SetString ("luulaifreegold", saved);
		typeof(PublicControl).GetField ("curtimefreegold", BindingFlags.NonPublic | BindingFlags.Instance).SetValue (menu, now);
		typeof(PublicControl).GetMethod ("refreshgold", BindingFlags.NonPublic | BindingFlags.Instance).Invoke (menu, null);
	}

	[Fact]
	public void TheFreeGoldCountdownEndsWithTheDay ()
	{
		LogIn ();
		// The saved time and now fall on the same day, ten minutes apart.
		Refresh ("2024:1:2:0:0:0", "2024:1:2:0:10:0", 0);
		Assert.True (ShareNetWork.iscallfreegold && !ShareNetWork.isdonefreegold);
		// 50 minutes left: the countdown stands as a fresh one (59:59) would after 10 minutes.
		Assert.Equal (new[] { 49, 59 }, new[] { ShareNetWork.minfreegold, ShareNetWork.secfreegold });
		// The saved time is on the day before: the day has changed, so the gold is ready even
		// though only 40 minutes have passed.
		Refresh ("2024:1:1:23:30:0", "2024:1:2:0:10:0", 0);
		Assert.True (ShareNetWork.isdonefreegold);
	}

	[Fact]
	public void FreeGoldGrowsWithTheVipTier ()
	{
		LogIn ();
		// vip 300000 raises the offer to 1000 gold, and vip 60000000 raises it to 3000.
		Refresh ("2024:1:1:23:30:0", "2024:1:2:0:10:0", 300000);
		Assert.Equal (VN.nhancach + 1000 + " G", Harness.Script<PublicControl> ().tvFreeGold.GetComponent<UILabel> ().text);
		Refresh ("2024:1:1:23:30:0", "2024:1:2:0:10:0", 60000000);
		Assert.Equal (VN.nhancach + 3000 + " G", Harness.Script<PublicControl> ().tvFreeGold.GetComponent<UILabel> ().text);
	}

	[Fact]
	public void MusicOffIsKeptAfterARestart ()
	{
		LogIn ();
		Load ("Setting");
		Host.Click ("SettingControl.CallMusic");
		Assert.True (Harness.Until (() => !ShareNetWork.isMusic));
		// Reloading the prefs stands in for a restart. Forcing isMusic true means the Game scene
		// must read false back from the saved setting.
		PlayerPrefs.Reload ();
		ShareNetWork.isMusic = true;
		ShareNetWork.iGameOver = 0;
		Load ("Game");
		Assert.False (ShareNetWork.isMusic);
		Assert.False (Harness.Script<ListAudio> ().soundbackground.isPlaying);
	}

	[Fact]
	public void InvitationsOffDropAFriendsInvitation ()
	{
		LogIn ();
		Load ("Setting");
		Host.Click ("SettingControl.CallInviteTatTay");
		// The toggle saves 0; an unset key reads as 1.
		Assert.Equal (0, PlayerPrefs.GetInt ("checkinvitetattay", 1));
		ShareNetWork.iGameOver = 2;
		Load ("Game");
		Harness.Script<PublicControl> ().donepublicsyninvitefriend (0, 1, 0, 1000, "An", 1, 0);
		// With invitations off, the friend's invitation never reaches player.syninvite.
		Assert.Null (ShareNetWork.player.syninvite);
		Load ("Setting");
		Host.Click ("SettingControl.CallInviteTatTay");
		Assert.Equal (1, PlayerPrefs.GetInt ("checkinvitetattay", 1));
	}

	[Fact]
	public void HelpOpensTheRulesAndSendsFeedbackButNotAnEmptyOne ()
	{
		Harness.NewDevice ();
		Load ("TroGiup");
		Assert.Contains ("[open url] http://203.0.113.10:8080/rules/Luatbida8bong.html", Printed (() => Host.Click ("TroGiupControl.CallLuatChoi")));
		Host.Click ("TroGiupControl.CallSendServer");
		Assert.Equal (VN.noidunggopykodetrong, Banner ());
		Harness.Script<TroGiupControl> ().tvnoidung.GetComponent<UIInput> ().value = "Không vào được bàn";
		// The feedback host unreachable: the send fails and says so.
		string port = Environment.GetEnvironmentVariable ("GAME_WEB_PORT");
		// Port 1 makes the feedback host unreachable; the real value is put back in finally.
		Environment.SetEnvironmentVariable ("GAME_WEB_PORT", "1");
		try {
			Host.Click ("TroGiupControl.CallSendServer");
		} finally {
			Environment.SetEnvironmentVariable ("GAME_WEB_PORT", port);
		}
		Assert.Equal (VN.guigopykhongthanhcong, Banner ());
		// With the port restored, the same text sends, and the input is cleared afterwards.
		Host.Click ("TroGiupControl.CallSendServer");
		Assert.Equal (VN.camonbangopy, Banner ());
		Assert.Equal (string.Empty, Harness.Script<TroGiupControl> ().tvnoidung.GetComponent<UIInput> ().value);
	}

	[Fact]
	public void AFacebookInviteOfFiveFriendsCreditsItsBonusSeenAtTheNextLogin ()
	{
		Environment.SetEnvironmentVariable ("FB_TEST_USER", "fb8:Hoa");
		Environment.SetEnvironmentVariable ("FB_INVITE_FRIENDS", "f1,f2,f3,f4,f5");
		try {
			LogIn ();
			Host.Click ("PublicControl.CallFaceRequest");
			// The server has credited the bonus once it has acknowledged the invite's datagram.
			Assert.True (Harness.Until (() => !ShareNetWork.isinvitecommit && ShareNetWork.session.lack.Count == 0));
			Load ("Setting");
			Host.Click ("SettingControl.CallSettingQuest");
			// The settings logout returns to the Game scene with isLogin false.
			Assert.True (Harness.Until (() => Host.CurrentScene == "Game" && !ShareNetWork.isLogin));
			Host.Click ("LoginControl.CallLoginQuest");
			// The next login shows 10500: the 10000 starting gold plus the invite bonus.
			Assert.True (Harness.Until (() => ShareNetWork.isLogin && ShareNetWork.player.moneys == 10500));
		} finally {
			Environment.SetEnvironmentVariable ("FB_TEST_USER", null);
			Environment.SetEnvironmentVariable ("FB_INVITE_FRIENDS", null);
			// Clears the test user and logs out in finally, so later tests start without a
			// logged-in account.
			FB.Logout ();
		}
	}

	[Fact]
	public void MoreGamesRateAndShareLinksArePrinted ()
	{
		Environment.SetEnvironmentVariable ("FB_TEST_USER", "fb7:Lan");
		try {
			LogIn ();
			// Captures what the Game menu's rate and share buttons print.
			string game = Printed (() => { Host.Click ("SelectSimpleTour.CallRate"); Host.Click ("SelectSimpleTour.CallFace"); });
			Load ("Setting");
			string setting = Printed (() => { Host.Click ("SettingControl.CallMoreGame"); Host.Click ("SettingControl.CallSettingShare"); });
			Assert.Contains ("[open url] " + VN.linkgame, game);
			Assert.Contains ("[open url] https://www.facebook.com/", game);
			Assert.Contains ("[open url] https://play.google.com/store/apps/developer", setting);
			Assert.Contains ("[facebook] feed " + VN.duongcohuyenao, setting);
		} finally {
			Environment.SetEnvironmentVariable ("FB_TEST_USER", null);
			// Logs out in finally so later tests do not see this test user.
			FB.Logout ();
		}
	}
}
