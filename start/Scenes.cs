using UnityEngine;

// The scenes the game loads, each with the scripts of src/ that belong to it. A script that
// stands on a named object of the scene is written "Class@Object": that object starts hidden
// until the scene's code shows it ("Class@Object/Child" for a script on a child of it, such as a
// row of a list). "@Object" names an object the scene shows from the start (a label, a list, a
// panel). Scripts not yet in the build are skipped when the scene loads.
public static class Scenes
{
	public static void Register ()
	{
		Host.Scenes["Game"] = new[] {
			"Control", "AckControl@ackcontrol", "ListAudio", "ScrollTextOnGame", "DialogControl@FrameReconnect",
			"PublicControl@FramePublic", "LoginControl@FrameLogin", "MenuControl@FrameMenu",
			"Reconnect@FrameReconnect", "SelectSimpleTour@FrameSimple", "SelectTour@FrameTour",
			"Luckybox@FrameLuckyBox", "MatchInvite@PanelInvite", "MatchInviteFriend@FrameInviteFriend",
			"GameOver@FrameGameOver", "GameOverTatTay@FrameGameOverTatTay", "ChatInGameOver@FrameChatGameOver",
			"@stvMessage", "@tvMoney", "@tvFreeGold", "@tvspin", "@tvchip", "@tvchipbonus",
		};
		Host.Scenes["GamePlayScene"] = new[] {
			"LoadingControl", "playcontrol@FramePlay", "ClientMoveBall", "Stick", "HitPoint", "CallHole@FrameCallHole",
			"CallHoleRecv", "EightBallMoveCueBall", "EightBallTimeLine", "BallMenuManager", "TotalTimer",
			"BuyStickOnline", "ChatInGameControl", "GoiYChat", "WindownControl", "DisConnectManager",
			"MainListAudio", "RangoaiControl@FrameRangoai", "CheatGame", "EightBallClientGamePlay",
			"ClientClickManager", "PhysicCore",
		};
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
			"OfflineEightBallClientGamePlay", "OfflineClientClickManager",
		};
		Host.Scenes["GamePlayLowAIComputerScene"] = new[] {
			"OfflineLowAIControl", "OfflineLowAIClientMoveBall", "OfflineLowAIStick", "OfflineLowAIHitPoint",
			"OfflineLowAIEightBall", "OfflineLowAIEightBallMoveCueBall", "OfflineLowAIEightBallTimeLine",
			"OfflineLowAIPhysicCore", "OfflineLowAIMessageManager", "OfflineLowAIListAudio",
			"OfflineLowAILoadingControl@FrameLoading", "OfflineLowAIEightBallClientGamePlay",
			"OfflineLowAIClientClickManager",
		};
		Host.Scenes["GamePlayHelpScene"] = new[] {
			"OfflineHelpControl", "OfflineHelpEightBallClientGamePlay", "OfflineHelpClientMoveBall",
			"OfflineHelpStick", "OfflineHelpListAudio", "OfflineHelpClientClickManager",
		};
		// The table scenes' main camera shows the whole table (21.3 units long, centre at the origin),
		// the cue-power strip at its side and the spin picker above it.
		Host.CameraSize["GamePlayComputerScene"] = Host.CameraSize["GamePlayLowAIComputerScene"] = 12f;
		Host.CameraSize["GamePlayHelpScene"] = 12f;
		Host.Scenes["FindPlayer"] = new[] { "FindPlayer", "FindPublic", "ListAudio" };
		Host.Scenes["Tournament"] = new[] {
			"RootTournament", "PublicTour", "TourPublic", "StartTour@PanelStartTour", "FindTour@PanelFindTour",
			"GameOverTour@PanelGameOver", "AudioTour", "MessagePublic",
		};
		// The Shop opens on its page and cue list, or on the tab ShareNetWork.iCallShop names (the
		// tabs keep or hide themselves as they wake).
		Host.Scenes["Shop"] = new[] {
			"ShopPublic", "ShopRecon@PanelRecon", "DialogControl@PanelRecon", "BuyStickControl@FrameBuyStick",
			"clickbuystick@itemstick/sbuy", "BuyGoldBilling", "WinphoneBilling", "MessagePublic",
			"MuaGoldControl@PanelMuaGold", "MuaKimCuong@PanelMuaJewel",
			"@PanelShop", "@FrameBuyStick", "@PanelMuaGold", "@PanelMuaJewel", "@itemstick", "@GridStick",
			"@tvTotalMoney", "@tvTotalJewel", "@itemgold", "@GridGold", "@tvmoneygold", "@itemjewel", "@GridJewel",
			"@tvjewelkimcuong", "@stvMessage",
		};
		Host.Scenes["Rank"] = new[] { "RankControl", "PublicRank" };
		Host.Scenes["Setting"] = new[] { "SettingControl", "PublicSetting", "MessagePublic", "ListAudio", "@stvMessage" };
		Host.Scenes["TroGiup"] = new[] { "TroGiupControl", "RootTroGiup", "MessagePublic", "@stvMessage" };
		Host.Scenes["Info"] = new[] { "MessagePublic" };
		Host.Scenes["Inbox"] = new[] { "Inbox", "MessagePublic" };
	}
}
