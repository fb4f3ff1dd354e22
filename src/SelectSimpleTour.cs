/*
 * Runs the single-match city selection screen. Its city cards sit in a row that the camera pans
 * across, and each card can flip to show an info side. Tapping a card either starts matchmaking or
 * opens an entry-requirement frame. Start fills the card labels from the language strings and the
 * stake table ShareNetWork.moneysimple. OnEnable clears shared match state, may open a rate or
 * page dialog, and places the camera on a card chosen from the player's level and money. CallNext
 * and CallPrev first snap currView to the card nearest the camera, and flips run as iTween
 * rotations whose named completion callbacks swap the card faces. While ShareNetWork.baotri is
 * nonzero, any city tap runs doWWW instead, which reloads the server address and the stake tables.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using UnityPluginForWindowsPhone;

/// <summary>
/// Two index orders are in use. currView counts cards as 0 Ho Chi Minh, 1 Toronto, 2 Jakarta, 3
/// Moscow, 4 Las Vegas, 5 Tokyo, 6 London, 7 Monaco. simpleplayId, checkmoney, checkstar and
/// moneysimple count 0 Toronto through 6 Monaco, with 7 for Ho Chi Minh.
/// </summary>
public class SelectSimpleTour : MonoBehaviour {
	/// <summary>
	/// These are the card roots. Their world x positions are the camera stops used by OnEnable,
	/// initcurrentView, CallNext and CallPrev, and the flip tweens rotate these objects.
	/// </summary>
	public GameObject sHochiMinh;
	public GameObject sToRonTo;
	public GameObject sJakarta;
	public GameObject sMoscow;
	public GameObject sLasVeGas;
	public GameObject sToKyO;
	public GameObject sLonDon;
	public GameObject sMonaco;
	/// <summary>
	/// Each card has a Content object on its front and an Info object on its back. The 90-degree
	/// flip callbacks hide Content and show Info, and the back-flip callbacks show Content again.
	/// </summary>
	public GameObject sHoChiMinhContent;
	public GameObject sHoChiMinhInfo;
	
	public GameObject sWorldContent ;
	public GameObject sWorldInfo ;
	
	public GameObject sJakataContent ;
	public GameObject sJakataInfo ;
	
	public GameObject sMoscowContent;
	public GameObject sMoscowInfo;
	
	public GameObject sLasvegasContent;
	public GameObject sLasvegasInfo;
	
	public GameObject sTokyoContent;
	public GameObject sTokyoInfo;
	
	public GameObject sLodonInfo ;
	public GameObject sLondonContent ;
	
	public GameObject sMonacoContent;
	public GameObject sMonacoInfo;
	
	/// <summary>
	/// Lock stars for the level-gated cards. checklocklevel shows each star while the level is
	/// below its card's threshold (2, 4, 8, 12, 16, 20), and the 90-degree flip callbacks hide the
	/// star while the info side is up.
	/// </summary>
	public GameObject sStarJakata;
	public GameObject sStarMoscow;
	public GameObject sStarLasVeGas;
	public GameObject sStarTokyo;
	public GameObject sStarLondon;
	public GameObject sStarMonaco;
	
	public GameObject FrameTour ;
	public GameObject ScrollTour ;
	public GameObject BottomPublic ;
	public GameObject TopLogo ;
	
	/// <summary>
	/// Buttons of the requirement frame. checkmoney leaves Yes and No visible, and Yes goes to the
	/// shop through CallYes. checkstar leaves only Accept visible.
	/// </summary>
	public GameObject sYes ;
	public GameObject sNo ;
	public GameObject sAccept ;
	/// <summary>
	/// Player-count labels, filled by index from player._simplenumberplayer. This array needs at
	/// least as many entries as that one, or the OnEnable loop indexes past its end.
	/// </summary>
	public GameObject[] NumPlayer ;
	public GameObject ViewCamera ;
	public GameObject tvMoney ;
	public GameObject tvJewel ;
	public GameObject tvName ;
	public GameObject tvLevel ;
	/// <summary>
	/// sBlue is the XP bar; OnEnable sets its x scale to the player's fraction of the current
	/// level's XP span.
	/// </summary>
	public GameObject sBlue ;
	public GameObject sAvatar ;
	
	public GameObject scrollsimple;
	public GameObject ScrollMenuView;
	public GameObject PanelMenu;
	public GameObject PanelTour;
	
	/// <summary>
	/// Per-card detail labels. In this class they are written only in Start, from LanguageScene
	/// strings, and OnEnable does not refresh them.
	/// </summary>
	public UILabel prizehcm;
	public UILabel playeronlinehcm;
	public UILabel entryfeehcm;
	public UILabel tylegamehcm;
	public UILabel luatchoitomtathcm;
	public UILabel luatchoilonghcm;
	
	public UILabel prizehanoi;
	public UILabel playeronlinehanoi;
	public UILabel entryfeehanoi;
	public UILabel tylegamehanoi;
	public UILabel luatchoitomtathanoi;
	public UILabel luatchoilonghanoi;
	
	public UILabel prizejakatar;
	public UILabel playeronlinejakatar;
	public UILabel entryfeejakatar;
	public UILabel tylegamejakatar;
	public UILabel luatchoitomtatjakatar;
	public UILabel luatchoilongjakatar;
	
	public UILabel prizemoscow;
	public UILabel playeronlinemoscow;
	public UILabel entryfeemoscow;
	public UILabel tylegamemoscow;
	public UILabel luatchoitomtatmoscow;
	public UILabel luatchoilongmoscow;
	
	public UILabel prizelasvegas;
	public UILabel playeronlinelasvegas;
	public UILabel entryfeelasvegas;
	public UILabel tylegamelasvegas;
	public UILabel luatchoitomtatlasvegas;
	public UILabel luatchoilonglasvegas;
	
	public UILabel prizetokyo;
	public UILabel playeronlinetokyo;
	public UILabel entryfeetokyo;
	public UILabel tylegametokyo;
	public UILabel luatchoitomtattokyo;
	public UILabel luatchoilongtokyo;

	public UILabel prizelondon;
	public UILabel playeronlinelondon;
	public UILabel entryfeelondon;
	public UILabel tylegamelondon;
	public UILabel luatchoitomtatlondon;
	public UILabel luatchoilonglondon;

	public UILabel prizemonaco;
	public UILabel playeronlinemonaco;
	public UILabel entryfeemonaco;
	public UILabel tylegamemonaco;
	public UILabel luatchoitomtatmonaco;
	public UILabel luatchoilongmonaco;
	
	/// <summary>
	/// Stake labels, from moneysimple[0] to moneysimple[6] in simpleplayId order. They are set only
	/// in Start, so values that doWWW loads later are not shown here until Start runs on a new
	/// instance.
	/// </summary>
	public UILabel lbmoneyhanoi;
	public UILabel lbmoneyjakatar;
	public UILabel lbmoneymoscow;
	public UILabel lbmoneylasvegas;
	public UILabel lbmoneytokyo;
	public UILabel lbmoneylondon;
	public UILabel lbmoneymonaco;
	
	
	/// <summary>
	/// Total labels, derived in Start from the same stake entries.
	/// </summary>
	public UILabel lbtotalmoneyhanoi;
	public UILabel lbtotalmoneyjakatar;
	public UILabel lbtotalmoneymoscow;
	public UILabel lbtotalmoneylasvegas;
	public UILabel lbtotalmoneytokyo;
	public UILabel lbtotalmoneylondon;
	public UILabel lbtotalmoneymonaco;
	
	/// <summary>
	/// Each flag is true while its card shows the front. CallInfo* clears the flag before the card
	/// turns, and the back-flip callback sets it again. Call&lt;City&gt; uses the flag to choose
	/// between starting a match and flipping the card back.
	/// </summary>
	private bool ishochiminh;
	private bool isworld ;
	private bool isjakata ;
	private bool ismoscow;
	private bool islasvegas;
	private bool istokyo;
	private bool islondon;
	private bool ismonaco;

	/// <summary>
	/// isshowdialog is true while the rate dialog or the requirement frame is open; CallBack then
	/// closes the dialog instead of leaving the screen. isshowface tracks the page dialog.
	/// isinsimple allows the Ho Chi Minh starting stop only once.
	/// </summary>
	private bool isshowdialog ;
	private bool isinsimple;
	private bool isshowface;
	
	/// <summary>
	/// Index of the card the camera is on, in currView order. Before each pan, initcurrentView
	/// recomputes it from the camera position.
	/// </summary>
	private int currView;
	
	public GoogleAnalyticsV3 sgoogleanalytics;
	public GameObject sDialogRate;
	public GameObject sDialogFace;
	/// <summary>
	/// Parts of the requirement frame. checkmoney or checkstar sets the message, and the
	/// Call&lt;City&gt; methods set the required money and level.
	/// </summary>
	public GameObject tvReqContent ;
	public GameObject tvReqMoney ;
	public GameObject tvReqStar ;
	public GameObject sFrameReq ;
	public GameObject sFrofile ;
	public GameObject faceTxt;
	
	/// <summary>
	/// Sets every card to its front and fills the static texts. Unity calls OnEnable before Start
	/// on the first activation. So on that first pass isinsimple is still false, and the Ho Chi
	/// Minh starting stop can only happen on a later enable.
	/// </summary>
	void Start () {
		isworld = true;
		ishochiminh = true;
		isjakata = true;
		ismoscow = true;
		isinsimple = true;
		islasvegas = true;
		istokyo = true;
		islondon = true;
		ismonaco = true;
		currView = 1 ;
		
		prizehcm.text = UnityPluginForWindowsPhone.LanguageScene.prize;
		playeronlinehcm.text = UnityPluginForWindowsPhone.LanguageScene.playersonline;
		entryfeehcm.text = UnityPluginForWindowsPhone.LanguageScene.entryfee;
		tylegamehcm.text = UnityPluginForWindowsPhone.LanguageScene.typegame8ball;
		luatchoitomtathcm.text = UnityPluginForWindowsPhone.LanguageScene.callpocketon8ball;
		luatchoilonghcm.text = UnityPluginForWindowsPhone.LanguageScene.hcm;
	
		prizehanoi.text = UnityPluginForWindowsPhone.LanguageScene.prize;
		playeronlinehanoi.text = UnityPluginForWindowsPhone.LanguageScene.playersonline;
		entryfeehanoi.text = UnityPluginForWindowsPhone.LanguageScene.entryfee;
		tylegamehanoi.text = UnityPluginForWindowsPhone.LanguageScene.typegame8ball;
		luatchoitomtathanoi.text = UnityPluginForWindowsPhone.LanguageScene.standard;
		luatchoilonghanoi.text = UnityPluginForWindowsPhone.LanguageScene.hanoi;
	
		prizejakatar.text = UnityPluginForWindowsPhone.LanguageScene.prize;
		playeronlinejakatar.text = UnityPluginForWindowsPhone.LanguageScene.playersonline;
		entryfeejakatar.text = UnityPluginForWindowsPhone.LanguageScene.entryfee;
		tylegamejakatar.text = UnityPluginForWindowsPhone.LanguageScene.typegame8ball;
		luatchoitomtatjakatar.text = UnityPluginForWindowsPhone.LanguageScene.standard;
		luatchoilongjakatar.text = UnityPluginForWindowsPhone.LanguageScene.hanoi;
	
		prizemoscow.text = UnityPluginForWindowsPhone.LanguageScene.prize;
		playeronlinemoscow.text = UnityPluginForWindowsPhone.LanguageScene.playersonline;
		entryfeemoscow.text = UnityPluginForWindowsPhone.LanguageScene.entryfee;
		tylegamemoscow.text = UnityPluginForWindowsPhone.LanguageScene.typegame8ball;
		luatchoitomtatmoscow.text = UnityPluginForWindowsPhone.LanguageScene.callpocketon8ball;
		luatchoilongmoscow.text = UnityPluginForWindowsPhone.LanguageScene.moscow;
	
		prizelasvegas.text = UnityPluginForWindowsPhone.LanguageScene.prize;
		playeronlinelasvegas.text = UnityPluginForWindowsPhone.LanguageScene.playersonline;
		entryfeelasvegas.text = UnityPluginForWindowsPhone.LanguageScene.entryfee;
		tylegamelasvegas.text = UnityPluginForWindowsPhone.LanguageScene.typegame8ball;
		luatchoitomtatlasvegas.text = UnityPluginForWindowsPhone.LanguageScene.callpocketon8ball;
		luatchoilonglasvegas.text = UnityPluginForWindowsPhone.LanguageScene.moscow;
	
		prizetokyo.text = UnityPluginForWindowsPhone.LanguageScene.prize;
		playeronlinetokyo.text = UnityPluginForWindowsPhone.LanguageScene.playersonline;
		entryfeetokyo.text = UnityPluginForWindowsPhone.LanguageScene.entryfee;
		tylegametokyo.text = UnityPluginForWindowsPhone.LanguageScene.typegame8ball;
		luatchoitomtattokyo.text = UnityPluginForWindowsPhone.LanguageScene.callpocket;
		luatchoilongtokyo.text = UnityPluginForWindowsPhone.LanguageScene.moscow;

		prizelondon.text = UnityPluginForWindowsPhone.LanguageScene.prize;
		playeronlinelondon.text = UnityPluginForWindowsPhone.LanguageScene.playersonline;
		entryfeelondon.text = UnityPluginForWindowsPhone.LanguageScene.entryfee;
		tylegamelondon.text = UnityPluginForWindowsPhone.LanguageScene.typegame8ball;
		luatchoitomtatlondon.text = UnityPluginForWindowsPhone.LanguageScene.callpocketnoguideline;
		luatchoilonglondon.text = UnityPluginForWindowsPhone.LanguageScene.tokyo;

		prizemonaco.text = UnityPluginForWindowsPhone.LanguageScene.prize;
		playeronlinemonaco.text = UnityPluginForWindowsPhone.LanguageScene.playersonline;
		entryfeemonaco.text = UnityPluginForWindowsPhone.LanguageScene.entryfee;
		tylegamemonaco.text = UnityPluginForWindowsPhone.LanguageScene.typegame8ball;
		luatchoitomtatmonaco.text = UnityPluginForWindowsPhone.LanguageScene.callpocketnoguideline;
		luatchoilongmonaco.text = UnityPluginForWindowsPhone.LanguageScene.tokyo;
		
		// Shown stakes come straight from moneysimple[0..6], in simpleplayId order (0 Toronto … 6
		// Monaco).
		lbmoneyhanoi.text = "" + ShareNetWork.moneysimple[0];
		lbmoneyjakatar.text = "" + ShareNetWork.moneysimple[1];
		lbmoneymoscow.text = "" + ShareNetWork.moneysimple[2];
		lbmoneylasvegas.text = "" + ShareNetWork.moneysimple[3];
		lbmoneytokyo.text = "" + ShareNetWork.moneysimple[4];
		lbmoneylondon.text = "" + ShareNetWork.moneysimple[5];
		lbmoneymonaco.text = "" + ShareNetWork.moneysimple[6];
		
		// Total is twice the stake less 10 percent of the stake, in long arithmetic with integer
		// division. Example: stake 5000 gives 10000 − 500 = 9500. Stake 1234 gives 2468 − 123 =
		// 2345, because 12340 / 100 truncates to 123.
		lbtotalmoneyhanoi.text = "" + ((ShareNetWork.moneysimple[0] * 2L) - ShareNetWork.moneysimple[0] * 10L / 100L);
		lbtotalmoneyjakatar.text = "" + ((ShareNetWork.moneysimple[1] * 2L) - ShareNetWork.moneysimple[1] * 10L / 100L);
		lbtotalmoneymoscow.text = "" + ((ShareNetWork.moneysimple[2] * 2L) - ShareNetWork.moneysimple[2] * 10L / 100L);
		lbtotalmoneylasvegas.text = "" + ((ShareNetWork.moneysimple[3] * 2L) - ShareNetWork.moneysimple[3] * 10L / 100L);
		lbtotalmoneytokyo.text = "" + ((ShareNetWork.moneysimple[4] * 2L) - ShareNetWork.moneysimple[4] * 10L / 100L);
		lbtotalmoneylondon.text = "" + ((ShareNetWork.moneysimple[5] * 2L) - ShareNetWork.moneysimple[5] * 10L / 100L);
		lbtotalmoneymonaco.text = "" + ((ShareNetWork.moneysimple[6] * 2L) - ShareNetWork.moneysimple[6] * 10L / 100L);

		ShareNetWork.iscothemoidau = true;
	}
	
	/// <summary>
	/// Runs on every showing. It resets shared match state, chooses at most one popup, refreshes
	/// the header after a game, and places the camera.
	/// </summary>
	private void OnEnable()
    {	
		// Every showing clears the shared match, tournament and invite fields in ShareNetWork.
		// Values left by an earlier match or invite therefore do not carry into the next search
		// from this screen.
		ShareNetWork.clickxinchoivodichgiaidau = 0;
		ShareNetWork.sizewaittour = 0;
		ShareNetWork.sizeplayerwait = 0;
		ShareNetWork.isdonefind = false;
		ShareNetWork.isdonefindplayer = false;
		ShareNetWork.iscothemoidau = true;
		ShareNetWork.isshowdialogpublic = false;
		ShareNetWork.stagetournament = 0;
		ShareNetWork.steptournament = 0;
		ShareNetWork.dangdautranfinaltour = false;
		ShareNetWork.gameovertour = false;
		ShareNetWork.matchinvite = false;
		ShareNetWork.isdangogameovertattay = false;
		ShareNetWork.isplaywithvirtual = false;
		ShareNetWork.guigoitin5roi = false;
		ShareNetWork.startgamenum = -1;
		ShareNetWork.islencaproikia = false;
		ShareNetWork.iskhonglencapdau = false;
		ShareNetWork.ischoilairoi = false;
		ShareNetWork.isstartgame = false;
		ShareNetWork.iskhongdongbomoichoibanbenua = true;
		ShareNetWork.iscalldrawiconpublicinvite = true;
		
		// Lock stars follow the current level on every opening.
		checklocklevel(ShareNetWork.player.getLevel());
		ListAudio.numsound.Add("10");
		isshowdialog = false;
        ShareNetWork.matchinvite = false;
		ShareNetWork.isplaywithvirtual = false;

		// numrate is the stored count of declined rate prompts. The rate dialog opens only when
		// the count is 1, 5 or 10.
		ShareNetWork.numrate = PlayerPrefs.GetInt("rateapp", 0);
		// Next(1, 5) returns 1 to 4, so index == 1 gives the page dialog a one-in-four chance per
		// opening. That chance applies only while the ShowFace pref is still 0 and the rate dialog
		// was not chosen first.
		var random = new System.Random ();
		int index = random.Next(1, 5);
		isshowface = false;
		
		faceTxt.GetComponent<UILabel>().text = VN.truycapfanpage;
		
		if(ShareNetWork.numrate == 1 || ShareNetWork.numrate == 5 || ShareNetWork.numrate == 10) {
			isshowdialog = true;
			// The card scroll is hidden while a dialog shows. CallRate, CallNoRate, CallFace,
			// CallNoFace and CallBack each turn it back on.
			scrollsimple.SetActive(false);
			sDialogRate.SetActive(true);
		} else if (index == 1) {
			
			int ischeck = PlayerPrefs.GetInt("ShowFace", 0);
			if(ischeck == 0) {
				isshowface = true;
				scrollsimple.SetActive(false);
				sDialogFace.SetActive(true);
			}
		}
		
		ListAudio.volumebackground = 1.0f;
		
		// The header is refreshed only when iGameOver is 3. Setting it to -1 makes the refresh
		// happen once, until something sets 3 again.
		if(ShareNetWork.iGameOver == 3){
			ShareNetWork.iGameOver = -1;
			tvMoney.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
			tvJewel.GetComponent<UILabel>().text = "" + ShareNetWork.player.jewel;
			// A name of up to 13 characters is shown whole. Otherwise the first space-separated
			// word is shown if it has at most 13 characters, else that word's first 12 characters.
			// Example: a 20-character name whose first word has 9 characters shows that word.
			tvName.GetComponent<UILabel> ().text=ShareNetWork.player.name.Length<=13?ShareNetWork.player.name:
			ShareNetWork.player.name.Split(' ')[0].Length<=13?ShareNetWork.player.name.Split(' ')[0]:
			ShareNetWork.player.name.Split(' ')[0].Substring(0, 12);
			tvLevel.GetComponent<UILabel>().text = ""+ShareNetWork.player.getLevel();
			// Fraction of progress between the previous and next level's XP. Example: XP 150,
			// MaxOldXp 100 and MaxXp 200 give 50 / 100 = 0.5, so the bar is half width.
			float baomax = (float) (ShareNetWork.player.record.getXp() - ShareNetWork.player.MaxOldXp)/(ShareNetWork.player.MaxXp - ShareNetWork.player.MaxOldXp);
            sBlue.transform.localScale = new Vector3(baomax,sBlue.transform.localScale.y,sBlue.transform.localScale.z);
			// The avatar is rebuilt only once textFb2 has been loaded.
			if(ShareNative.textFb2 != null){
				GetTexture();
			}
			// Slides the card scroll back to the origin over 0.75 s.
			iTween.MoveTo(scrollsimple,new Vector3(0,0,0),0.75f);
		}
		ShareNetWork.iApps = 2 ;
		// Copies each player-count value into its label by matching index.
		for(int i =0;i< ShareNetWork.player._simplenumberplayer.Length;i++) {
			NumPlayer[i].GetComponent<UILabel>().text = "" + ShareNetWork.player._simplenumberplayer[i];
		}
		
		// Choosing the starting card. A re-enable with at least 10000 money goes once to Ho Chi
		// Minh. Otherwise the first card whose level floor and money band both fit is used, else
		// Toronto. Example: level 9 with 30000 fails Jakarta (<10000) and Moscow (<20000) and fits
		// Las Vegas (level ≥ 8, 20000..49999), so currView is 4. Level 3 with 30000 fits no band
		// and lands on Toronto.
		if(ShareNetWork.player.moneys >= 10000 && isinsimple) {
			currView = 0;
			isinsimple = false;
			// Only x is changed, so the camera keeps its own height and depth. CallNext and
			// CallPrev instead tween to the card's full position.
			ViewCamera.transform.position = new Vector3(sHochiMinh.transform.position.x,ViewCamera.transform.position.y,ViewCamera.transform.position.z);
		}else{
			int level = ShareNetWork.player.getLevel();
			if( level >= 2 && ShareNetWork.player.moneys >= 5000 && ShareNetWork.player.moneys < 10000){
				currView = 2 ;
				ViewCamera.transform.position = new Vector3(sJakarta.transform.position.x,ViewCamera.transform.position.y,ViewCamera.transform.position.z);
			}else if(level >= 4 && ShareNetWork.player.moneys >= 10000 && ShareNetWork.player.moneys < 20000){
				currView = 3 ;
				ViewCamera.transform.position = new Vector3(sMoscow.transform.position.x,ViewCamera.transform.position.y,ViewCamera.transform.position.z);
			}else if(level >= 8 && ShareNetWork.player.moneys >= 20000 && ShareNetWork.player.moneys < 50000){
				currView = 4 ;
				ViewCamera.transform.position = new Vector3(sLasVeGas.transform.position.x,ViewCamera.transform.position.y,ViewCamera.transform.position.z);
			}else if(level >= 12 && ShareNetWork.player.moneys >= 50000 && ShareNetWork.player.moneys < 250000){
				currView = 5 ;
				ViewCamera.transform.position = new Vector3(sToKyO.transform.position.x,ViewCamera.transform.position.y,ViewCamera.transform.position.z);
			}else if(level >= 16 && ShareNetWork.player.moneys >= 250000 && ShareNetWork.player.moneys < 1000000){
				currView = 6 ;
				ViewCamera.transform.position = new Vector3(sLonDon.transform.position.x,ViewCamera.transform.position.y,ViewCamera.transform.position.z);
			}else if(level >= 20 && ShareNetWork.player.moneys >= 1000000){
				currView = 7 ;
				ViewCamera.transform.position = new Vector3(sMonaco.transform.position.x,ViewCamera.transform.position.y,ViewCamera.transform.position.z);
			}else{
				currView = 1 ;
				ViewCamera.transform.position = new Vector3(sToRonTo.transform.position.x,ViewCamera.transform.position.y,ViewCamera.transform.position.z);
			}
		}
    }

    /// <summary>
    /// Leaving the screen stores scene id 15 in ShareNetWork.icurrscene. It also closes the rate
    /// dialog, requirement frame and page dialog, and flips info cards back so the next showing
    /// starts on their fronts.
    /// </summary>
    private void OnDisable()
    {
		ShareNetWork.icurrscene = 15;
		if(isshowdialog) {
			isshowdialog = false;
			sFrameReq.SetActive(false);
			ScrollTour.SetActive(true);
			sFrofile.SetActive(true);
			sDialogRate.SetActive(false);
		}
		if(isshowface) {
			isshowface = false;
			sDialogFace.SetActive(false);
		}
		    
		
		xulydongcuainfotour();
    }
	
	/// <summary>
	/// Flips back every card whose front flag is false. It hides that card's Info object at once
	/// and rotates the card edge-on to y −90 over 1 s. The named oncomplete callback, looked up on
	/// this object, then restores the front and sets the flag. Renaming a complete* method
	/// therefore breaks the string here.
	/// </summary>
	private void xulydongcuainfotour(){
		if(!isworld){
			sWorldInfo.SetActive(false);
			iTween.RotateTo(sToRonTo,iTween.Hash("x",0,"y",-90,"z",-10,"time",1.0f,"oncomplete","completeWorld0","onCompleteTarget",this.gameObject));
		}
		if(!isjakata){
			sJakataInfo.SetActive(false);
			iTween.RotateTo(sJakarta,iTween.Hash("x",0,"y",-90,"z",-10,"time",1.0f,"oncomplete","completeWorld1","onCompleteTarget",this.gameObject));
		}
		if(!ismoscow){
			sMoscowInfo.SetActive(false);
			iTween.RotateTo(sMoscow,iTween.Hash("x",0,"y",-90,"z",-10,"time",1.0f,"oncomplete","completeWorld2","onCompleteTarget",this.gameObject));
		}
		if(!islasvegas){
			sLasvegasInfo.SetActive(false);
			iTween.RotateTo(sLasVeGas,iTween.Hash("x",0,"y",-90,"z",-10,"time",1.0f,"oncomplete","completeWorld3","onCompleteTarget",this.gameObject));
		}
		if(!istokyo){
			sTokyoInfo.SetActive(false);
			iTween.RotateTo(sToKyO,iTween.Hash("x",0,"y",-90,"z",-10,"time",1.0f,"oncomplete","completeWorld4","onCompleteTarget",this.gameObject));
		}
		if(!islondon){
			sLodonInfo.SetActive(false);
			iTween.RotateTo(sLonDon,iTween.Hash("x",0,"y",-90,"z",-10,"time",1.0f,"oncomplete","completeWorld6","onCompleteTarget",this.gameObject));
		}
		if(!ismonaco){
			sMonacoInfo.SetActive(false);
			iTween.RotateTo(sMonaco,iTween.Hash("x",0,"y",-90,"z",-10,"time",1.0f,"oncomplete","completeWorld7","onCompleteTarget",this.gameObject));
		}
		if(!ishochiminh){
			sHoChiMinhInfo.SetActive(false);
			iTween.RotateTo(sHochiMinh,iTween.Hash("x",0,"y",-90,"z",-10,"time",1.0f,"oncomplete","completeHoChiMinh","onCompleteTarget",this.gameObject));
		}
	}
	
	/// <summary>
	/// The Escape key, which Unity also raises for the device back button, runs the same path as
	/// the on-screen back button.
	/// </summary>
	void Update() {
		
		if(Input.GetKeyDown(KeyCode.Escape))
        {
            CallBack();
            return ;
        }
	}
	
	/// <summary>
	/// Shows all six stars, then hides each star whose threshold the level reaches. Example: level
	/// 10 hides Jakarta (2), Moscow (4) and Las Vegas (8), leaving Tokyo, London and Monaco locked.
	/// Because every star is first turned on, the result depends only on the level passed in.
	/// </summary>
	private void checklocklevel(int level) {
		sStarJakata.SetActive(true);
		sStarMoscow.SetActive(true);
		sStarLasVeGas.SetActive(true);
		sStarTokyo.SetActive(true);
		sStarLondon.SetActive(true);
		sStarMonaco.SetActive(true);
		if(level >= 2) {
			sStarJakata.SetActive(false);
		}
		
		if(level >= 4) {
			sStarMoscow.SetActive(false);
		}
		
		if(level >= 8) {
			sStarLasVeGas.SetActive(false);
		}
		
		if(level >= 12) {
			sStarTokyo.SetActive(false);
		}
		
		if(level >= 16) {
			sStarLondon.SetActive(false);
		}
		
		if(level >= 20) {
			sStarMonaco.SetActive(false);
		}
	}
	
	/// <summary>
	/// Builds a new sprite from ShareNative.textFb2, reusing the current sprite's rect and a
	/// centered pivot. A sprite must already be assigned, and for Sprite.Create that rect has to
	/// fit inside the new texture.
	/// </summary>
	private void GetTexture()
	{
		UI2DSprite sp = sAvatar.GetComponent<UI2DSprite>();
        sp.sprite2D = Sprite.Create(ShareNative.textFb2, sp.sprite2D.rect, new Vector2(0.5f, 0.5f));
	}
	
	/// <summary>
	/// Sets currView to the card whose x is strictly nearest the camera's x. Example: camera x 4.8
	/// with Las Vegas at 4 and Tokyo at 5 gives distances 0.8 and 0.2, so currView is 5 if no other
	/// card is closer. A tie for nearest satisfies no branch and falls through to 0.
	/// </summary>
	private void initcurrentView() {
		float viewX = ViewCamera.transform.position.x;
		float ho_chi_minh = sHochiMinh.transform.position.x;
		float to_ron_to = sToRonTo.transform.position.x;
		float jakarta = sJakarta.transform.position.x;
		float moscow = sMoscow.transform.position.x;
		float las_ve_gas = sLasVeGas.transform.position.x;
		float to_kyo = sToKyO.transform.position.x;
		float lon_don = sLonDon.transform.position.x;
		float mo_na_co = sMonaco.transform.position.x;
		if (Math.Abs(viewX - ho_chi_minh) < Math.Abs(viewX - to_ron_to) &&
		    Math.Abs(viewX - ho_chi_minh) < Math.Abs(viewX - jakarta) &&
		    Math.Abs(viewX - ho_chi_minh) < Math.Abs(viewX - moscow) &&
		    Math.Abs(viewX - ho_chi_minh) < Math.Abs(viewX - las_ve_gas) &&
		    Math.Abs(viewX - ho_chi_minh) < Math.Abs(viewX - to_kyo) &&
		    Math.Abs(viewX - ho_chi_minh) < Math.Abs(viewX - lon_don) &&
		    Math.Abs(viewX - ho_chi_minh) < Math.Abs(viewX - mo_na_co)) {
				currView = 0 ;
		} else if (Math.Abs (viewX - to_ron_to) < Math.Abs (viewX - ho_chi_minh) &&
		   Math.Abs(viewX - to_ron_to) < Math.Abs(viewX - jakarta) &&
		   Math.Abs(viewX - to_ron_to) < Math.Abs(viewX - moscow) &&
		   Math.Abs(viewX - to_ron_to) < Math.Abs(viewX - las_ve_gas) &&
		   Math.Abs(viewX - to_ron_to) < Math.Abs(viewX - to_kyo) &&
				Math.Abs(viewX - to_ron_to) < Math.Abs(viewX - lon_don) &&
				Math.Abs(viewX - to_ron_to) < Math.Abs(viewX - mo_na_co)) {
			currView = 1 ;
		} else if (Math.Abs (viewX - jakarta) < Math.Abs (viewX - ho_chi_minh) &&
		          Math.Abs(viewX - jakarta) < Math.Abs(viewX - to_ron_to) &&
		          Math.Abs(viewX - jakarta) < Math.Abs(viewX - moscow) &&
		          Math.Abs(viewX - jakarta) < Math.Abs(viewX - las_ve_gas) &&
		          Math.Abs(viewX - jakarta) < Math.Abs(viewX - to_kyo) &&
				Math.Abs(viewX - jakarta) < Math.Abs(viewX - lon_don) &&
						Math.Abs(viewX - jakarta) < Math.Abs(viewX - mo_na_co)) {
			currView = 2 ;
		} else if (Math.Abs (viewX - moscow) < Math.Abs (viewX - ho_chi_minh) &&
		          Math.Abs(viewX - moscow) < Math.Abs(viewX - to_ron_to) &&
		          Math.Abs(viewX - moscow) < Math.Abs(viewX - jakarta) &&
		          Math.Abs(viewX - moscow) < Math.Abs(viewX - las_ve_gas) &&
		          Math.Abs(viewX - moscow) < Math.Abs(viewX - to_kyo) &&
				Math.Abs(viewX - moscow) < Math.Abs(viewX - lon_don) &&
						Math.Abs(viewX - moscow) < Math.Abs(viewX - mo_na_co)) {
			currView = 3 ;
		} else if (Math.Abs (viewX - las_ve_gas) < Math.Abs (viewX - ho_chi_minh) &&
		          Math.Abs(viewX - las_ve_gas) < Math.Abs(viewX - to_ron_to) &&
		          Math.Abs(viewX - las_ve_gas) < Math.Abs(viewX - jakarta) &&
		          Math.Abs(viewX - las_ve_gas) < Math.Abs(viewX - moscow) &&
		          Math.Abs(viewX - las_ve_gas) < Math.Abs(viewX - to_kyo) &&
				Math.Abs(viewX - las_ve_gas) < Math.Abs(viewX - lon_don) &&
						Math.Abs(viewX - las_ve_gas) < Math.Abs(viewX - mo_na_co)) {
			currView = 4 ;
		} else if (Math.Abs (viewX - to_kyo) < Math.Abs (viewX - ho_chi_minh) &&
		          Math.Abs(viewX - to_kyo) < Math.Abs(viewX - to_ron_to) &&
		          Math.Abs(viewX - to_kyo) < Math.Abs(viewX - jakarta) &&
		          Math.Abs(viewX - to_kyo) < Math.Abs(viewX - moscow) &&
		          Math.Abs(viewX - to_kyo) < Math.Abs(viewX - las_ve_gas) &&
				Math.Abs(viewX - to_kyo) < Math.Abs(viewX - lon_don) &&
						Math.Abs(viewX - to_kyo) < Math.Abs(viewX - mo_na_co)) {
			currView = 5 ;
		} else if (Math.Abs (viewX - lon_don) < Math.Abs (viewX - ho_chi_minh) &&
				Math.Abs(viewX - lon_don) < Math.Abs(viewX - to_ron_to) &&
				Math.Abs(viewX - lon_don) < Math.Abs(viewX - jakarta) &&
				Math.Abs(viewX - lon_don) < Math.Abs(viewX - moscow) &&
				Math.Abs(viewX - lon_don) < Math.Abs(viewX - to_kyo) &&
		           Math.Abs(viewX - lon_don) < Math.Abs(viewX - las_ve_gas) &&
		           Math.Abs(viewX - lon_don) < Math.Abs(viewX - mo_na_co)) {
			currView = 6 ;
		} else if (Math.Abs (viewX - mo_na_co) < Math.Abs (viewX - ho_chi_minh) &&
				Math.Abs(viewX - mo_na_co) < Math.Abs(viewX - to_ron_to) &&
				Math.Abs(viewX - mo_na_co) < Math.Abs(viewX - jakarta) &&
				Math.Abs(viewX - mo_na_co) < Math.Abs(viewX - moscow) &&
				Math.Abs(viewX - mo_na_co) < Math.Abs(viewX - to_kyo) &&
		           Math.Abs(viewX - mo_na_co) < Math.Abs(viewX - lon_don) &&
		           Math.Abs(viewX - mo_na_co) < Math.Abs(viewX - las_ve_gas)) {
			currView = 7 ;
		} else {
			currView = 0 ;
		}
	}

	/// <summary>
	/// Queues a click sound, resyncs currView, flips any open info cards back, then advances one
	/// card and tweens the camera there over 0.5 s. At Monaco (7) the increment gives 8, which
	/// matches no branch, so the camera stays put; the next call recomputes currView from the
	/// camera anyway.
	/// </summary>
	public void CallNext() {
		ListAudio.numsound.Add("3");
		initcurrentView();
		xulydongcuainfotour();
		if(currView < 8) {
			currView++;
			if(currView == 0) {
				iTween.MoveTo(ViewCamera,sHochiMinh.transform.position,0.5f);
			} else if(currView == 1) {
				iTween.MoveTo(ViewCamera,sToRonTo.transform.position,0.5f);
			} else if(currView == 2) {
				iTween.MoveTo(ViewCamera,sJakarta.transform.position,0.5f);
			} else if(currView == 3) {
				iTween.MoveTo(ViewCamera,sMoscow.transform.position,0.5f);
			} else if(currView == 4) {
				iTween.MoveTo(ViewCamera,sLasVeGas.transform.position,0.5f);
			} else if(currView == 5) {
				iTween.MoveTo(ViewCamera,sToKyO.transform.position,0.5f);
			} else if(currView == 6) {
				iTween.MoveTo(ViewCamera,sLonDon.transform.position,0.5f);
			} else if(currView == 7) {
				iTween.MoveTo(ViewCamera,sMonaco.transform.position,0.5f);
			}
		}
	}
	
	/// <summary>
	/// Mirror of CallNext. At currView 0 the guard skips the decrement, so the camera does not
	/// move.
	/// </summary>
	public void CallPrev() {
		ListAudio.numsound.Add("3");
		initcurrentView();
		xulydongcuainfotour();
		if(currView > 0) {
			currView--;
			if(currView == 0) {
				iTween.MoveTo(ViewCamera,sHochiMinh.transform.position,0.5f);
			} else if(currView == 1) {
				iTween.MoveTo(ViewCamera,sToRonTo.transform.position,0.5f);
			} else if(currView == 2) {
				iTween.MoveTo(ViewCamera,sJakarta.transform.position,0.5f);
			} else if(currView == 3) {
				iTween.MoveTo(ViewCamera,sMoscow.transform.position,0.5f);
			} else if(currView == 4) {
				iTween.MoveTo(ViewCamera,sLasVeGas.transform.position,0.5f);
			} else if(currView == 5) {
				iTween.MoveTo(ViewCamera,sToKyO.transform.position,0.5f);
			} else if(currView == 6) {
				iTween.MoveTo(ViewCamera,sLonDon.transform.position,0.5f);
			} else if(currView == 7) {
				iTween.MoveTo(ViewCamera,sMonaco.transform.position,0.5f);
			}
		}
	}
	
	/// <summary>
	/// Closes the page dialog if it is open. If neither the rate dialog nor the requirement frame
	/// is open, it swaps the tour panels for the menu panels. Otherwise it closes those dialogs and
	/// stays on this screen, with CallNo restoring the scroll and profile.
	/// </summary>
	public void CallBack() {
		ListAudio.numsound.Add("3");
		
		if(isshowface) {
			isshowface = false;
			sDialogFace.SetActive(false);
			scrollsimple.SetActive(true);
		}

		if(!isshowdialog) {
			ScrollTour.SetActive(false);
			PanelTour.SetActive(false);
			ScrollMenuView.SetActive(true);
			PanelMenu.SetActive(true);
		} else {
			sDialogRate.SetActive(false);
			scrollsimple.SetActive(true);
			CallNo();
		}
	}
	
	/// <summary>
	/// Clears isworld before the turn starts. Toronto's Call method and xulydongcuainfotour then
	/// treat the card as flipped even while it is still rotating. The card turns edge-on to y 90
	/// over 1 s, and completeWorld90 runs the second half.
	/// </summary>
	public void CallInfoToronto() {
		isworld = false ;
		iTween.RotateTo(sToRonTo,iTween.Hash("x",0,"y",90,"z",10,"time",1.0f,"oncomplete","completeWorld90","onCompleteTarget",this.gameObject));
	}
	
	/// <summary>
	/// At the edge-on point the front content is hidden and the card keeps turning to y 180 over
	/// 1.3 s. The coroutine shows the info side 0.4 s into that second turn.
	/// </summary>
	void completeWorld90() {
		sWorldContent.SetActive(false);
		StartCoroutine(this.completeWorld180());
		Vector3 rot = new Vector3(0,180,0);
		iTween.RotateTo(sToRonTo,rot,1.3f);
	}
	
	IEnumerator completeWorld180() {
		yield return new WaitForSeconds(0.4f);
		sWorldInfo.SetActive(true);
	}
	
	/// <summary>
	/// Same two-stage flip as Toronto's, ending in completeJakata90.
	/// </summary>
	public void CallInfoJakata() {
		isjakata = false;
		iTween.RotateTo(sJakarta,iTween.Hash("x",0,"y",90,"z",10,"time",1.0f,"oncomplete","completeJakata90","onCompleteTarget",this.gameObject));
	}
	
	/// <summary>
	/// Also hides the lock star. On the way back, completeWorld1 calls checklocklevel, which
	/// restores the star according to the level.
	/// </summary>
	void completeJakata90() {
		sJakataContent.SetActive(false);
		sStarJakata.SetActive(false);
		StartCoroutine(this.completeJakata180());
		Vector3 rot = new Vector3(0,180,0);
		iTween.RotateTo(sJakarta,rot,1.3f);
	}
	
	IEnumerator completeJakata180() {
		yield return new WaitForSeconds(0.4f);
		sJakataInfo.SetActive(true);
	}
	
	public void CallInfoMoscow() {
		ismoscow = false;
		iTween.RotateTo(sMoscow,iTween.Hash("x",0,"y",90,"z",10,"time",1.0f,"oncomplete","completeMoscow90","onCompleteTarget",this.gameObject));
	}
	
	void completeMoscow90() {
		sMoscowContent.SetActive(false);
		sStarMoscow.SetActive(false);
		StartCoroutine(this.completeMoscow180());
		Vector3 rot = new Vector3(0,180,0);
		iTween.RotateTo(sMoscow,rot,1.3f);
	}
	
	IEnumerator completeMoscow180() {
		yield return new WaitForSeconds(0.4f);
		sMoscowInfo.SetActive(true);
	}
	
	/// <summary>
	/// Ho Chi Minh flips like Toronto and, having no lock star, only swaps content and info.
	/// </summary>
	public void CallInfoHoChiMinh() {
		ishochiminh = false;
		iTween.RotateTo(sHochiMinh,iTween.Hash("x",0,"y",90,"z",10,"time",1.0f,"oncomplete","completeHoChiMinh90","onCompleteTarget",this.gameObject));
	}
	
	void completeHoChiMinh90() {
		sHoChiMinhContent.SetActive(false);
		StartCoroutine(this.completeHoChiMinh180());
		Vector3 rot = new Vector3(0,180,0);
		iTween.RotateTo(sHochiMinh,rot,1.3f);
	}
	
	IEnumerator completeHoChiMinh180() {
		yield return new WaitForSeconds(0.4f);
		sHoChiMinhInfo.SetActive(true);
	}
	
	/// <summary>
	/// Las Vegas, Tokyo, London and Monaco follow the Jakarta pattern, each hiding its own star at
	/// the edge-on point.
	/// </summary>
	public void CallInfoLasvegas() {
		islasvegas = false;
		iTween.RotateTo(sLasVeGas,iTween.Hash("x",0,"y",90,"z",10,"time",1.0f,"oncomplete","completeLasvegas90","onCompleteTarget",this.gameObject));
	}
	
	void completeLasvegas90() {
		sLasvegasContent.SetActive(false);
		sStarLasVeGas.SetActive(false);
		StartCoroutine(this.completeLasvegas180());
		Vector3 rot = new Vector3(0,180,0);
		iTween.RotateTo(sLasVeGas,rot,1.3f);
	}
	
	IEnumerator completeLasvegas180() {
		yield return new WaitForSeconds(0.4f);
		sLasvegasInfo.SetActive(true);
	}
	
	public void CallInfoTokyo() {
		istokyo = false;
		iTween.RotateTo(sToKyO,iTween.Hash("x",0,"y",90,"z",10,"time",1.0f,"oncomplete","completeTokyo90","onCompleteTarget",this.gameObject));
	}
	
	void completeTokyo90() {
		sTokyoContent.SetActive(false);
		sStarTokyo.SetActive(false);
		StartCoroutine(this.completeTokyo180());
		Vector3 rot = new Vector3(0,180,0);
		iTween.RotateTo(sToKyO,rot,1.3f);
	}
	
	IEnumerator completeTokyo180() {
		yield return new WaitForSeconds(0.4f);
		sTokyoInfo.SetActive(true);
	}
	
	public void CallInfoLondon() {
		islondon = false;
		iTween.RotateTo(sLonDon,iTween.Hash("x",0,"y",90,"z",10,"time",1.0f,"oncomplete","completeLondon90","onCompleteTarget",this.gameObject));
	}
	
	void completeLondon90() {
		sLondonContent.SetActive(false);
		sStarLondon.SetActive(false);
		StartCoroutine(this.completeLondon180());
		Vector3 rot = new Vector3(0,180,0);
		iTween.RotateTo(sLonDon,rot,1.3f);
	}
	
	IEnumerator completeLondon180() {
		yield return new WaitForSeconds(0.4f);
		sLodonInfo.SetActive(true);
	}
	
	public void CallInfoMonaco() {
		ismonaco = false;
		iTween.RotateTo(sMonaco,iTween.Hash("x",0,"y",90,"z",10,"time",1.0f,"oncomplete","completeMonaco90","onCompleteTarget",this.gameObject));
	}
	
	void completeMonaco90() {
		sMonacoContent.SetActive(false);
		sStarMonaco.SetActive(false);
		StartCoroutine(this.completeMonaco180());
		Vector3 rot = new Vector3(0,180,0);
		iTween.RotateTo(sMonaco,rot,1.3f);
	}
	
	IEnumerator completeMonaco180() {
		yield return new WaitForSeconds(0.4f);
		sMonacoInfo.SetActive(true);
	}
	
	/// <summary>
	/// Returns whether the player can afford card simpleid. Ids 0 to 6 compare against
	/// moneysimple[id], and id 7 against a fixed 10000. Every branch, including the passing one,
	/// puts the frame in Yes/No mode with the not-enough-money text; the caller shows the frame
	/// only when a check fails. Example: money 4000 against moneysimple[1] = 5000 returns false.
	/// </summary>
	private bool checkmoney(int simpleid) {
		if(simpleid < 7 && ShareNetWork.player.moneys < ShareNetWork.moneysimple[simpleid]) {
			tvReqContent.GetComponent<UILabel>().text = VN.bankhongdutienthamgia;
			sYes.SetActive(true);
			sNo.SetActive(true);
			sAccept.SetActive(false);
			return false;
		} else if(simpleid == 7 && ShareNetWork.player.moneys < 10000) {
			sYes.SetActive(true);
			sNo.SetActive(true);
			sAccept.SetActive(false);
			tvReqContent.GetComponent<UILabel>().text = VN.bankhongdutienthamgia;
			return false;
		} else {
			sYes.SetActive(true);
			sNo.SetActive(true);
			sAccept.SetActive(false);
			tvReqContent.GetComponent<UILabel>().text = VN.bankhongdutienthamgia;
			return true;
		}
	}
	
	/// <summary>
	/// Gates ids 1 to 6 on the level thresholds 2, 4, 8, 12, 16 and 20. Ids 0 and 7 have no
	/// threshold and reach the true branch. Every branch switches the frame to Accept-only mode
	/// with the level text. Example: level 7 with id 3 needs 8, so it returns false.
	/// </summary>
	private bool checkstar(int simpleid) {
		int star = ShareNetWork.player.getLevel();
		if(simpleid == 1 && star < 2) {
			sYes.SetActive(false);
			sNo.SetActive(false);
			sAccept.SetActive(true);
			tvReqContent.GetComponent<UILabel>().text = VN.banchuaducapdothamgiacua;
			return false;
		} else if (simpleid == 2 && star < 4) {
			sYes.SetActive(false);
			sNo.SetActive(false);
			sAccept.SetActive(true);
			tvReqContent.GetComponent<UILabel>().text = VN.banchuaducapdothamgiacua;
			return false;
		} else if (simpleid == 3 && star < 8) {
			sYes.SetActive(false);
			sNo.SetActive(false);
			sAccept.SetActive(true);
			tvReqContent.GetComponent<UILabel>().text = VN.banchuaducapdothamgiacua;
			return false;
		} else if (simpleid == 4 && star < 12) {
			sYes.SetActive(false);
			sNo.SetActive(false);
			sAccept.SetActive(true);
			tvReqContent.GetComponent<UILabel>().text = VN.banchuaducapdothamgiacua;
			return false;
		} else if (simpleid == 5 && star < 16) {
			sYes.SetActive(false);
			sNo.SetActive(false);
			sAccept.SetActive(true);
			tvReqContent.GetComponent<UILabel>().text = VN.banchuaducapdothamgiacua;
			return false;
		} else if (simpleid == 6 && star < 20) {
			sYes.SetActive(false);
			sNo.SetActive(false);
			sAccept.SetActive(true);
			tvReqContent.GetComponent<UILabel>().text = VN.banchuaducapdothamgiacua;
			return false;
		} else {
			sYes.SetActive(false);
			sNo.SetActive(false);
			sAccept.SetActive(true);
			tvReqContent.GetComponent<UILabel>().text = VN.banchuaducapdothamgiacua;
			return true;
		}
	}
	
	/// <summary>
	/// Reloads connection and stake settings. It posts an incremented ShareNative.cacheid as field
	/// "id", waits for the reply and parses it. The reply is split into '|'-separated sections, and
	/// each section into ':'-separated values.
	/// </summary>
	IEnumerator doWWW() {
		
		// The stored port, or 1919 when none is saved, stays in effect unless the reply supplies a
		// valid one.
		ShareNetWork.port = PlayerPrefs.GetInt("_port", 1919);
		
		string url = "http://203.0.113.10:8082/WSMobile/webresources/ranking/readContent2";
		WWWForm post = new WWWForm();
		
		post.AddField("id", ++ShareNative.cacheid);
		
		WWW www = new WWW(url, post);
		yield return www;
			
		// Nothing below is parsed when the reply text is empty; the reset lines after the block
		// still run.
		if(www != null && www.text != null && !www.text.Equals(string.Empty)) {
				string data = www.text;
				string[] parts = data.Split('|');
				string[] address = parts[0].Split(':');
				int newport;
				// Section 0 is host and port. Both are adopted, and the port saved, only when the
				// port part parses to a value from 1 to 65535. A missing, non-numeric or zero port
				// leaves defIP and port unchanged.
				if(address.Length >= 2 && int.TryParse(address[1].Trim(), out newport) && newport > 0 && newport <= 65535) {
					ShareNetWork.defIP = address[0].Trim();
					ShareNetWork.port = newport;
					PlayerPrefs.SetInt("_port", ShareNetWork.port);
				}
				// Sections 1 to 3 fill moneysimple, moneytour and moneyresultchungkettour in units
				// of 1000: "1:5:20" becomes 1000, 5000, 20000. Each loop stops at the shorter of
				// the value list and the array, so extra values are ignored and missing ones keep
				// their old values.
				if(parts.Length > 1) {
					string[] values = parts[1].Split(':');
					for(int i = 0; i < values.Length && i < ShareNetWork.moneysimple.Length; i++) {
						// The multiply is int arithmetic, so a value above 2147483 overflows. A
						// non-numeric value makes int.Parse throw, which ends the coroutine before
						// the reset lines below.
						ShareNetWork.moneysimple[i] = int.Parse(values[i]) * 1000;
					}
				}
				if(parts.Length > 2) {
					string[] values = parts[2].Split(':');
					for(int i = 0; i < values.Length && i < ShareNetWork.moneytour.Length; i++) {
						ShareNetWork.moneytour[i] = int.Parse(values[i]) * 1000;
					}
				}
				if(parts.Length > 3) {
					string[] values = parts[3].Split(':');
					for(int i = 0; i < values.Length && i < ShareNetWork.moneyresultchungkettour.Length; i++) {
						ShareNetWork.moneyresultchungkettour[i] = int.Parse(values[i]) * 1000;
					}
				}
				
				// Section 4 values are stored as they are, without the ×1000 scaling.
				if(parts.Length > 4) {
					string[] values = parts[4].Split(':');
					for(int i = 0; i < values.Length && i < ShareNative.numgetluckybox.Length; i++) {
						ShareNative.numgetluckybox[i] = int.Parse(values[i]);
					}
				}
			
        }
		
		// These run whether or not anything was parsed. baotri returns to 0 so the next city tap
		// goes to the normal checks, and the session's TCP link is then nulled.
		ShareNetWork.baotri = 0;
		ShareNetWork.dstr3 = "con16";
		ShareNetWork.session.setnullTCP();
	}
	
	/// <summary>
	/// Toronto is id 0. While baotri is nonzero a tap only refreshes settings. On the front side a
	/// tap checks money and level, and on the info side it flips the card back.
	/// </summary>
	public void CallToronto() {
		if(ShareNetWork.baotri != 0) {
			StartCoroutine(doWWW());
		}else if(isworld) {
			// && short-circuits. A money failure skips checkstar and leaves the frame in Yes/No
			// shop mode. Accept mode appears only when money passes and the level check fails; for
			// id 0, checkstar always passes.
			if(checkmoney(0) && checkstar(0)) {
				// The event is logged before the guard below, so repeated taps each log one.
				sgoogleanalytics.LogEvent("Single Ha Noi","Call find Player","SimpleTour",0);
			// isshowdialogpublic is cleared in OnEnable. Only the first passing tap starts the
			// FindPlayer load, and later taps return here until the screen is shown again.
			if(ShareNetWork.isshowdialogpublic) {
					return ;
				}
				ShareNetWork.isshowdialogpublic = true;
				ShareNetWork.player.simpleplayId = 0;
				AutoFade.LoadLevel("FindPlayer",0.5f,0.2f,Color.clear);
			} else {
				isshowdialog = true;
				// The frame lists the stake for id 0 and a required level of 1.
				tvReqMoney.GetComponent<UILabel>().text = "" + ShareNetWork.moneysimple[0];
				tvReqStar.GetComponent<UILabel>().text = "1";
				ScrollTour.SetActive(false);
				sFrofile.SetActive(false);
				sFrameReq.SetActive(true);
			}
		}else{
			// A tap on a card showing its info side flips it back instead of playing.
			sWorldInfo.SetActive(false);
			iTween.RotateTo(sToRonTo,iTween.Hash("x",0,"y",-90,"z",-10,"time",1.0f,"oncomplete","completeWorld0","onCompleteTarget",this.gameObject));
		}
	}
	
	/// <summary>
	/// Ho Chi Minh (id 7) is gated on money only, using checkmoney's fixed 10000 floor. Its frame
	/// therefore shows that floor as text rather than a moneysimple entry.
	/// </summary>
	public void CallHoChiMinh() {
		if(ShareNetWork.baotri != 0) {
			StartCoroutine(doWWW());
		}else if(ishochiminh) {
			if(checkmoney(7)) {
				sgoogleanalytics.LogEvent("Single Tat Tay","Call find Player","SimpleTour",0);
				if(ShareNetWork.isshowdialogpublic) {
					return ;
				}
				ShareNetWork.isshowdialogpublic = true;
				ShareNetWork.player.simpleplayId = 7;
				AutoFade.LoadLevel("FindPlayer",0.5f,0.2f,Color.clear);
			} else {
				isshowdialog = true;
				tvReqMoney.GetComponent<UILabel>().text = ">=10000";
				tvReqStar.GetComponent<UILabel>().text = "1";
				ScrollTour.SetActive(false);
				sFrofile.SetActive(false);
				sFrameReq.SetActive(true);
			}
		}else{
			sHoChiMinhInfo.SetActive(false);
			iTween.RotateTo(sHochiMinh,iTween.Hash("x",0,"y",-90,"z",-10,"time",1.0f,"oncomplete","completeHoChiMinh","onCompleteTarget",this.gameObject));
		}
	}
	
	/// <summary>
	/// Jakarta, Moscow, Las Vegas, Tokyo, London and Monaco repeat the Toronto flow with ids 1 to
	/// 6. Their frames show the matching stake and the level thresholds 2, 4, 8, 12, 16 and 20.
	/// </summary>
	public void CallJakata() {
		if(ShareNetWork.baotri != 0) {
			StartCoroutine(doWWW());
		}else if(isjakata) {
			if(checkmoney(1) && checkstar(1)) {
				sgoogleanalytics.LogEvent("Single Jakata","Call find Player","SimpleTour",1);
				if(ShareNetWork.isshowdialogpublic) {
					return ;
				}
				ShareNetWork.isshowdialogpublic = true;
				ShareNetWork.player.simpleplayId = 1;
				AutoFade.LoadLevel("FindPlayer",0.5f,0.2f,Color.clear);
			} else {
				isshowdialog = true;
				tvReqMoney.GetComponent<UILabel>().text = "" + ShareNetWork.moneysimple[1];
				tvReqStar.GetComponent<UILabel>().text = "2";
				ScrollTour.SetActive(false);
				sFrofile.SetActive(false);
				sFrameReq.SetActive(true);
			}
		}else{
			sJakataInfo.SetActive(false);
			iTween.RotateTo(sJakarta,iTween.Hash("x",0,"y",-90,"z",-10,"time",1.0f,"oncomplete","completeWorld1","onCompleteTarget",this.gameObject));
		}
	}
	
	public void CallMoscow() {
		if(ShareNetWork.baotri != 0) {
			StartCoroutine(doWWW());
		}else if(ismoscow) {
			if(checkmoney(2) && checkstar(2)) {
				sgoogleanalytics.LogEvent("Single Moscow","Call find Player","SimpleTour",2);
				if(ShareNetWork.isshowdialogpublic) {
					return ;
				}
				ShareNetWork.isshowdialogpublic = true;
				ShareNetWork.player.simpleplayId = 2;
				AutoFade.LoadLevel("FindPlayer",0.5f,0.2f,Color.clear);
			} else {
				isshowdialog = true;
				tvReqMoney.GetComponent<UILabel>().text = "" + ShareNetWork.moneysimple[2];
				tvReqStar.GetComponent<UILabel>().text = "4";
				ScrollTour.SetActive(false);
				sFrofile.SetActive(false);
				sFrameReq.SetActive(true);
			}
		}else{
			sMoscowInfo.SetActive(false);
			iTween.RotateTo(sMoscow,iTween.Hash("x",0,"y",-90,"z",-10,"time",1.0f,"oncomplete","completeWorld2","onCompleteTarget",this.gameObject));
		}
	}
	
	public void CallLasVeGas() {
		if(ShareNetWork.baotri != 0) {
			StartCoroutine(doWWW());
		}else if(islasvegas) {
			if(checkmoney(3) && checkstar(3)) {
				sgoogleanalytics.LogEvent("Single LasVeGas","Call find Player","SimpleTour",3);
				if(ShareNetWork.isshowdialogpublic) {
					return ;
				}
				ShareNetWork.isshowdialogpublic = true;
				ShareNetWork.player.simpleplayId = 3;
				AutoFade.LoadLevel("FindPlayer",0.5f,0.2f,Color.clear);
			} else {
				isshowdialog = true;
				tvReqMoney.GetComponent<UILabel>().text = "" + ShareNetWork.moneysimple[3];
				tvReqStar.GetComponent<UILabel>().text = "8";
				ScrollTour.SetActive(false);
				sFrofile.SetActive(false);
				sFrameReq.SetActive(true);
			}
		}else{
			sLasvegasInfo.SetActive(false);
			iTween.RotateTo(sLasVeGas,iTween.Hash("x",0,"y",-90,"z",-10,"time",1.0f,"oncomplete","completeWorld3","onCompleteTarget",this.gameObject));
		}
	}
	
	public void CallTokyo() {
		if(ShareNetWork.baotri != 0) {
			StartCoroutine(doWWW());
		}else if(istokyo) {
			if(checkmoney(4) && checkstar(4)) {
				sgoogleanalytics.LogEvent("Single Tokyo","Call find Player","SimpleTour",4);
				if(ShareNetWork.isshowdialogpublic) {
					return ;
				}
				ShareNetWork.isshowdialogpublic = true;
				ShareNetWork.player.simpleplayId = 4;
				AutoFade.LoadLevel("FindPlayer",0.5f,0.2f,Color.clear);
			} else {
				isshowdialog = true;
				tvReqMoney.GetComponent<UILabel>().text = "" + ShareNetWork.moneysimple[4];
				tvReqStar.GetComponent<UILabel>().text = "12";
				ScrollTour.SetActive(false);
				sFrofile.SetActive(false);
				sFrameReq.SetActive(true);
			}
		}else{
			sTokyoInfo.SetActive(false);
			iTween.RotateTo(sToKyO,iTween.Hash("x",0,"y",-90,"z",-10,"time",1.0f,"oncomplete","completeWorld4","onCompleteTarget",this.gameObject));
		}
	}
	
	public void CallLonDon() {
		if(ShareNetWork.baotri != 0) {
			StartCoroutine(doWWW());
		}else if(islondon) {
			if(checkmoney(5) && checkstar(5)) {
				sgoogleanalytics.LogEvent("Single LonDon","Call find Player","SimpleTour",6);
				if(ShareNetWork.isshowdialogpublic) {
					return ;
				}
				ShareNetWork.isshowdialogpublic = true;
				ShareNetWork.player.simpleplayId = 5;
				AutoFade.LoadLevel("FindPlayer",0.5f,0.2f,Color.clear);
			} else {
				isshowdialog = true;
				tvReqMoney.GetComponent<UILabel>().text = "" + ShareNetWork.moneysimple[5];
				tvReqStar.GetComponent<UILabel>().text = "16";
				ScrollTour.SetActive(false);
				sFrofile.SetActive(false);
				sFrameReq.SetActive(true);
			}
		}else{
			sLodonInfo.SetActive(false);
			iTween.RotateTo(sLonDon,iTween.Hash("x",0,"y",-90,"z",-10,"time",1.0f,"oncomplete","completeWorld6","onCompleteTarget",this.gameObject));
		}
	}
	
	public void CallMonaco() {
		if(ShareNetWork.baotri != 0) {
			StartCoroutine(doWWW());
		}else if(ismonaco) {
			if(checkmoney(6) && checkstar(6)) {
				sgoogleanalytics.LogEvent("Single Monaco","Call find Player","SimpleTour",7);
				if(ShareNetWork.isshowdialogpublic) {
					return ;
				}
				ShareNetWork.isshowdialogpublic = true;
				ShareNetWork.player.simpleplayId = 6;
				AutoFade.LoadLevel("FindPlayer",0.5f,0.2f,Color.clear);
			} else {
				isshowdialog = true;
				tvReqMoney.GetComponent<UILabel>().text = "" + ShareNetWork.moneysimple[6];
				tvReqStar.GetComponent<UILabel>().text = "20";
				ScrollTour.SetActive(false);
				sFrofile.SetActive(false);
				sFrameReq.SetActive(true);
			}
		}else{
			sMonacoInfo.SetActive(false);
			iTween.RotateTo(sMonaco,iTween.Hash("x",0,"y",-90,"z",-10,"time",1.0f,"oncomplete","completeWorld7","onCompleteTarget",this.gameObject));
		}
	}
	
	/// <summary>
	/// Back-flip completion for Toronto. It shows the front content, rotates to y 0 over 1.5 s and
	/// sets isworld, so the next tap tries to start a match.
	/// </summary>
	void completeWorld0() {
		sWorldContent.SetActive(true);
		Vector3 rot = new Vector3(0,0,0);
		iTween.RotateTo(sToRonTo,rot,1.5f);
		isworld = true;
	}
	
	void completeHoChiMinh() {
		sHoChiMinhContent.SetActive(true);
		Vector3 rot = new Vector3(0,0,0);
		iTween.RotateTo(sHochiMinh,rot,1.5f);
		ishochiminh = true;
	}
	
	/// <summary>
	/// Back-flip completions for the star cards (1 Jakarta, 2 Moscow, 3 Las Vegas, 4 Tokyo, 6
	/// London, 7 Monaco) also rerun checklocklevel. That resets all six stars from the level and so
	/// undoes the hide done at the 90-degree point.
	/// </summary>
	void completeWorld1() {
		sJakataContent.SetActive(true);
		checklocklevel(ShareNetWork.player.getLevel());
		Vector3 rot = new Vector3(0,0,0);
		iTween.RotateTo(sJakarta,rot,1.5f);
		isjakata = true;
	}
	
	void completeWorld2() {
		sMoscowContent.SetActive(true);
		checklocklevel(ShareNetWork.player.getLevel());
		Vector3 rot = new Vector3(0,0,0);
		iTween.RotateTo(sMoscow,rot,1.5f);
		ismoscow = true;
	}
	
	void completeWorld3() {
		sLasvegasContent.SetActive(true);
		checklocklevel(ShareNetWork.player.getLevel());
		Vector3 rot = new Vector3(0,0,0);
		iTween.RotateTo(sLasVeGas,rot,1.5f);
		islasvegas = true;
	}
	
	void completeWorld4() {
		sTokyoContent.SetActive(true);
		checklocklevel(ShareNetWork.player.getLevel());
		Vector3 rot = new Vector3(0,0,0);
		iTween.RotateTo(sToKyO,rot,1.5f);
		istokyo = true;
	}

	void completeWorld6() {
		sLondonContent.SetActive(true);
		checklocklevel(ShareNetWork.player.getLevel());
		Vector3 rot = new Vector3(0,0,0);
		iTween.RotateTo(sLonDon,rot,1.5f);
		islondon = true;
	}

	void completeWorld7() {
		sMonacoContent.SetActive(true);
		checklocklevel(ShareNetWork.player.getLevel());
		Vector3 rot = new Vector3(0,0,0);
		iTween.RotateTo(sMonaco,rot,1.5f);
		ismonaco = true;
	}
	
	/// <summary>
	/// Storing 99 takes the count out of the 1/5/10 trigger set, so OnEnable stops offering the
	/// rate dialog.
	/// </summary>
	public void CallRate() {
		PlayerPrefs.SetInt("rateapp", 99);
		Application.OpenURL(VN.linkgame);
		sDialogRate.SetActive(false);
		isshowdialog = false;
		scrollsimple.SetActive(true);
	}
	
	/// <summary>
	/// Each decline raises the stored count by one. A decline at 1 stores 2, which is not a trigger
	/// value; in this class only this method and CallRate write the count.
	/// </summary>
	public void CallNoRate() {
		isshowdialog = false;
		ShareNetWork.numrate ++;
		PlayerPrefs.SetInt("rateapp", ShareNetWork.numrate);
		sDialogRate.SetActive(false);
		scrollsimple.SetActive(true);
	}
	
	/// <summary>
	/// ShowFace set to 1 stops OnEnable from offering the page dialog again. The dialog is closed
	/// before the link opens.
	/// </summary>
	public void CallFace() {
		PlayerPrefs.SetInt("ShowFace", 1);
		sDialogFace.SetActive(false);
		isshowface = false;
		scrollsimple.SetActive(true);
		Application.OpenURL("https://www.facebook.com/examplefanpage");
	}
	
	/// <summary>
	/// Declining leaves ShowFace at 0, so the one-in-four offer can return on a later opening.
	/// </summary>
	public void CallNoFace() {
		isshowface = false;
		sDialogFace.SetActive(false);
		scrollsimple.SetActive(true);
	}
	
	/// <summary>
	/// Yes on the requirement frame closes it, restores the tour views and loads the Shop scene
	/// with iCallShop set to 1.
	/// </summary>
	public void CallYes() {
		isshowdialog = false;
		sFrameReq.SetActive(false);
		ScrollTour.SetActive(true);
		sFrofile.SetActive(true);
		ShareNetWork.iCallShop = 1;
		
		AutoFade.LoadLevel("Shop",0.5f,0.2f,Color.clear);
	}
	
	/// <summary>
	/// Closes the requirement frame and restores the tour scroll and profile. CallBack reaches this
	/// through the dialog branch, and OnDisable resets the same objects itself.
	/// </summary>
	public void CallNo() {
		isshowdialog = false;
		sFrameReq.SetActive(false);
		ScrollTour.SetActive(true);
		sFrofile.SetActive(true);
	}
}
