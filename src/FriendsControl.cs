/*
 * Shows the player's friend list and lets the player invite a friend into one of eight priced
 * rooms, open a friend's profile, or remove the friend whose profile is open. The list lives in
 * ShareNetWork.player.vFriends. A web request fills it once and later visits reuse it, and
 * calldrawfriends turns it into one prefab row per friend. Server requests go out as numbered
 * Message objects over the session's UDP channel, with this object registered as the listener for
 * each reply. The listener callbacks only store data and raise private flags, and Update applies
 * them to the UI on a later frame. Update also sends message 105 every two seconds and compares
 * ShareNetWork.gui105, which it increments, with ShareNetWork.nhan105.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityPluginForWindowsPhone;

public class FriendsControl : MonoBehaviour, addfriendListener, inviteplayListener, profilegameplayListener
{
	public GameObject camInfoFriend;

	public GameObject ScrollBarBanbe;

	public GameObject GridBanbe;

	public GameObject itembanbe;

	public GameObject tvemptyfriend;

	/// <summary>
	/// Room picker, shown when ShareNetWork.iscallsendinvite is raised; closeDialog hides it again
	/// and brings back FrameFriends.
	/// </summary>
	public GameObject DialogInvite;

	public GameObject FrameFriends;

	public GameObject sStatusOnline;

	/// <summary>
	/// Room buttons from Jakarta to Monaco keep their scene state until Update enables the ones
	/// whose level requirement the player meets.
	/// </summary>
	public GameObject sinvitejakatar;

	public GameObject sinvitemoscow;

	public GameObject sinvitelasvegas;

	public GameObject sinvitetokyo;

	public GameObject sinvitelondon;

	public GameObject sinvitemonaco;

	public GameObject FrameInfo;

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

	public Sprite spritedefalut;

	/// <summary>
	/// Entry-fee captions for the rooms, all set to the same localized text in Start.
	/// </summary>
	public UILabel tventryfreehanoi;

	public UILabel tventryfreejakatar;

	public UILabel tventryfreemoscow;

	public UILabel tventryfreelasvegas;

	public UILabel tventryfreetokyo;

	public UILabel tventryfreelondon;

	public UILabel tventryfreemonaco;

	public UILabel tventryfreehcm;

	/// <summary>
	/// Price labels for the seven rooms at indexes 0 to 6 of ShareNetWork.moneysimple; the HCM room
	/// has no label here, and CallInviteHCM uses a fixed price of 10000.
	/// </summary>
	public UILabel tvmoneyhanoi;

	public UILabel tvmoneyjakatar;

	public UILabel tvmoneymoscow;

	public UILabel tvmoneylasvegas;

	public UILabel tvmoneytokyo;

	public UILabel tvmoneylondon;

	public UILabel tvmoneymonaco;

	/// <summary>
	/// Raised by onlinefriend; Update clears it, closes the picker and shows the waiting message.
	/// </summary>
	private bool isinvitesucess;

	/// <summary>
	/// Raised by offlinefriend along with deviceidofffriend and simpleofffriend; Update then posts
	/// a push request for that device.
	/// </summary>
	private bool isinviteofflinefriend;

	/// <summary>
	/// Raised by exceptioninvitefriend along with messexceptioninvite; Update shows that text.
	/// </summary>
	private bool isexceptioninvitefriend;

	/// <summary>
	/// True while the profile panel is open, so Back and Escape close the panel instead of leaving
	/// the scene.
	/// </summary>
	private bool isdialogviewfriend;

	/// <summary>
	/// Raised by doneaddfriend; Update then closes the profile panel, redraws the list and shows
	/// messaddfriend.
	/// </summary>
	private bool isaddfriend;

	private string deviceidofffriend;

	private string messexceptioninvite;

	private string messaddfriend;

	private int simpleofffriend;

	/// <summary>
	/// Time of the last message 105; -1 makes the first Update send one at once.
	/// </summary>
	private float lasttimeudpsyn;

	/// <summary>
	/// Row objects created by calldrawfriends, kept so the next redraw can destroy them.
	/// </summary>
	private ArrayList arrItemBanbe;

	public GoogleAnalyticsV3 sgoogleanalytics;

	private int useridview;

	/// <summary>
	/// Profile values stored by doneprofile and drawn by Update once isviewprofile is raised.
	/// </summary>
	private long nummoneymax;

	private long nummoneyearn;

	private long numbestmoney;

	private long numtotalball;

	private long numachievement;

	private long vip;

	private int numwin;

	private int numtotal;

	private int numwinconsec;

	private int numwintour;

	private int numtotaltour;

	/// <summary>
	/// Badge counts for modes 0 to 4 from ShareNetWork.getsohuyhieumodeplayer; a count of zero
	/// leaves the greyed badge that the panel reset put in place.
	/// </summary>
	private int numdanhhieuvietnam;

	private int numdanhhieuchina;

	private int numdanhhieuindia;

	private int numdanhhieugerman;

	private int numdanhhieuamerica;

	/// <summary>
	/// Raised by doneprofile; Update fills the profile panel once and then clears it.
	/// </summary>
	private bool isviewprofile;

	/// <summary>
	/// Fills the fee and price labels and resets the shared invite and sync state. It then draws
	/// from the cached friend list, or fetches the list when that cache is not ready.
	/// </summary>
	private void Start()
	{
		ListAudio.numsound.Add("100");
		tventryfreehanoi.text = LanguageScene.entryfee;
		tventryfreejakatar.text = LanguageScene.entryfee;
		tventryfreemoscow.text = LanguageScene.entryfee;
		tventryfreelasvegas.text = LanguageScene.entryfee;
		tventryfreetokyo.text = LanguageScene.entryfee;
		tventryfreelondon.text = LanguageScene.entryfee;
		tventryfreemonaco.text = LanguageScene.entryfee;
		tventryfreehcm.text = LanguageScene.entryfee;
		tvmoneyhanoi.text = string.Empty + ShareNetWork.moneysimple[0];
		tvmoneyjakatar.text = string.Empty + ShareNetWork.moneysimple[1];
		tvmoneymoscow.text = string.Empty + ShareNetWork.moneysimple[2];
		tvmoneylasvegas.text = string.Empty + ShareNetWork.moneysimple[3];
		tvmoneytokyo.text = string.Empty + ShareNetWork.moneysimple[4];
		tvmoneylondon.text = string.Empty + ShareNetWork.moneysimple[5];
		tvmoneymonaco.text = string.Empty + ShareNetWork.moneysimple[6];
		sgoogleanalytics.LogScreen("Friend scene");
		ShareNetWork.iskhongdongbomoichoibanbenua = false;
		isviewprofile = false;
		isdialogviewfriend = false;
		isaddfriend = false;
		ShareNetWork.isdonefindplayervirtual = false;
		ShareNetWork.iscalldrawiconpublicinvite = true;
		lasttimeudpsyn = -1f;
		// Both counters start at zero, so the gap test in Update begins fresh in this scene.
		ShareNetWork.gui105 = (ShareNetWork.nhan105 = 0);
		isinvitesucess = (isinviteofflinefriend = (isexceptioninvitefriend = false));
		arrItemBanbe = new ArrayList();
		ShareNetWork.useridfriendinvite = 0;
		ShareNetWork.iscallsendinvite = false;
		// The cache is used only when the list is non-null and ShareNetWork.isloadfriend is set;
		// either a null list or a false flag leads to a new fetch.
		if (ShareNetWork.player.vFriends != null && ShareNetWork.isloadfriend)
		{
			calldrawfriends();
		}
		else
		{
			StartCoroutine(readfrienddatahtml("http://203.0.113.10:8080/WSMobile/webresources/generic/GetListFriendsOldVer"));
		}
	}

	private void OnDisable()
	{
		if (ShareNetWork.icurrscene != 13)
		{
			ShareNetWork.icurrscene = 10;
		}
	}

	/// <summary>
	/// Posts the player's nick, reads the reply as a JSON array of friend objects and rebuilds
	/// ShareNetWork.player.vFriends from it. The list is replaced before the request is sent, so on
	/// a network error it stays empty, nothing is drawn and ShareNetWork.isloadfriend is left
	/// unchanged. A field that fails to convert throws, which ends the coroutine with the list only
	/// partly filled.
	/// </summary>
	private IEnumerator readfrienddatahtml(string url)
	{
		ShareNetWork.player.vFriends = new List<UnityPluginForWindowsPhone.friends>();
		WWWForm post = new WWWForm();
		post.AddField("nick", ShareNetWork.player.nick);
		WWW www = new WWW(url, post);
		yield return www;
		if (www.error == null)
		{
			Debug.Log(www.text);
			JsonData jsonMaps = JsonMapper.ToObject(www.text);
			for (int i = 0; i < jsonMaps.Count; i++)
			{
				int userid = Convert.ToInt32(jsonMaps[i]["userId"].ToString());
				// A friend whose name is null gets VN.khach followed by the user id, so user 42
				// shows as that prefix plus "42".
				ShareNetWork.player.vFriends.Add(new UnityPluginForWindowsPhone.friends(userid, jsonMaps[i]["nick"].ToString(), (jsonMaps[i]["name"] != null) ? jsonMaps[i]["name"].ToString() : (UnityPluginForWindowsPhone.VN.khach + userid), Convert.ToInt64(jsonMaps[i]["xp"].ToString()), Convert.ToInt64(jsonMaps[i]["achievement"].ToString()), Convert.ToInt32(jsonMaps[i]["iLogin"].ToString()), Convert.ToInt64(jsonMaps[i]["vip"].ToString())));
			}
			ShareNetWork.isloadfriend = true;
			// calldrawfriends also shows the empty-list label when there are zero friends.
			calldrawfriends();
		}
		else
		{
			Debug.Log("ERROR: " + www.error);
		}
	}

	/// <summary>
	/// On resume both counters are zeroed, so the gap test in Update starts over after the pause.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus)
		{
			ShareNetWork.gui105 = (ShareNetWork.nhan105 = 0);
		}
	}

	/// <summary>
	/// Sends message 90 with the player's id, a zero byte and the nick of the friend whose profile
	/// is open. The reply reaches doneaddfriend, and Update then closes the panel and redraws the
	/// list from vFriends as it stands at that point.
	/// </summary>
	public void CallUnFriend()
	{
		Message message = new Message(90);
		myIO.writeInt(ShareNetWork.player.userid, message);
		myIO.writeByte(0, message);
		myIO.writeString(ShareNetWork.nickviewthongtinfriend, message);
		ShareNetWork.session.itsMessenger.setAddFriendListener(this);
		ShareNetWork.session.sendMessageUDP(message, 1);
	}

	/// <summary>
	/// Rebuilds the rows from scratch. It sets the scroll bar value to 0, destroys the old rows,
	/// and parents one itembanbe copy per friend to GridBanbe.
	/// </summary>
	private void calldrawfriends()
	{
		ScrollBarBanbe.GetComponent<UIScrollBar>().value = 0f;
		for (int j = 0; j < arrItemBanbe.Count; j++)
		{
			UnityEngine.Object.Destroy(arrItemBanbe[j] as GameObject);
		}
		arrItemBanbe.Clear();
		if (ShareNetWork.player.vFriends.Count > 0)
		{
			tvemptyfriend.SetActive(false);
			for (int i = 0; i < ShareNetWork.player.vFriends.Count; i++)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(itembanbe);
				gameObject.name = "itembanbe" + i;
				gameObject.transform.parent = GridBanbe.transform;
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				// arrItemBanbe.Count equals i at this point, so rows sit 65 units apart going
				// down: the third friend (i = 2) lands at y = -130.
				gameObject.transform.localPosition = new Vector3(0f, -arrItemBanbe.Count * 65, 0f);
				arrItemBanbe.Add(gameObject);
				// Appends the row index to the name of the row's invite child, so each button has
				// a distinct name, such as sinviteplay2.
				gameObject.transform.Find("sinviteplay").gameObject.name = "sinviteplay" + i;
				gameObject.transform.Find("tvnumber").gameObject.GetComponent<UILabel>().text = string.Empty + (i + 1);
				GameObject gameObject2 = gameObject.transform.Find("sstar").gameObject;
				// VIP tiers 0 to 5 each pick a star sprite; any other value keeps the prefab's
				// sprite.
				if (ShareNetWork.getVip(ShareNetWork.player.vFriends[i].vip) == 0)
				{
					gameObject2.GetComponent<UISprite>().spriteName = "star";
				}
				else if (ShareNetWork.getVip(ShareNetWork.player.vFriends[i].vip) == 1)
				{
					gameObject2.GetComponent<UISprite>().spriteName = "star_1bronze";
				}
				else if (ShareNetWork.getVip(ShareNetWork.player.vFriends[i].vip) == 2)
				{
					gameObject2.GetComponent<UISprite>().spriteName = "star_2silver";
				}
				else if (ShareNetWork.getVip(ShareNetWork.player.vFriends[i].vip) == 3)
				{
					gameObject2.GetComponent<UISprite>().spriteName = "star_3Gold";
				}
				else if (ShareNetWork.getVip(ShareNetWork.player.vFriends[i].vip) == 4)
				{
					gameObject2.GetComponent<UISprite>().spriteName = "star_4Diamond";
				}
				else if (ShareNetWork.getVip(ShareNetWork.player.vFriends[i].vip) == 5)
				{
					gameObject2.GetComponent<UISprite>().spriteName = "star_5Platinum";
				}
				gameObject.transform.Find("tvname").gameObject.GetComponent<UILabel>().text = string.Empty + ShareNetWork.thugonten(ShareNetWork.player.vFriends[i].name);
				gameObject.transform.Find("tvlevel").gameObject.GetComponent<UILabel>().text = string.Empty + ShareNetWork.getLevel(ShareNetWork.player.vFriends[i].xp);
				gameObject.transform.Find("tvachievement").gameObject.GetComponent<UILabel>().text = string.Empty + ShareNetWork.getAchievement(ShareNetWork.player.vFriends[i].achievement);
				// A picture is fetched by nick only for friends whose ilogin is 1; the others keep
				// the prefab's avatar.
				if (ShareNetWork.player.vFriends[i].ilogin == 1)
				{
					StartCoroutine(LoadAvatarFriend(ShareNetWork.player.vFriends[i].nick, gameObject.transform.Find("savatar").gameObject));
				}
			}
		}
		else
		{
			tvemptyfriend.SetActive(true);
		}
	}

	/// <summary>
	/// Downloads a 145 by 145 picture from the Facebook Graph picture URL for the given id, loads
	/// it into a texture and replaces the row's sprite. The new sprite reuses the old sprite's
	/// rect.
	/// </summary>
	private IEnumerator LoadAvatarFriend(string uid, GameObject savatar)
	{
		WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
		yield return url;
		Texture2D textFb = new Texture2D(145, 145, TextureFormat.DXT1, false);
		url.LoadImageIntoTexture(textFb);
		UI2DSprite component = savatar.GetComponent<UI2DSprite>();
		component.sprite2D = Sprite.Create(textFb, component.sprite2D.rect, new Vector2(0.5f, 0.5f));
	}

	/// <summary>
	/// Back action shared by the button and Escape. With the profile panel open it only closes the
	/// panel. Otherwise it leaves the scene: to Game with ShareNetWork.iGameOver set to 2 when
	/// ShareNetWork.icurrscene is 5, else to Info.
	/// </summary>
	public void CallBack()
	{
		ListAudio.numsound.Add("3");
		if (!isdialogviewfriend)
		{
			if (ShareNetWork.icurrscene == 5)
			{
				ShareNetWork.iGameOver = 2;
				AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
			}
			else
			{
				AutoFade.LoadLevel("Info", 0.5f, 0.2f, Color.clear);
			}
		}
		else
		{
			CallCloseDialogViewFriend();
		}
	}

	/// <summary>
	/// Also shows GridBanbe again, which Update hid when the panel opened.
	/// </summary>
	public void CallCloseDialogViewFriend()
	{
		isdialogviewfriend = false;
		FrameInfo.SetActive(false);
		GridBanbe.SetActive(true);
		camInfoFriend.SetActive(false);
	}

	/// <summary>
	/// Each CallInvite method sends message 88 with the player's id, a room byte and
	/// ShareNetWork.useridfriendinvite, and registers this object for the reply. This one uses room
	/// byte 7 and a fixed price of 10000, and checks no level. With enough money but no friend id
	/// set (0), nothing is sent and no message is shown.
	/// </summary>
	public void CallInviteHCM()
	{
		if (ShareNetWork.player.moneys >= 10000 && ShareNetWork.useridfriendinvite > 0)
		{
			Message message = new Message(88);
			myIO.writeInt(ShareNetWork.player.userid, message);
			myIO.writeByte(7, message);
			myIO.writeInt(ShareNetWork.useridfriendinvite, message);
			ShareNetWork.session.itsMessenger.setInvitedPlayListener(this);
			ShareNetWork.session.sendMessageUDP(message, 1);
		}
		else if (ShareNetWork.player.moneys < 10000)
		{
			callmessage(VN.bankhongdutienthamgia);
		}
	}

	/// <summary>
	/// Room byte 0, priced by ShareNetWork.moneysimple[0]; only a money shortfall produces a
	/// message here.
	/// </summary>
	public void CallInviteHaNoi()
	{
		Debug.Log(ShareNetWork.useridfriendinvite);
		if (ShareNetWork.player.moneys >= ShareNetWork.moneysimple[0] && ShareNetWork.useridfriendinvite > ShareNetWork.levelrequire[0])
		{
			Message message = new Message(88);
			myIO.writeInt(ShareNetWork.player.userid, message);
			myIO.writeByte(0, message);
			myIO.writeInt(ShareNetWork.useridfriendinvite, message);
			ShareNetWork.session.itsMessenger.setInvitedPlayListener(this);
			ShareNetWork.session.sendMessageUDP(message, 1);
		}
		else if (ShareNetWork.player.moneys < ShareNetWork.moneysimple[0])
		{
			callmessage(VN.bankhongdutienthamgia);
		}
	}

	/// <summary>
	/// Room byte 1. Sending needs enough money, a friend id, and both players at
	/// ShareNetWork.levelrequire[1], where the friend's level is computed from
	/// ShareNetWork.xpfriendinvite. On failure, the first unmet test in the order money, own level,
	/// friend level picks the message. A player with money but too low a level sees
	/// bankhongducapdothamgia even if the friend is also too low.
	/// </summary>
	public void CallInviteJakatar()
	{
		if (ShareNetWork.player.moneys >= ShareNetWork.moneysimple[1] && ShareNetWork.useridfriendinvite > 0 && ShareNetWork.player.getLevel() >= ShareNetWork.levelrequire[1] && ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) >= ShareNetWork.levelrequire[1])
		{
			Message message = new Message(88);
			myIO.writeInt(ShareNetWork.player.userid, message);
			myIO.writeByte(1, message);
			myIO.writeInt(ShareNetWork.useridfriendinvite, message);
			ShareNetWork.session.itsMessenger.setInvitedPlayListener(this);
			ShareNetWork.session.sendMessageUDP(message, 1);
		}
		else if (ShareNetWork.player.moneys < ShareNetWork.moneysimple[1])
		{
			callmessage(VN.bankhongdutienthamgia);
		}
		else if (ShareNetWork.player.getLevel() < ShareNetWork.levelrequire[1])
		{
			callmessage(VN.bankhongducapdothamgia);
		}
		else if (ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) < ShareNetWork.levelrequire[1])
		{
			callmessage(VN.doithukhongducapdothamgia);
		}
	}

	/// <summary>
	/// Same checks and order as CallInviteJakatar, with index 2 for the price, the level and the
	/// room byte.
	/// </summary>
	public void CallInviteMoscow()
	{
		if (ShareNetWork.player.moneys >= ShareNetWork.moneysimple[2] && ShareNetWork.useridfriendinvite > 0 && ShareNetWork.player.getLevel() >= ShareNetWork.levelrequire[2] && ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) >= ShareNetWork.levelrequire[2])
		{
			Message message = new Message(88);
			myIO.writeInt(ShareNetWork.player.userid, message);
			myIO.writeByte(2, message);
			myIO.writeInt(ShareNetWork.useridfriendinvite, message);
			ShareNetWork.session.itsMessenger.setInvitedPlayListener(this);
			ShareNetWork.session.sendMessageUDP(message, 1);
		}
		else if (ShareNetWork.player.moneys < ShareNetWork.moneysimple[2])
		{
			callmessage(VN.bankhongdutienthamgia);
		}
		else if (ShareNetWork.player.getLevel() < ShareNetWork.levelrequire[2])
		{
			callmessage(VN.bankhongducapdothamgia);
		}
		else if (ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) < ShareNetWork.levelrequire[2])
		{
			callmessage(VN.doithukhongducapdothamgia);
		}
	}

	/// <summary>
	/// Same checks and order as CallInviteJakatar, with index 3.
	/// </summary>
	public void CallInviteLasvegas()
	{
		if (ShareNetWork.player.moneys >= ShareNetWork.moneysimple[3] && ShareNetWork.useridfriendinvite > 0 && ShareNetWork.player.getLevel() >= ShareNetWork.levelrequire[3] && ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) >= ShareNetWork.levelrequire[3])
		{
			Message message = new Message(88);
			myIO.writeInt(ShareNetWork.player.userid, message);
			myIO.writeByte(3, message);
			myIO.writeInt(ShareNetWork.useridfriendinvite, message);
			ShareNetWork.session.itsMessenger.setInvitedPlayListener(this);
			ShareNetWork.session.sendMessageUDP(message, 1);
		}
		else if (ShareNetWork.player.moneys < ShareNetWork.moneysimple[3])
		{
			callmessage(VN.bankhongdutienthamgia);
		}
		else if (ShareNetWork.player.getLevel() < ShareNetWork.levelrequire[3])
		{
			callmessage(VN.bankhongducapdothamgia);
		}
		else if (ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) < ShareNetWork.levelrequire[3])
		{
			callmessage(VN.doithukhongducapdothamgia);
		}
	}

	/// <summary>
	/// Same checks and order as CallInviteJakatar, with index 4.
	/// </summary>
	public void CallInviteTokyo()
	{
		if (ShareNetWork.player.moneys >= ShareNetWork.moneysimple[4] && ShareNetWork.useridfriendinvite > 0 && ShareNetWork.player.getLevel() >= ShareNetWork.levelrequire[4] && ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) >= ShareNetWork.levelrequire[4])
		{
			Message message = new Message(88);
			myIO.writeInt(ShareNetWork.player.userid, message);
			myIO.writeByte(4, message);
			myIO.writeInt(ShareNetWork.useridfriendinvite, message);
			ShareNetWork.session.itsMessenger.setInvitedPlayListener(this);
			ShareNetWork.session.sendMessageUDP(message, 1);
		}
		else if (ShareNetWork.player.moneys < ShareNetWork.moneysimple[4])
		{
			callmessage(VN.bankhongdutienthamgia);
		}
		else if (ShareNetWork.player.getLevel() < ShareNetWork.levelrequire[4])
		{
			callmessage(VN.bankhongducapdothamgia);
		}
		else if (ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) < ShareNetWork.levelrequire[4])
		{
			callmessage(VN.doithukhongducapdothamgia);
		}
	}

	/// <summary>
	/// Same checks and order as CallInviteJakatar, with index 5.
	/// </summary>
	public void CallInviteLondon()
	{
		if (ShareNetWork.player.moneys >= ShareNetWork.moneysimple[5] && ShareNetWork.useridfriendinvite > 0 && ShareNetWork.player.getLevel() >= ShareNetWork.levelrequire[5] && ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) >= ShareNetWork.levelrequire[5])
		{
			Message message = new Message(88);
			myIO.writeInt(ShareNetWork.player.userid, message);
			myIO.writeByte(5, message);
			myIO.writeInt(ShareNetWork.useridfriendinvite, message);
			ShareNetWork.session.itsMessenger.setInvitedPlayListener(this);
			ShareNetWork.session.sendMessageUDP(message, 1);
		}
		else if (ShareNetWork.player.moneys < ShareNetWork.moneysimple[5])
		{
			callmessage(VN.bankhongdutienthamgia);
		}
		else if (ShareNetWork.player.getLevel() < ShareNetWork.levelrequire[5])
		{
			callmessage(VN.bankhongducapdothamgia);
		}
		else if (ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) < ShareNetWork.levelrequire[5])
		{
			callmessage(VN.doithukhongducapdothamgia);
		}
	}

	/// <summary>
	/// Same checks and order as CallInviteJakatar, with index 6.
	/// </summary>
	public void CallInviteMonaco()
	{
		if (ShareNetWork.player.moneys >= ShareNetWork.moneysimple[6] && ShareNetWork.useridfriendinvite > 0 && ShareNetWork.player.getLevel() >= ShareNetWork.levelrequire[6] && ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) >= ShareNetWork.levelrequire[6])
		{
			Message message = new Message(88);
			myIO.writeInt(ShareNetWork.player.userid, message);
			myIO.writeByte(6, message);
			myIO.writeInt(ShareNetWork.useridfriendinvite, message);
			ShareNetWork.session.itsMessenger.setInvitedPlayListener(this);
			ShareNetWork.session.sendMessageUDP(message, 1);
		}
		else if (ShareNetWork.player.moneys < ShareNetWork.moneysimple[6])
		{
			callmessage(VN.bankhongdutienthamgia);
		}
		else if (ShareNetWork.player.getLevel() < ShareNetWork.levelrequire[6])
		{
			callmessage(VN.bankhongducapdothamgia);
		}
		else if (ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) < ShareNetWork.levelrequire[6])
		{
			callmessage(VN.doithukhongducapdothamgia);
		}
	}

	/// <summary>
	/// Switches from the room picker back to the friend frame; room buttons enabled when the picker
	/// opened stay enabled.
	/// </summary>
	public void closeDialog()
	{
		FrameFriends.SetActive(true);
		DialogInvite.SetActive(false);
	}

	/// <summary>
	/// Runs the frame's work in a fixed order: Escape, a pending add or remove reply, the gap test,
	/// the periodic send, a pending profile, the open-profile request, the invite picker, then the
	/// invite replies. Escape, the periodic send and the profile draw each return early, so
	/// anything after them waits for a later frame.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			CallBack();
			return;
		}
		if (isaddfriend)
		{
			isaddfriend = false;
			CallCloseDialogViewFriend();
			calldrawfriends();
			callmessage(messaddfriend);
		}
		// gui105 is raised by each send below; once it leads nhan105 by more than 15, dstr3 is set
		// to "con38" and session.setnullUDP is called.
		if (ShareNetWork.gui105 - ShareNetWork.nhan105 > 15)
		{
			ShareNetWork.dstr3 = "con38";
			ShareNetWork.session.setnullUDP();
		}
		// At most one send every two seconds. Returning after the send pushes the rest of this
		// frame's checks, including a pending profile, to the next frame.
		if (lasttimeudpsyn < 0f || Time.time - lasttimeudpsyn > 2f)
		{
			lasttimeudpsyn = Time.time;
			ShareNetWork.gui105++;
			Message message = new Message(105);
			myIO.writeInt(ShareNetWork.player.userid, message);
			myIO.writeByte(1, message);
			ShareNetWork.session.sendMessageUDP(message, 0);
			return;
		}
		// Draws the profile stored by doneprofile; the return at the end leaves every other
		// pending flag for the next frame.
		if (isviewprofile)
		{
			isviewprofile = false;
			if (ShareNetWork.iloginviewthongtinfriend == 1)
			{
				StartCoroutine(GetTextureOther(ShareNetWork.nickviewthongtinfriend, sProAvatar));
			}
			tvname.GetComponent<UILabel>().text = ShareNetWork.nameviewthongtinfriend;
			tvlevel.GetComponent<UILabel>().text = string.Empty + ShareNetWork.levelviewthongtinfriend;
			tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(numachievement);
			// A stick id above zero is both looked up for its image and taken as the online sign;
			// zero or less shows offline and keeps the stick sprite set by the reset.
			if (ShareNetWork.idstickviewfriend > 0)
			{
				sproStick.GetComponent<UISprite>().spriteName = getStickId(ShareNetWork.idstickviewfriend);
				sStatusOnline.GetComponent<UISprite>().spriteName = "online-status";
			}
			else
			{
				sStatusOnline.GetComponent<UISprite>().spriteName = "offline-status";
			}
			if (ShareNetWork.getVip(vip) == 0)
			{
				sstarinfo.GetComponent<UISprite>().spriteName = "star";
			}
			else if (ShareNetWork.getVip(vip) == 1)
			{
				sstarinfo.GetComponent<UISprite>().spriteName = "star_1bronze";
			}
			else if (ShareNetWork.getVip(vip) == 2)
			{
				sstarinfo.GetComponent<UISprite>().spriteName = "star_2silver";
			}
			else if (ShareNetWork.getVip(vip) == 3)
			{
				sstarinfo.GetComponent<UISprite>().spriteName = "star_3Gold";
			}
			else if (ShareNetWork.getVip(vip) == 4)
			{
				sstarinfo.GetComponent<UISprite>().spriteName = "star_4Diamond";
			}
			else if (ShareNetWork.getVip(vip) == 5)
			{
				sstarinfo.GetComponent<UISprite>().spriteName = "star_5Platinum";
			}
			// Badges with a count of zero keep the greyed sprite and empty label set when the
			// panel opened.
			if (numdanhhieuvietnam > 0)
			{
				shuyhieuvietnam.GetComponent<UISprite>().spriteName = "thanhtich_vietnam";
				tvnumhuyhieuvietnam.GetComponent<UILabel>().text = string.Empty + numdanhhieuvietnam;
			}
			if (numdanhhieuchina > 0)
			{
				shuyhieuchina.GetComponent<UISprite>().spriteName = "thanhtich_china";
				tvnumhuyhieuchina.GetComponent<UILabel>().text = string.Empty + numdanhhieuchina;
			}
			if (numdanhhieuindia > 0)
			{
				shuyhieuindia.GetComponent<UISprite>().spriteName = "thanhtich_india";
				tvnumhuyhieuindia.GetComponent<UILabel>().text = string.Empty + numdanhhieuindia;
			}
			if (numdanhhieugerman > 0)
			{
				shuyhieugerman.GetComponent<UISprite>().spriteName = "thanhtich_german";
				tvnumhuyhieugerman.GetComponent<UILabel>().text = string.Empty + numdanhhieugerman;
			}
			if (numdanhhieuamerica > 0)
			{
				shuyhieuamerica.GetComponent<UISprite>().spriteName = "thanhtich_america";
				tvnumhuyhieuamerica.GetComponent<UILabel>().text = string.Empty + numdanhhieuamerica;
			}
			totalball.GetComponent<UILabel>().text = string.Empty + numtotalball;
			// Integer percent of numwin over numtotal, truncated: 3 wins with numtotal 12 gives
			// 25%, and numtotal 0 shows 0% instead of dividing.
			tilethang.GetComponent<UILabel>().text = ((numtotal == 0) ? 0 : (numwin * 100 / numtotal)) + "%";
			win.GetComponent<UILabel>().text = string.Empty + numwin;
			wintour.GetComponent<UILabel>().text = string.Empty + numwintour + "/" + numtotaltour;
			winconsec.GetComponent<UILabel>().text = string.Empty + numwinconsec;
			// Values of one billion or more show as ">" plus the first digit, so 2500000000 shows
			// ">2".
			if (nummoneyearn >= 1000000000)
			{
				string text = string.Empty + nummoneyearn;
				moneyearn.GetComponent<TextMesh>().text = ">" + text.Substring(0, 1);
			}
			else
			{
				moneyearn.GetComponent<TextMesh>().text = string.Empty + nummoneyearn;
			}
			// Moves the chip icon to 0.2 units right of the text's rendered width, so it follows
			// the length of the number.
			chipmoneyearn.transform.position = new Vector3(moneyearn.transform.position.x + moneyearn.GetComponent<Renderer>().bounds.size.x + 0.2f, chipmoneyearn.transform.position.y, chipmoneyearn.transform.position.z);
			if (nummoneymax >= 1000000000)
			{
				string text2 = string.Empty + nummoneymax;
				moneymax.GetComponent<TextMesh>().text = ">" + text2.Substring(0, 1);
			}
			else
			{
				moneymax.GetComponent<TextMesh>().text = string.Empty + nummoneymax;
			}
			chipmoneymax.transform.position = new Vector3(moneymax.transform.position.x + moneymax.GetComponent<Renderer>().bounds.size.x + 0.2f, chipmoneymax.transform.position.y, chipmoneymax.transform.position.z);
			moneywin.GetComponent<TextMesh>().text = string.Empty + numbestmoney;
			chipmoneywin.transform.position = new Vector3(moneywin.transform.position.x + moneywin.GetComponent<Renderer>().bounds.size.x + 0.2f, chipmoneywin.transform.position.y, chipmoneywin.transform.position.z);
			return;
		}
		// Raised through ShareNetWork to open a profile. The panel is reset to blank defaults
		// before message 94 asks for the data, so until a reply arrives it shows defaults rather
		// than the previous friend's values.
		if (ShareNetWork.iscallviewthongtinfriend)
		{
			ShareNetWork.iscallviewthongtinfriend = false;
			isdialogviewfriend = true;
			GridBanbe.SetActive(false);
			camInfoFriend.SetActive(true);
			sProAvatar.GetComponent<UI2DSprite>().sprite2D = spritedefalut;
			sStatusOnline.GetComponent<UISprite>().spriteName = "offline-status";
			sstarinfo.GetComponent<UISprite>().spriteName = "star";
			tvname.GetComponent<UILabel>().text = string.Empty;
			tvlevel.GetComponent<UILabel>().text = "1";
			tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(0L);
			sproStick.GetComponent<UISprite>().spriteName = "1";
			totalball.GetComponent<UILabel>().text = string.Empty;
			tilethang.GetComponent<UILabel>().text = string.Empty;
			win.GetComponent<UILabel>().text = string.Empty;
			wintour.GetComponent<UILabel>().text = string.Empty;
			winconsec.GetComponent<UILabel>().text = string.Empty;
			moneyearn.GetComponent<TextMesh>().text = "0";
			chipmoneyearn.transform.position = new Vector3(moneyearn.transform.position.x + moneyearn.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneyearn.transform.position.y, chipmoneyearn.transform.position.z);
			moneymax.GetComponent<TextMesh>().text = "0";
			chipmoneymax.transform.position = new Vector3(moneymax.transform.position.x + moneymax.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneymax.transform.position.y, chipmoneymax.transform.position.z);
			moneywin.GetComponent<TextMesh>().text = "0";
			chipmoneywin.transform.position = new Vector3(moneywin.transform.position.x + moneywin.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneywin.transform.position.y, chipmoneywin.transform.position.z);
			sstarinfo.GetComponent<UISprite>().spriteName = "star";
			shuyhieuvietnam.GetComponent<UISprite>().spriteName = "thanhtich_vietnam_no";
			tvnumhuyhieuvietnam.GetComponent<UILabel>().text = string.Empty;
			shuyhieuchina.GetComponent<UISprite>().spriteName = "thanhtich_china_no";
			tvnumhuyhieuchina.GetComponent<UILabel>().text = string.Empty;
			shuyhieuindia.GetComponent<UISprite>().spriteName = "thanhtich_india_no";
			tvnumhuyhieuindia.GetComponent<UILabel>().text = string.Empty;
			shuyhieugerman.GetComponent<UISprite>().spriteName = "thanhtich_german_no";
			tvnumhuyhieugerman.GetComponent<UILabel>().text = string.Empty;
			shuyhieuamerica.GetComponent<UISprite>().spriteName = "thanhtich_america_no";
			tvnumhuyhieuamerica.GetComponent<UILabel>().text = string.Empty;
			// Carries the player's id and the viewed friend's id; doneprofile receives the reply.
			Message message2 = new Message(94);
			myIO.writeInt(ShareNetWork.player.userid, message2);
			myIO.writeInt(ShareNetWork.useridviewthongtinfriend, message2);
			ShareNetWork.session.itsMessenger.setGetProfileGamePlayListener(this);
			ShareNetWork.session.sendMessageUDP(message2, 1);
			FrameInfo.SetActive(true);
		}
		// Opens the room picker and enables each button from Jakarta to Monaco whose
		// ShareNetWork.levelrequire the player's own level meets; nothing here turns a button off.
		if (ShareNetWork.iscallsendinvite)
		{
			ShareNetWork.iscallsendinvite = false;
			FrameFriends.SetActive(false);
			long level = ShareNetWork.player.getLevel();
			if (level >= ShareNetWork.levelrequire[1])
			{
				sinvitejakatar.SetActive(true);
			}
			if (level >= ShareNetWork.levelrequire[2])
			{
				sinvitemoscow.SetActive(true);
			}
			if (level >= ShareNetWork.levelrequire[3])
			{
				sinvitelasvegas.SetActive(true);
			}
			if (level >= ShareNetWork.levelrequire[4])
			{
				sinvitetokyo.SetActive(true);
			}
			if (level >= ShareNetWork.levelrequire[5])
			{
				sinvitelondon.SetActive(true);
			}
			if (level >= ShareNetWork.levelrequire[6])
			{
				sinvitemonaco.SetActive(true);
			}
			DialogInvite.SetActive(true);
		}
		// An offline friend gets a push request with its device id and room, and the player sees
		// the same waiting message as for an online friend.
		if (isinviteofflinefriend)
		{
			isinviteofflinefriend = false;
			closeDialog();
			StartCoroutine(sendofffriend(deviceidofffriend, simpleofffriend));
			callmessage(VN.invitesuccessandwaitforyourfriendaccept);
		}
		if (isinvitesucess)
		{
			isinvitesucess = false;
			closeDialog();
			callmessage(VN.invitesuccessandwaitforyourfriendaccept);
		}
		if (isexceptioninvitefriend)
		{
			isexceptioninvitefriend = false;
			callmessage(messexceptioninvite);
		}
	}

	/// <summary>
	/// Same download as LoadAvatarFriend, applied to the profile panel's avatar.
	/// </summary>
	private IEnumerator GetTextureOther(string uid, GameObject avatar)
	{
		WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
		yield return url;
		Texture2D textFbOther = new Texture2D(145, 145, TextureFormat.DXT1, false);
		url.LoadImageIntoTexture(textFbOther);
		UI2DSprite component = avatar.GetComponent<UI2DSprite>();
		component.sprite2D = Sprite.Create(textFbOther, component.sprite2D.rect, new Vector2(0.5f, 0.5f));
	}

	/// <summary>
	/// Searches ShareNetWork.arrStick in order and returns the image name of the first entry with a
	/// matching id, or "1" when none matches.
	/// </summary>
	private string getStickId(int idstick)
	{
		string result = "1";
		for (int i = 0; i < ShareNetWork.arrStick.Count; i++)
		{
			if (idstick == ShareNetWork.arrStick[i].id)
			{
				result = ShareNetWork.arrStick[i].image;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Queues text for MessagePublic by setting its static text and raising its flag.
	/// </summary>
	private void callmessage(string mess)
	{
		MessagePublic.tvmessage = mess;
		MessagePublic.iscallmessage = true;
	}

	/// <summary>
	/// Maps room ids 0 to 6 to display names; any other id, including 7 from CallInviteHCM, falls
	/// through to the last name.
	/// </summary>
	private string getnamesimpleid(int simpleid)
	{
		if (simpleid == 0)
		{
			return "Sydney maria bar";
		}
		if (simpleid == 1)
		{
			return "Jakarta Volcano";
		}
		if (simpleid == 2)
		{
			return "Moscow winter club";
		}
		if (simpleid == 3)
		{
			return "Las Vegas full house";
		}
		if (simpleid == 4)
		{
			return "Tokyo warrior hall";
		}
		if (simpleid == 5)
		{
			return "London Pub";
		}
		if (simpleid == 6)
		{
			return "Monaco Lounge";
		}
		return "ShangHai All In";
	}

	/// <summary>
	/// Posts the sender's name, the friend's device id and the room name to the push endpoint; the
	/// response is not read.
	/// </summary>
	private IEnumerator sendofffriend(string deviceidofffriend, int simpleid)
	{
		WWWForm post = new WWWForm();
		post.AddField("nguoigui", ShareNetWork.player.name);
		post.AddField("deviceId", deviceidofffriend);
		post.AddField("roomname", getnamesimpleid(simpleid));
		WWW www = new WWW("http://203.0.113.10:8080/WSMobile/webresources/notification/PushNotification", post);
		yield return www;
	}

	/// <summary>
	/// Listener callbacks: each one only stores its arguments and raises a flag for Update to act
	/// on.
	/// </summary>
	public virtual void onlinefriend()
	{
		isinvitesucess = true;
	}

	/// <summary>
	/// Keeps the device id and room id for sendofffriend to use.
	/// </summary>
	public virtual void offlinefriend(string deviceid, int simple)
	{
		isinviteofflinefriend = true;
		deviceidofffriend = deviceid;
		simpleofffriend = simple;
	}

	public virtual void exceptioninvitefriend(string mess)
	{
		isexceptioninvitefriend = true;
		messexceptioninvite = mess;
	}

	/// <summary>
	/// Stores the reply to message 94. numtotal holds total minus one, so a total of 13 with 3 wins
	/// later shows 25%. Badge counts come from getsohuyhieumodeplayer, called with modes 0 to 4 and
	/// that mode's win count.
	/// </summary>
	public virtual void doneprofile(int userid, long moneymax, long moneyearn, long bestmoney, long totalball, long achi, int win, int total, int winconsec, int wtour, int ttour, long vip, int numwinvietnam, int numwinchina, int numwinindia, int numwingerman, int numwinamerica)
	{
		useridview = userid;
		nummoneymax = moneymax;
		nummoneyearn = moneyearn;
		numbestmoney = bestmoney;
		numtotalball = totalball;
		numachievement = achi;
		numwin = win;
		numtotal = total - 1;
		numwinconsec = winconsec;
		numwintour = wtour;
		numtotaltour = ttour;
		this.vip = vip;
		numdanhhieuvietnam = ShareNetWork.getsohuyhieumodeplayer(0, numwinvietnam);
		numdanhhieuchina = ShareNetWork.getsohuyhieumodeplayer(1, numwinchina);
		numdanhhieuindia = ShareNetWork.getsohuyhieumodeplayer(2, numwinindia);
		numdanhhieugerman = ShareNetWork.getsohuyhieumodeplayer(3, numwingerman);
		numdanhhieuamerica = ShareNetWork.getsohuyhieumodeplayer(4, numwinamerica);
		isviewprofile = true;
	}

	/// <summary>
	/// Reply to message 90 from CallUnFriend; Update shows mess after redrawing the list.
	/// </summary>
	public virtual void doneaddfriend(string mess)
	{
		isaddfriend = true;
		messaddfriend = mess;
	}
}
