/*
 * Runs the waiting screen shown before a match: while enabled it animates eight balls and sends
 * message 105 over UDP every 2 seconds, comparing ShareNetWork.gui105, which it increments per
 * send, with nhan105. On the first suitable frame it draws the table chosen by tour id and fills
 * in bet, names, levels and avatars. It then either hands over to the play object through vaogame
 * or, when the UDP link is reported lost, reloads the "Game" scene. OnEnable must run first: it
 * resets the counters, flags and the -1 marker that lets Update run the table and info setup only
 * once.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;

public class LoadingControl : MonoBehaviour {
	/// <summary>
	/// When true, Update calls vaogame on its next frame; vaogame clears it.
	/// </summary>
	public static bool vaosceneluon;
	/// <summary>
	/// Cleared by vaogame; while false, OnEnable loads the "Game" scene.
	/// </summary>
	public static bool vaoscene = true;
	/// <summary>
	/// Set by checkaspectratio to 8.2 on screens with aspect up to 1.51, otherwise 7.6.
	/// </summary>
	public static float dichgay = 7.6f;
	/// <summary>
	/// -1 until Update has drawn the table and filled the info, then the Time.time of that moment,
	/// which starts a 20-second limit.
	/// </summary>
	private float checklownetwork;
	private float delaytime;
	public GameObject playcontrolscript;
	public GameObject loadingscript;
	public GameObject ball1;
	public GameObject ball2;
	public GameObject ball3;
	public GameObject ball4;
	public GameObject ball5;
	public GameObject ball6;
	public GameObject ball7;
	public GameObject ball8;
	public GameObject manhinhden;
	public GameObject loadtext;
	/// <summary>
	/// Frame counter for the ball animation, kept cycling by Update.
	/// </summary>
	private int count;
	private string iwin1;
	private string iwin2;
	public GameObject tvNameMaster;
	public GameObject tvNameOther;
	public GameObject tvLevelMaster;
	public GameObject tvLevelOther;
	public GameObject tvTiencuoc;
	public GameObject tvRatio;
	/// <summary>
	/// Set by dienthongtin: nick and level of this player (msl, mlevel) and of the opponent (sll,
	/// slevel); tiencuoc holds the formatted bet.
	/// </summary>
	public static string msl;
	public static string sll;
	public static string mlevel;
	public static string slevel;
	public static string tiencuoc;
	public string hostname;
	public GameObject savataryou;
	public GameObject savatarother;
	public GameObject table;
	public GameObject stick_bg;
	public UIAtlas a1;
	public UIAtlas a2;
	public UIAtlas a3;
	public UIAtlas a4;
	public UIAtlas a5;
	public Sprite st_bg0;
	public Sprite st_bg1;
	public Sprite st_bg2;
	public Sprite st_bg3;
	public Sprite st_bg4;
	public Sprite st_bg5;
	public Sprite st_bg6;
	public Sprite st_bg7;
	public Sprite st_bg8;
	/// <summary>
	/// Time.time of the last message 105 send; Update sends again once more than 2 seconds have
	/// passed.
	/// </summary>
	private float lasttimeudpsyn;
	public GameObject size1_camera1;
	public GameObject size1_camera2;
	public GameObject size1_camera3;
	public GameObject size1_camera4;
	public GameObject size1_camera5;
	public GameObject size1_camera6;
	public GameObject size1_camera7;
	public GameObject size8_camera1;
	public GameObject size8_camera2;
	public GameObject size8_camera3;
	public GameObject size8_camera4;
	public GameObject rulemeson;
	public GameObject rulemesoff;
	public GameObject rulemesframe;
	public GameObject goiymeson0;
	public GameObject goiymesoff0;
	public GameObject goiymesframe0;
	public GameObject goiymeson1;
	public GameObject goiymesoff1;
	public GameObject goiymesframe1;
	public GameObject goiymeson2;
	public GameObject goiymesoff2;
	public GameObject goiymesframe2;
	/// <summary>
	/// True when the main camera aspect is 1.51 or less; checked again on each enable.
	/// </summary>
	public static bool lowaspectratio;

	void Start()
	{
	}

	void OnEnable()
	{
		checkaspectratio();
		// Resetting both counters starts the gap at zero, so the reconnect and drop checks in
		// Update measure only this wait.
		ShareNetWork.gui105 = ShareNetWork.nhan105 = 0;
		lasttimeudpsyn = Time.time;
		setBallsActive(true);
		manhinhden.SetActive(true);
		loadtext.GetComponent<UILabel>().text = VN.xindoidongbo;
		ShareNetWork.ischoilairoi = false;
		ShareNetWork.isstartgame = false;
		ShareNetWork.thangluon = false;
		iwin1 = iwin2 = "0";
		// Application.LoadLevel does not stop this method; the resets below still run in this
		// frame.
		if (!vaoscene) {
			Application.LoadLevel("Game");
		}
		// -1 marks the table and player info as not drawn yet.
		checklownetwork = delaytime = -1f;
		count = 0;
		// All balls start at the small 1.25 scale; pulse then enlarges one at a time to 1.5.
		ball1.transform.localScale = new Vector3(1.25f, 1.25f, 1f);
		ball2.transform.localScale = new Vector3(1.25f, 1.25f, 1f);
		ball3.transform.localScale = new Vector3(1.25f, 1.25f, 1f);
		ball4.transform.localScale = new Vector3(1.25f, 1.25f, 1f);
		ball5.transform.localScale = new Vector3(1.25f, 1.25f, 1f);
		ball6.transform.localScale = new Vector3(1.25f, 1.25f, 1f);
		ball7.transform.localScale = new Vector3(1.25f, 1.25f, 1f);
		ball8.transform.localScale = new Vector3(1.25f, 1.25f, 1f);
	}

	void setBallsActive(bool active)
	{
		ball1.SetActive(active);
		ball2.SetActive(active);
		ball3.SetActive(active);
		ball4.SetActive(active);
		ball5.SetActive(active);
		ball6.SetActive(active);
		ball7.SetActive(active);
		ball8.SetActive(active);
	}

	/// <summary>
	/// Moves the highlight: shrink goes back to 1.25 and grow becomes 1.5, with z kept at 1.
	/// </summary>
	void pulse(GameObject shrink, GameObject grow)
	{
		shrink.transform.localScale = new Vector3(1.25f, 1.25f, 1f);
		grow.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
	}

	/// <summary>
	/// Clearing both static flags stops Update from reaching vaogame again through any branch; the
	/// play object is switched on, the loading object off, and the balls, dark screen and text
	/// hidden.
	/// </summary>
	void vaogame()
	{
		vaoscene = false;
		vaosceneluon = false;
		playcontrolscript.SetActive(true);
		loadingscript.SetActive(false);
		setBallsActive(false);
		manhinhden.SetActive(false);
		loadtext.GetComponent<UILabel>().text = string.Empty;
	}

	void Update()
	{
		// Checked every frame: once gui105 exceeds nhan105 by more than 8 the UDP session is
		// dropped.
		if (ShareNetWork.gui105 - ShareNetWork.nhan105 > 8) {
			ShareNetWork.session.setnullUDP();
		}
		// Every 2 seconds a gap of exactly 2, 4 or 6 closes and reopens the UDP connection before
		// the send, so a steadily rising gap retries three times before the limit of 8 above.
		if (Time.time - lasttimeudpsyn > 2f) {
			lasttimeudpsyn = Time.time;
			int lost = ShareNetWork.gui105 - ShareNetWork.nhan105;
			if (lost == 2 || lost == 4 || lost == 6) {
				ShareNetWork.session.RefreshCloseUDP();
				ShareNetWork.session.RefreshConnectUDP();
			}
			ShareNetWork.gui105++;
			// The message carries the user id as an int followed by the byte 1.
			Message msg = new Message((byte)105);
			myIO.writeInt(ShareNetWork.player.userid, msg);
			myIO.writeByte(1, msg);
			ShareNetWork.session.sendMessageUDP(msg, 0);
		}
		// count runs 1 to 89 on the first pass, then 10 to 89, since 90 resets it to 10. Larger
		// divisors are tested first, so each multiple of ten picks one pair: 40 fails %80 to %50
		// and pulses ball3 to ball4, and 10 moves the highlight from ball8 back to ball1, one step
		// every ten frames.
		count++;
		if (count == 90) {
			count = 10;
		}
		if (count % 80 == 0) {
			pulse(ball7, ball8);
		} else if (count % 70 == 0) {
			pulse(ball6, ball7);
		} else if (count % 60 == 0) {
			pulse(ball5, ball6);
		} else if (count % 50 == 0) {
			pulse(ball4, ball5);
		} else if (count % 40 == 0) {
			pulse(ball3, ball4);
		} else if (count % 30 == 0) {
			pulse(ball2, ball3);
		} else if (count % 20 == 0) {
			pulse(ball1, ball2);
		} else if (count % 10 == 0) {
			pulse(ball8, ball1);
		}
		// First match wins: with guigoitin5roi set and the wait open, go straight to play;
		// otherwise, while checklownetwork is still -1, draw the table and info once and record
		// the time; vaosceneluon forces vaogame.
		if (ShareNetWork.guigoitin5roi && vaoscene && !vaosceneluon) {
			vaogame();
		} else if (vaoscene && !vaosceneluon && checklownetwork == -1f) {
			veban();
			dienthongtin();
			checklownetwork = Time.time;
		} else if (vaosceneluon) {
			vaogame();
		}
		// Once the info is drawn, staying here more than 20 seconds drops the UDP session, again
		// on each later frame while this holds.
		if (checklownetwork > 0f && Time.time - checklownetwork > 20f) {
			ShareNetWork.session.setnullUDP();
		}
		// A lost UDP link sets iGameOver to 5, clears the start flags and fades into the "Game"
		// scene.
		if (ShareNetWork.disconnectudp) {
			ShareNetWork.iGameOver = 5;
			ShareNetWork.guigoitin5roi = false;
			ShareNetWork.startgamenum = -1;
			AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
			return;
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Pausing stores the time in delaytime and drops the UDP session; resuming does nothing
		// here.
		if (pauseStatus) {
			delaytime = Time.time;
			ShareNetWork.session.setnullUDP();
		}
	}

	/// <summary>
	/// A first name longer than 12 characters becomes its first 9 plus "..". A name starting with
	/// VN.khach keeps its second word, cut to 4 characters plus ".." when that word is longer than
	/// 6, when the name has one.
	/// </summary>
	string rutgon(string name)
	{
		string[] parts = name.Split(new char[]{' '});
		string first = parts[0].Trim();
		string text = first.Length <= 12 ? first : first.Substring(0, 9) + "..";
		// The prefix test uses the untrimmed first word and joins it to the cut second word with
		// no space; a second word of 6 or fewer characters returns the whole input, any further
		// words included.
		if (parts[0].Equals(VN.khach) && parts.Length > 1 && parts[1].Length > 6) {
			text = parts[0] + parts[1].Substring(0, 4) + "..";
		} else if (parts[0].Equals(VN.khach) && parts.Length > 1 && parts[1].Length <= 6) {
			text = name;
		}
		return text;
	}

	void dienthongtin()
	{
		// An exception while formatting the bet drops the UDP session, but the name and avatar
		// steps below still run.
		try {
			long money = ShareNetWork.player.table.money;
			tiencuoc = string.Empty + money;
			// 25000 shows as "25K", and 12345 gives "12.345", which is cut to "12" and then "K"
			// is added. Sums below 10000 are shown in full.
			if (money >= 10000L && money < 1000000L) {
				tiencuoc = string.Empty + money / 1000d;
				if (tiencuoc.Length > 4) {
					tiencuoc = tiencuoc.Substring(0, 3).TrimEnd('.') + "K";
				} else {
					tiencuoc += "K";
				}
			} else if (money >= 1000000L) {
				// For example 1234567 gives "1.234567", cut to "1.2M", and 2000000 gives "2M".
				tiencuoc = string.Empty + money / 1e+06;
				if (tiencuoc.Length > 4) {
					tiencuoc = tiencuoc.Substring(0, 3).TrimEnd('.') + "M";
				} else {
					tiencuoc += "M";
				}
			}
			tvTiencuoc.GetComponent<UILabel>().text = tiencuoc;
		} catch (System.Exception) {
			ShareNetWork.session.setnullUDP();
		}
		// An entry whose nick equals this player's nick fills the master labels with this player's
		// own level; every other entry fills the opponent labels, so the last such entry wins.
		hostname = ShareNetWork.player.nick;
		var players = ShareNetWork.player.table.Listlayer;
		for (int i = 0; i < players.Count; i++) {
			var layer = players[i];
			if (hostname.Equals(layer.nick)) {
				msl = layer.nick;
				mlevel = string.Empty + ShareNetWork.player.getLevel();
				tvNameMaster.GetComponent<UILabel>().text = rutgon(layer.name);
				tvLevelMaster.GetComponent<UILabel>().text = mlevel;
			} else {
				sll = layer.nick;
				slevel = string.Empty + layer.getLevelOther();
				tvNameOther.GetComponent<UILabel>().text = rutgon(layer.name);
				tvLevelOther.GetComponent<UILabel>().text = slevel;
			}
		}
		// Only indexes 0 and 1 are read, so the list is expected to hold two players with this
		// player at one of them.
		int myIndex, otherIndex;
		if (players[0].nick.Equals(hostname)) {
			otherIndex = 1;
			myIndex = 0;
		} else {
			otherIndex = 0;
			myIndex = 1;
		}
		// Avatars load only for entries with login 0; a texture kept in ShareNative from an
		// earlier download is reused, otherwise a coroutine fetches it.
		if (players[myIndex].login == 0) {
			if (ShareNative.textFb2 != null) {
				GetTexture(savataryou, ShareNative.textFb2);
			} else {
				StartCoroutine(GetTextureYou(players[myIndex].nick, savataryou));
			}
		}
		if (players[otherIndex].login == 0) {
			if (ShareNative.textFbOther != null) {
				GetTexture(savatarother, ShareNative.textFbOther);
			} else {
				StartCoroutine(GetTextureOther(players[otherIndex].nick, savatarother));
			}
		}
	}

	/// <summary>
	/// Builds the new sprite from t with the current sprite's rect and a centred pivot, so the
	/// avatar must already have a sprite.
	/// </summary>
	void GetTexture(GameObject avatar, Texture2D t)
	{
		UI2DSprite sprite = avatar.GetComponent<UI2DSprite>();
		sprite.sprite2D = Sprite.Create(t, sprite.sprite2D.rect, new Vector2(0.5f, 0.5f));
	}

	/// <summary>
	/// Waits for the 145 by 145 picture for uid, loads it into a new DXT1 texture kept in
	/// ShareNative.textFbOther so later dienthongtin calls skip the download, then applies it as
	/// GetTexture does.
	/// </summary>
	IEnumerator GetTextureOther(string uid, GameObject avatar)
	{
		WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
		yield return url;
		ShareNative.textFbOther = new Texture2D(145, 145, TextureFormat.DXT1, false);
		url.LoadImageIntoTexture(ShareNative.textFbOther);
		UI2DSprite spriteRenderer = avatar.GetComponent<UI2DSprite>();
		spriteRenderer.sprite2D = Sprite.Create(ShareNative.textFbOther, spriteRenderer.sprite2D.rect, new Vector2(0.5f, 0.5f));
	}

	/// <summary>
	/// Same as GetTextureOther, but keeps the texture in ShareNative.textFb2 for this player's
	/// avatar.
	/// </summary>
	IEnumerator GetTextureYou(string uid, GameObject avatar)
	{
		WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
		yield return url;
		ShareNative.textFb2 = new Texture2D(145, 145, TextureFormat.DXT1, false);
		url.LoadImageIntoTexture(ShareNative.textFb2);
		UI2DSprite spriteRenderer = avatar.GetComponent<UI2DSprite>();
		spriteRenderer.sprite2D = Sprite.Create(ShareNative.textFb2, spriteRenderer.sprite2D.rect, new Vector2(0.5f, 0.5f));
	}

	void datban(UIAtlas atlas, string spriteName, Sprite bg)
	{
		table.GetComponent<UISprite>().atlas = atlas;
		table.GetComponent<UISprite>().spriteName = spriteName;
		stick_bg.GetComponent<SpriteRenderer>().sprite = bg;
	}

	/// <summary>
	/// &amp;&amp; binds tighter than ||, so a branch matches on table.tourid when the player's
	/// tourId is negative, or on tourId alone; the first match wins, e.g. tourid 5 with tourId -1
	/// gives table7 with st_bg6, and tourId 10 stops at table2. Values matching no branch leave the
	/// table as it is.
	/// </summary>
	void veban()
	{
		var tourid = ShareNetWork.player.table.tourid;
		var tourId = ShareNetWork.player.tourId;
		if (tourid == 0 && tourId < 0 || tourId == 0) {
			datban(a1, "table1", st_bg0);
		} else if (tourid == 1 && tourId < 0 || tourId == 10) {
			datban(a1, "table2", st_bg1);
		} else if (tourid == 2 && tourId < 0 || tourId == 1) {
			datban(a2, "table3", st_bg2);
		} else if (tourid == 3 && tourId < 0 || tourId == 2) {
			datban(a2, "table4", st_bg3);
		} else if (tourid == 4 && tourId < 0 || tourId == 3) {
			datban(a3, "table5", st_bg4);
		} else if (tourid == 5 && tourId < 0 || tourId == 10) {
			datban(a4, "table7", st_bg6);
		} else if (tourid == 6 && tourId < 0 || tourId == 4) {
			datban(a4, "table8", st_bg7);
		} else if (tourid == 7 && tourId < 0 || tourId == 10) {
			datban(a5, "table9", st_bg8);
		} else if (tourid == 8 && tourId < 0) {
			datban(a5, "table9", st_bg8);
		}
	}

	/// <summary>
	/// Puts on at y -260 and off at y -350, keeping their x and z, then copies off's full position
	/// to frame.
	/// </summary>
	void datkhung(GameObject on, GameObject off, GameObject frame)
	{
		on.transform.localPosition = new Vector3(on.transform.localPosition.x, -260f, on.transform.localPosition.z);
		off.transform.localPosition = new Vector3(off.transform.localPosition.x, -350f, off.transform.localPosition.z);
		frame.transform.localPosition = off.transform.localPosition;
	}

	/// <summary>
	/// Aspect 1.51 or less includes 4:3 (1.33) and 3:2 (1.5) but not 16:9 (1.78); those screens get
	/// the camera sizes and frame moves below. The else branch only resets the flag and dichgay,
	/// and Stick.xulycamera runs in both cases.
	/// </summary>
	void checkaspectratio()
	{
		if (Camera.main.aspect <= 1.51f) {
			lowaspectratio = true;
			dichgay = 8.2f;
			size1_camera1.GetComponent<Camera>().orthographicSize = 1.13f;
			size1_camera2.GetComponent<Camera>().orthographicSize = 1.13f;
			size1_camera3.GetComponent<Camera>().orthographicSize = 1.13f;
			size1_camera4.GetComponent<Camera>().orthographicSize = 1.13f;
			size1_camera5.GetComponent<Camera>().orthographicSize = 1.13f;
			size1_camera6.GetComponent<Camera>().orthographicSize = 1.13f;
			size1_camera7.GetComponent<Camera>().orthographicSize = 1.13f;
			size8_camera1.GetComponent<Camera>().orthographicSize = 9f;
			size8_camera2.GetComponent<Camera>().orthographicSize = 9f;
			size8_camera3.GetComponent<Camera>().orthographicSize = 9f;
			size8_camera4.GetComponent<Camera>().orthographicSize = 9f;
			datkhung(rulemeson, rulemesoff, rulemesframe);
			datkhung(goiymeson0, goiymesoff0, goiymesframe0);
			datkhung(goiymeson1, goiymesoff1, goiymesframe1);
			datkhung(goiymeson2, goiymesoff2, goiymesframe2);
		} else {
			lowaspectratio = false;
			dichgay = 7.6f;
		}
		Stick.xulycamera();
	}
}
