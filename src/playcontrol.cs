/*
 * Runs the in-game screen for a two-player table. OnEnable clears shared static state, draws the
 * table art, rebuilds either a fresh start or a reconnected game from values held in ShareNetWork,
 * fills the header labels and registers this object with the session messenger. Messenger
 * callbacks mostly store values and raise flags (isjointable, isviewprofile, isaddfriend, mupdate,
 * reconnectinside). Update consumes those flags on a later frame to change UI objects. Update also
 * sends periodic TCP and UDP heartbeats, turns the gap between sent and received heartbeat counts
 * into a network-strength icon, and on a UDP disconnect resets the static state of several game
 * scripts and shows the loading object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System;
using UnityPluginForWindowsPhone;

/// <summary>
/// The listener interfaces let the session messenger call back into this object. OnEnable registers
/// it for reconnect, join-table and call-hole callbacks. The add-friend and profile listeners are
/// registered only just before the matching request is sent.
/// </summary>
public class playcontrol : MonoBehaviour,addfriendListener,callholeListener,jointableListener,profilegameplayListener,reconnectstartgameListener,reconnectstartgamecase2Listener,reconnectstartgamecase4Listener {
	public GameObject savataryou;
	public GameObject savatarother;
	public GameObject sstaryou;
	public GameObject sstarother;
	public GameObject tvNameMaster;
	public GameObject tvNameOther;
	public GameObject tvLevelMaster;
	public GameObject tvLevelOther;
	public GameObject tvTiencuoc;
	public GameObject tvRatio;
	public GameObject moveballscript;
	public GameObject table;
	public GameObject loadingObject;
	public GameObject totalObject;    
	public GameObject totaltimeobj;

	public GameObject netsign;
	public GameObject thongbaonetobj;
	public GameObject thongbaonettxt;
	public GameObject saddfriend;
	/// <summary>
	/// Time of the last profile request, or -1 for none. CallInfoYou and CallInfoOther ignore a
	/// repeat call made within 3 seconds of it.
	/// </summary>
	private float callinfolasttime;
	
	
	/// <summary>
	/// a1 to a5 are the table atlases that veban picks from. netsignatlas is put on the network
	/// icon in OnEnable before a strength sprite is chosen from it.
	/// </summary>
	public UIAtlas a1,a2,a3,a4,a5,netsignatlas;
	
    /// <summary>
    /// The st_bg sprites are the cue backgrounds that veban pairs with each table. spritedefalut is
    /// the placeholder avatar the profile dialog shows while a profile request is pending.
    /// </summary>
    public Sprite st_bg0,st_bg1,st_bg2,st_bg3,st_bg4,st_bg5,st_bg6,st_bg7,st_bg8,spritedefalut;
    public GameObject stick_bg;
	/// <summary>
	/// Static debug strings. OnEnable empties them and copies them into the six debug GUIText
	/// objects.
	/// </summary>
	public static string str="",str1="",str2="",str3="",str4="",str5="",str6="";
	
	public GameObject coin;
	public GameObject coinlb;
	public GameObject ratiolb;
	public GameObject cup;
	public GameObject tourlb;

	public GameObject debug1,debug2,debug3,debug4,debug5,debug6;

	private bool isXinthua=false; 
	/// <summary>
	/// True while the one-time network notice is visible; Update hides it 10 seconds after
	/// timethienthongbaonet.
	/// </summary>
	private bool hienthongbaonet;
	//win
	public GameObject FrameInfo;
	public GameObject sstarinfo;
	public GameObject sProAvatar;
	public GameObject tvname;
	public GameObject tvlevel;
	public GameObject tvachi;
	public GameObject sproStick;

	/// <summary>
	/// The money values are TextMesh objects. Each chip object is moved to sit just right of its
	/// text's rendered width, so it has to be repositioned after every text change.
	/// </summary>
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
	/// <summary>
	/// Badge sprites switch from the "_no" variant to the earned variant only when the matching
	/// count is above zero.
	/// </summary>
	public GameObject shuyhieuvietnam,shuyhieuchina,shuyhieuindia,shuyhieugerman,shuyhieuamerica;
	public GameObject tvnumhuyhieuvietnam,tvnumhuyhieuchina,tvnumhuyhieuindia,tvnumhuyhieugerman,tvnumhuyhieuamerica;
	
	public UILabel doyouwanttoquit;
	public static int dong = 0;
	//static in game
	public static bool display;
	public static bool isshootable;
	public static bool isjointable;
	/// <summary>
	/// 0 means no start is pending. 1 means the local player is Listlayer[0] and 2 means they are
	/// not. donestartgame sets it, and Update acts on it once and then sets it back to 0.
	/// </summary>
	public static int isstartgame;
	/// <summary>
	/// Update sets it to 1 or 2 from isstartgame. The reconnect handlers set it to the opposite of
	/// ShareNetWork.hostplayerin.
	/// </summary>
	public static int hostplayer;
	public static string hostname;
	public static int[] newpos;
	public static double[] newarc;
	public static bool isnewshot;
	public static bool reconnectinside;
	public static bool reconnectoutside;
	public static int[] myinhole;
	public static int[] myingame;
	public static double[] myposx;
	public static double[] myposy;
	/// <summary>
	/// Reset to -10. The reconnect paths overwrite it, and a restored value of exactly 0 also
	/// raises EightBallTimeLine.resettimeline.
	/// </summary>
	public static float timeremain;
	public static string msl;
	public static string sll;
	public static string mlevel;
	public static string slevel;
	public static string tiencuoc;
	public static float[] mb0x;
	public static float[] mb0y;
	public static float[] mb0z;
	public static float[] mb1x;
	public static float[] mb1y;
	public static float[] mb1z;
	public static float[] mb2x;
	public static float[] mb2y;
	public static float[] mb2z;
	/// <summary>
	/// Raised by the reconnect callbacks that carry arguments, after they have stored the restored
	/// time and positions.
	/// </summary>
	public static bool mupdate;
	public static bool mypenaltyadv;
	public static bool mypenalty;
	public static int myfirstmoveadv;
	public static int myfirstmove;
	public static bool initbyotherplayer;
	public static bool isselectball;
	/// <summary>
	/// After a case2 reconnect, mylocalbih holds six slots of -1, and mysmallball and mybigball
	/// hold seven true flags each. A full reconnect copies the arrays from ShareNetWork instead.
	/// </summary>
	public static int[] mylocalbih;
	public static bool[] mysmallball;
	public static bool[] mybigball;
	public static int mynbih;
	public static int mysupercode;
	public static bool mys1,mys2,mye1,mye2;
	/// <summary>
	/// True only when ShareNetWork.isaftershot was 0 at reconnect time.
	/// </summary>
	public static bool iscasereconnectshouldshot;
	public static float shotvar1,shotvar2,shotvar3,shotvar4,shotvar5,shotvar6;
	public static int myfirsttouch;
	public static int mynumbinwall;
	public static int hasselecthole;
	public static bool myfirstcontactinwall;
	public static bool mynewbih,myball0inhole,myball8inhole,mysmallballinwall,mybigballinwall,myselectholehasball,myselectholehasbigball,myselectholehassmallball;
	public static bool isselecthole;
	public static bool initmoveball;
	public static bool initgameplay;
	public static bool initcontrol;
	public static bool initlistener;
	public static bool isfirsttimeactive;
	/// <summary>
	/// turnnum is -1 after a reset until a reconnect copies the server's value.
	/// </summary>
	public static int turnnum;
	public static int hitnum;
	/// <summary>
	/// Both clocks are reset to 180 and are overwritten from ShareNetWork on reconnect.
	/// </summary>
	public static int totaltime1,totaltime2;
	
	/// <summary>
	/// Records a scene code in ShareNetWork whenever this screen is disabled.
	/// </summary>
	void OnDisable()
	{
		ShareNetWork.icurrscene=23;
	}
	private string iwin1,iwin2;
    
	/// <summary>
	/// The order matters. Static state is cleared first, then the table is drawn, then reStart
	/// rebuilds the game, and only then are the listeners registered. A callback arriving earlier
	/// would find state that is about to be wiped.
	/// </summary>
	void OnEnable()
	{
		// A game with a simple-play id counts as one more entry into that mode.
		if(ShareNetWork.player.simpleplayId >= 0)
			ShareNetWork.vuachoidon++;

		// These counters drive both the signal icon and UDP recovery in Update, so they start
		// level for each game.
		ShareNetWork.gui105=ShareNetWork.nhan105=0;
		// -1 means no burst of extra UDP heartbeats is in progress.
		timeguithem105=-1;
		guithem105=0;

		// The friends list is fetched when it is missing or has never finished loading. The
		// add-friend and profile dialogs look the opponent up in it.
		if ((ShareNetWork.player.vFriends == null)||(!ShareNetWork.isloadfriend)) {
			StartCoroutine (readfrienddatahtml ("http://203.0.113.10:8080/WSMobile/webresources/generic/GetListFriendsOldVer"));		
		}		
		ShareNetWork.iscalldrawiconpublicinvite=true;
		// Stamping the current time delays the first UDP heartbeat by 2 seconds.
		lasttimeudpsyn=Time.time;

		str=string.Empty;
		str6=str5=str4=str3=str2=str1=string.Empty;
		dong = 0;

		debug1.GetComponent<GUIText>().text=str1;
		debug2.GetComponent<GUIText>().text=str2;
		debug3.GetComponent<GUIText>().text=str3;
		debug4.GetComponent<GUIText>().text=str4;
		debug5.GetComponent<GUIText>().text=str5;
		debug6.GetComponent<GUIText>().text=str6;

		// This must run before reStart. reStart can call reconnect handlers that set
		// reconnectinside and other flags, and clearing after them would undo that.
		resetstaticvar();
		initcontrol=false;
		isaddfriend=false;
		// -1 makes the first Update send a TCP heartbeat at once.
		lasttimetcpsyn=-1;

		// Keeps the device screen from dimming during play.
		Screen.sleepTimeout=(int)SleepTimeout.NeverSleep;
		timelayudp=Time.time-0.5f;
		ChatInGameControl.choithathayao=0;		
		
		netsign.GetComponent<UISprite> ().atlas = netsignatlas;
		netsign.GetComponent<UISprite> ().spriteName="network_status_4";
		dongbonetsign=Time.time;

		// The notice is shown only the first time on a device. The stored value of 1 makes every
		// later enable skip it, and Update hides the notice after 10 seconds.
		if(PlayerPrefs.GetInt("thongbaonet",0) == 0)
		{
			PlayerPrefs.SetInt("thongbaonet",1);
			hienthongbaonet=true;
			thongbaonetobj.SetActive(true);
			thongbaonettxt.GetComponent<UILabel>().text=VN.thongtinmang;	
			timethienthongbaonet=Time.time;
		}
		else
		{
			hienthongbaonet=false;
			thongbaonetobj.SetActive(false);
		}
		veban();		
		reStart ();
		// Setting initlistener to true after registration lets other code know this object is now
		// receiving messenger callbacks.
		ShareNetWork.session.itsMessenger.setReConnectStartGameListener(this);
		ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener(this);		
		ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener(this);
		ShareNetWork.session.itsMessenger.setJoinTableListener(this);
		ShareNetWork.session.itsMessenger.setCallholeListener(this);
		initlistener = true;
	}
	/// <summary>
	/// Posts the local nick and reads a JSON array of friends, adding one friends entry per
	/// element. isloadfriend is set only on success, so after an error a later OnEnable requests
	/// the list again.
	/// </summary>
	IEnumerator readfrienddatahtml(string url)
	{
		// The list is replaced before the request completes. While it is in flight, Calladdfriend
		// and CallInfoOther see an empty list and treat the opponent as not a friend.
		ShareNetWork.player.vFriends = new List<friends>();
		WWWForm post = new WWWForm();
		post.AddField("nick",ShareNetWork.player.nick);
		WWW www = new WWW(url,post);
		yield return www;
		if(www.error == null) 
		{
			JsonData jsonMaps = JsonMapper.ToObject(www.text);				
			for (int i = 0; i < jsonMaps.Count; i++) {
				int userid=Convert.ToInt32(jsonMaps[i]["userId"].ToString());
				// When "name" is null, the display name becomes VN.khach followed by the user id.
				// The numeric fields are parsed from their string form, so a non-numeric value
				// throws and ends the coroutine.
				ShareNetWork.player.vFriends.Add(new friends(userid, jsonMaps[i]["nick"].ToString(),(jsonMaps[i]["name"]!= null)?jsonMaps[i]["name"].ToString():(VN.khach + userid), System.Convert.ToInt64(jsonMaps[i]["xp"].ToString()),  System.Convert.ToInt64(jsonMaps[i]["achievement"].ToString()),System.Convert.ToInt32(jsonMaps[i]["iLogin"].ToString()),System.Convert.ToInt64(jsonMaps[i]["vip"].ToString())));
			}
			ShareNetWork.isloadfriend=true;
		} 
		else 
		{
			Debug.Log("ERROR: " + www.error);
		}
	}
	/// <summary>
	/// Resets this screen's instance flags and clocks, then takes either a reconnect path or a
	/// fresh-start path. It then fills the score ratio, stake and tournament labels. Any exception
	/// along the way is handled as a disconnect.
	/// </summary>
	void reStart()
	{
		lastsendtest=Time.time;
		myposx = null;
		myposy = null;
		myingame = null;
		newpos = null;
		newarc = null;
		
		isendtest=0;
		iwin1 = iwin2 = "0";
		totaltime1 = totaltime2 = 180;
		issendtest =true;
		isviewprofile = false;
		isXinthua=false;
		isjointable = false;
		isshootable = false;
		isnewshot=false;
		iscasereconnectshouldshot=false;
		reconnectoutside = false;
		reconnectinside = false;
		display = false;
		mupdate = false;
		initbyotherplayer = false;
		isstartgame = 0;
		hostplayer = 0;
		timeremain = -10;
		initmoveball = false;
		initgameplay = false;
		isfirsttimeactive = false;
		isselecthole = false;
		EightBallClientGamePlay.isdoistick=false;
		hasselecthole = -1;
		callinfolasttime=-1;
		try{
			// numvaolai chooses the reconnect handler: 19 for case2, 18 for case4 and 17 for the
			// full restore. Any other value leaves iswaitvaolai set and goes straight on to the
			// header setup.
			if (ShareNetWork.player.iswaitvaolai) 
			{
				if (ShareNetWork.player.numvaolai == 19) 
				{
					ShareNetWork.player.iswaitvaolai = false;
					ShareNetWork.player.numvaolai = 0;
					donereconnectstartgamecase2 ();
				} else if (ShareNetWork.player.numvaolai == 18) 
				{
					ShareNetWork.player.iswaitvaolai = false;
					ShareNetWork.player.numvaolai = 0;
					donereconnectstartgamecase4 ();
				} else if (ShareNetWork.player.numvaolai == 17) 
				{
					ShareNetWork.player.iswaitvaolai = false;
					ShareNetWork.player.numvaolai = 0;
					donereconnectstartgame ();
				}

			}
			else
			{
				// The flag is read before donestartgame clears it. If it was false, donestartgame
				// has already handled a disconnect, so the header setup is skipped.
				bool codulieubatdau = ShareNetWork.guigoitin5roi;
				donestartgame ();
				if (!codulieubatdau)
					return;
			}
			
			if (ShareNetWork.player.tourId >= 0) {
				totaltimeobj.SetActive (true);
			} else {
				totaltimeobj.SetActive (false);
			}
			
			// A missing or blank ratio is treated as a lost connection.
			if (ShareNetWork.ratio == null || ShareNetWork.ratio.Trim ().Equals (string.Empty)) {
				ShareNetWork.session.setnullUDP ();
				xulydisconnect ();
			}
			// The ratio looks like "nick:a:b", where a belongs to the named nick. With "bob:3:1"
			// and the local nick bob, the label reads "3 : 1". For the opponent the two numbers
			// are swapped and it reads "1 : 3".
			string ratios = ShareNetWork.ratio;
			if (ratios.Split (':') [0].Equals (ShareNetWork.player.nick)) {
				iwin1 = ratios.Split (':') [1];
				iwin2 = ratios.Split (':') [2];
			} else {
				iwin2 = ratios.Split (':') [1];
				iwin1 = ratios.Split (':') [2];
			}
			tvRatio.GetComponent<UILabel> ().text = iwin1 + " : " + iwin2;
			
			// Stakes below 10000 are shown as they are. Otherwise the value is scaled to K or M
			// and cut to three characters when longer than four. For example, 12500 becomes
			// "12.5K", 123456 becomes "123K", 12345 becomes "12." trimmed to "12K", and 1234567
			// becomes "1.2M".
			tiencuoc = string.Empty + ShareNetWork.player.table.money;
			if (ShareNetWork.player.table.money >= 10000 && ShareNetWork.player.table.money < 1000000) {
				tiencuoc = string.Empty + ShareNetWork.player.table.money / 1000.0;
				if (tiencuoc.Length > 4) {
					tiencuoc = tiencuoc.Substring (0, 3).TrimEnd ('.') + "K";
				} else {
					tiencuoc = tiencuoc + "K";
				}
			} else if (ShareNetWork.player.table.money >= 1000000) {
				tiencuoc = string.Empty + ShareNetWork.player.table.money / 1000000.0;
				if (tiencuoc.Length > 4) {
					tiencuoc = tiencuoc.Substring (0, 3).TrimEnd ('.') + "M";
				} else {
					tiencuoc = tiencuoc + "M";
				}
			}
			tvTiencuoc.GetComponent<UILabel> ().text = tiencuoc;
			// Tournament tables show the cup and stage label. Other tables show the coin, stake
			// label and win ratio.
			if (ShareNetWork.player.tourId >= 0) {
				coin.SetActive (false);
				coinlb.SetActive (false);
				ratiolb.SetActive (false);
				tourlb.SetActive (true);
				cup.SetActive (true);			
			} else {
				coin.SetActive (true);
				coinlb.SetActive (true);
				ratiolb.SetActive (true);
				tourlb.SetActive (false);
				cup.SetActive (false);
			}
			if (ShareNetWork.player.tourId >= 0) {
				// Stages 0, 1 and 2 each select a stage label. Any other value leaves the label
				// text unchanged.
				if (ShareNetWork.stagetournament == 0) {
					tourlb.GetComponent<UILabel> ().text = VN.tuket;
				} else if (ShareNetWork.stagetournament == 1) {
					tourlb.GetComponent<UILabel> ().text = VN.banket;
				} else if (ShareNetWork.stagetournament == 2) {
					tourlb.GetComponent<UILabel> ().text = VN.chungket;
				}
			}
			
			// initcontrol becomes true only when the whole setup above finishes without an
			// exception.
			initcontrol = true;
		}catch(Exception){
			ShareNetWork.session.setnullUDP ();
			xulydisconnect ();
		}

	}
	/// <summary>
	/// Public and static so other scripts can clear this screen's shared flags. Arrays such as
	/// newpos and myposx are not touched here; reStart nulls those.
	/// </summary>
	public static void resetstaticvar()
	{
		isjointable = false;
		isshootable=false;
		isnewshot=false;
		totaltime1 = totaltime2 = 180;
		 turnnum=-1;
		 hitnum=0;
		iscasereconnectshouldshot=false;
		reconnectoutside=false;
		reconnectinside = false;
		display = false;
		mupdate=false;
		initbyotherplayer=false;
		isstartgame=0;
		hostplayer=0;
		hostname=string.Empty;
		timeremain=-10;
		initmoveball=false;
		initgameplay=false;
		isfirsttimeactive=false;
		initcontrol=false;
		isselecthole=false;
		hasselecthole=-1;
		iscasereconnectshouldshot=false;
		// OnEnable sets this back to true after it registers the listeners.
		initlistener=false;


	}
	/// <summary>
	/// Maps the VIP level from ShareNetWork.getVip to a star sprite for levels 0 to 5. Any other
	/// level leaves the current sprite in place.
	/// </summary>
	void drawstar(GameObject star, long vip)
	{
		if (ShareNetWork.getVip(vip) == 0) {
			star.GetComponent<UISprite>().spriteName="star";
		}else if (ShareNetWork.getVip(vip) == 1) {
			star.GetComponent<UISprite>().spriteName="star_1bronze";
		}else if (ShareNetWork.getVip(vip) == 2) {
			star.GetComponent<UISprite>().spriteName="star_2silver";
		}else if (ShareNetWork.getVip(vip) == 3) {
			star.GetComponent<UISprite>().spriteName="star_3Gold";
		}else if (ShareNetWork.getVip(vip) == 4) {
			star.GetComponent<UISprite>().spriteName="star_4Diamond";
		}else if (ShareNetWork.getVip(vip) == 5) {
			star.GetComponent<UISprite>().spriteName="star_5Platinum";
		}
	}

	// Update is called once per frame
	void Update () {
		// A TCP heartbeat goes out every 5 seconds, and straight away after OnEnable because
		// lasttimetcpsyn is -1. It is skipped without a session.
		if (lasttimetcpsyn < 0 || Time.time - lasttimetcpsyn > 5) 
		{
			lasttimetcpsyn = Time.time;
			Message m = new Message (105);
			myIO.writeByte (1, m);
			if(ShareNetWork.session!=null)
			{
				ShareNetWork.session.sendMessageTCP (m);
			}
		}
		if (hienthongbaonet && Time.time - timethienthongbaonet > 10) {
			hienthongbaonet = false;
			thongbaonetobj.SetActive(false);
		}
		// The gap is the number of UDP heartbeats sent minus those counted as answered. Above 8,
		// the icon drops to the lowest sprite and UDP is dropped on every frame the gap stays that
		// large.
		if (ShareNetWork.gui105 - ShareNetWork.nhan105 > 8) {
			netsign.GetComponent<UISprite>().spriteName="network_status_0";
			ShareNetWork.session.setnullUDP();
		} else {
			// The icon is re-evaluated every 2 seconds. A gap of 7 or 8 shows status 0, 6 shows 1,
			// 4 or 5 shows 2, 2 or 3 shows 3, and 0 or 1 shows 4. A negative gap leaves the icon
			// as it was.
			if (Time.time - dongbonetsign > 2) {
				dongbonetsign = Time.time;
				if (ShareNetWork.gui105 - ShareNetWork.nhan105 > 6) {
					netsign.GetComponent<UISprite>().spriteName="network_status_0";
				} else if (ShareNetWork.gui105 - ShareNetWork.nhan105 > 5) {
					netsign.GetComponent<UISprite>().spriteName="network_status_1";
				} else if (ShareNetWork.gui105 - ShareNetWork.nhan105 > 3) {
					netsign.GetComponent<UISprite>().spriteName="network_status_2";
				} else if (ShareNetWork.gui105 - ShareNetWork.nhan105 > 1) {
					netsign.GetComponent<UISprite>().spriteName="network_status_3";
				} else if (ShareNetWork.gui105 - ShareNetWork.nhan105 >= 0) {
					netsign.GetComponent<UISprite>().spriteName="network_status_4";
				}
			}
		}
		// A UDP heartbeat goes out every 2 seconds while logged in and UDP is not flagged as
		// disconnected. Each tick counts as sent, even while a burst suppresses the regular
		// packet.
		if((lasttimeudpsyn<0)||(Time.time-lasttimeudpsyn  > 2)) {
			if(ShareNetWork.session != null && ShareNetWork.player != null && ShareNetWork.isLogin && !ShareNetWork.disconnectudp) {
				lasttimeudpsyn=Time.time;
				// At a gap of exactly 2, 4 or 6, the UDP socket is closed and reopened and a burst
				// of extra heartbeats starts.
				if (ShareNetWork.gui105 - ShareNetWork.nhan105 == 2 || ShareNetWork.gui105 - ShareNetWork.nhan105 == 4 || ShareNetWork.gui105 - ShareNetWork.nhan105 == 6) {
					ShareNetWork.session.RefreshCloseUDP ();
					ShareNetWork.session.RefreshConnectUDP ();
					timeguithem105 = Time.time;
					guithem105 = 0;
				}
				ShareNetWork.gui105++;
				if (timeguithem105 < 0) {
					Message m = new Message (105);
					myIO.writeInt (ShareNetWork.player.userid, m);
					myIO.writeByte (1, m);
					ShareNetWork.session.sendMessageUDP (m);
				}

			}
		}
		// During a burst, one packet is sent each second. On the fourth, the burst state goes back
		// to -1 and 0 while that packet is still sent, so a burst sends four packets in total.
		if (timeguithem105 > 0 && Time.time - timeguithem105 > 1) {
			timeguithem105 = Time.time;
			guithem105++;
			if (guithem105 == 4) {
				guithem105=0;
				timeguithem105=-1;
			}
			Message m = new Message (105);
			myIO.writeInt (ShareNetWork.player.userid, m);
			myIO.writeByte (1, m);
			ShareNetWork.session.sendMessageUDP (m);
		}
		// The add-friend reply hides the button and queues the server's message for
		// EightBallClientGamePlay to display.
		if (isaddfriend) {
			isaddfriend=false;
			saddfriend.SetActive(false);
			EightBallClientGamePlay.arraymes.Add(messaddfriend);
			
		}
		// When a second player joins, their nick is shown and the rest of this frame is skipped,
		// including the start and disconnect checks.
		if (isjointable) { //doi nguoi choi khac vao
			isjointable=false;
			tvNameOther.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer [1].nick;
			return;
		}
		else if (WindownControl.iscloseinfo) {
			WindownControl.iscloseinfo = false;
			callclosedialoginfo (false);
			return;
		}
		else if (isstartgame == 1) { //bat dau game	
			if (willshoot) {
				isshootable = true;
			} else {
				isshootable = false;
			}
			isnewshot = true;
			hostplayer = 1;
		} 
		else if (isstartgame == 2) {
			if (willshoot) {
				isshootable = false;
			} else {
				isshootable = true;
			}
			isnewshot = true;
			hostplayer = 2;
		}
		// Enables the ball-movement object, takes the local nick as hostname, and labels each
		// listed player. The matching player gets the master labels and everyone else gets the
		// other labels. isstartgame is then set to 0 so this runs once per start.
		if (isstartgame != 0) {
			initmoveball = false;
			initgameplay = false;
			moveballscript.SetActive (true);
			hostname = ShareNetWork.player.nick;
			
			
			for (int i=0;i<ShareNetWork.player.table.Listlayer.Count;i++) {
				if (hostname.Equals (ShareNetWork.player.table.Listlayer [i].nick)) {
					msl = ShareNetWork.player.table.Listlayer [i].nick;
					mlevel = string.Empty+ ShareNetWork.player.getLevel ();
					tvNameMaster.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.table.Listlayer [i].name);
					drawstar(sstaryou,ShareNetWork.player.table.Listlayer [i].vip);
					tvLevelMaster.GetComponent<UILabel>().text = mlevel;
				} else {
					sll = ShareNetWork.player.table.Listlayer [i].nick;
					slevel = string.Empty +ShareNetWork.player.table.Listlayer [i].getLevelOther();
					tvNameOther.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.table.Listlayer [i].name);
					drawstar(sstarother,ShareNetWork.player.table.Listlayer [i].vip);
					tvLevelOther.GetComponent<UILabel>().text =slevel;
				}
			}
			isstartgame = 0;
		}
		// Set by the reconnect handlers. Refills the header from the restored msl, sll, mlevel,
		// slevel and tiencuoc values, then loads avatars. Listlayer must hold both players here.
		if (reconnectinside) { 
			reconnectinside = false;
			for (int i=0;i<ShareNetWork.player.table.Listlayer.Count;i++) {
				if (hostname.Equals (ShareNetWork.player.table.Listlayer [i].nick)) {
					tvNameMaster.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.table.Listlayer [i].name);
					tvLevelMaster.GetComponent<UILabel>().text = mlevel;
				} else {
					tvNameOther.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.table.Listlayer [i].name);
					tvLevelOther.GetComponent<UILabel>().text =slevel;
				}
			}
			tvTiencuoc.GetComponent<UILabel> ().text = tiencuoc;
			string saleuser, sumuser;
			int saleavatarlayer, sumavatarlayer;
			// sumuser is the local player and saleuser the opponent. Each avatar is loaded by nick
			// only when that same player's login field is 0.
			if (ShareNetWork.player.table.Listlayer [0].nick.Equals (hostname)) {
				saleuser = ShareNetWork.player.table.Listlayer [1].nick;
				sumuser = ShareNetWork.player.table.Listlayer [0].nick;
				sumavatarlayer = 1;
				saleavatarlayer = 0;
			} else {
				saleuser = ShareNetWork.player.table.Listlayer [0].nick;
				sumuser = ShareNetWork.player.table.Listlayer [1].nick;
				sumavatarlayer = 0;
				saleavatarlayer = 1;
			}
			if(ShareNetWork.player.table.Listlayer [saleavatarlayer].login == 0)
				StartCoroutine(GetTextureYou(sumuser,savataryou));
			if(ShareNetWork.player.table.Listlayer [sumavatarlayer].login == 0)
				StartCoroutine(GetTextureOther(saleuser,savatarother));		
			
		} 
		// Once the game is finished, a dropped UDP link is ignored. Otherwise the game is marked
		// over, the static state of every gameplay script is reset, the start bookkeeping is
		// cleared, and the loading object replaces the table.
		if(ShareNetWork.disconnectudp) { 
			if(EightBallClientGamePlay.isfinished) {
				return;
			}
			ShareNetWork.iGameOver = 5;
			MainListAudio.numsound=100;
			ClientClickManager.resetposforguideline();
			ClientMoveBall.setVisibleAllBallAndShadow (false);
			resetstaticvar ();
			ClientMoveBall.resetstaticvar ();
			ClientClickManager.resetstaticvar ();
			EightBallClientGamePlay.resetstaticvar ();
			EightBallTimeLine.resetstaticvar ();
			Stick.resetstaticvar ();
			EightBallMoveCueBall.resetstaticvar ();
			Messenger.resetstaticvar ();
			System.GC.Collect ();
			ShareNetWork.guigoitin5roi = false;
			ShareNetWork.startgamenum=-1;
			LoadingControl.vaoscene = false;
			loadingObject.SetActive (true);
			totalObject.SetActive (false);
		}
		else if(isviewprofile) {
			isviewprofile=false;
			
			if(useridview == ShareNetWork.player.userid) {
				if(ShareNetWork.player.table.you.login == 0) { //avatar fb
					if(ShareNative.textFb2 != null) { //fb:
						GetTexture(sProAvatar,ShareNative.textFb2);
					} else {
						StartCoroutine(GetTextureYou(ShareNetWork.player.table.you.nick,sProAvatar));
					}
				}
				tvname.GetComponent<UILabel>().text = ShareNetWork.player.name;
				tvlevel.GetComponent<UILabel> ().text =string.Empty +  ShareNetWork.player.getLevel ();
				tvachi.GetComponent<UILabel> ().text = ShareNetWork.getAchievement (numachievement);
				sproStick.GetComponent<UISprite> ().spriteName = getStickId (ShareNetWork.player.table.you.idstick);			
			}
			else {
				if(ShareNetWork.player.table.sale.login == 0) {
					if(ShareNative.textFbOther != null) { //fb
						GetTexture(sProAvatar,ShareNative.textFbOther);
					} else {
						StartCoroutine(GetTextureOther(ShareNetWork.player.table.sale.nick,sProAvatar));
					}
				}
				tvname.GetComponent<UILabel>().text = ShareNetWork.player.table.sale.name;
				tvlevel.GetComponent<UILabel> ().text = string.Empty + ShareNetWork.player.table.sale.getLevelOther ();
				tvachi.GetComponent<UILabel> ().text = ShareNetWork.getAchievement (numachievement);
				sproStick.GetComponent<UISprite> ().spriteName = getStickId (ShareNetWork.player.table.sale.idstick);
			}
			if (ShareNetWork.getVip (vip) == 0) {
				sstarinfo.GetComponent<UISprite>().spriteName="star";
			}else if (ShareNetWork.getVip (vip) == 1) {
				sstarinfo.GetComponent<UISprite>().spriteName="star_1bronze";
			}else if (ShareNetWork.getVip (vip) == 2) {
				sstarinfo.GetComponent<UISprite>().spriteName="star_2silver";
			}else if (ShareNetWork.getVip (vip) == 3) {
				sstarinfo.GetComponent<UISprite>().spriteName="star_3Gold";
			}else if (ShareNetWork.getVip (vip) == 4) {
				sstarinfo.GetComponent<UISprite>().spriteName="star_4Diamond";
			}else if (ShareNetWork.getVip (vip) == 5) {
				sstarinfo.GetComponent<UISprite>().spriteName="star_5Platinum";
			}
			// The integer win rate divides by the stored total, which doneprofile sets one lower
			// than the reported total. With 3 wins and a reported total of 11, this gives 3*100/10
			// = 30%. A stored total of 0 shows 0%.
			tilethang.GetComponent<UILabel> ().text =  (numtotal==0?0:numwin*100/numtotal) + "%";
			
			totalball.GetComponent<UILabel> ().text = string.Empty + numtotalball;
			win.GetComponent<UILabel> ().text = string.Empty + numwin;
			wintour.GetComponent<UILabel> ().text = string.Empty + numwintour+"/"+numtotaltour;
			winconsec.GetComponent<UILabel> ().text = string.Empty + numwinconsec;
			
			// Amounts of one billion or more show only ">" and the first digit; for example,
			// 2345678901 shows ">2".
			if(nummoneyearn>=1000000000) {
				string temp = string.Empty + nummoneyearn;
				moneyearn.GetComponent<TextMesh> ().text = ">"+temp.Substring(0,1);
			} else {
				moneyearn.GetComponent<TextMesh> ().text = string.Empty + nummoneyearn;
			}			
			// The chip is placed 0.2 units past the text's rendered width. The placeholder layout
			// in CallInfoYou and CallInfoOther uses 0.4.
			chipmoneyearn.transform.position = new Vector3(moneyearn.transform.position.x + moneyearn.GetComponent<Renderer>().bounds.size.x+0.2f,chipmoneyearn.transform.position.y,chipmoneyearn.transform.position.z);
			if(nummoneymax>=1000000000) {
				string temp = string.Empty + nummoneymax;
				moneymax.GetComponent<TextMesh> ().text = ">"+temp.Substring(0,1);
			} else {
				moneymax.GetComponent<TextMesh> ().text = string.Empty + nummoneymax;
			}
			chipmoneymax.transform.position = new Vector3(moneymax.transform.position.x + moneymax.GetComponent<Renderer>().bounds.size.x+0.2f,chipmoneymax.transform.position.y,chipmoneymax.transform.position.z);
			moneywin.GetComponent<TextMesh> ().text = string.Empty + numbestmoney;
			chipmoneywin.transform.position = new Vector3(moneywin.transform.position.x + moneywin.GetComponent<Renderer>().bounds.size.x+0.2f,chipmoneywin.transform.position.y,chipmoneywin.transform.position.z);
			
			// Badges only change here when earned. CallInfoYou and CallInfoOther have already
			// reset them to the "_no" sprite with an empty count.
			if(numdanhhieuvietnam>0) {
				shuyhieuvietnam.GetComponent<UISprite>().spriteName="thanhtich_vietnam";
				tvnumhuyhieuvietnam.GetComponent<UILabel> ().text = string.Empty + numdanhhieuvietnam;
			}
			if(numdanhhieuchina>0) {
				shuyhieuchina.GetComponent<UISprite>().spriteName="thanhtich_china";				
				tvnumhuyhieuchina.GetComponent<UILabel> ().text = string.Empty + numdanhhieuchina;
			}
			if(numdanhhieuindia>0) {
				shuyhieuindia.GetComponent<UISprite>().spriteName="thanhtich_india";				
				tvnumhuyhieuindia.GetComponent<UILabel> ().text = string.Empty + numdanhhieuindia;
			}
			if(numdanhhieugerman>0) {
				shuyhieugerman.GetComponent<UISprite>().spriteName="thanhtich_german";				
				tvnumhuyhieugerman.GetComponent<UILabel> ().text = string.Empty + numdanhhieugerman;
			}
			if(numdanhhieuamerica>0) {
				shuyhieuamerica.GetComponent<UISprite>().spriteName="thanhtich_america";				
				tvnumhuyhieuamerica.GetComponent<UILabel> ().text = string.Empty + numdanhhieuamerica;
			}
		}
	}
	/// <summary>
	/// Downloads a 145-pixel picture for the given id, loads it into ShareNative.textFbOther so
	/// later profile views can reuse it, and swaps it into the avatar. The new sprite keeps the
	/// rect of the sprite already on the avatar.
	/// </summary>
	IEnumerator GetTextureOther(string uid,GameObject avatar){
		WWW url = new WWW("https://graph.facebook.com/"+uid+"/picture?height=145&type=normal&width=145");
		yield return url;
		// assign texture

		ShareNative.textFbOther = new Texture2D(145, 145, TextureFormat.DXT1, false);
		url.LoadImageIntoTexture(ShareNative.textFbOther);				
		UI2DSprite spriteRenderer = avatar.GetComponent<UI2DSprite> ();
		spriteRenderer.sprite2D = Sprite.Create (ShareNative.textFbOther, spriteRenderer.sprite2D.rect, new Vector2 (0.5f, 0.5f));
	}
	
	/// <summary>
	/// Same as GetTextureOther, except the texture is cached in ShareNative.textFb2, the slot the
	/// local player's profile view reads.
	/// </summary>
	IEnumerator GetTextureYou(string uid,GameObject avatar){
		WWW url = new WWW("https://graph.facebook.com/"+uid+"/picture?height=145&type=normal&width=145");
		yield return url;
		// assign texture
		ShareNative.textFb2 = new Texture2D(145, 145, TextureFormat.DXT1, false);
		url.LoadImageIntoTexture(ShareNative.textFb2);	
		UI2DSprite spriteRenderer = avatar.GetComponent<UI2DSprite> ();
		spriteRenderer.sprite2D = Sprite.Create (ShareNative.textFb2, spriteRenderer.sprite2D.rect, new Vector2 (0.5f, 0.5f));
	}
	/// <summary>
	/// Linear search of ShareNetWork.arrStick by id. When no entry matches, it returns "1".
	/// </summary>
	private string getStickId(int idstick)
	{
		string stickid = "1";

		for (int i = 0; i < ShareNetWork.arrStick.Count; i++)
		{
			if (idstick == ShareNetWork.arrStick[i].id)
			{
				stickid = ShareNetWork.arrStick[i].image;
				break;
			}
		}
		
		return stickid;
	}	
	/// <summary>
	/// Wraps an already loaded texture in a centre-pivoted sprite that reuses the current sprite's
	/// rect on the target.
	/// </summary>
	private void GetTexture(GameObject a,Texture2D t)
	{
		UI2DSprite spriteRenderer = a.GetComponent<UI2DSprite> ();
		spriteRenderer.sprite2D = Sprite.Create (t, spriteRenderer.sprite2D.rect, new Vector2 (0.5f, 0.5f));
	}
	/// <summary>
	/// Called by the messenger. Only the list is changed here, and Update shows the new player's
	/// nick on its next frame.
	/// </summary>
	public virtual void doneJoinTable (Player player)
	{
		ShareNetWork.player.table.Listlayer.Add (player);
		isjointable = true;
	}	
	/// <summary>
	/// A narrower teardown than the disconnect branch in Update. It marks the game over, resets
	/// this screen's statics and the Messenger statics, and shows the loading object.
	/// </summary>
	private void xulydisconnect()
	{
		ShareNetWork.iGameOver = 5;
		//reset
		resetstaticvar ();
		Messenger.resetstaticvar ();
		System.GC.Collect ();
		loadingObject.SetActive (true);
		totalObject.SetActive (false);
	}	
	/// <summary>
	/// Consumes the start data once. guigoitin5roi and startgamenum are cleared so the same data is
	/// not replayed. The shooter flag and opening positions are copied before Update applies
	/// isstartgame. Without start data it handles a disconnect.
	/// </summary>
	public void donestartgame ()
	{
		if (ShareNetWork.guigoitin5roi) {
			ShareNetWork.laydulieubandau = true;
			ShareNetWork.guigoitin5roi = false;
			ShareNetWork.startgamenum = -1;
			if (ShareNetWork.player.table.Listlayer [0].nick.Equals (ShareNetWork.player.nick)) {
				isstartgame = 1;
			} else {
				isstartgame = 2;
			}
			willshoot = ShareNetWork.shoot;
			newpos = ShareNetWork.newpos;
			newarc = ShareNetWork.newarc;
		} else {
			ShareNetWork.session.setnullUDP ();
			xulydisconnect ();
		}
		
	}
	/// <summary>
	/// Sends the same request either way. The byte is 0 when the opponent is already in the friends
	/// list and 1 otherwise. The listener is registered before sending so the reply reaches
	/// doneaddfriend.
	/// </summary>
	public void Calladdfriend ()
	{
		ListAudio.numsound.Add("3");
		bool isbuddy=false;
		for (int i=0;i<ShareNetWork.player.vFriends.Count;i++) {
			if(ShareNetWork.player.vFriends[i].nick.Equals(ShareNetWork.player.table.sale.nick)) {
				isbuddy=true;
				break;
			}
		}
		if (isbuddy) {
			Message m = new Message (90);
			myIO.writeInt (ShareNetWork.player.userid, m);
			myIO.writeByte (0, m);
			myIO.writeString (ShareNetWork.player.table.sale.nick, m);
			myIO.writeInt (ShareNetWork.player.table.sale.userid, m);
			ShareNetWork.session.itsMessenger.setAddFriendListener (this);
			ShareNetWork.session.sendMessageUDP (m, 1);
		} else {
			Message m = new Message (90);
			myIO.writeInt (ShareNetWork.player.userid, m);
			myIO.writeByte (1, m);
			myIO.writeString (ShareNetWork.player.table.sale.nick, m);
			myIO.writeInt (ShareNetWork.player.table.sale.userid, m);
			ShareNetWork.session.itsMessenger.setAddFriendListener (this);
			ShareNetWork.session.sendMessageUDP (m, 1);
		}
	}
	/// <summary>
	/// Restores a game from the values ShareNetWork saved. Ball ownership and pocket tracking are
	/// reset to defaults instead of being copied. reconnectinside and reconnectoutside let Update
	/// and the ball scripts rebuild the table.
	/// </summary>
	public void donereconnectstartgamecase2()
	{
		string xhostname = ShareNetWork.player.nick;
		hostname=xhostname;
		msl = ShareNetWork.ssl;
		// ssl is nulled once copied, so the saved value is read only on this pass.
		ShareNetWork.ssl = null;
		sll = ShareNetWork.sml;
		mlevel = ShareNetWork.sl;
		slevel = ShareNetWork.ml;
		tiencuoc = ShareNetWork.tc;
		isshootable = ShareNetWork.sishootable;
		isnewshot = ShareNetWork.sisnewshot;
		timeremain = ShareNetWork.sxtimeline;
		// hostplayer is taken as the opposite of the saved hostplayerin, so a saved 1 gives 2 here
		// and any other value gives 1.
		if (ShareNetWork.hostplayerin == 1) {
			hostplayer = 2;
		} else {
			hostplayer = 1;
		}
		mysmallball=new bool[7];
		mybigball = new bool[7];
		for (int i=0; i<7; i++) {
			mysmallball [i] = true;
			mybigball [i] = true;
		}
		mypenalty=ShareNetWork.spenalty;
		myfirstmove=ShareNetWork.sfirstmove;
		myfirstmoveadv = ShareNetWork.sfirstmoveadv;
		mypenaltyadv = ShareNetWork.spenaltyadv;
		mynbih=0;
		mylocalbih = new int[6]{-1,-1,-1,-1,-1,-1};		
		mye2=mye1=mys2=mys1=false;
		isselectball = false;
		myfirsttouch = 0;
		myfirstcontactinwall = false;
		mynewbih = false;
		myball0inhole = false;
		myball8inhole = false;
		mynumbinwall = 0;
		mysmallballinwall = false;
		mybigballinwall = false;
		myselectholehasball = false;
		myselectholehasbigball = false;
		myselectholehassmallball = false;


		turnnum = ShareNetWork.turnnum;
		hitnum = ShareNetWork.hitnum;
		totaltime1 = ShareNetWork.totaltime1;
		totaltime2 = ShareNetWork.totaltime2;

		
		initbyotherplayer = true;
		if (ShareNetWork.isaftershot==0) {
			iscasereconnectshouldshot = true;			
		} else {
			iscasereconnectshouldshot = false;
		}		
		// isaftershot is set to -1 after reading so the same reconnect decision is not applied
		// twice.
		ShareNetWork.isaftershot=-1;
		// Reconnect positions are used only when hasshoted was false. Setting it to true
		// afterwards means a later case2 pass will not reuse them.
		if(!ShareNetWork.hasshoted)
		{
			isfirsttimeactive = true;
			newpos=ShareNetWork.reconnewpos;
			newarc=ShareNetWork.reconnewarc;			
		}	
		ShareNetWork.hasshoted=true;
		reconnectoutside = true;
		moveballscript.SetActive (true);
		display = false;
		reconnectinside = true;
	}
	public void donereconnectstartgamecase4()
	{
	}
	/// <summary>
	/// Full restore. Unlike case2, the positions, ball ownership, pocket list and per-shot flags
	/// are all copied from ShareNetWork, and the same isaftershot and reconnect flags are then
	/// raised.
	/// </summary>
	public void donereconnectstartgame()
	{
		string xhostname = ShareNetWork.player.nick;
		hostname=xhostname;
		msl = ShareNetWork.ssl;
		ShareNetWork.ssl = null;
		sll = ShareNetWork.sml;
		mlevel = ShareNetWork.sl;
		slevel = ShareNetWork.ml;
		tiencuoc = ShareNetWork.tc;
		isshootable = ShareNetWork.sishootable;
		isnewshot = ShareNetWork.sisnewshot;
		timeremain = ShareNetWork.sxtimeline;
		if (ShareNetWork.hostplayerin == 1) {
			hostplayer = 2;
		} else {
			hostplayer = 1;
		}
		myposx=ShareNetWork.sposx;
		myposy=ShareNetWork.sposy;
		myingame=ShareNetWork.singame;
		mysmallball=ShareNetWork.ssmallball;
		mybigball = ShareNetWork.sbigball;
		mypenalty=ShareNetWork.spenalty;
		myfirstmove=ShareNetWork.sfirstmove;
		myfirstmoveadv = ShareNetWork.sfirstmoveadv;
		mypenaltyadv = ShareNetWork.spenaltyadv;
		mynbih=ShareNetWork.snbih;
		mylocalbih = ShareNetWork.slocalbih;
		mys1 = ShareNetWork.sselectballforfirstplayer;
		mys2 = ShareNetWork.sselectballforsecondplayer;
		mye1 = ShareNetWork.sendgameplayer1;
		mye2 = ShareNetWork.sendgameplayer2;
		isselectball = ShareNetWork.sisselectball;
		myfirsttouch = ShareNetWork.slocalballfirsttouch;
		myfirstcontactinwall = ShareNetWork.localfirstcontactinwall;
		mynewbih = ShareNetWork.localnewballinhole;
		myball0inhole = ShareNetWork.localball0inhole;
		myball8inhole = ShareNetWork.localball8inhole;
		mynumbinwall = ShareNetWork.localnumberballinwall;
		mysmallballinwall = ShareNetWork.localsmallballinwall;
		mybigballinwall = ShareNetWork.localbigballinwall;
		myselectholehasball = ShareNetWork.localselectholehasball;
		myselectholehasbigball = ShareNetWork.localselectholehasbigball;
		myselectholehassmallball = ShareNetWork.localselectholehassmallball;
		hasselecthole = ShareNetWork.hasselectholerecv;
		isselecthole = ShareNetWork.isselectholerecv;
		
		turnnum = ShareNetWork.turnnum;
		hitnum = ShareNetWork.hitnum;
		totaltime1 = ShareNetWork.totaltime1;
		totaltime2 = ShareNetWork.totaltime2;
		
		initbyotherplayer = true;
		if (ShareNetWork.isaftershot==0) {
			iscasereconnectshouldshot = true;			
		} else {
			iscasereconnectshouldshot = false;
		}		
		ShareNetWork.isaftershot=-1;
		reconnectoutside = true;
		moveballscript.SetActive (true);
		display = false;
		reconnectinside = true;
	}	
	public virtual void donereconnectstartgamecase4 (string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, float[] sposx, float[] sposy, int[] singame, bool[] ssmallball, bool[] sbigball, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int snbih, int[] slocalbih, bool sselectballforfirstplayer, bool sselectballforsecondplayer, bool sendgameplayer1, bool sendgameplayer2, bool sisselectball, int slocalballfirsttouch, bool localnewballinhole, bool localball0inhole, bool localball8inhole, int localnumberballinwall, bool localsmallballinwall, bool localbigballinwall, int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int userid2, string nick2, string name2, long xp2, int login2)
	{
	}
	/// <summary>
	/// Of its arguments, only the time and hasshoted are used. A time of 0 asks the timeline to
	/// reset, and mupdate signals the ball scripts that restored data is ready.
	/// </summary>
	public virtual void donereconnectstartgamecase2 (string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, bool hasshoted, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int idstick1, int userid2, string nick2, string name2, long xp2, int login2, int idstick2, int isaftershot, double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey, int[] np, double[] na, long vip1, long vip2)
	{
		timeremain = sxtimeline;
		if (timeremain == 0) {
			EightBallTimeLine.resettimeline=true;
		}
		if(!hasshoted){
			isfirsttimeactive=true;
		}
		mupdate=true;
	}
	/// <summary>
	/// Stores the restored positions and time and clears isfirsttimeactive. mupdate tells the ball
	/// scripts to apply them.
	/// </summary>
	public virtual void donereconnectstartgame (string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, double[] sposx, double[] sposy, int[] singame, bool[] ssmallball, bool[] sbigball, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int snbih, int[] slocalbih, bool sselectballforfirstplayer, bool sselectballforsecondplayer, bool sendgameplayer1, bool sendgameplayer2, bool sisselectball, int slocalballfirsttouch, bool localfirstcontactinwall, bool localnewballinhole, bool localball0inhole, bool localball8inhole, int localnumberballinwall, bool localsmallballinwall, bool localbigballinwall, bool localselectholehasball, bool localselectholehasbigball, bool localselectholehassmallball, int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int idstick1, int userid2, string nick2, string name2, long xp2, int login2, int idstick2, int isaftershot, double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey, int hshr, bool ishr, long vip1, long vip2)
	{
		myposx = sposx;
		myposy = sposy;
		timeremain = sxtimeline;

		isfirsttimeactive = false;
		if(timeremain ==0)
		{
			EightBallTimeLine.resettimeline=true;
		}
		mupdate = true;
	}	
		
	/// <summary>
	/// A called pocket is accepted only for the current turn number, so a late message from an
	/// earlier turn is dropped.
	/// </summary>
	public virtual void donecallhole (int i, int tn)
	{
		if (tn == EightBallClientGamePlay.turnnum) {
			CallHoleRecv.holewillbecall = i;
			CallHoleRecv.isrecv = true;
		}
	}	
	/// <summary>
	/// Picks the table atlas, sprite and cue background. Non-tournament play (tourId below 0) uses
	/// table.tourid 0 to 8, while tournament play uses tourId. Branches are tested in order and the
	/// first match wins; for example, tourId 10 selects table2 with st_bg1. With no match, the art
	/// is left as it was.
	/// </summary>
	private void veban()
	{
		if ((ShareNetWork.player.table.tourid == 0 && ShareNetWork.player.tourId < 0)|| ShareNetWork.player.tourId == 0) {
			table.GetComponent<UISprite>().atlas=a1;
			table.GetComponent<UISprite>().spriteName="table1";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg0;
		} else if ((ShareNetWork.player.table.tourid == 1 && ShareNetWork.player.tourId < 0) || ShareNetWork.player.tourId == 10) {
			table.GetComponent<UISprite>().atlas=a1;
			table.GetComponent<UISprite>().spriteName="table2";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg1;
		} else if ((ShareNetWork.player.table.tourid == 2 && ShareNetWork.player.tourId < 0)|| ShareNetWork.player.tourId == 1) {
			table.GetComponent<UISprite>().atlas=a2;
			table.GetComponent<UISprite>().spriteName="table3";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg2;
		} else if ((ShareNetWork.player.table.tourid == 3 && ShareNetWork.player.tourId < 0)|| ShareNetWork.player.tourId == 2) {
			table.GetComponent<UISprite>().atlas=a2;
			table.GetComponent<UISprite>().spriteName="table4";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg3;
		} else if ((ShareNetWork.player.table.tourid == 4 && ShareNetWork.player.tourId < 0)|| ShareNetWork.player.tourId == 3) {
			table.GetComponent<UISprite>().atlas=a3;
			table.GetComponent<UISprite>().spriteName="table5";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg4;
		}else if ((ShareNetWork.player.table.tourid == 5 && ShareNetWork.player.tourId < 0)|| ShareNetWork.player.tourId == 10) {
			table.GetComponent<UISprite>().atlas=a4;
			table.GetComponent<UISprite>().spriteName="table7";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg6;
		}else if ((ShareNetWork.player.table.tourid == 6 && ShareNetWork.player.tourId < 0) || ShareNetWork.player.tourId == 4) {
			table.GetComponent<UISprite>().atlas=a4;
			table.GetComponent<UISprite>().spriteName="table8";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg7;
		}else if ((ShareNetWork.player.table.tourid == 7 && ShareNetWork.player.tourId < 0) || ShareNetWork.player.tourId == 10) {
			table.GetComponent<UISprite>().atlas=a5;
			table.GetComponent<UISprite>().spriteName="table9";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg8;
		}else if ((ShareNetWork.player.table.tourid == 8 && ShareNetWork.player.tourId < 0)){
			table.GetComponent<UISprite>().atlas=a5;
			table.GetComponent<UISprite>().spriteName="table9";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg8;
		}
	}	
	/// <summary>
	/// Ignores calls within 3 seconds of the last profile request and sets window flags for dialog
	/// 4. It resets every dialog field to a placeholder so stale data from a previous profile never
	/// shows. It then requests the local player's profile and opens the dialog, with the add-friend
	/// button hidden.
	/// </summary>
	public void CallInfoYou()
	{
		if (callinfolasttime > 0 && Time.time - callinfolasttime < 3) {
			return;
		}
		callinfolasttime = Time.time;
		WindownControl.setwinclose (4);
		WindownControl.setonwinflag (4);
		
		sProAvatar.GetComponent<UI2DSprite> ().sprite2D =spritedefalut;
		tvname.GetComponent<UILabel> ().text = string.Empty;
		tvlevel.GetComponent<UILabel> ().text = "1";
		tvachi.GetComponent<UILabel> ().text = ShareNetWork.getAchievement (0);
		sproStick.GetComponent<UISprite> ().spriteName = "1_tieu_chuan";
		totalball.GetComponent<UILabel> ().text = string.Empty;
		tilethang.GetComponent<UILabel> ().text = string.Empty;
		win.GetComponent<UILabel> ().text = string.Empty;
		wintour.GetComponent<UILabel> ().text = string.Empty;
		winconsec.GetComponent<UILabel> ().text = string.Empty;
		
		moneyearn.GetComponent<TextMesh> ().text = "0";
		chipmoneyearn.transform.position = new Vector3(moneyearn.transform.position.x + moneyearn.GetComponent<Renderer>().bounds.size.x+0.4f,chipmoneyearn.transform.position.y,chipmoneyearn.transform.position.z);
		moneymax.GetComponent<TextMesh> ().text = "0";
		chipmoneymax.transform.position = new Vector3(moneymax.transform.position.x + moneymax.GetComponent<Renderer>().bounds.size.x+0.4f,chipmoneymax.transform.position.y,chipmoneymax.transform.position.z);
		moneywin.GetComponent<TextMesh> ().text = "0";
		chipmoneywin.transform.position = new Vector3(moneywin.transform.position.x + moneywin.GetComponent<Renderer>().bounds.size.x+0.4f,chipmoneywin.transform.position.y,chipmoneywin.transform.position.z);
		
		sstarinfo.GetComponent<UISprite>().spriteName="star";
		shuyhieuvietnam.GetComponent<UISprite>().spriteName="thanhtich_vietnam_no";
		tvnumhuyhieuvietnam.GetComponent<UILabel> ().text = string.Empty;
		shuyhieuchina.GetComponent<UISprite>().spriteName="thanhtich_china_no";
		tvnumhuyhieuchina.GetComponent<UILabel> ().text = string.Empty;
		shuyhieuindia.GetComponent<UISprite>().spriteName="thanhtich_india_no";
		tvnumhuyhieuindia.GetComponent<UILabel> ().text = string.Empty;
		shuyhieugerman.GetComponent<UISprite>().spriteName="thanhtich_german_no";
		tvnumhuyhieugerman.GetComponent<UILabel> ().text = string.Empty;
		shuyhieuamerica.GetComponent<UISprite>().spriteName="thanhtich_america_no";
		tvnumhuyhieuamerica.GetComponent<UILabel> ().text = string.Empty;
		
		saddfriend.SetActive(false);

		// Both ints are the local user id: the sender and the profile being asked for.
		Message m = new Message (80);
		myIO.writeInt (ShareNetWork.player.userid, m);
		myIO.writeInt (ShareNetWork.player.userid, m);
		ShareNetWork.session.itsMessenger.setGetProfileGamePlayListener (this);
		ShareNetWork.session.sendMessageUDP (m, 1);
		FrameInfo.SetActive (true);
	}
	/// <summary>
	/// Works the same way as CallInfoYou but asks for the opponent's profile. The add-friend button
	/// is shown only when the friends list exists and does not contain the opponent's nick. When
	/// the list is null, the button keeps its previous state.
	/// </summary>
	public void CallInfoOther()
	{
		if (callinfolasttime > 0 && Time.time - callinfolasttime < 3) {
			return;
		}
		callinfolasttime = Time.time;
		WindownControl.setwinclose (4);
		WindownControl.setonwinflag (4);

		sProAvatar.GetComponent<UI2DSprite> ().sprite2D =spritedefalut;
		tvname.GetComponent<UILabel> ().text = string.Empty;
		tvlevel.GetComponent<UILabel> ().text = "1";
		tvachi.GetComponent<UILabel> ().text = ShareNetWork.getAchievement (0);
		sproStick.GetComponent<UISprite> ().spriteName = "1_tieu_chuan";
		totalball.GetComponent<UILabel> ().text = string.Empty;
		tilethang.GetComponent<UILabel> ().text = string.Empty;
		win.GetComponent<UILabel> ().text = string.Empty;
		winconsec.GetComponent<UILabel> ().text = string.Empty;
		wintour.GetComponent<UILabel> ().text = string.Empty;
		moneyearn.GetComponent<TextMesh> ().text = "0";
		chipmoneyearn.transform.position = new Vector3(moneyearn.transform.position.x + moneyearn.GetComponent<Renderer>().bounds.size.x+0.4f,chipmoneyearn.transform.position.y,chipmoneyearn.transform.position.z);
		moneymax.GetComponent<TextMesh> ().text = "0";
		chipmoneymax.transform.position = new Vector3(moneymax.transform.position.x + moneymax.GetComponent<Renderer>().bounds.size.x+0.4f,chipmoneymax.transform.position.y,chipmoneymax.transform.position.z);
		moneywin.GetComponent<TextMesh> ().text = "0";
		chipmoneywin.transform.position = new Vector3(moneywin.transform.position.x + moneywin.GetComponent<Renderer>().bounds.size.x+0.4f,chipmoneywin.transform.position.y,chipmoneywin.transform.position.z);
		
		sstarinfo.GetComponent<UISprite>().spriteName="star";
		shuyhieuvietnam.GetComponent<UISprite>().spriteName="thanhtich_vietnam_no";
		tvnumhuyhieuvietnam.GetComponent<UILabel> ().text = string.Empty;
		shuyhieuchina.GetComponent<UISprite>().spriteName="thanhtich_china_no";
		tvnumhuyhieuchina.GetComponent<UILabel> ().text = string.Empty;
		shuyhieuindia.GetComponent<UISprite>().spriteName="thanhtich_india_no";
		tvnumhuyhieuindia.GetComponent<UILabel> ().text = string.Empty;
		shuyhieugerman.GetComponent<UISprite>().spriteName="thanhtich_german_no";
		tvnumhuyhieugerman.GetComponent<UILabel> ().text = string.Empty;
		shuyhieuamerica.GetComponent<UISprite>().spriteName="thanhtich_america_no";
		tvnumhuyhieuamerica.GetComponent<UILabel> ().text = string.Empty;
		
		Message m = new Message (80);
		myIO.writeInt (ShareNetWork.player.userid, m);
		myIO.writeInt (ShareNetWork.player.table.sale.userid, m);
		ShareNetWork.session.itsMessenger.setGetProfileGamePlayListener (this);
		ShareNetWork.session.sendMessageUDP (m, 1);
		
		FrameInfo.SetActive (true);		
		if (ShareNetWork.player.vFriends != null) {
			saddfriend.SetActive (false);
			for (int i = 0; i < ShareNetWork.player.vFriends.Count; i++)
			{
				if (ShareNetWork.player.vFriends[i].nick.Equals(ShareNetWork.player.table.sale.nick))
				{
					return;
				}
			}			
			saddfriend.SetActive (true);
		}
	}	
	/// <summary>
	/// Passing true also clears the window flag. Update passes false when WindownControl has
	/// already closed the window.
	/// </summary>
	public void callclosedialoginfo(bool b)
	{
		FrameInfo.SetActive (false);
		if (b) {
			WindownControl.setoffwinflag ();
		}
	}
	/// <summary>
	/// Button entry point that closes the dialog and clears the window flag.
	/// </summary>
	public void CallCloseDialogInfo()
	{
		callclosedialoginfo (true);
	}
	/// <summary>
	/// Profile values stored by doneprofile and read by Update when isviewprofile is set.
	/// </summary>
	bool isviewprofile;
	int useridview;
	long nummoneymax, nummoneyearn, numbestmoney, numtotalball, numachievement,vip;
	int numwin, numtotal, numwinconsec, numwintour, numtotaltour;
	int numdanhhieuvietnam;
	int	numdanhhieuchina;
	int	numdanhhieuindia;
	int	numdanhhieugerman;
	int	numdanhhieuamerica;

	/// <summary>
	/// Called by the messenger. It only stores values and sets isviewprofile; the dialog is filled
	/// on the next Update. The badge counts come from ShareNetWork.getsohuyhieumodeplayer with mode
	/// indexes 0 to 4.
	/// </summary>
	public virtual void doneprofile (int userid, long moneymax, long moneyearn, long bestmoney, long totalball, long achi, int win, int total, int winconsec, int wtour, int ttour, long vip, int numwinvietnam, int numwinchina, int numwinindia, int numwingerman, int numwinamerica)
	{
		useridview=userid;
		nummoneymax=moneymax;
		nummoneyearn=moneyearn;
		numbestmoney=bestmoney;
		numtotalball=totalball;
		numachievement=achi;
		numwin=win;
		// Stored one below the reported total; this is the divisor for the win rate shown in
		// Update.
		numtotal=total-1;
		numwinconsec=winconsec;
		numwintour = wtour;
		numtotaltour = ttour;
		this.vip = vip;
		numdanhhieuvietnam=ShareNetWork.getsohuyhieumodeplayer(0,numwinvietnam);
		numdanhhieuchina=ShareNetWork.getsohuyhieumodeplayer(1,numwinchina);
		numdanhhieuindia=ShareNetWork.getsohuyhieumodeplayer(2,numwinindia);
		numdanhhieugerman=ShareNetWork.getsohuyhieumodeplayer(3,numwingerman);
		numdanhhieuamerica=ShareNetWork.getsohuyhieumodeplayer(4,numwinamerica);
		isviewprofile=true;
	}

	bool isaddfriend;
	string messaddfriend;

	/// <summary>
	/// Stores the server's reply text for Update to queue, then hides the button.
	/// </summary>
	public virtual void doneaddfriend (string mess)
	{
		isaddfriend = true;
		messaddfriend = mess;
	}	
	/// <summary>
	/// Shooter flag copied from ShareNetWork.shoot by donestartgame and read when isstartgame is
	/// applied.
	/// </summary>
	bool willshoot;
	/// <summary>
	/// Time of the last TCP heartbeat; -1 forces one on the next frame.
	/// </summary>
	float lasttimetcpsyn;
	private int useridxinthua;
	private string messxinthua;
	/// <summary>
	/// OnEnable sets this half a second before the current time.
	/// </summary>
	public float timelayudp;
	private float dongbonetsign;
	private float timethienthongbaonet;
	private float lasttimeudpsyn;
	/// <summary>
	/// Start time of the current UDP burst, updated each second; -1 when no burst is running.
	/// </summary>
	private float timeguithem105;
	/// <summary>
	/// Packets sent in the current burst; reaching 4 ends it.
	/// </summary>
	private int guithem105;
	private float lastsendtest;
	private int isendtest;
	private bool issendtest;
	
}
