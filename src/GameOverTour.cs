/*
 * Runs the tournament game-over screen. When enabled it fills both final-match slots, adds the
 * prize to the local balance, picks the next-tournament panel and schedules the bottom frame.
 * Later, Update shows the winner marker, builds the share texts and starts the chip animation.
 * Network callbacks for chat, profile and add-friend only store their data and raise flags; Update
 * applies them, handling an add-friend result first, else profile data, else the timeout note,
 * chat bubbles, the game-over reveal and the XP popup. The chip animation runs callmovechip, then
 * MoveChip, then completeChip, so the shown balance refreshes only after the last chip tween ends.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityPluginForWindowsPhone;

/// <summary>
/// Implements three listener interfaces so the messenger can hand it chat lines, profile stats and
/// add-friend results; the matching callbacks are donechatintable, doneprofile and doneaddfriend.
/// </summary>
public class GameOverTour : MonoBehaviour, profilegameplayListener, addfriendListener,chatListener
{
    public GameObject camgameoverinfo;
	public GameObject saddfriendbottom;
	public GameObject sWin;
	public GameObject pivotp1win;
	public GameObject pivotp2win;
	public GameObject starP1Final;
	public GameObject nameP1Final;
	public GameObject avatarP1Final;
	public GameObject starP2Final;
	public GameObject nameP2Final;
	public GameObject avataarP2Final;
	public GameObject lbmoney;
	public GameObject slogocup;
	public GameObject schip01;
	public GameObject schip02;
	public GameObject schip03;
	public GameObject schip04;
	public GameObject schip05;
	public GameObject schip06;
	public GameObject lbtotalmoneyme;
	public GameObject sFrameChat;
	public GameObject MessYou;
	public GameObject tvMessYou;
	public GameObject MessOther;
	public GameObject tvMessOther;
	public GameObject tvMessInfo;
	public GameObject saddfriend;
	public GameObject Button;
	public GameObject pivotnoadd;
	public GameObject pivotaddfriend;
	public GameObject FrameInfo;
	public GameObject sStatusOnline;
	public GameObject sstarinfo;
	public GameObject sProAvatar;
	public GameObject tvname;
	public GameObject tvlevel;
	public GameObject tvachi;
	public GameObject sproStick;
	public GameObject moneymax;
	public GameObject chipmoneymax;
	public GameObject moneyearn;
	public GameObject chipmoneyearn;
	public GameObject moneywin;
	public GameObject chipmoneywin;
	public GameObject totalball;
	public GameObject win;
	public GameObject wintour;
	public GameObject tilethang;
	public GameObject winconsec;
	public GameObject shuyhieuvietnam;
	public GameObject shuyhieuchina;
	public GameObject shuyhieuindia;
	public GameObject shuyhieugerman;
	public GameObject shuyhieuamerica;
	public GameObject tvnumhuyhieuvietnam;
	public GameObject tvnumhuyhieuchina;
	public GameObject tvnumhuyhieuindia;
	public GameObject tvnumhuyhieugerman;
	public GameObject tvnumhuyhieuamerica;
	public Sprite sQuest;
	public GameObject FrameButtom;
	public GameObject vongloai;
	public GameObject chungket;
	public GameObject tvmoneyvongloai;
	public GameObject mienphichungket;
	public GameObject thuphichungket;
	public GameObject tvmoneychungketthuphi;
	public GameObject tvmeda;
    public GameObject buttonshareface;
    public GameObject buttonsharetweter;
    public GameObject sAddXp;
    public GameObject pivotaddxp;
    public AudioSource audioview;

	/// <summary>
	/// Latest chat texts from the local player and the opponent, each paired with a flag that tells
	/// Update to show the matching bubble on the next frame.
	/// </summary>
	private string messyou="";
	private string messother="";
	private bool ismessyou = false;
	private bool ismessother = false;
	/// <summary>
	/// Static, so it is shared by every instance; OnEnable resets it to false and CallChat toggles
	/// it.
	/// </summary>
	public static bool isshowchat = false;
	/// <summary>
	/// Share caption and description, built in Update when the game-over flag is seen; both stay
	/// empty until then.
	/// </summary>
	private string cap="";
	private string des="";

	/// <summary>
	/// Profile figures copied in by doneprofile and drawn by Update once isviewprofile is set.
	/// </summary>
	private int useridview = 0; 
	private long nummoneymax = 0;
	private long nummoneyearn = 0;
	private long numbestmoney = 0;
	private long numtotalball = 0;
	private long numachievement = 0;
	private long vip = 0;
	private int numwin = 0;
	private int numtotal = 0;
	private int numwinconsec = 0;
	private int numwintour = 0;
	private int numtotaltour = 0;
	private int numdanhhieuvietnam = 0;
	private int numdanhhieuchina = 0;
	private int numdanhhieuindia = 0;
	private int numdanhhieugerman = 0;
	private int numdanhhieuamerica = 0;
	/// <summary>
	/// Hand-off flags from the network callbacks to Update, which clears each one as it consumes
	/// it.
	/// </summary>
	private bool isviewprofile = false;
	private bool isaddfriend = false;
	private string messaddfriend="";

	void OnEnable(){
		// Chat registration comes first so lines arriving while this screen is up reach
		// donechatintable.
		ShareNetWork.session.itsMessenger.setChatListener (this);
		if (ShareNetWork.isMusic) {
			audioview.Play ();
		}
		// The add-friend button starts at its normal pivot and moves to the no-add pivot, with the
		// bottom add-friend sprite hidden, when table.sale.nick is already in vFriends; a null
		// friend list keeps the add position.
		saddfriendbottom.SetActive(true);
		Button.transform.position=pivotaddfriend.transform.position;
		if(ShareNetWork.player.vFriends!=null){
			for (int i = 0; i < ShareNetWork.player.vFriends.Count; i++) {
				if (ShareNetWork.player.vFriends[i].nick.Equals (ShareNetWork.player.table.sale.nick)) {
					Button.transform.position=pivotnoadd.transform.position;
					saddfriendbottom.SetActive (false);
					break;
				}
			}
		}
		// Per-showing state is reset so flags left from a previous enable do not replay bubbles,
		// reopen chat or repeat an old add-friend result.
		ismessyou = false;
		ismessother = false;
		isshowchat = false;
		isaddfriend = false;
		// Chips and the prize label are shown again because completeChip hid them at the end of
		// the last animation.
		lbmoney.SetActive (true);
		schip01.SetActive (true);
		schip02.SetActive (true);
		schip03.SetActive (true);
		schip04.SetActive (true);
		schip05.SetActive (true);
		schip06.SetActive (true);
		// The local player always fills the P1 slot: if they are player2 of the final, the two
		// players are swapped, so MoveChip(true) can target avatarP1Final for the local player.
		// Avatars are fetched only when a player's login value is 0; otherwise the slot keeps its
		// current sprite.
		if (ShareNetWork.player.tournament.finalmatch.player1.nick.Equals(ShareNetWork.player.nick)) {
			starP1Final.GetComponent<UILabel>().text = ""+ShareNetWork.getLevel(ShareNetWork.player.tournament.finalmatch.player1.xp);
			nameP1Final.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.finalmatch.player1.name);
			if(ShareNetWork.player.tournament.finalmatch.player1.login==0){
				StartCoroutine(GetTexture(ShareNetWork.player.tournament.finalmatch.player1.nick, avatarP1Final));
			}
			starP2Final.GetComponent<UILabel>().text = ""+ShareNetWork.getLevel(ShareNetWork.player.tournament.finalmatch.player2.xp);
			nameP2Final.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.finalmatch.player2.name);
			if(ShareNetWork.player.tournament.finalmatch.player2.login==0){
				StartCoroutine(GetTexture(ShareNetWork.player.tournament.finalmatch.player2.nick, avataarP2Final));
			}
		} else {
			starP1Final.GetComponent<UILabel>().text = ""+ShareNetWork.getLevel(ShareNetWork.player.tournament.finalmatch.player2.xp);
			nameP1Final.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.finalmatch.player2.name);
			if(ShareNetWork.player.tournament.finalmatch.player2.login==0){
				StartCoroutine(GetTexture(ShareNetWork.player.tournament.finalmatch.player2.nick, avatarP1Final));
			}
			starP2Final.GetComponent<UILabel>().text = ""+ShareNetWork.getLevel(ShareNetWork.player.tournament.finalmatch.player1.xp);
			nameP2Final.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.finalmatch.player1.name);
			if(ShareNetWork.player.tournament.finalmatch.player1.login==0){
				StartCoroutine(GetTexture(ShareNetWork.player.tournament.finalmatch.player1.nick, avataarP2Final));
			}
		}
		// The prize comes from moneyresultchungkettour when this is a final or tourId is 0, else
		// from moneytour; both tables are indexed by tourId, which must be in range.
		if (ShareNetWork.player.tournament.ischungket || ShareNetWork.player.tourId==0) {
			lbmoney.GetComponent<UILabel>().text = ""+ShareNetWork.moneyresultchungkettour[ShareNetWork.player.tourId];
			slogocup.GetComponent<UISprite>().spriteName = "cup";
		} else {
			lbmoney.GetComponent<UILabel>().text = ""+ShareNetWork.moneytour[ShareNetWork.player.tourId];
			slogocup.GetComponent<UISprite>().spriteName = "vodichvongloai";
		}
		// The code treats iwin 1 as a win for player1 and 2 as a win for player2. The local player
		// hears sound 5 and gets the prize added to player.moneys only when they are that winner,
		// and hears sound 4 otherwise. Any other iwin value adds no money and queues no sound.
		if (ShareNetWork.player.tournament.finalmatch.iwin == 1) {
			if(ShareNetWork.player.tournament.finalmatch.player1.nick.Equals(ShareNetWork.player.nick)){
				AudioTour.numsound.Add("5");
				// Same table choice as the prize label above, so the amount added matches the
				// amount shown.
				if (ShareNetWork.player.tournament.ischungket || ShareNetWork.player.tourId==0) {
					ShareNetWork.player.moneys+=ShareNetWork.moneyresultchungkettour[ShareNetWork.player.tourId];
				} else {
					ShareNetWork.player.moneys+=ShareNetWork.moneytour[ShareNetWork.player.tourId];
				}
			}else{
				AudioTour.numsound.Add("4");
			}
		} else if (ShareNetWork.player.tournament.finalmatch.iwin == 2) {
			if(!ShareNetWork.player.tournament.finalmatch.player1.nick.Equals(ShareNetWork.player.nick)){
				AudioTour.numsound.Add("5");
				if (ShareNetWork.player.tournament.ischungket || ShareNetWork.player.tourId==0) {
					ShareNetWork.player.moneys+=ShareNetWork.moneyresultchungkettour[ShareNetWork.player.tourId];
				} else {
					ShareNetWork.player.moneys+=ShareNetWork.moneytour[ShareNetWork.player.tourId];
				}
			}else{
				AudioTour.numsound.Add("4");
			}
		}
		// All four next-step panels are hidden first so that exactly one path below turns on what
		// it needs.
		vongloai.SetActive (false);
		chungket.SetActive (false);
		mienphichungket.SetActive (false);
		thuphichungket.SetActive (false);
		// Three outcomes. A final shows the paid final panel with the jeweltour cost and sets
		// icothechoitiepgiaidau to 2. A tourId of 0 shows the qualifier panel and sets it to 1.
		// Otherwise isdcchoichungkettour[tourId] chooses between the free final (2) and the
		// qualifier (1).
		if (ShareNetWork.player.tournament.ischungket) {
			chungket.SetActive (true);
			ShareNetWork.icothechoitiepgiaidau = 2;
			tvmeda.GetComponent<UILabel>().text=VN.choikhungketgiaidaumoi;
			thuphichungket.SetActive (true);
			tvmoneychungketthuphi.GetComponent<UILabel>().text = ""+ShareNetWork.jeweltour[ShareNetWork.player.tourId];
		} else {
			if (ShareNetWork.player.tourId == 0) {
				tvmeda.GetComponent<UILabel>().text=VN.choikhungketgiaidaumoi;
				ShareNetWork.icothechoitiepgiaidau = 1;
				vongloai.SetActive (true);
				tvmoneyvongloai.GetComponent<UILabel>().text = ""+ShareNetWork.moneytour[ShareNetWork.player.tourId];
			} else {
				if (ShareNetWork.player.isdcchoichungkettour [ShareNetWork.player.tourId]) {
					chungket.SetActive (true);
					ShareNetWork.icothechoitiepgiaidau = 2;
					mienphichungket.SetActive (true);
					tvmeda.GetComponent<UILabel>().text=VN.choichungketmienphi;
				} else {
					tvmeda.GetComponent<UILabel>().text=VN.choivongloaigiaidaumoi;
					ShareNetWork.icothechoitiepgiaidau = 1;
					vongloai.SetActive (true);
					tvmoneyvongloai.GetComponent<UILabel>().text = ""+ShareNetWork.moneytour[ShareNetWork.player.tourId];
				}
			}
		}
		// The bottom frame appears 2 seconds after enabling rather than at once.
		StartCoroutine (showbottom ());
	}

	/// <summary>
	/// Hides the info camera when the screen goes away, as CallCloseDialogViewPlayer also does.
	/// </summary>
	void OnDisable(){
		camgameoverinfo.SetActive (false);
	}
	/// <summary>
	/// Delay before FrameButtom is switched on; nothing here switches it off again.
	/// </summary>
	IEnumerator showbottom(){
		yield return new WaitForSeconds (2.0f);
		FrameButtom.SetActive (true);
	}

	/// <summary>
	/// Sends message 90 with the local user id, a flag byte, and the opponent's nick and id. The
	/// byte is 0 when the opponent is already in vFriends and 1 otherwise. A null friend list
	/// counts as not found because the loop condition tests it first. This object is registered as
	/// add-friend listener just before the send, so its doneaddfriend receives the result.
	/// </summary>
	public void Calladdfriend(){
		AudioTour.numsound.Add("3");
		bool ischecklen5 = false;
		for (int i = 0; ShareNetWork.player.vFriends != null && i < ShareNetWork.player.vFriends.Count; i++) {
			if (ShareNetWork.player.vFriends [i].nick.Equals (ShareNetWork.player.table.sale.nick)) {
				ischecklen5 = true;
				break;
			}
		}
		if (ischecklen5) {
			Message m = new Message(90);
			myIO.writeInt(ShareNetWork.player.userid, m);
			myIO.writeByte(0, m);
			myIO.writeString(ShareNetWork.player.table.sale.nick, m);
			myIO.writeInt(ShareNetWork.player.table.sale.userid, m);
			ShareNetWork.session.itsMessenger.setAddFriendListener(this);
			ShareNetWork.session.sendMessageUDP(m, 1);
		} else {
			Message m = new Message(90);
			myIO.writeInt(ShareNetWork.player.userid, m);
			myIO.writeByte(1, m);
			myIO.writeString(ShareNetWork.player.table.sale.nick, m);
			myIO.writeInt(ShareNetWork.player.table.sale.userid, m);
			ShareNetWork.session.itsMessenger.setAddFriendListener(this);
			ShareNetWork.session.sendMessageUDP(m, 1);
		}
	}

	/// <summary>
	/// Opens the profile panel for the opponent. Every field is reset to a placeholder first so
	/// stats from a previously viewed player do not linger while the request is out. The
	/// placeholder avatar sQuest also gives GetTextureOther a sprite rect to reuse.
	/// </summary>
	public void CallInfoOther(){
		AudioTour.numsound.Add("3");
		// Global flag marking a profile dialog as open; CallCloseDialogViewPlayer clears it.
		ShareNetWork.isshowdialogprofile = true;
		sProAvatar.GetComponent<UI2DSprite>().sprite2D = sQuest;
		tvname.GetComponent<UILabel> ().text = "";
		tvlevel.GetComponent<UILabel> ().text = "1";
		tvachi.GetComponent<UILabel> ().text = ShareNetWork.getAchievement (0);
		sproStick.GetComponent<UISprite>().spriteName="1";
		totalball.GetComponent<UILabel> ().text = "";
		tilethang.GetComponent<UILabel> ().text = "";
		win.GetComponent<UILabel> ().text = "";
		wintour.GetComponent<UILabel> ().text = "";
		winconsec.GetComponent<UILabel> ().text = "";
		moneyearn.GetComponent<TextMesh> ().text = "0";
		// Each chip icon sits just right of its number: the text's x plus its rendered width plus
		// 0.4. Update uses 0.2 once real values arrive.
		chipmoneyearn.transform.position = new Vector3 (moneyearn.transform.position.x+moneyearn.GetComponent<Renderer>().bounds.size.x+0.4f, chipmoneyearn.transform.position.y, chipmoneyearn.transform.position.z);
		moneymax.GetComponent<TextMesh> ().text = "0";
		chipmoneymax.transform.position = new Vector3 (moneymax.transform.position.x+moneymax.GetComponent<Renderer>().bounds.size.x+0.4f, chipmoneymax.transform.position.y, chipmoneymax.transform.position.z);
		moneywin.GetComponent<TextMesh> ().text = "0";
		chipmoneywin.transform.position = new Vector3 (moneywin.transform.position.x+moneywin.GetComponent<Renderer>().bounds.size.x+0.4f, chipmoneywin.transform.position.y, chipmoneywin.transform.position.z);
		sstarinfo.GetComponent<UISprite> ().spriteName = "star";
		shuyhieuvietnam.GetComponent<UISprite>().spriteName="thanhtich_vietnam_no";
		tvnumhuyhieuvietnam.GetComponent<UILabel>().text="";
		shuyhieuchina.GetComponent<UISprite>().spriteName="thanhtich_china_no";
		tvnumhuyhieuchina.GetComponent<UILabel>().text="";
		shuyhieuindia.GetComponent<UISprite>().spriteName="thanhtich_india_no";
		tvnumhuyhieuindia.GetComponent<UILabel>().text="";
		shuyhieugerman.GetComponent<UISprite>().spriteName="thanhtich_german_no";
		tvnumhuyhieugerman.GetComponent<UILabel>().text="";
		shuyhieuamerica.GetComponent<UISprite>().spriteName="thanhtich_america_no";
		tvnumhuyhieuamerica.GetComponent<UILabel>().text="";
		// Message 94 carries the requester id and then the viewed id, here the opponent's;
		// doneprofile later stores the answer and sets isviewprofile.
		Message m = new Message(94);	
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeInt(ShareNetWork.player.table.sale.userid, m);
		ShareNetWork.session.itsMessenger.setGetProfileGamePlayListener(this);
		ShareNetWork.session.sendMessageUDP(m, 1);
		camgameoverinfo.SetActive (false);
		FrameInfo.SetActive (true);
		// The add-friend sprite is shown only when a friend list exists and the opponent is not in
		// it; the early return leaves it hidden for an existing friend.
		saddfriend.SetActive (false);
		if (ShareNetWork.player.vFriends != null) {
			for (int i = 0; i < ShareNetWork.player.vFriends.Count; i++) {
				if (ShareNetWork.player.vFriends [i].nick.Equals (ShareNetWork.player.table.sale.nick)) {
					return ;
				}
			}
			saddfriend.SetActive (true);
		}
	}

	/// <summary>
	/// Closes the profile panel and clears the global dialog flag that CallInfoOther and
	/// CallInfoYou set.
	/// </summary>
	public void CallCloseDialogViewPlayer(){
		AudioTour.numsound.Add("3");
		ShareNetWork.isshowdialogprofile = false;
		camgameoverinfo.SetActive (false);
		FrameInfo.SetActive (false);
	}

	/// <summary>
	/// Same reset and request as CallInfoOther, except that both ids in message 94 are the local
	/// user's, the info camera is turned on and adding a friend is never offered.
	/// </summary>
	public void CallInfoYou(){
		AudioTour.numsound.Add("3");
		ShareNetWork.isshowdialogprofile = true;
		sProAvatar.GetComponent<UI2DSprite>().sprite2D = sQuest;
		tvname.GetComponent<UILabel> ().text = "";
		tvlevel.GetComponent<UILabel> ().text = "1";
		tvachi.GetComponent<UILabel> ().text = ShareNetWork.getAchievement (0);
		sproStick.GetComponent<UISprite>().spriteName="1";
		totalball.GetComponent<UILabel> ().text = "";
		tilethang.GetComponent<UILabel> ().text = "";
		win.GetComponent<UILabel> ().text = "";
		wintour.GetComponent<UILabel> ().text = "";
		winconsec.GetComponent<UILabel> ().text = "";
		moneyearn.GetComponent<TextMesh> ().text = "0";
		chipmoneyearn.transform.position = new Vector3 (moneyearn.transform.position.x+moneyearn.GetComponent<Renderer>().bounds.size.x+0.4f, chipmoneyearn.transform.position.y, chipmoneyearn.transform.position.z);
		moneymax.GetComponent<TextMesh> ().text = "0";
		chipmoneymax.transform.position = new Vector3 (moneymax.transform.position.x+moneymax.GetComponent<Renderer>().bounds.size.x+0.4f, chipmoneymax.transform.position.y, chipmoneymax.transform.position.z);
		moneywin.GetComponent<TextMesh> ().text = "0";
		chipmoneywin.transform.position = new Vector3 (moneywin.transform.position.x+moneywin.GetComponent<Renderer>().bounds.size.x+0.4f, chipmoneywin.transform.position.y, chipmoneywin.transform.position.z);
		sstarinfo.GetComponent<UISprite> ().spriteName = "star";
		shuyhieuvietnam.GetComponent<UISprite>().spriteName="thanhtich_vietnam_no";
		tvnumhuyhieuvietnam.GetComponent<UILabel>().text="";
		shuyhieuchina.GetComponent<UISprite>().spriteName="thanhtich_china_no";
		tvnumhuyhieuchina.GetComponent<UILabel>().text="";
		shuyhieuindia.GetComponent<UISprite>().spriteName="thanhtich_india_no";
		tvnumhuyhieuindia.GetComponent<UILabel>().text="";
		shuyhieugerman.GetComponent<UISprite>().spriteName="thanhtich_german_no";
		tvnumhuyhieugerman.GetComponent<UILabel>().text="";
		shuyhieuamerica.GetComponent<UISprite>().spriteName="thanhtich_america_no";
		tvnumhuyhieuamerica.GetComponent<UILabel>().text="";
		Message m = new Message(94);	
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeInt(ShareNetWork.player.userid, m);
		ShareNetWork.session.itsMessenger.setGetProfileGamePlayListener(this);
		ShareNetWork.session.sendMessageUDP(m, 1);
		camgameoverinfo.SetActive (true);
		FrameInfo.SetActive (true);
		saddfriend.SetActive (false);
	}

	/// <summary>
	/// Downloads a 145 by 145 Facebook profile picture for uid. The texture is kept in the static
	/// ShareNative.textFbOther, so each call replaces the previous one. Sprite.Create reuses the
	/// avatar's current sprite rect, so the avatar must already hold a sprite; CallInfoOther and
	/// CallInfoYou ensure this with sQuest.
	/// </summary>
	private IEnumerator GetTextureOther(string uid, GameObject avatar){
		WWW url = new WWW("https://graph.facebook.com/"+uid+"/picture?height=145&type=normal&width=145");
		yield return url;
		ShareNative.textFbOther = new Texture2D(145, 145, TextureFormat.DXT1, false);
		url.LoadImageIntoTexture(ShareNative.textFbOther);
        UI2DSprite spriteRenderer = avatar.GetComponent<UI2DSprite>();
        spriteRenderer.sprite2D = Sprite.Create(ShareNative.textFbOther, spriteRenderer.sprite2D.rect, new Vector2(0.5f, 0.5f));
	}

	/// <summary>
	/// Maps a stick id to its image name by a linear search of arrStick. An unknown id returns 1,
	/// the same placeholder sprite the profile panel resets to.
	/// </summary>
	string getStickId(int idstick){
		string resultid="1";
		for (int i = 0; i < ShareNetWork.arrStick.Count; i++) {
			if(idstick==ShareNetWork.arrStick[i].id){
				resultid=ShareNetWork.arrStick[i].image;
				break;
			}
		}
		return resultid;
	}

	/// <summary>
	/// Toggles the quick-chat frame; the static isshowchat records whether it is open.
	/// </summary>
	public void CallChat(){
		if (isshowchat == false) {
			isshowchat = true;
			sFrameChat.SetActive (true);
		} else {
			isshowchat = false;
			CallCloseMessageChat();
		}
	}
	
	public void CallCloseMessageChat(){
		sFrameChat.SetActive (false);
	}

	/// <summary>
	/// Waits 2 seconds, then flies the chips to the winner. Because OnEnable put the local player
	/// in the P1 slot, true targets the local player's avatar and false the opponent's. With iwin
	/// other than 1 or 2 no chips move and completeChip never runs, so lbtotalmoneyme is left
	/// unchanged.
	/// </summary>
	private IEnumerator callmovechip(){
		yield return new WaitForSeconds (2.0f);
		if (ShareNetWork.player.tournament.finalmatch.iwin == 1) {
			if (ShareNetWork.player.tournament.finalmatch.player1.nick.Equals (ShareNetWork.player.nick)) {
				MoveChip (true);
			} else {
				MoveChip (false);
			}
		} else if (ShareNetWork.player.tournament.finalmatch.iwin == 2) {
			if (ShareNetWork.player.tournament.finalmatch.player1.nick.Equals (ShareNetWork.player.nick)) {
				MoveChip (false);
			} else {
				MoveChip (true);
			}
		}
	}

	/// <summary>
	/// Moves six chips over 2 seconds to spots clustered around the chosen avatar. Only the sixth
	/// tween names completeChip as its oncomplete; all six share the same duration, so that
	/// callback fires as the whole group lands. Its hash gives only x and y, so z is left as it
	/// was.
	/// </summary>
	private void MoveChip(bool me){
		if (me) {
			iTween.MoveTo (schip01, new Vector3 (avatarP1Final.transform.position.x-0.1f, avatarP1Final.transform.position.y-0.08f, avatarP1Final.transform.position.z), 2);
			iTween.MoveTo (schip02, new Vector3 (avatarP1Final.transform.position.x-0.05f, avatarP1Final.transform.position.y-0.1f, avatarP1Final.transform.position.z), 2);
			iTween.MoveTo (schip03, new Vector3 (avatarP1Final.transform.position.x, avatarP1Final.transform.position.y-0.12f, avatarP1Final.transform.position.z), 2);
			iTween.MoveTo (schip04, new Vector3 (avatarP1Final.transform.position.x+0.01f, avatarP1Final.transform.position.y-0.07f, avatarP1Final.transform.position.z), 2);
			iTween.MoveTo (schip05, new Vector3 (avatarP1Final.transform.position.x+0.035f, avatarP1Final.transform.position.y-0.06f, avatarP1Final.transform.position.z), 2);
			iTween.MoveTo (schip06, iTween.Hash ("x", avatarP1Final.transform.position.x+0.08f, "y", avatarP1Final.transform.position.y-0.06f, "time", 2f, "oncomplete", "completeChip", "onCompleteTarget", this.gameObject)); 
		} else {
			iTween.MoveTo (schip01, new Vector3 (avataarP2Final.transform.position.x-0.1f, avataarP2Final.transform.position.y-0.08f, avataarP2Final.transform.position.z), 2);
			iTween.MoveTo (schip02, new Vector3 (avataarP2Final.transform.position.x-0.05f, avataarP2Final.transform.position.y-0.1f, avataarP2Final.transform.position.z), 2);
			iTween.MoveTo (schip03, new Vector3 (avataarP2Final.transform.position.x, avataarP2Final.transform.position.y-0.12f, avataarP2Final.transform.position.z), 2);
			iTween.MoveTo (schip04, new Vector3 (avataarP2Final.transform.position.x+0.01f, avataarP2Final.transform.position.y-0.07f, avataarP2Final.transform.position.z), 2);
			iTween.MoveTo (schip05, new Vector3 (avataarP2Final.transform.position.x+0.035f, avataarP2Final.transform.position.y-0.06f, avataarP2Final.transform.position.z), 2);
			iTween.MoveTo (schip06, iTween.Hash ("x", avataarP2Final.transform.position.x+0.08f, "y", avataarP2Final.transform.position.y-0.06f, "time", 2f, "oncomplete", "completeChip", "onCompleteTarget", this.gameObject)); 
		}
	}

	/// <summary>
	/// Called when the sixth chip's tween ends. Hides the chips and prize label and shows the
	/// balance, which already includes the prize OnEnable added.
	/// </summary>
	void completeChip(){
		schip01.SetActive (false);
		schip02.SetActive (false);
		schip03.SetActive (false);
		schip04.SetActive (false);
		schip05.SetActive (false);
		schip06.SetActive (false);
		lbmoney.SetActive (false);
		lbtotalmoneyme.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
	}

	/// <summary>
	/// Same download as GetTextureOther, but into a new texture on each call, so the two
	/// final-match avatars loading together do not share one texture. The avatar's existing sprite
	/// rect is reused, so it must already have a sprite.
	/// </summary>
	IEnumerator GetTexture(string uid, GameObject avatar){
		WWW url = new WWW ("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
		yield return url;
		Texture2D textFb2 = new Texture2D (145, 145, TextureFormat.DXT1, false);
		url.LoadImageIntoTexture (textFb2);
		UI2DSprite spriteRenderer =  avatar.GetComponent<UI2DSprite>();
		spriteRenderer.sprite2D = Sprite.Create (textFb2, spriteRenderer.sprite2D.rect, new Vector2 (0.5f, 0.5f));
	}


	/// <summary>
	/// Quick-chat buttons. Each sends message 101 with the local id and nick, the id of
	/// Listlayer[1] and a phrase index (0 here), then closes the chat frame. Listlayer must hold at
	/// least two entries. The methods below differ only in that index, from 1 through 15.
	/// </summary>
	public void CallHoanHao(){
		Message m = new Message(101);
		myIO.writeInt (ShareNetWork.player.userid, m);
		myIO.writeString (ShareNetWork.player.nick, m);
		myIO.writeInt (ShareNetWork.player.table.Listlayer [1].userid, m);
		myIO.writeInt (0, m);
		ShareNetWork.session.sendMessageUDP (m, 1);
		sFrameChat.SetActive (false);
	}
	
	/// <summary>
	/// Phrase index 1; same message layout as CallHoanHao.
	/// </summary>
	public void CallDuongCodep(){
		Message m = new Message(101);
		myIO.writeInt (ShareNetWork.player.userid, m);
		myIO.writeString (ShareNetWork.player.nick, m);
		myIO.writeInt (ShareNetWork.player.table.Listlayer [1].userid, m);
		myIO.writeInt (1, m);
		ShareNetWork.session.sendMessageUDP (m, 1);
		sFrameChat.SetActive (false);
	}
	
	/// <summary>
	/// Phrase index 2.
	/// </summary>
	public void CallChoiTotDay(){
		Message m = new Message(101);
		myIO.writeInt (ShareNetWork.player.userid, m);
		myIO.writeString (ShareNetWork.player.nick, m);
		myIO.writeInt (ShareNetWork.player.table.Listlayer [1].userid, m);
		myIO.writeInt (2, m);
		ShareNetWork.session.sendMessageUDP (m, 1);
		sFrameChat.SetActive (false);
	}
	
	/// <summary>
	/// Phrase index 3.
	/// </summary>
	public void CallChucMayMan(){
		Message m = new Message(101);
		myIO.writeInt (ShareNetWork.player.userid, m);
		myIO.writeString (ShareNetWork.player.nick, m);
		myIO.writeInt (ShareNetWork.player.table.Listlayer [1].userid, m);
		myIO.writeInt (3, m);
		ShareNetWork.session.sendMessageUDP (m, 1);
		sFrameChat.SetActive (false);
	}
	
	/// <summary>
	/// Phrase index 4.
	/// </summary>
	public void CallCamonNhieu(){
		Message m = new Message(101);
		myIO.writeInt (ShareNetWork.player.userid, m);
		myIO.writeString (ShareNetWork.player.nick, m);
		myIO.writeInt (ShareNetWork.player.table.Listlayer [1].userid, m);
		myIO.writeInt (4, m);
		ShareNetWork.session.sendMessageUDP (m,1);
		sFrameChat.SetActive (false);
	}
	
	/// <summary>
	/// Phrase index 5.
	/// </summary>
	public void CallQuaXuan(){
		Message m = new Message(101);
		myIO.writeInt (ShareNetWork.player.userid, m);
		myIO.writeString (ShareNetWork.player.nick, m);
		myIO.writeInt (ShareNetWork.player.table.Listlayer [1].userid, m);
		myIO.writeInt (5, m);
		ShareNetWork.session.sendMessageUDP (m, 1);
		sFrameChat.SetActive (false);
	}
	
	/// <summary>
	/// Phrase index 6.
	/// </summary>
	public void CallHetXuan(){
		Message m = new Message(101);
		myIO.writeInt (ShareNetWork.player.userid, m);
		myIO.writeString (ShareNetWork.player.nick, m);
		myIO.writeInt (ShareNetWork.player.table.Listlayer [1].userid, m);
		myIO.writeInt (6, m);
		ShareNetWork.session.sendMessageUDP (m, 1);
		sFrameChat.SetActive (false);
	}
	
	/// <summary>
	/// Phrase index 7.
	/// </summary>
	public void CallQuaLaCaoThu(){
		Message m = new Message(101);
		myIO.writeInt (ShareNetWork.player.userid, m);
		myIO.writeString (ShareNetWork.player.nick, m);
		myIO.writeInt (ShareNetWork.player.table.Listlayer [1].userid, m);
		myIO.writeInt (7, m);
		ShareNetWork.session.sendMessageUDP (m, 1);
		sFrameChat.SetActive (false);
	}
	
	/// <summary>
	/// Phrase index 8.
	/// </summary>
	public void CallQuaRua(){
		Message m = new Message(101);
		myIO.writeInt (ShareNetWork.player.userid, m);
		myIO.writeString (ShareNetWork.player.nick, m);
		myIO.writeInt (ShareNetWork.player.table.Listlayer [1].userid, m);
		myIO.writeInt (8, m);
		ShareNetWork.session.sendMessageUDP (m, 1);
		sFrameChat.SetActive (false);
	}
	
	/// <summary>
	/// Phrase index 9.
	/// </summary>
	public void CallXitRoi(){
		Message m = new Message(101);
		myIO.writeInt (ShareNetWork.player.userid, m);
		myIO.writeString (ShareNetWork.player.nick, m);
		myIO.writeInt (ShareNetWork.player.table.Listlayer [1].userid, m);
		myIO.writeInt (9, m);
		ShareNetWork.session.sendMessageUDP (m, 1);
		sFrameChat.SetActive (false);
	}
	
	/// <summary>
	/// Phrase index 10.
	/// </summary>
	public void CallGanVao(){
		Message m = new Message(101);
		myIO.writeInt (ShareNetWork.player.userid, m);
		myIO.writeString (ShareNetWork.player.nick, m);
		myIO.writeInt (ShareNetWork.player.table.Listlayer [1].userid, m);
		myIO.writeInt (10, m);
		ShareNetWork.session.sendMessageUDP (m, 1);
		sFrameChat.SetActive (false);
	}
	
	/// <summary>
	/// Phrase index 11.
	/// </summary>
	public void CallCoLenNao(){
		Message m = new Message(101);
		myIO.writeInt (ShareNetWork.player.userid, m);
		myIO.writeString (ShareNetWork.player.nick, m);
		myIO.writeInt (ShareNetWork.player.table.Listlayer [1].userid, m);
		myIO.writeInt (11, m);
		ShareNetWork.session.sendMessageUDP (m,1);
		sFrameChat.SetActive (false);
	}
	
	/// <summary>
	/// Phrase index 12.
	/// </summary>
	public void CallConPhaiCoGang(){
		Message m = new Message(101);
		myIO.writeInt (ShareNetWork.player.userid, m);
		myIO.writeString (ShareNetWork.player.nick, m);
		myIO.writeInt (ShareNetWork.player.table.Listlayer [1].userid, m);
		myIO.writeInt (12, m);
		ShareNetWork.session.sendMessageUDP (m, 1);
		sFrameChat.SetActive (false);
	}
	
	/// <summary>
	/// Phrase index 13.
	/// </summary>
	public void CallHehe(){
		Message m = new Message(101);
		myIO.writeInt (ShareNetWork.player.userid, m);
		myIO.writeString (ShareNetWork.player.nick, m);
		myIO.writeInt (ShareNetWork.player.table.Listlayer [1].userid, m);
		myIO.writeInt (13, m);
		ShareNetWork.session.sendMessageUDP (m, 1);
		sFrameChat.SetActive (false);
	}
	
	/// <summary>
	/// Phrase index 14.
	/// </summary>
	public void CallChoiTiep(){
		Message m = new Message(101);
		myIO.writeInt (ShareNetWork.player.userid, m);
		myIO.writeString (ShareNetWork.player.nick, m);
		myIO.writeInt (ShareNetWork.player.table.Listlayer [1].userid, m);
		myIO.writeInt (14, m);
		ShareNetWork.session.sendMessageUDP (m,1);
		sFrameChat.SetActive (false);
	}
	
	/// <summary>
	/// Phrase index 15, the last in the series.
	/// </summary>
	public void CallHenLanSau(){
		Message m = new Message(101);
		myIO.writeInt (ShareNetWork.player.userid, m);
		myIO.writeString (ShareNetWork.player.nick, m);
		myIO.writeInt (ShareNetWork.player.table.Listlayer [1].userid, m);
		myIO.writeInt (15, m);
		ShareNetWork.session.sendMessageUDP (m, 1);
		sFrameChat.SetActive (false);
	}

	/// <summary>
	/// Shows the local player's bubble for 4 seconds, then hides and clears it. Update starts it by
	/// name so that StopCoroutine with the same name can cut a running bubble short and restart it
	/// with the newer text.
	/// </summary>
	private IEnumerator CallMessageYou(){
		MessYou.SetActive (true);
		tvMessYou.GetComponent<UILabel> ().text = messyou;
		yield return new WaitForSeconds (4.0f);
		MessYou.SetActive (false);
		tvMessYou.GetComponent<UILabel> ().text = "";
	}
	
	/// <summary>
	/// Same 4-second bubble for the opponent's latest line, restarted by name in the same way.
	/// </summary>
	private IEnumerator CallMessageOther(){
		MessOther.SetActive (true);
		tvMessOther.GetComponent<UILabel> ().text = messother;
		yield return new WaitForSeconds (4.0f);
		MessOther.SetActive (false);
		tvMessOther.GetComponent<UILabel> ().text = "";
	}

    /// <summary>
    /// Shares cap and des to Twitter with the game link; both are empty until Update has handled
    /// the game-over flag.
    /// </summary>
    public void CallShareTwitter()
    {
        AudioTour.numsound.Add("3");
        ShareNative.ShareTwitter(cap, VN.linkgame, des, "en");
    }

    /// <summary>
    /// The Face helper is created and initialised with the texts on the first press; later presses
    /// reuse it and call CallFBFeed directly.
    /// </summary>
    public void CallShareFaceBook()
    {
        AudioTour.numsound.Add("3");
        if (ShareNative.face != null)
        {
            ShareNative.face.CallFBFeed(cap, des);
        }
        else
        {
            ShareNative.face = new Face(this, cap, des);
            ShareNative.face.CallFBInit();
        }
    }

	/// <summary>
	/// Chat callback: lines from the local nick go to the local bubble, all others to the opponent
	/// bubble. A second line arriving before the next Update overwrites the first, so only the
	/// newest is shown.
	/// </summary>
	public virtual void donechatintable(string nick,string mess,short sr)
	{
		if (nick.Equals (ShareNetWork.player.nick)) {
			messyou=mess;
			ismessyou=true;
		} else {
			messother=mess;
			ismessother=true;
		}
	}

    /// <summary>
    /// iTween oncomplete target for the XP label; hides it after its rise.
    /// </summary>
    private void completeAddXp()
    {
        sAddXp.SetActive(false);
    }

	/// <summary>
	/// Runs only one branch of the add-friend, profile or remaining-work chain per frame. A pending
	/// add-friend result therefore delays profile drawing by a frame, and profile drawing delays
	/// chat bubbles and the game-over reveal.
	/// </summary>
	void Update(){
		if (isaddfriend) {
			// Both add-friend sprites are hidden, and the server text is handed to MessagePublic
			// through its static text field and call flag.
			isaddfriend=false;
			saddfriendbottom.SetActive (false);
			saddfriend.SetActive (false);
			MessagePublic.tvmessage=messaddfriend;
			MessagePublic.iscallmessage=true;
		} else {
			if(isviewprofile)
			{
				isviewprofile=false;
				// The avatar is fetched only when iloginviewrank is 1; otherwise the sQuest
				// placeholder stays.
				if(ShareNetWork.iloginviewrank==1){
					StartCoroutine(GetTextureOther(ShareNetWork.nickviewthongtinfriend, sProAvatar));
				}
				tvname.GetComponent<UILabel> ().text = ShareNetWork.nameviewthongtinfriend;
				tvlevel.GetComponent<UILabel> ().text = ""+ShareNetWork.levelviewthongtinfriend;
				tvachi.GetComponent<UILabel> ().text = ShareNetWork.getAchievement (numachievement);
				// A stick id above 0 sets both the stick sprite and the online status; 0 or less
				// marks the player offline and leaves the placeholder stick.
				if (ShareNetWork.idstickviewfriend > 0) {
					sproStick.GetComponent<UISprite>().spriteName=getStickId(ShareNetWork.idstickviewfriend);
					sStatusOnline.GetComponent<UISprite>().spriteName="online-status";
				} else {
					sStatusOnline.GetComponent<UISprite>().spriteName="offline-status";
				}
				// getVip levels 0 through 5 each pick a star sprite; any other level keeps the
				// star set during the reset.
				if (ShareNetWork.getVip (vip) == 0) {
					sstarinfo.GetComponent<UISprite> ().spriteName = "star";
				} else if (ShareNetWork.getVip (vip) == 1) {
					sstarinfo.GetComponent<UISprite> ().spriteName = "star_1bronze";
				} else if (ShareNetWork.getVip (vip) == 2) {
					sstarinfo.GetComponent<UISprite> ().spriteName = "star_2silver";
				} else if (ShareNetWork.getVip (vip) == 3) {
					sstarinfo.GetComponent<UISprite> ().spriteName = "star_3Gold";
				} else if (ShareNetWork.getVip (vip) == 4) {
					sstarinfo.GetComponent<UISprite> ().spriteName = "star_4Diamond";
				} else if (ShareNetWork.getVip (vip) == 5) {
					sstarinfo.GetComponent<UISprite> ().spriteName = "star_5Platinum";
				}
				// Each badge switches to its earned sprite and shows its count only when the count
				// is positive; a zero keeps the grey reset sprite and empty label.
				if (numdanhhieuvietnam > 0) {
					shuyhieuvietnam.GetComponent<UISprite> ().spriteName = "thanhtich_vietnam";
					tvnumhuyhieuvietnam.GetComponent<UILabel>().text=""+numdanhhieuvietnam;
				}
				if (numdanhhieuchina > 0) {
					shuyhieuchina.GetComponent<UISprite> ().spriteName = "thanhtich_china";
					tvnumhuyhieuchina.GetComponent<UILabel>().text=""+numdanhhieuchina;
				}
				if (numdanhhieuindia > 0) {
					shuyhieuindia.GetComponent<UISprite> ().spriteName = "thanhtich_india";
					tvnumhuyhieuindia.GetComponent<UILabel>().text=""+numdanhhieuindia;
				}

				if (numdanhhieugerman > 0) {
					shuyhieugerman.GetComponent<UISprite> ().spriteName = "thanhtich_german";
					tvnumhuyhieugerman.GetComponent<UILabel>().text=""+numdanhhieugerman;
				}

				if (numdanhhieuamerica > 0) {
					shuyhieuamerica.GetComponent<UISprite> ().spriteName = "thanhtich_america";
					tvnumhuyhieuamerica.GetComponent<UILabel>().text=""+numdanhhieuamerica;
				}

				totalball.GetComponent<UILabel> ().text = ""+numtotalball;
				// Integer win rate: numwin 7 over numtotal 9 gives 700/9 = 77%. A zero numtotal
				// shows 0% instead of dividing by zero.
				tilethang.GetComponent<UILabel> ().text = ((numtotal==0)?0:(numwin*100/numtotal))+"%";
				win.GetComponent<UILabel> ().text = ""+numwin;
				wintour.GetComponent<UILabel>().text = ""+numwintour+"/"+numtotaltour;
				winconsec.GetComponent<UILabel> ().text = ""+numwinconsec;

				// Values of one billion or more are shortened to > plus the first digit:
				// 2500000000 shows >2.
				if (nummoneyearn >= 1000000000L) {
					string scoinearn="" + nummoneyearn;
					moneyearn.GetComponent<TextMesh> ().text =">"+scoinearn.Substring(0,1);
				} else {
					moneyearn.GetComponent<TextMesh> ().text = "" + nummoneyearn;
				}
				// The chip is placed again after the text changes, since its x depends on the
				// text's rendered width.
				chipmoneyearn.transform.position = new Vector3 (moneyearn.transform.position.x+moneyearn.GetComponent<Renderer>().bounds.size.x+0.2f, chipmoneyearn.transform.position.y, chipmoneyearn.transform.position.z);
				if (nummoneymax >= 1000000000L) {
					string scoinmax="" + nummoneymax;
					moneymax.GetComponent<TextMesh> ().text =">"+scoinmax.Substring(0,1);
				} else {
					moneymax.GetComponent<TextMesh> ().text = "" + nummoneymax;
				}
				chipmoneymax.transform.position = new Vector3 (moneymax.transform.position.x+moneymax.GetComponent<Renderer>().bounds.size.x+0.2f, chipmoneymax.transform.position.y, chipmoneymax.transform.position.z);
				moneywin.GetComponent<TextMesh> ().text = "" + numbestmoney;
				chipmoneywin.transform.position = new Vector3 (moneywin.transform.position.x+moneywin.GetComponent<Renderer>().bounds.size.x+0.2f, chipmoneywin.transform.position.y, chipmoneywin.transform.position.z);
			}else{
				// Runs whenever no add-friend or profile work is pending, alongside the chat and
				// game-over checks below.
				if(ShareNetWork.thuadohetthoigiantong){
					ShareNetWork.thuadohetthoigiantong=false;
					tvMessInfo.GetComponent<UILabel>().text=VN.ketthucthoigiantong;
				}
				// The local bubble takes priority; an opponent line waiting at the same time is
				// shown on the next frame.
				if (ismessyou) {
					ismessyou=false;
					StopCoroutine("CallMessageYou");
					StartCoroutine("CallMessageYou");
				} else {
					if (ismessother) {
						ismessother=false;
						StopCoroutine("CallMessageOther");
						StartCoroutine("CallMessageOther");
					} else {
						// One-shot: the flag is cleared here so the reveal, share texts and chip
						// animation happen once each time the flag is set.
						if(ShareNetWork.gameovertour){
							buttonsharetweter.SetActive(true);
							buttonshareface.SetActive (true);
							ShareNetWork.gameovertour=false;
							// isme ends false when the opponent won. sWin goes to the P1 pivot for
							// the local player's win and to the P2 pivot otherwise.
							bool isme = true;
							if (ShareNetWork.player.tournament.finalmatch.iwin == 1) {
								if(ShareNetWork.player.tournament.finalmatch.player1.nick.Equals(ShareNetWork.player.nick)){
									sWin.transform.position=pivotp1win.transform.position;
								}else{
									isme = false;
									sWin.transform.position=pivotp2win.transform.position;
								}
							} else if (ShareNetWork.player.tournament.finalmatch.iwin == 2) {
								if(ShareNetWork.player.tournament.finalmatch.player1.nick.Equals(ShareNetWork.player.nick)){
									isme = false;
									sWin.transform.position=pivotp2win.transform.position;
								}else{
									sWin.transform.position=pivotp1win.transform.position;
								}
							}
							// Comparing isme with whether the local player is player1 names the
							// actual winner: iwin 1 gives player1 and iwin 2 gives player2,
							// whichever side the local player is on. Example: the local player is
							// player2 and iwin is 1, so isme is false and the player1 check is
							// false; they match, so player1 is named. The amount in des is six
							// times moneytour[tourId], so 100 becomes 600 Gold.
							if (isme == ShareNetWork.player.tournament.finalmatch.player1.nick.Equals(ShareNetWork.player.nick)) {
								cap = ShareNetWork.player.tournament.finalmatch.player1.name + ShareNetWork.player.tournament.finalmatch.player2.name;
								des = VN.trandaudienraratcangthang + ShareNetWork.player.tournament.finalmatch.player1.name + VN.dathangduoc +(ShareNetWork.moneytour[ShareNetWork.player.tourId]*6)+" Gold";
							} else {
								cap = ShareNetWork.player.tournament.finalmatch.player2.name + ShareNetWork.player.tournament.finalmatch.player1.name;
								des = VN.trandaudienraratcangthang + ShareNetWork.player.tournament.finalmatch.player2.name + VN.dathangduoc + (ShareNetWork.moneytour[ShareNetWork.player.tourId]*6)+" Gold";
							}
							sWin.SetActive (true);
							StartCoroutine (callmovechip ());
						}
						// The XP gain is shown once because addxp is reset to 0. The label rises
						// to the height of pivotaddxp over 2.5 seconds, then completeAddXp hides
						// it.
						if (ShareNetWork.addxp > 0) {
							sAddXp.SetActive(true);
							sAddXp.GetComponent<UILabel>().text="+"+ShareNetWork.addxp+VN.cachkinhnghiem;
							ShareNetWork.addxp=0;
							iTween.MoveTo (sAddXp, iTween.Hash ("x", sAddXp.transform.position.x, "y", pivotaddxp.transform.position.y, "time", 2.5f, "oncomplete", "completeAddXp", "onCompleteTarget", this.gameObject)); 
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Profile callback: stores the figures and sets isviewprofile for Update to draw. numtotal
	/// keeps total minus one, so a total of 10 makes the rate wins over 9. Badge counts come from
	/// getsohuyhieumodeplayer with modes 0 to 4, in the order vietnam, china, india, german,
	/// america.
	/// </summary>
	public virtual void doneprofile(int userid,long moneymax,long moneyearn,long bestmoney,long totalball,long achi,int win,int total,int winconsec,int wtour,int ttour,long vip,int numwinvietnam,int numwinchina,int numwinindia,int numwingerman,int numwinamerica)
	{
		useridview=userid; 
		nummoneymax=moneymax;
		nummoneyearn=moneyearn;
		numbestmoney=bestmoney;
		numtotalball=totalball;
		numachievement=achi;
		numwin=win;
		numtotal=total-1;
		numwinconsec=winconsec;
		numwintour=wtour;
		numtotaltour=ttour;
		this.vip=vip;
		numdanhhieuvietnam = ShareNetWork.getsohuyhieumodeplayer (0, numwinvietnam);
		numdanhhieuchina = ShareNetWork.getsohuyhieumodeplayer (1, numwinchina);
		numdanhhieuindia = ShareNetWork.getsohuyhieumodeplayer (2, numwinindia);
		numdanhhieugerman = ShareNetWork.getsohuyhieumodeplayer (3, numwingerman);
		numdanhhieuamerica = ShareNetWork.getsohuyhieumodeplayer (4, numwinamerica);
		isviewprofile=true;
	}

	/// <summary>
	/// Add-friend callback: keeps the server text and lets Update hide the add buttons and pass the
	/// text on.
	/// </summary>
	public virtual void doneaddfriend(string mess)
	{
		isaddfriend=true;
		messaddfriend=mess;
	}
}
