/*
 * Drives a tournament start screen. Each time it is enabled, it clears the player's tournament,
 * picks the qualifying-or-final layout and the prize labels for the current tourId, sends message
 * 87, and loads the daily ranking through a coroutine that posts the tourId and builds one row per
 * JSON entry. donestatus and doneprofile only store their arguments and raise a flag. Update polls
 * those flags each frame and then adds a status row or fills the profile frame. CallInfoItemRank
 * blanks the frame, registers this object as profile listener and sends message 94, and the reply
 * is drawn by Update on a later frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using UnityPluginForWindowsPhone;
using System.Collections.Generic;
using LitJson;
/// <summary>
/// Implements both listener interfaces: it is registered for status messages in OnEnable and for
/// profile replies in CallInfoItemRank.
/// </summary>
public class StartTour : MonoBehaviour, profilegameplayListener,statusstartfromListener{
	public GameObject camstarttourrinfo;
	public GameObject saddgold;
	public GameObject saddjewel;
	//frame info
	public GameObject FrameInfo;
	public GameObject sStatusOnline;
	public GameObject sstarinfo;
	public GameObject sProAvatar;
	public GameObject tvname,tvlevel,tvachi,sproStick;
	public GameObject moneymax,chipmoneymax,moneyearn,chipmoneyearn,moneywin,chipmoneywin;
	public GameObject totalball, win, wintour, tilethang, winconsec;
	public GameObject shuyhieuvietnam,shuyhieuchina,shuyhieuindia,shuyhieugerman,shuyhieuamerica;
	public GameObject tvnumhuyhieuvietnam,tvnumhuyhieuchina,tvnumhuyhieuindia,tvnumhuyhieugerman,tvnumhuyhieuamerica;
	public GameObject sIconHuyHieuTour;
	public GameObject siconvongloaitour;
	public GameObject sTotaMoney;
	public GameObject sLogo;
	public Sprite sQuest;
	/// <summary>
	/// arrItemRank holds the instantiated rank rows and arrItemStatus the status rows; both are
	/// created on first enable and later emptied by destroying every element before clearing.
	/// </summary>
	System.Collections.ArrayList arrItemRank,arrItemStatus;
	public AudioSource audiostart;
	public GameObject sbuttonvongloai,tvdavodichvongloai,thuphichungket,mienphichungket,tvvodichvongloai,schoivongloai,schoichungket,tvtitlerank,tvgiaithuong,
						tvkieuchoi,tvmoney,tvjewel,tvgiaithuongvongloai,tvgiaithuongchungket;
	public GameObject tvnumwin,sbluenumwin,sbluesolanvodich;
	public GameObject vongloai,vongchungket,tvvongloai;
	public GameObject tvsolanvodichdedatdanhhieu,tvnumsoalnvodichdedatthanhtich;
	public GameObject tvdangtaidulieu,ScrollBar,itemrank,GridRank,itemstatusthamgia,itemstatusvodichvongloai,itemstatusvodichchungket,GridStatus,statusfromstart,ScrollBarStatus,ScrollViewStatus,tvbuttonchangetop;
	/// <summary>
	/// istopdaily records which ranking is shown. isdonestartfrom is raised by donestatus and
	/// consumed by Update. isduocclickxephang is false while a ranking request is pending, so
	/// CallChangeTop ignores clicks.
	/// </summary>
	bool istopdaily,isdonestartfrom,isduocclickxephang;
	/// <summary>
	/// Last style (0 to 3) and name passed to donestatus; a second call before the next Update
	/// overwrites both, so only the latest one becomes a row.
	/// </summary>
	byte stylestartfrom;
	string namestartfrom;
	int useridview;
	/// <summary>
	/// Profile figures copied in doneprofile and read by the profile block of Update.
	/// </summary>
	long nummoneymax,nummoneyearn,numbestmoney,numtotalball,numachievement,vip;
	int numwin,numtotal,numwinconsec,numwintour,numtotaltour;
	int numdanhhieuvietnam,numdanhhieuchina,numdanhhieuindia,numdanhhieugerman,numdanhhieuamerica;
	public Sprite spricup,sprivongloai;

	void Awake(){
	}
	/// <summary>
	/// Runs on every show, so all state from a previous visit is reset here before the layout is
	/// rebuilt from the player's tourId.
	/// </summary>
	void OnEnable () {
		stylestartfrom = 0;
		ShareNetWork.isclickfindtour = false;
		saddgold.SetActive(true);
		saddjewel.SetActive(true);
		// Nulls the nested match references before dropping the tournament itself.
		if (ShareNetWork.player.tournament != null) {
			ShareNetWork.player.tournament.finalmatch = null;
			ShareNetWork.player.tournament.semifinal01 = null;
			ShareNetWork.player.tournament.semifinal02 = null;
			ShareNetWork.player.tournament = null;

		}
		isdonestartfrom = false;
		isduocclickxephang = true; //co du du lieu hay chua?
		sTotaMoney.SetActive(true);
		ShareNetWork.getsohuyhieu (ShareNetWork.player, ShareNetWork.player.tourId);
		// Registered before message 87 is sent, so donestatus can receive status updates for this
		// screen.
		ShareNetWork.session.itsMessenger.setStatusStartFromListener (this);
		ShareNetWork.isshowdialogpublic = false;
		ShareNetWork.player.tournament = null;
		if (ShareNetWork.isMusic == true) {
			audiostart.Play ();
		}
		// On later enables the old rows are destroyed first, so showing the screen again does not
		// stack duplicate rows in the grids.
		if (arrItemRank == null) {
			arrItemRank = new ArrayList ();
		} else {
			for (int i = 0; i < arrItemRank.Count; i++) {
				Destroy (arrItemRank [i] as GameObject);
			}
			arrItemRank.Clear ();
		}
		if (arrItemStatus == null) {
			arrItemStatus = new ArrayList ();
		} else {
			for (int i = 0; i < arrItemStatus.Count; i++) {
				Destroy (arrItemStatus [i] as GameObject);
			}
			arrItemStatus.Clear ();
		}
		// All three round widgets are hidden first; exactly one branch below turns its own set
		// back on.
		sbuttonvongloai.SetActive (false);
		thuphichungket.SetActive (false);
		mienphichungket.SetActive (false);
		// When isdcchoichungkettour is true for this tour, the final frame is highlighted with the
		// free-final label. Otherwise the fee label and the qualifying button are shown and the
		// qualifying frame is highlighted.
		if (ShareNetWork.player.isdcchoichungkettour [ShareNetWork.player.tourId]) {
			schoivongloai.GetComponent<UISprite> ().spriteName="khung_vongloai";
			schoichungket.GetComponent<UISprite> ().spriteName="khung_active";
			mienphichungket.SetActive(true);
		} else {
			thuphichungket.SetActive(true);
			sbuttonvongloai.SetActive(true);
			schoivongloai.GetComponent<UISprite> ().spriteName="khung_active";
			schoichungket.GetComponent<UISprite> ().spriteName="khung_vongloai";
		}
		tvdavodichvongloai.GetComponent<UILabel> ().text = VN.quavongloaiduocvaochoichungketmienphi;
		// Payload order is userid (int), byte 3, byte 1, tourId (int), sent through sendMessageUDP
		// with argument 1.
		Message m = new Message ((byte)87);
		myIO.writeInt (ShareNetWork.player.userid, m);
		myIO.writeByte (3, m);
		myIO.writeByte (1, m);
		myIO.writeInt (ShareNetWork.player.tourId, m);
		ShareNetWork.session.sendMessageUDP (m, 1);
		// Default layout shows both rounds with the qualifying icon at 70x40. The tourId 0 branch
		// below replaces it with the cup icon at 33x45 and hides the final panel.
		vongloai.SetActive (true);
		vongchungket.SetActive (true);
		tvvodichvongloai.SetActive (true);
		siconvongloaitour.GetComponent<UI2DSprite> ().sprite2D = sprivongloai;
		siconvongloaitour.GetComponent<UI2DSprite> ().SetDimensions (70, 40);
		// Each tourId from 0 to 4 reads the same index of moneytour, jeweltour and
		// moneyresultchungkettour. tourId 0 sets no jewel label and fills the qualifying prize
		// from the final prize. Any other id leaves these labels as they were.
		if (ShareNetWork.player.tourId == 0) {
			sIconHuyHieuTour.GetComponent<UISprite> ().spriteName = "thanhtich_vietnam";
			tvgiaithuong.GetComponent<UILabel> ().text = "" + ShareNetWork.moneyresultchungkettour [0];
			tvkieuchoi.GetComponent<UILabel> ().text = VN.tieuchuan;
			tvmoney.GetComponent<UILabel> ().text = "" + ShareNetWork.moneytour [0];
			tvgiaithuongvongloai.GetComponent<UILabel> ().text = "" + ShareNetWork.moneyresultchungkettour [0];
			tvvongloai.GetComponent<UILabel> ().text = LanguageScene.vongchungket;
			siconvongloaitour.GetComponent<UI2DSprite> ().sprite2D = spricup;
			siconvongloaitour.GetComponent<UI2DSprite> ().SetDimensions (33, 45);
			tvvodichvongloai.SetActive (false);
			vongchungket.SetActive (false);
		} else if (ShareNetWork.player.tourId == 1) {
			sIconHuyHieuTour.GetComponent<UISprite> ().spriteName = "thanhtich_china";
			tvgiaithuong.GetComponent<UILabel> ().text = "" + ShareNetWork.moneyresultchungkettour [1];
			tvkieuchoi.GetComponent<UILabel> ().text = VN.chonlodanhbi8;
			tvmoney.GetComponent<UILabel> ().text = "" + ShareNetWork.moneytour [1];
			tvjewel.GetComponent<UILabel> ().text = "" + ShareNetWork.jeweltour [1];
			tvgiaithuongvongloai.GetComponent<UILabel> ().text = "" + ShareNetWork.moneytour [1];
			tvgiaithuongchungket.GetComponent<UILabel> ().text = "" + ShareNetWork.moneyresultchungkettour [1];
		} else if (ShareNetWork.player.tourId == 2) {
			sIconHuyHieuTour.GetComponent<UISprite> ().spriteName = "thanhtich_india";
			tvgiaithuong.GetComponent<UILabel> ().text = "" + ShareNetWork.moneyresultchungkettour [2];
			tvkieuchoi.GetComponent<UILabel> ().text = VN.chonlodanhbi8;
			tvmoney.GetComponent<UILabel> ().text = "" + ShareNetWork.moneytour [2];
			tvjewel.GetComponent<UILabel> ().text = "" + ShareNetWork.jeweltour [2];
			tvgiaithuongvongloai.GetComponent<UILabel> ().text = "" + ShareNetWork.moneytour [2];
			tvgiaithuongchungket.GetComponent<UILabel> ().text = "" + ShareNetWork.moneyresultchungkettour [2];
		} else if (ShareNetWork.player.tourId == 3) {
			sIconHuyHieuTour.GetComponent<UISprite> ().spriteName = "thanhtich_german";
			tvgiaithuong.GetComponent<UILabel> ().text = "" + ShareNetWork.moneyresultchungkettour [3];
			tvkieuchoi.GetComponent<UILabel> ().text = VN.chonlodanhbi8khongduongdan;
			tvmoney.GetComponent<UILabel> ().text = "" + ShareNetWork.moneytour [3];
			tvjewel.GetComponent<UILabel> ().text = "" + ShareNetWork.jeweltour [3];
			tvgiaithuongvongloai.GetComponent<UILabel> ().text = "" + ShareNetWork.moneytour [3];
			tvgiaithuongchungket.GetComponent<UILabel> ().text = "" + ShareNetWork.moneyresultchungkettour [3];
		} else if (ShareNetWork.player.tourId == 4) {
			sIconHuyHieuTour.GetComponent<UISprite> ().spriteName = "thanhtich_america";
			tvgiaithuong.GetComponent<UILabel> ().text = "" + ShareNetWork.moneyresultchungkettour [4];
			tvkieuchoi.GetComponent<UILabel> ().text = VN.chonlokhongduongdan;
			tvmoney.GetComponent<UILabel> ().text = "" + ShareNetWork.moneytour [4];
			tvjewel.GetComponent<UILabel> ().text = "" + ShareNetWork.jeweltour [4];
			tvgiaithuongvongloai.GetComponent<UILabel> ().text = "" + ShareNetWork.moneytour [4];
			tvgiaithuongchungket.GetComponent<UILabel> ().text = "" + ShareNetWork.moneyresultchungkettour [4];
		}
		// The next badge number is sohuyhieutour + 1, and the suffix is chosen from it: ts1 for 1,
		// nd2 for 2, rd3 for 3, th for anything else. For example, holding 1 badge gives next
		// number 2 followed by nd2.
		if (ShareNetWork.player.sohuyhieutour [ShareNetWork.player.tourId] + 1 == 1) {
			tvsolanvodichdedatdanhhieu.GetComponent<UILabel> ().text = VN.vodichcach + ShareNetWork.player.sotrancanthangdedatdanhhieu [ShareNetWork.player.tourId] + VN.langiaidaudegianhhuyhieuthu + (ShareNetWork.player.sohuyhieutour [ShareNetWork.player.tourId] + 1) + VN.ts1 + VN.huyhieu;
		} else if (ShareNetWork.player.sohuyhieutour [ShareNetWork.player.tourId] + 1 == 2) {
			tvsolanvodichdedatdanhhieu.GetComponent<UILabel> ().text = VN.vodichcach + ShareNetWork.player.sotrancanthangdedatdanhhieu [ShareNetWork.player.tourId] + VN.langiaidaudegianhhuyhieuthu + (ShareNetWork.player.sohuyhieutour [ShareNetWork.player.tourId] + 1) + VN.nd2 + VN.huyhieu;
		} else if (ShareNetWork.player.sohuyhieutour [ShareNetWork.player.tourId] + 1 == 3) {
			tvsolanvodichdedatdanhhieu.GetComponent<UILabel> ().text = VN.vodichcach + ShareNetWork.player.sotrancanthangdedatdanhhieu [ShareNetWork.player.tourId] + VN.langiaidaudegianhhuyhieuthu + (ShareNetWork.player.sohuyhieutour [ShareNetWork.player.tourId] + 1) + VN.rd3 + VN.huyhieu;
		} else {
			tvsolanvodichdedatdanhhieu.GetComponent<UILabel> ().text = VN.vodichcach + ShareNetWork.player.sotrancanthangdedatdanhhieu [ShareNetWork.player.tourId] + VN.langiaidaudegianhhuyhieuthu + (ShareNetWork.player.sohuyhieutour [ShareNetWork.player.tourId] + 1) + VN.th + VN.huyhieu;
		}
		// Shown as won/needed for this tour, for example "3/5".
		tvnumsoalnvodichdedatthanhtich.GetComponent<UILabel> ().text = ShareNetWork.player.sotrandanthangdatdanhhieu [ShareNetWork.player.tourId] + "/" + ShareNetWork.player.sotrancanthangdedatdanhhieu [ShareNetWork.player.tourId];
		// Progress bar width is the same ratio on the x scale, for example 3 won of 5 needed gives
		// 0.6.
		sbluesolanvodich.transform.localScale = new Vector3(((float)ShareNetWork.player.sotrandanthangdatdanhhieu [ShareNetWork.player.tourId] / (float)ShareNetWork.player.sotrancanthangdedatdanhhieu [ShareNetWork.player.tourId]), 1F, 1F);

		// Every show starts on the daily ranking, so istopdaily is true after enable.
		callranktop5daily ();
	}

	/// <summary>
	/// Hides the profile camera so the overlay is not left open when the screen is shown again.
	/// </summary>
	void OnDisable(){
		camstarttourrinfo.SetActive(false);
	}

	/// <summary>
	/// Closes the profile overlay: queues sound "3", clears the shared dialog flag and hides camera
	/// and frame.
	/// </summary>
	public void CallCloseDialogViewInfo(){
		AudioTour.numsound.Add("3");
		ShareNetWork.isshowdialogprofile = false;
		camstarttourrinfo.SetActive(false);
		FrameInfo.SetActive(false);
	}
	/// <summary>
	/// Reached from Update when iscallviewthongtinfriend is raised. The frame is reset to
	/// placeholders so stale data from a previous profile is not shown while the reply is pending.
	/// </summary>
	public void CallInfoItemRank(){
		AudioTour.numsound.Add("3");
		ShareNetWork.isshowdialogprofile = true;	
		sProAvatar.GetComponent<UI2DSprite>().sprite2D = sQuest;
		tvname.GetComponent<UILabel>().text = "";
		tvlevel.GetComponent<UILabel>().text = "1";
		tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(0);
		sproStick.GetComponent<UISprite>().spriteName ="1";
		
		totalball.GetComponent<UILabel>().text = "";
		tilethang.GetComponent<UILabel>().text = "";
		win.GetComponent<UILabel>().text = "";
		wintour.GetComponent<UILabel>().text = "";
		winconsec.GetComponent<UILabel>().text = "";
		
		moneyearn.GetComponent<TextMesh>().text = "0";
		// The chip icon sits 0.4 units right of the text's rendered bounds, so it must be placed
		// after the text is set because the bounds depend on it.
		chipmoneyearn.transform.position = new Vector3(moneyearn.transform.position.x+moneyearn.GetComponent<Renderer>().bounds.size.x+0.4f,
		                                               chipmoneyearn.transform.position.y,chipmoneyearn.transform.position.z);
		moneymax.GetComponent<TextMesh>().text = "0";
		chipmoneymax.transform.position = new Vector3(moneymax.transform.position.x+moneymax.GetComponent<Renderer>().bounds.size.x+0.4f,
		                                              chipmoneymax.transform.position.y,chipmoneymax.transform.position.z);
		moneywin.GetComponent<TextMesh>().text = "0";
		chipmoneywin.transform.position = new Vector3(moneywin.transform.position.x+moneywin.GetComponent<Renderer>().bounds.size.x+0.4f,
		                                              chipmoneywin.transform.position.y,chipmoneywin.transform.position.z);
		
		sstarinfo.GetComponent<UISprite>().spriteName="star";
		
		shuyhieuvietnam.GetComponent<UISprite>().spriteName = "thanhtich_vietnam_no";
		tvnumhuyhieuvietnam.GetComponent<UILabel>().text = "";
		
		shuyhieuchina.GetComponent<UISprite>().spriteName = "thanhtich_china_no";
		tvnumhuyhieuchina.GetComponent<UILabel>().text = "";
		
		shuyhieuindia.GetComponent<UISprite>().spriteName = "thanhtich_india_no";
		tvnumhuyhieuindia.GetComponent<UILabel>().text = "";
		
		shuyhieugerman.GetComponent<UISprite>().spriteName = "thanhtich_german_no";
		tvnumhuyhieugerman.GetComponent<UILabel>().text = "";
		
		shuyhieuamerica.GetComponent<UISprite>().spriteName = "thanhtich_america_no";
		tvnumhuyhieuamerica.GetComponent<UILabel>().text = "";
		// Requests the profile of useridviewthongtinfriend. The listener is set before sending so
		// the reply reaches doneprofile.
		Message m = new Message((byte)94);
		myIO.writeInt(ShareNetWork.player.userid,m);
		myIO.writeInt(ShareNetWork.useridviewthongtinfriend,m);
		ShareNetWork.session.itsMessenger.setGetProfileGamePlayListener(this);
		ShareNetWork.session.sendMessageUDP(m,1);
		camstarttourrinfo.SetActive(true);
		FrameInfo.SetActive(true);
	}
	/// <summary>
	/// Switches the labels to daily mode and locks the toggle until readrankdatahtml finishes.
	/// </summary>
	private void callranktop5daily(){
		istopdaily = true;
		tvtitlerank.GetComponent<UILabel> ().text = VN.top5trongngaylabel;
		tvbuttonchangetop.GetComponent<UILabel> ().text = VN.top50giaidaubutton;
		isduocclickxephang = false;
		// Starts the ranking coroutine with the daily endpoint.
		StartCoroutine(readrankdatahtml("http://203.0.113.10:8080/WSMobile/webresources/ranking/getRankingCurrentDate"));
	}
	/// <summary>
	/// Same as the daily call but with the top-50 labels and endpoint; istopdaily becomes false.
	/// </summary>
	private void callranktop50giaidau(){
		istopdaily = false;
		tvtitlerank.GetComponent<UILabel> ().text = VN.top50giaidaulabel;
		tvbuttonchangetop.GetComponent<UILabel> ().text = VN.top5trongngaybutton;
		isduocclickxephang = false;
		StartCoroutine(readrankdatahtml("http://203.0.113.10:8080/WSMobile/webresources/ranking/getTop50Ranking"));
	}
	/// <summary>
	/// Posts idTour and waits for the reply. Each JSON element must supply userId, nick, xp,
	/// achievement, iLogin, vip and numwin; a null name becomes VN.khach followed by the userid. On
	/// success the old rows are replaced. Every path ends by setting isduocclickxephang back to
	/// true.
	/// </summary>
	IEnumerator readrankdatahtml(string url){
		// The shared list is emptied before the request, so it stays empty while the coroutine
		// waits.
		if (ShareNetWork.rankdaily != null) {
			ShareNetWork.rankdaily.Clear ();
		} else {
			ShareNetWork.rankdaily = new List<rankdailytournament> ();
		}
		WWWForm post = new WWWForm ();
		post.AddField ("idTour", ShareNetWork.player.tourId);
		WWW www = new WWW (url,post);
		yield return www;
		// On a request error only the toggle is unlocked, and the previous rows stay on screen.
		if(www.error==null)
		{
			JsonData jsonMaps = JsonMapper.ToObject(www.text);
			for (int i = 0; i < jsonMaps.Count; i++) {
				int userid = Convert.ToInt32 (jsonMaps[i] ["userId"].ToString ());
				ShareNetWork.rankdaily.Add (new rankdailytournament (userid, jsonMaps [i] ["nick"].ToString (), jsonMaps [i] ["name"] != null ? jsonMaps [i] ["name"].ToString () : VN.khach + userid,
				                                                     Convert.ToInt64 (jsonMaps [i] ["xp"].ToString ()), Convert.ToInt64 (jsonMaps [i] ["achievement"].ToString ()),
				                                                     Convert.ToInt32 (jsonMaps [i] ["iLogin"].ToString ()), Convert.ToInt64 (jsonMaps [i] ["vip"].ToString ()),
				                                                   Convert.ToInt32 (jsonMaps [i] ["numwin"].ToString ())));

			}
			tvdangtaidulieu.SetActive (false);
			ScrollBar.SetActive (true);
			ScrollBar.GetComponent<UIScrollBar> ().value = 0;
			// Old rows are destroyed only after a successful reply, just before the new ones are
			// built.
			for (int i = 0; i < arrItemRank.Count; i++) {
				Destroy (arrItemRank [i] as GameObject);
			}
			arrItemRank.Clear ();
			if (ShareNetWork.rankdaily.Count > 0) {
				for (int i = 0; i < ShareNetWork.rankdaily.Count; i++) {
					GameObject item = Instantiate (itemrank) as GameObject;
					item.name = "itemranktourdaily" + i;
					item.transform.parent = GridRank.transform;
					item.transform.localScale = new Vector3 (1f, 1f, 1f);
					// Rows are stacked 65 units apart using the count before adding, so the third
					// row sits at y = -130.
					item.transform.localPosition = new Vector3 (0, -arrItemRank.Count * 65, 0);
					arrItemRank.Add (item);
					GameObject sstar = item.transform.Find ("sstar").gameObject;
					// getVip tiers 0 to 5 map to star sprites; any other value keeps the prefab's
					// sprite.
					if (ShareNetWork.getVip (ShareNetWork.rankdaily [i].vip) == 0) {
						sstar.GetComponent<UISprite> ().spriteName = "star";
					} else if (ShareNetWork.getVip (ShareNetWork.rankdaily [i].vip) == 1) {
						sstar.GetComponent<UISprite> ().spriteName = "star_1bronze";
					} else if (ShareNetWork.getVip (ShareNetWork.rankdaily [i].vip) == 2) {
						sstar.GetComponent<UISprite> ().spriteName = "star_2silver";
					} else if (ShareNetWork.getVip (ShareNetWork.rankdaily [i].vip) == 3) {
						sstar.GetComponent<UISprite> ().spriteName = "star_3Gold";
					} else if (ShareNetWork.getVip (ShareNetWork.rankdaily [i].vip) == 4) {
						sstar.GetComponent<UISprite> ().spriteName = "star_4Diamond";
					} else if (ShareNetWork.getVip (ShareNetWork.rankdaily [i].vip) == 5) {
						sstar.GetComponent<UISprite> ().spriteName = "star_5Platinum";
					}
					// Rank labels are 1-based: the first entry shows "#1".
					item.transform.Find ("tvthutu").gameObject.GetComponent<UILabel> ().text = "#" + (i + 1);
					item.transform.Find ("tvname").gameObject.GetComponent<UILabel> ().text = "" + ShareNetWork.rankdaily [i].name;
					item.transform.Find ("tvlevel").gameObject.GetComponent<UILabel> ().text = "" + ShareNetWork.getLevel (ShareNetWork.rankdaily [i].xp);
					item.transform.Find ("tvachievement").gameObject.GetComponent<UILabel> ().text = "" + ShareNetWork.getAchievement (ShareNetWork.rankdaily [i].achievement);
					item.transform.Find ("numwin").gameObject.GetComponent<UILabel> ().text = "" + ShareNetWork.rankdaily [i].numwin;
				}
				isduocclickxephang = true;
			} else {
				// An empty ranking still unlocks the toggle and sets the no-data text.
				isduocclickxephang = true;
				tvdangtaidulieu.GetComponent<UILabel> ().text = VN.chuacodulieuxephang;
			}
		}
		else
		{
			isduocclickxephang = true;
		}
	}
	/// <summary>
	/// Requests a 145-pixel profile picture for uid and wraps a 145x145 texture in a new sprite for
	/// savatar, reusing the current sprite's rect and a centred pivot.
	/// </summary>
	IEnumerator LoadAvatarRank(string uid,GameObject savatar){
		WWW url = new WWW("https://graph.facebook.com/"+uid+"/picture?height=145&type=normal&width=145");
		yield return url;
		Texture2D textFb2 = new Texture2D(145, 145, TextureFormat.DXT1, false);
		UI2DSprite spriteRenderer = savatar.GetComponent<UI2DSprite>();
		spriteRenderer.sprite2D = Sprite.Create(textFb2, spriteRenderer.sprite2D.rect, new Vector2(0.5f,0.5f));
		url.LoadImageIntoTexture(textFb2);
	}
	/// <summary>
	/// Ignored while a ranking request is pending; otherwise it flips between the daily and top-50
	/// rankings.
	/// </summary>
	public void CallChangeTop(){
		if (!isduocclickxephang)
			return;
		if (!istopdaily) {
			callranktop5daily ();
		} else {
			callranktop50giaidau();
		}
	}
	/// <summary>
	/// Loads the picture for uid into the shared ShareNative.textFbOther texture. It then replaces
	/// the avatar's SpriteRenderer sprite, keeping the previous sprite's rect, so the avatar must
	/// already have a sprite.
	/// </summary>
	IEnumerator GetTextureOther(string uid,GameObject avatar) {
		WWW urlIcon = new WWW ("https://graph.facebook.com/"+uid+"/picture?height=145&type=normal&width=145");
		yield return urlIcon;
		ShareNative.textFbOther = new Texture2D(145, 145, TextureFormat.DXT1, false);
		urlIcon.LoadImageIntoTexture (ShareNative.textFbOther);
		SpriteRenderer avatarRenderer = avatar.GetComponent<SpriteRenderer>();
		avatarRenderer.sprite = Sprite.Create(ShareNative.textFbOther, avatarRenderer.sprite.rect, new Vector2(0.5f,0.5f));
	}	
	/// <summary>
	/// Linear search of arrStick by id; returns the matching image name, or "1" when no entry
	/// matches.
	/// </summary>
	private string getStickId(int idstick){
		string image="1";
		for(int i=0;i<ShareNetWork.arrStick.Count;i++){
			if(idstick == ShareNetWork.arrStick[i].id){
				image = ShareNetWork.arrStick[i].image;
				break;
			}
		}
		return image;
	}

	/// <summary>
	/// Handles three pending events per frame in order: a profile open request, a received profile,
	/// then a status message. The profile block returns early, so a pending status waits one more
	/// frame.
	/// </summary>
	void Update () {
		// The open request is ignored while isclickfindtour is set; OnEnable clears that flag.
		if (ShareNetWork.iscallviewthongtinfriend == true && !ShareNetWork.isclickfindtour) {
			ShareNetWork.iscallviewthongtinfriend = false;
			CallInfoItemRank();
		}
		if(isviewprofile){
			isviewprofile = false;
			// Only when iloginviewrank is 1 is the avatar fetched by nick; otherwise the sQuest
			// placeholder from CallInfoItemRank stays.
			if(ShareNetWork.iloginviewrank == 1){
				StartCoroutine(GetTextureOther(ShareNetWork.nickviewthongtinfriend,sProAvatar));
			}
			tvname.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.nameviewthongtinfriend);
			tvlevel.GetComponent<UILabel>().text = ""+ShareNetWork.levelviewthongtinfriend;
			tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(numachievement);
			
			// A stick id above zero selects the stick image and the online sprite. Otherwise the
			// status shows offline and the stick keeps "1" from the reset.
			if(ShareNetWork.idstickviewfriend > 0){
				sproStick.GetComponent<UISprite>().spriteName = getStickId(ShareNetWork.idstickviewfriend);
				sStatusOnline.GetComponent<UISprite>().spriteName = "online-status";
			}else{
				sStatusOnline.GetComponent<UISprite>().spriteName = "offline-status";
			}
			//Vip
			if(ShareNetWork.getVip(vip) == 0){
				sstarinfo.GetComponent<UISprite>().spriteName = "star";
			}else if(ShareNetWork.getVip(vip) == 1){
				sstarinfo.GetComponent<UISprite>().spriteName = "star_1bronze";
			}else if(ShareNetWork.getVip(vip) == 2){
				sstarinfo.GetComponent<UISprite>().spriteName = "star_2silver";
			}else if(ShareNetWork.getVip(vip) == 3){
				sstarinfo.GetComponent<UISprite>().spriteName = "star_3Gold";
			}else if(ShareNetWork.getVip(vip) == 4){
				sstarinfo.GetComponent<UISprite>().spriteName = "star_4Diamond";
			}else if(ShareNetWork.getVip(vip) == 5){
				sstarinfo.GetComponent<UISprite>().spriteName = "star_5Platinum";
			}
			//danh hieu
			if(numdanhhieuvietnam > 0){
				shuyhieuvietnam.GetComponent<UISprite>().spriteName = "thanhtich_vietnam";
				tvnumhuyhieuvietnam.GetComponent<UILabel>().text = ""+numdanhhieuvietnam;
			}
			
			if(numdanhhieuchina > 0){
				shuyhieuchina.GetComponent<UISprite>().spriteName = "thanhtich_china";
				tvnumhuyhieuchina.GetComponent<UILabel>().text = ""+numdanhhieuchina;
			}
			
			if(numdanhhieuindia > 0){
				shuyhieuindia.GetComponent<UISprite>().spriteName = "thanhtich_india";
				tvnumhuyhieuindia.GetComponent<UILabel>().text = ""+numdanhhieuindia;
			}
			
			if(numdanhhieugerman > 0){
				shuyhieugerman.GetComponent<UISprite>().spriteName = "thanhtich_german";
				tvnumhuyhieugerman.GetComponent<UILabel>().text = ""+numdanhhieugerman;
			}
			
			if(numdanhhieuamerica > 0){
				shuyhieuamerica.GetComponent<UISprite>().spriteName = "thanhtich_america";
				tvnumhuyhieuamerica.GetComponent<UILabel>().text = ""+numdanhhieuamerica;
			}
			totalball.GetComponent<UILabel>().text = ""+numtotalball;
			// Integer win rate: numwin 7 of numtotal 20 gives 35%, and numtotal 0 gives 0% instead
			// of dividing.
			tilethang.GetComponent<UILabel>().text = (numtotal == 0 ? 0:((numwin*100)/numtotal))+"%";
			win.GetComponent<UILabel>().text = ""+numwin;
			wintour.GetComponent<UILabel>().text = ""+numwintour+"/"+numtotaltour;
			winconsec.GetComponent<UILabel>().text = ""+numwinconsec;
			
			// Amounts of 1,000,000,000 or more are shown as ">" plus the first digit, so
			// 2,500,000,000 gives ">2".
			if(nummoneyearn>=1000000000){
				string nummoney = ""+nummoneyearn;
				moneyearn.GetComponent<TextMesh>().text = ">"+nummoney.Substring(0,1);
			}else{
				moneyearn.GetComponent<TextMesh>().text = ""+nummoneyearn;
			}
			// Chip is re-placed 0.2 units after the new text, because the rendered width changed.
			chipmoneyearn.transform.position = new Vector3(moneyearn.transform.position.x+moneyearn.GetComponent<Renderer>().bounds.size.x+0.2f,
			                                               chipmoneyearn.transform.position.y,chipmoneyearn.transform.position.z);
			
			if(nummoneymax>=1000000000){
				string nummoney = ""+nummoneymax;
				moneymax.GetComponent<TextMesh>().text = ">"+nummoney.Substring(0,1);
			}else{
				moneymax.GetComponent<TextMesh>().text = ""+nummoneymax;
			}
			chipmoneymax.transform.position = new Vector3(moneymax.transform.position.x+moneymax.GetComponent<Renderer>().bounds.size.x+0.2f,
			                                              chipmoneymax.transform.position.y,chipmoneymax.transform.position.z);
			
			// Best money has no large-amount shortening.
			moneywin.GetComponent<TextMesh>().text = ""+numbestmoney;
			chipmoneywin.transform.position = new Vector3(moneywin.transform.position.x+moneywin.GetComponent<Renderer>().bounds.size.x+0.2f,
			                                              chipmoneywin.transform.position.y,chipmoneywin.transform.position.z);
			// Skips the status handling for this frame.
			return;
		}
		if (isdonestartfrom) {
			isdonestartfrom = false;
			// Styles 0 and 1 share the join template, 2 uses the qualifying-winner row and 3 the
			// final-winner row. Any other style clears the flag without adding a row.
			if (stylestartfrom == 0) {
				callstatus (itemstatusthamgia,stylestartfrom);
			} else if (stylestartfrom == 1) {
				callstatus (itemstatusthamgia,stylestartfrom);
			} else if (stylestartfrom == 2) {
				callstatus (itemstatusvodichvongloai,stylestartfrom);
			} else if (stylestartfrom == 3) {
				callstatus (itemstatusvodichchungket,stylestartfrom);
			}
		}
	}
	/// <summary>
	/// Adds one status row. When more than 10 rows exist the oldest is destroyed first, so the list
	/// peaks at 11 rows.
	/// </summary>
	private void callstatus(GameObject itemstatus, int i){
		statusfromstart.SetActive (true);
		if (arrItemStatus.Count > 10) {
			Destroy (arrItemStatus [0] as GameObject);
			arrItemStatus.RemoveAt (0);
		}
		GameObject item = Instantiate (itemstatus) as GameObject;
		item.transform.parent = GridStatus.transform;
		item.transform.localScale = new Vector3 (1f, 1f, 1f);
		// The initial offset is 45 units per existing row; the grid Reposition below lays the rows
		// out again anyway.
		item.transform.localPosition = new Vector3 (0, -arrItemStatus.Count * 45, 0);
		arrItemStatus.Add (item);
		// Style 0 reads as joining the qualifier, except for tourId 0, which only has a final and
		// so uses the final text like style 1. Style 2 uses nhatvongloai and style 3
		// vodichgiaidau.
		if (i == 0 && ShareNetWork.player.tourId > 0) {
			item.transform.Find ("tvvaochoi").gameObject.GetComponent<UILabel> ().text = ShareNetWork.thugonten (namestartfrom) + VN.vaochoivongloai;
		} else if ((i == 1) || ((i == 0) && ShareNetWork.player.tourId == 0)) {
			item.transform.Find ("tvvaochoi").gameObject.GetComponent<UILabel> ().text = ShareNetWork.thugonten (namestartfrom) + VN.vaochoichungket;
		} else if (i == 2) {
			item.transform.Find ("tvvaochoi").gameObject.GetComponent<UILabel> ().text = ShareNetWork.thugonten (namestartfrom) + VN.nhatvongloai;
		} else if (i == 3) {
			item.transform.Find ("tvvaochoi").gameObject.GetComponent<UILabel> ().text = ShareNetWork.thugonten (namestartfrom) + VN.vodichgiaidau;
		} 
		// Moves the scrollbar to value 1, then repositions the grid and updates the scroll view so
		// the new row is laid out.
		ScrollBarStatus.GetComponent<UIScrollBar> ().value = 1f;
		GridStatus.GetComponent<UIGrid> ().Reposition ();
		ScrollViewStatus.GetComponent<UIScrollView> ().UpdatePosition ();
	}

	/// <summary>
	/// Status listener callback: stores only, and the row is built by Update.
	/// </summary>
	public virtual void donestatus (byte style,string name) {
		isdonestartfrom = true;
		stylestartfrom = style;
		namestartfrom = name;
	}
	/// <summary>
	/// Raised by doneprofile and consumed by the profile block in Update.
	/// </summary>
	bool isviewprofile;
	/// <summary>
	/// Profile listener callback: copies every figure and raises isviewprofile last. numtotal is
	/// stored as total - 1 and is used as the win-rate divisor.
	/// </summary>
	public virtual void doneprofile(int userid,long moneymax,long moneyearn,long bestmoney,long totalball,long achi, int win, 
	                                int total,int winconsec,int wtour, int ttour, long vip,int numwinvietnam,int numwinchina,
	                                int numwinindia,int numwingerman,int numwinamerica){
		useridview = userid;
		nummoneymax = moneymax;
		nummoneyearn = moneyearn;
		numbestmoney = bestmoney;
		numtotalball = totalball;
		numachievement = achi;
		numwin = win;
		numtotal = total-1;
		numwinconsec = winconsec;
		numwintour = wtour;
		numtotaltour = ttour;
		this.vip = vip;
		// Win counts per tour are turned into badge counts with mode indexes 0 to 4, the same
		// order used for the badge sprites in Update.
		numdanhhieuvietnam = ShareNetWork.getsohuyhieumodeplayer(0,numwinvietnam);
		numdanhhieuchina = ShareNetWork.getsohuyhieumodeplayer(1,numwinchina);
		numdanhhieuindia = ShareNetWork.getsohuyhieumodeplayer(2,numwinindia);
		numdanhhieugerman = ShareNetWork.getsohuyhieumodeplayer(3,numwingerman);
		numdanhhieuamerica = ShareNetWork.getsohuyhieumodeplayer(4,numwinamerica);
		isviewprofile = true;
	}

}
