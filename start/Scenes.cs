using UnityEngine;

// The scenes the game loads, each with the scripts of src/ that belong to it. A script that
// stands on a named object of the scene is written "Class@Object": that object starts hidden
// until the scene's code shows it ("Class@+Object": shown from the start); "field=Object" makes a
// field of that name mean that object. Scripts not yet in the build are skipped when the scene loads.
public static class Scenes
{
	public static void Register ()
	{
		Host.Scenes["Game"] = new[] {
			"Control", "AckControl@ackcontrol", "ListAudio", "ScrollTextOnGame", "DialogControl@Dialog",
			"PublicControl@FramePublic", "LoginControl@FrameLogin", "MenuControl@FrameMenu",
			"Reconnect@FrameReconnect", "SelectSimpleTour@FrameSimple", "SelectTour@FrameTour",
			"Luckybox@FrameLuckyBox", "MatchInvite@PanelInvite", "MatchInviteFriend@FrameInviteFriend",
			"GameOver@FrameGameOver", "GameOverTatTay@FrameGameOverTatTay", "ChatInGameOver@FrameChatGameOver",
		};
		Host.Scenes["GamePlayScene"] = new[] {
			"LoadingControl@+loadingscript", "playcontrol@playcontrolscript", "loadingObject=loadingscript",
			"totalObject=playcontrolscript", "ClientMoveBall@moveballscript", "CallHole", "CallHoleRecv",
			"EightBallClientGamePlay@gameplayscript", "Stick", "HitPoint", "EightBallMoveCueBall", "EightBallTimeLine",
			"BallMenuManager", "TotalTimer", "BuyStickOnline", "ChatInGameControl", "GoiYChat", "WindownControl",
			"DisConnectManager", "MainListAudio", "RangoaiControl@FrameRangoai", "CheatGame", "ClientClickManager",
			"PhysicCore",
		};
		Host.Scenes["GamePlayVirUserComputerScene"] = new[] {
			"OfflineVirUserControl", "OfflineVirUserLoadingControl", "OfflineVirUserClientMoveBall",
			"OfflineVirUserStick", "OfflineVirUserHitPoint", "OfflineVirUserCallHole@FrameCallHole",
			"OfflineVirUserCallHoleAI", "OfflineVirUserEightBall", "OfflineVirUserEightBallMoveCueBall",
			"OfflineVirUserEightBallTimeLine", "OfflineVirUserBallMenuManager", "OfflineVirUserTotalTimer",
			"OfflineVirUserGoiYChat", "OfflineVirUserListAudio", "BuyStickOffline", "ChatInGameControl",
			"OfflineDisConnectManager", "WindownControl", "OfflineVirUserEightBallClientGamePlay",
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
		Host.Scenes["FindPlayer"] = new[] { "FindPlayer@FindObject", "FindPublic", "ListAudio" };
		Host.Scenes["Tournament"] = new[] {
			"RootTournament", "PublicTour", "TourPublic", "StartTour@PanelStartTour", "FindTour@PanelFindTour",
			"GameOverTour@PanelGameOver", "AudioTour", "MessagePublic",
		};
		Host.Scenes["Shop"] = new[] {
			"ShopPublic", "ShopRecon@PanelRecon", "BuyStickControl@FrameBuyStick", "BuyGoldBilling",
			"WinphoneBilling", "MessagePublic", "DialogControl", "MuaGoldControl@PanelShop", "MuaKimCuong@PanelMuaJewel",
		};
		Host.Scenes["Rank"] = new[] { "RankControl", "PublicRank" };
		Host.Scenes["Setting"] = new[] { "SettingControl", "PublicSetting", "MessagePublic" };
		Host.Scenes["TroGiup"] = new[] { "TroGiupControl", "RootTroGiup", "MessagePublic" };
		Host.Scenes["Info"] = new[] { "MessagePublic" };
		Host.Scenes["Inbox"] = new[] { "Inbox", "MessagePublic" };
	}
}
