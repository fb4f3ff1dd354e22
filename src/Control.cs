/*
 * Prepares the main menu scene. Awake sizes the scroll roots, the ticker and the cameras from the
 * screen's aspect ratio, and fills the labels with LanguageScene text. Start resets ShareNetWork
 * flags, calls into the Android activity, loads the stick catalogue once, and uses
 * ShareNetWork.iGameOver to choose which frames open. For value 0 it also runs doWWW, which reads
 * the server host, port and money tables before connecting. The string methods at the end copy
 * values into ShareNetWork.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;
using UnityPluginForWindowsPhone;

public class Control : MonoBehaviour {
	public UILabel lbrank;
	public UILabel lbshop;
	public UILabel entryfeedaudon;
	public UILabel entryfeetattay;
	public UILabel entryfeegiaidau;
	public UILabel entryfeebanbe;
	public UILabel entryfee50menu;
	public UILabel lbhienthiloimoigiaidau;
	public UILabel lbhienthiloimoitattay;
	public UILabel lbtattaygame;
	public UILabel lballgoldtattay;
	public UILabel inviteplaydaudon;

	public GameObject FramePublic;

	public GameObject FrameLuckyBox;
	
	public GameObject FrameLogin;
	public GameObject FrameGameOver;
	public GameObject FrameGameOverTatTay;
	public GameObject FrameInviteFriend;
	public GameObject sPublicLogo;
	public GameObject FrameMenu;
	public GameObject ScrollMenu;
	public GameObject Bottom;
	public GameObject TopTotalMoney;
	public GameObject FrameTour;
	public GameObject ScrollTour;
	public GameObject FrameSimple;
	public GameObject ScrollSimple;

	
	public GameObject scrolltour;
	public GameObject scrollsimple;

	public GameObject tvscroll;
	public GameObject pivotonscroll;
	public GameObject pivotoffscroll;
	
	public UIRoot uimenuscroll;
	public UIRoot uimsimplescroll;
	public UIRoot uitourscroll;

	public Camera camGameover;
	public Camera camGameoverInfo;

	public Camera camLuckybox;
	public Camera camPanelInvite;

	public Camera camGameOverTatTay;
	public Camera camGameOverTatTayInfo;

	public Camera camScrollText;
	public Camera camPanelInviteFriend;
	
	private TextAsset srcstick;

	public GameObject FrameReconnect;
	public GameObject sBgReconnect;

	public UILabel noconnection;
	public UILabel noconnectionreconnect;
	public UILabel level;
	public UILabel youarenotgoldtoplay;
	public UILabel doyouwantexitthegame;
	public UILabel upateversion;
	public UILabel contentrategame;
	public UILabel baotrihethong;
	public UILabel nonetwork;
	public UILabel notgoldtoplaytournament;
	public UILabel thongbaohoa;
	public UILabel entryfee01;
	public UILabel entryfee02;

	public AndroidJavaObject jo;
	private int ischeckreadport;
	private float last_timesend;
	private float last_timesenddevicepush;
	string sref;
	string srefdevicepush;
	private int numcallnative;
	private int numcallnativedevicepush;
	void Awake () {
		// Devices reporting under 600 MB of memory drop to quality level 0.
		if(SystemInfo.systemMemorySize<600)
		{
			QualitySettings.SetQualityLevel(0);
		}
		
		Screen.fullScreen = true;

		// The aspect is measured from 3:2. For example, 16:9 gives 1.778 - 1.5 = 0.278, so
		// manualHeight becomes (int)(676 - 102.9) = 573, while a 3:2 screen keeps 676.
		float aspect = (float)Screen.width/(float)Screen.height-1.5f;

		uimenuscroll.manualHeight = (int)(676-(aspect*100/0.27f));
		uimsimplescroll.manualHeight = (int)(676-(aspect*100/0.27f));
		uitourscroll.manualHeight = (int)(676-(aspect*100/0.27f));

		int numheight = (int)(676 - (aspect * 100 / 0.27f));

		// Moves the ticker down as numheight falls below 614. At 573 its y is 3.52 - 41 * 0.28 /
		// 42, about 3.25, and both pivots then take that same y.
		tvscroll.transform.position = new Vector3 (tvscroll.transform.position.x, 3.52f - (614-numheight) * 0.28f / 42, tvscroll.transform.position.z);
		pivotonscroll.transform.position = new Vector3 (pivotonscroll.transform.position.x, tvscroll.transform.position.y, pivotonscroll.transform.position.z);	
		pivotoffscroll.transform.position = new Vector3 (pivotoffscroll.transform.position.x, tvscroll.transform.position.y, pivotoffscroll.transform.position.z);	

		// Camera size scales with the same height: 614 gives 3.82 and 573 gives about 3.56.
		float camsize = numheight * 3.83f / 614 - 0.01f;
		camGameoverInfo.orthographicSize = camsize;
		camGameover.orthographicSize = camsize;

		camPanelInviteFriend.orthographicSize = camsize;

		camScrollText.orthographicSize = camsize;

		camGameOverTatTayInfo.orthographicSize = camsize;
		camGameOverTatTay.orthographicSize = camsize;

		camPanelInvite.orthographicSize = camsize;
		camLuckybox.orthographicSize = camsize;

		noconnection.text = LanguageScene.noconnection;
		noconnectionreconnect.text = LanguageScene.noconnection;

		level.text = LanguageScene.level;
		youarenotgoldtoplay.text = LanguageScene.youarenotgoldtoplay;
		doyouwantexitthegame.text = LanguageScene.doyouwantexitthegame;
		upateversion.text = LanguageScene.upateversion;
		contentrategame.text = LanguageScene.contentrategame;
		baotrihethong.text = LanguageScene.baotrihethong;
		nonetwork.text = LanguageScene.nonetwork;
		notgoldtoplaytournament.text = LanguageScene.notgoldtoplaytournament;
		thongbaohoa.text = LanguageScene.thongbaohoa;
		
		entryfee01.text = LanguageScene.entryfee;
		entryfee02.text = LanguageScene.entryfee;

		lbrank.text = LanguageScene.lbrank;
		lbshop.text = LanguageScene.lbshop;

		entryfeedaudon.text = entryfeebanbe.text = entryfeegiaidau.text = entryfeetattay.text = LanguageScene.phithamgia;
		entryfee50menu.text = LanguageScene.entryfee50;

		lbhienthiloimoigiaidau.text = LanguageScene.lbhienthiloimoi;
		lbhienthiloimoitattay.text = LanguageScene.lbhienthiloimoi;

		lbtattaygame.text = LanguageScene.lbtattaygame;
		lballgoldtattay.text = LanguageScene.lballgoldtattay;

		inviteplaydaudon.text = LanguageScene.inviteplaydialog;

		FramePublic.SetActive(true);

		// The list is created here because every Awake runs before any Start, so it exists when
		// Start below queues "100". ListAudio.Start keeps a list that is already non-null.
		ListAudio.numsound = new System.Collections.ArrayList();
	}
	
	void Start () {

		ShareNetWork.send110 = false;
		ShareNetWork.send115 = false;
		ShareNetWork.send112 = false;
		ShareNetWork.send111 = false;
		ShareNetWork.send113 = false;
		ShareNetWork.vaoscenetournament = false;

		ScrollMenu.SetActive (false);
		ScrollTour.SetActive (false);
		ScrollSimple.SetActive(false);

		// Invokes getStatusNetWork and getDevicePush on the current Unity Android activity through
		// JNI. Nothing is read back from these calls here.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("getStatusNetWork");
		jo.Call ("getDevicePush");

		last_timesend = Time.time;
		last_timesenddevicepush= Time.time;
		sref = string.Empty;
		numcallnative = 0;
		numcallnativedevicepush = 0;

		// Music defaults to on when no setting is stored. When on, "100" is queued so ListAudio
		// starts the background track.
		if (PlayerPrefs.GetString ("settingmusic", "1").Equals ("1")) {
			ShareNetWork.isMusic = true;
			ListAudio.numsound.Add("100");
		} else {
			ShareNetWork.isMusic = false;
			
		}
		ShareNetWork.oldthongtin = PlayerPrefs.GetString ("oldthongtin", "0");
		ShareNetWork.oldkhuyenmai = PlayerPrefs.GetString ("oldkhuyenmai", "0");
		
		// The stick catalogue is parsed only when the shared list is null or empty, so returning
		// to this scene reuses it.
		if (ShareNetWork.arrStick == null || ShareNetWork.arrStick.Count == 0) {
			ShareNetWork.arrStick = new System.Collections.Generic.List<OStick> ();
			
			srcstick = Resources.Load ("data_stick", typeof(TextAsset)) as TextAsset;
			
			JsonData jdataLoad = JsonMapper.ToObject (srcstick.text);
			
			for (int i = 0; i < jdataLoad ["stick"].Count; i++) {
				
				// Numeric fields are read as text and converted. Ids and stats must fit a 16-bit
				// int, and money and jewel a 32-bit int; otherwise Convert throws and the rest of
				// Start does not run.
				int id = Convert.ToInt16 (jdataLoad ["stick"] [i] ["id"].ToString ());
				// The display name is read from the key held in ShareNetWork.paramnamelanguage, so
				// each entry needs that key.
				string name = jdataLoad ["stick"] [i][ShareNetWork.paramnamelanguage].ToString ();
				long iGold = Convert.ToInt32 (jdataLoad ["stick"] [i] ["money"].ToString ());
				long iJewel = Convert.ToInt32 (jdataLoad ["stick"] [i] ["jewel"].ToString ());
				string asset = jdataLoad ["stick"] [i] ["image"].ToString ();
				int isucmanh = Convert.ToInt16 (jdataLoad ["stick"] [i] ["sucmanh"].ToString ());
				int iduongdan = Convert.ToInt16 (jdataLoad ["stick"] [i] ["duongdan"].ToString ());                    				
				int idoxoay = Convert.ToInt16 (jdataLoad ["stick"] [i] ["doxoay"].ToString ());
				int ilevel = Convert.ToInt16 (jdataLoad ["stick"] [i] ["level"].ToString ());
				ShareNetWork.arrStick.Add (new OStick (id, name, iGold, iJewel,asset, isucmanh, iduongdan, idoxoay,ilevel));
				
			}
		}



		// ShareNetWork.iGameOver selects the opening screen. Only value 0 fetches server settings,
		// and a value not listed here changes no frames.
		if (ShareNetWork.iGameOver==0) {
			ShareNetWork.isdoccongxong = false;
			FrameLogin.SetActive (true);
			sPublicLogo.SetActive (true);
			ShareNetWork.isloadcompleteluatchoi = false;
			StartCoroutine (doWWW ());
			
		} else if (ShareNetWork.iGameOver==1) {
			sPublicLogo.SetActive(false);
			FrameGameOver.SetActive (true);

		} else if (ShareNetWork.iGameOver == 2) {
			FrameLogin.SetActive (false); 
			FrameMenu.SetActive (true);
			ScrollMenu.SetActive (true);
			Bottom.SetActive (true);
			TopTotalMoney.SetActive (true);
		} else if (ShareNetWork.iGameOver == 3) {
			FrameLogin.SetActive (false);
			FrameSimple.SetActive (true);
			ScrollSimple.SetActive (true);
			iTween.MoveTo(scrollsimple, new Vector3 (0 ,0, 0), 0.75f);
			Bottom.SetActive (true);
			TopTotalMoney.SetActive (true);
		} else if (ShareNetWork.iGameOver == 4) {
			FrameLogin.SetActive (false);
			FrameTour.SetActive (true);
			ScrollTour.SetActive (true);
			iTween.MoveTo(scrolltour, new Vector3 (0 , 0, 0), 0.75f);
			Bottom.SetActive (true);
			TopTotalMoney.SetActive (true);
		} else if (ShareNetWork.iGameOver == 5) {
			FrameReconnect.SetActive (true);
			sBgReconnect.SetActive (false);
			ShareNetWork.isLogin = false;
		} else if (ShareNetWork.iGameOver == 10) {
			sPublicLogo.SetActive(false);
			FrameGameOverTatTay.SetActive (true);
		} else if (ShareNetWork.iGameOver == 11) {
			FrameLogin.SetActive (true);
			sPublicLogo.SetActive(true);
		} else if (ShareNetWork.iGameOver == 12) {
			FrameInviteFriend.SetActive (true);
			sPublicLogo.SetActive(false);
		} else if (ShareNetWork.iGameOver == 13) {
			sPublicLogo.SetActive(false);
			TopTotalMoney.SetActive (false);
			FrameLuckyBox.SetActive (true);
		}
	}
	
	IEnumerator doWWW() {
		// The saved port, or 1919 when none is stored, is loaded before the request, so
		// ShareNetWork.port holds it even if the fetch fails. Each call counts one attempt in
		// ischeckreadport.
		ShareNetWork.port = PlayerPrefs.GetInt("_port",1919);
		ischeckreadport++;
		string url ="http://203.0.113.10:8082/WSMobile/webresources/ranking/readContent2";
		
		WWWForm post =new WWWForm();
		post.AddField("id",++ShareNative.cacheid);
		
		WWW www =new WWW(url,post);
		yield return www;
		string data=www.text;
		www.Dispose();
		// An empty body counts as a failure; a non-empty one resets the attempt counter.
		if(data!=null && !data.Equals(string.Empty)){
			ischeckreadport=0;
			
			string oldIP = ShareNetWork.defIP;
			int oldPort = ShareNetWork.port;
			try{
			// The reply is split on '|'. Field 0 is host:port, fields 1 to 3 hold colon-separated
			// amounts multiplied by 1000, and field 4 fills numgetluckybox unscaled. For example,
			// "h:2000|3:5|..." sets port 2000 and moneysimple to 3000 and 5000.
			ShareNetWork.defIP=data.Split('|')[0].Split(':')[0].Trim();
			ShareNetWork.port=int.Parse(data.Split('|')[0].Split(':')[1]);
			PlayerPrefs.SetInt("_port",ShareNetWork.port);
			
			// Each loop stops at the shorter of the reply's list and the target array, so extra
			// values are ignored and missing ones keep their old values.
			for(int i=0;i<data.Split('|')[1].Split(':').Length && i<ShareNetWork.moneysimple.Length;i++){
				ShareNetWork.moneysimple[i]=int.Parse(data.Split('|')[1].Split(':')[i])*1000;
			}
			for(int i=0;i<data.Split('|')[2].Split(':').Length && i<ShareNetWork.moneytour.Length;i++){
				ShareNetWork.moneytour[i]=int.Parse(data.Split('|')[2].Split(':')[i])*1000;
			}
			for(int i=0;i<data.Split('|')[3].Split(':').Length && i<ShareNetWork.moneyresultchungkettour.Length;i++){
				ShareNetWork.moneyresultchungkettour[i]=int.Parse(data.Split('|')[3].Split(':')[i])*1000;
			}
			
			for(int i=0;i<data.Split('|')[4].Split(':').Length && i<ShareNative.numgetluckybox.Length;i++){
				ShareNative.numgetluckybox[i]=int.Parse(data.Split('|')[4].Split(':')[i]);
			}
			}catch(Exception){
				ShareNetWork.defIP = oldIP;
				ShareNetWork.port = oldPort;
			}
			// connectServer is called only when IsConnected returns true. isdoccongxong marks the
			// fetch finished, including when parsing failed.
			if(ShareNetWork.IsConnected()){
				ShareNetWork.connectServer();
			}
			ShareNetWork.isdoccongxong = true;
			
		}else{
			// Attempts are capped: the counter reaches 1, 2 and 3 across three empty replies, and
			// the third does not retry, so isdoccongxong stays false.
			if(ischeckreadport<3){
				StartCoroutine(doWWW());
			}
		}
		
	}
	
	
	void Update () {
		
	}

	public void sendstatusnetwork(string status)
	{
		// Only the exact string "1" counts as connected; any other value clears the flag.
		if(status.Equals("1"))
		{// ket noi mang
			ShareNetWork.statusnetwork = true;
		}else{
			ShareNetWork.statusnetwork = false;
		}
	}
	
	public void sendcampain(string channel)
	{	
		// sref keeps the raw value, while an empty channel falls back to channelCode.channel.
		sref = channel;
		if(channel.Equals(string.Empty))
		{
			ShareNetWork.channel = channelCode.channel;
		}else{
			ShareNetWork.channel = channel;
		}
	}
	
	public void senddevicepush(string deviceid)
	{	
		ShareNetWork.devicepush = deviceid;
		// Concatenating with string.Empty turns a null id into an empty string for dstr1.
		ShareNetWork.dstr1 =string.Empty+ShareNetWork.devicepush;
	}
}
