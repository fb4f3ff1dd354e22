using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The scenes the game loads, each with the scripts of src/ that belong to it. A script that
// stands on a named object of the scene is written "Class@Object": that object starts hidden
// until the scene's code shows it ("Class@+Object": shown from the start; "Class@Object/Child" for a script on a child of it, such as a
// row of a list). "@Object" names an object the scene shows from the start (a label, a list, a
// panel); "-Object" one that starts hidden though its name is not a frame's, dialog's or
// panel's. "field=Object": a field of that name means that object (the object the scene's
// inspector wired under another name), "Class.field=Object" only for that class, and
// "Class.field=value" a number the inspector sets ("Class.field=N": an array of N objects).
// "^Object": that object stands at the top of the scene, not inside the frame of a script that
// names it (a dialog shown while that frame is hidden; "^Object/Child": with that child in it).
// "Dialog/Button>-Object+Other": a button of that dialog the scene wires to hide and show objects
// (no script handles it; "click Dialog/Button" touches it).
// "Dialog/Object": the object a script's field names stands inside the object of that script's
// field Dialog (a dialog's labels), hidden and shown with it.
// "Class@Object!Other": the script's fields get objects of their own in its frame where the frame
// Other already holds one of that name (two result screens with the same field names;
// "!Other!More" for two such frames).
// Scripts not yet in the build are skipped.
public static class Scenes
{
	// The bracket's names and results, shown.
	static IEnumerable<string> Bracket ()
	{
		foreach (string m in new[] { "Quarterfinals01", "Quarterfinals02", "Quarterfinals03", "Quarterfinals04", "Semifinal01", "Semifinal02", "Final" })
			foreach (string l in new[] { "@nameP1", "@nameP2", "@status" })
				yield return l + m;
		yield return "@lbWait";
		yield return "@GridShowChatOff";
		yield return "@totalmoneytour";
	}

	// The labels of a player's profile, shown.
	static readonly string[] Profile = { "tvname", "tvlevel", "tvachi", "totalball", "win", "wintour", "tilethang", "winconsec", "moneymax", "moneyearn", "moneywin" };

	// A player's profile dialog (FrameInfo) holds its labels, badges and add-friend button.
	static IEnumerable<string> ProfileDialog ()
	{
		string[] badges = { "vietnam", "china", "india", "german", "america" };
		foreach (string o in Profile.Concat (new[] { "chipmoneymax", "chipmoneyearn", "chipmoneywin", "sStatusOnline", "sstarinfo", "sProAvatar", "sproStick", "saddfriend" })
			.Concat (badges.Select (b => "shuyhieu" + b)).Concat (badges.Select (b => "tvnumhuyhieu" + b)))
			yield return "FrameInfo/" + o;
	}

	public static void Register ()
	{
		Host.Scenes["Game"] = new[] {
			"Control", "AckControl@ackcontrol", "ListAudio", "ScrollTextOnGame", "DialogControl@Dialog",
			"PublicControl@FramePublic", "LoginControl@FrameLogin", "MenuControl@FrameMenu",
			"Reconnect@FrameReconnect", "SelectSimpleTour@FrameSimple", "SelectTour@FrameTour",
			"Luckybox@FrameLuckyBox", "MatchInvite@PanelInvite", "MatchInviteFriend@FrameInviteFriend",
			"GameOver@FrameGameOver", "^sDialogLevelup/tvtitledialoglevelup", "GameOverTatTay@FrameGameOverTatTay!FrameGameOver", "GameOverTatTay.FrameGameOver=FrameGameOverTatTay", "ChatInGameOver@FrameChatGameOver",
			// Each result screen's level-up dialog; its button closes it and shows the result screen again.
			"GameOverTatTay.sDialogLevelup=sDialogLevelupTatTay", "GameOverTatTay.tvtitledialoglevelup=tvtitlelevelupTatTay", "^sDialogLevelupTatTay/tvtitlelevelupTatTay",
			"sDialogLevelup/btnok>-sDialogLevelup+FrameGameOver", "sDialogLevelupTatTay/btnok>-sDialogLevelupTatTay+FrameGameOverTatTay",
			// The result screen's phrase list (sent to the table, 100).
			"ChatText@sFrameChat", "clickchat@itemchat", "@itemchat",
			"@stvMessage", "@tvMoney", "@tvFreeGold", "@tvspin", "@tvchip", "@tvscrolltext",
			// The menu and the frames it opens, under the names the other screens give them.
			"PanelMenu=FrameMenu", "ScrollMenuView=ScrollMenu", "LogoPublic=sPublicLogo", "TopLogo=sPublicLogo",
			"PublicBottom=Bottom", "BottomPublic=Bottom", "PublicTotalMoney=TopTotalMoney", "TotalMoney=TopTotalMoney",
			"FrameWorld=FrameTour", "ScrollWorld=ScrollTour", "sFrameSynInviteFriend=FrameInviteFriend",
			"SelectSimpleTour.PanelTour=FrameSimple", "SelectSimpleTour.ScrollTour=ScrollSimple",
			"SelectTour.PanelTour=FrameTour", "SelectTour.ScrollTourView=ScrollTour",
			"MatchInvite.FrameMatchInvite=PanelInvite", "MatchInviteFriend.FrameMatchInviteFriend=FrameInviteFriend",
			"SelectTour.NumPlayer=5", "SelectSimpleTour.NumPlayer=8", "SelectTour.sFrameReq=sFrameReqTour",
			"SelectTour.tvReqMoney=tvReqMoneyTour",
			// The lucky box's prize dialog, spin purchase dialog (in the profile's place) and bonus.
			"sDialog/tvchipdialog", "sDialog/reward", "sDialog/ihavejustspinnedluckybox", "DialogBuySpin/spinpurchase",
			"sprofile/tvname", "sprofile/tvlevel", "sbonus/tvchipbonus",
			// A venue's entry requirement dialog, the fan page dialog.
			"sFrameReq/tvReqContent", "sFrameReq/tvReqMoney", "sFrameReq/tvReqStar", "sFrameReq/tvReqMoneyTour", "sDialogFace/faceTxt",
		}.Concat (ProfileDialog ()).ToArray ();
		Host.Scenes["GamePlayScene"] = new[] {
			"LoadingControl@+loadingscript", "playcontrol@playcontrolscript", "loadingObject=loadingscript",
			"totalObject=playcontrolscript", "ClientMoveBall@moveballscript", "CallHole", "CallHoleRecv",
			"EightBallClientGamePlay@gameplayscript", "Stick", "HitPoint", "EightBallMoveCueBall", "EightBallTimeLine",
			"BallMenuManager", "TotalTimer", "BuyStickOnline", "ChatInGameControl", "GoiYChat", "WindownControl",
			"DisConnectManager", "MainListAudio", "RangoaiControl@FrameRangoai", "CheatGame", "ClientClickManager",
			"PhysicCore", "thongbaonetobj/thongbaonettxt",
		}.Concat (ProfileDialog ()).ToArray ();
		// The game play sits on the object OfflineVirUserClientMoveBall shows once the rack is on
		// the table; the pocket caller runs all the time, as the virtual user calls through it.
		Host.Scenes["GamePlayVirUserComputerScene"] = new[] {
			"OfflineVirUserControl", "OfflineVirUserLoadingControl", "OfflineVirUserClientMoveBall",
			"OfflineVirUserStick", "OfflineVirUserHitPoint", "OfflineVirUserCallHole",
			"OfflineVirUserCallHoleAI", "OfflineVirUserEightBall", "OfflineVirUserEightBallMoveCueBall",
			"OfflineVirUserEightBallTimeLine", "OfflineVirUserBallMenuManager", "OfflineVirUserTotalTimer",
			"OfflineVirUserGoiYChat", "OfflineVirUserListAudio", "BuyStickOffline", "ChatInGameControl",
			"OfflineDisConnectManager", "WindownControl", "OfflineVirUserEightBallClientGamePlay@gameplayscript",
			"OfflineVirUserClientClickManager", "OfflineVirUserPhysicCore",
		};
		Host.Scenes["GamePlayComputerScene"] = new[] {
			"OfflineControl", "OfflineClientMoveBall", "OfflineStick", "OfflineHitPoint",
			"OfflineEightBallMoveCueBall", "OfflineEightBallTimeLine", "OfflinePhysicCore",
			"OfflineMessageManager", "OfflineListAudio", "OfflineLoadingControl@FrameLoading",
			"OfflineEightBallClientGamePlay", "OfflineClientClickManager", "@sFrameMessage",
		};
		Host.Scenes["GamePlayLowAIComputerScene"] = new[] {
			"OfflineLowAIControl", "OfflineLowAIClientMoveBall", "OfflineLowAIStick", "OfflineLowAIHitPoint",
			"OfflineLowAIEightBall", "OfflineLowAIEightBallMoveCueBall", "OfflineLowAIEightBallTimeLine",
			"OfflineLowAIPhysicCore", "OfflineLowAIMessageManager", "OfflineLowAIListAudio",
			"OfflineLowAILoadingControl@FrameLoading", "OfflineLowAIEightBallClientGamePlay",
			"OfflineLowAIClientClickManager", "@sFrameMessage",
		};
		Host.Scenes["GamePlayHelpScene"] = new[] {
			"OfflineHelpControl", "OfflineHelpEightBallClientGamePlay", "OfflineHelpClientMoveBall",
			"OfflineHelpStick", "OfflineHelpListAudio", "OfflineHelpClientClickManager",
		};
		// The table scenes' main camera shows the whole table (21.3 units long, centre at the origin),
		// the cue-power strip at its side and the spin picker above it.
		Host.CameraSize["GamePlayComputerScene"] = Host.CameraSize["GamePlayLowAIComputerScene"] = 12f;
		Host.CameraSize["GamePlayHelpScene"] = 12f;
		// The online and virtual-opponent tables: the bed (x -4.1..6.6, y -10.7..10.7) with the cue's slider at its right.
		Host.CameraSize["GamePlayScene"] = Host.CameraSize["GamePlayVirUserComputerScene"] = 11f;
		Host.CameraPosition["GamePlayScene"] = Host.CameraPosition["GamePlayVirUserComputerScene"] = new Vector3 (1.25f, 0f, -10f);
		Host.Scenes["FindPlayer"] = new[] { "FindPlayer@FindObject", "FindPublic", "ListAudio" };
		// PublicTour stands on the panel RootTournament shows; the bracket (ViewTour, with the lobby
		// chat's phrase list) is the prefab PublicTour and FindTour copy under CameraViewTour. Its
		// player profile, add-friend button and final are its own, not StartTour's and GameOverTour's; the result
		// panel's profile is its own, not the start panel's.
		Host.Scenes["Tournament"] = new[] {
			"RootTournament", "PublicTour@Tournament", "TourPublic", "StartTour@PanelStartTour", "FindTour@PanelFindTour",
			"GameOverTour@PanelGameOver!PanelStartTour", "ViewTour@PanelViewTour!PanelStartTour!PanelGameOver", "FindTour.PanelTour=PanelViewTour",
			"ChatText@sFrameChat", "ChatText.isintable=1", "clickchat@itemchat", "@itemchat", "ViewTour.itemchat=itemchatlog",
			"@itemchatlog", "GameOverTour.sFrameChat=sFrameChatGameOver",
			"clickviewinfotour@itemrank", "@itemrank", "@CameraViewTour", "AudioTour", "MessagePublic", "@stvMessage",
			"PanelQuitGame/tvmoneynewtour",
		}.Concat (Bracket ()).Concat (ProfileDialog ()).ToArray ();
		// The Shop opens on its page and cue list, or on the tab ShareNetWork.iCallShop names (the
		// tabs keep or hide themselves as they wake).
		Host.Scenes["Shop"] = new[] {
			"ShopPublic", "ShopRecon@PanelRecon", "DialogControl@PanelRecon", "BuyStickControl@FrameBuyStick",
			"clickbuystick@itemstick/sbuy", "BuyGoldBilling", "WinphoneBilling", "MessagePublic",
			"MuaGoldControl@PanelMuaGold", "MuaKimCuong@PanelMuaJewel", "PanelGold=PanelMuaGold", "PanelKimCuong=PanelMuaJewel",
			"@PanelShop", "@FrameBuyStick", "@PanelMuaGold", "@PanelMuaJewel", "@itemstick", "@GridStick",
			"@tvTotalMoney", "@tvTotalJewel", "@itemgold", "@GridGold", "@tvmoneygold", "@itemjewel", "@GridJewel",
			"@tvjewelkimcuong", "@stvMessage", "-bangvip",
		};
		Host.Scenes["Rank"] = new[] {
			"RankControl", "PublicRank", "ListAudio", "clickviewinforank@itemrank", "clickviewinforank@itemrankother",
			"@itemrank", "@itemrankother", "@GridRank", "MessagePublic", "@stvMessage", "@tvnamemyrank", "@tvtopmyrank",
			"@tvbonusrank1", "@tvbonusrank2", "@tvbonusrank3",
		}.Concat (ProfileDialog ()).ToArray ();
		// The change-password dialog holds its labels.
		Host.Scenes["Setting"] = new[] {
			"SettingControl", "PublicSetting", "MessagePublic", "ListAudio", "@stvMessage",
			"^DialogRepass/cahngepasssetting", "^DialogRepass/oldpasssetting", "^DialogRepass/newpasssetting", "^DialogRepass/retynewpasssetting",
		};
		// The help screen's tabs and reason list hold their labels.
		Host.Scenes["TroGiup"] = new[] {
			"TroGiupControl", "RootTroGiup", "MessagePublic", "@stvMessage", "tvlydoname=tvlydotext",
			"^obGioiThieu/about", "^obGoiy/tvLydo", "^obGoiy/tvlydotext", "^obGoiy/tvNoiDung", "^obGoiy/lbdefault",
		}.Concat (new[] { "itemthich", "itemghet", "itemcantrogiup", "itemkhongvochoidc", "itemthongbaoloi", "itemgopynangcap", "itemlydokhac" }.Select (i => "^FrameListLyDo/" + i)).ToArray ();
		// The own profile (InfoControl, written for this build: the first commit has no controller of the Info scene).
		Host.Scenes["Info"] = new[] { "InfoControl", "MessagePublic", "ListAudio", "@stvMessage" }.Concat (Profile.Select (l => "@" + l)).ToArray ();
		Host.Scenes["Inbox"] = new[] {
			"Inbox", "MessagePublic", "ListAudio", "deletethongtin@itemthongtin/sdelete", "clickthuong@itemthuong/btnnhan",
			"@itemthongtin", "@itemthuong", "@itemthanhtich", "@tvMoney", "@tvJewel", "@stvMessage",
		};
		// The friends list, opened from the menu and the own profile (its name is not in the first commit).
		Host.Scenes["Friends"] = new[] {
			"FriendsControl", "FriendsPublic", "MessagePublic", "ListAudio", "clicviewthongtinfriend@itembanbe",
			"clickinvitefriend@itembanbe/sinviteplay", "@itembanbe", "@GridBanbe", "@FrameFriends", "@stvMessage",
			// The friends list with its headers, hidden while the invitation's venue dialog shows.
			"^FrameFriends/GridBanbe", "^FrameFriends/tvemptyfriend", "^FrameFriends/numberhoa", "^FrameFriends/playernamehoa",
			"^FrameFriends/levelhoa", "^FrameFriends/achievementhoa", "^FrameFriends/inviteplayhoa",
			// The empty-list label shows only when the list comes back empty.
			"-tvemptyfriend",
		}.Concat (ProfileDialog ())
			// The invitation's venue dialog holds each venue's fee and stake.
			.Concat (new[] { "hanoi", "jakatar", "moscow", "lasvegas", "tokyo", "london", "monaco", "hcm" }.SelectMany (v => new[] { "DialogInvite/tventryfree" + v, "DialogInvite/tvmoney" + v })).ToArray ();
	}
}
