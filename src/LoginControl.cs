/*
 * Runs the login screen: it localizes the labels, restores saved credentials and the saved login
 * style, and sends login or register messages over the shared ShareNetWork session. Server replies
 * arrive through the listener callbacks, which only store data or set flags, and Update polls
 * those flags every frame to change dialogs, load scenes or show messages. Float fields hold
 * Time.time stamps, with -1 meaning nothing is pending, so Update can run deferred login steps
 * after one second and give up waiting after 12, 20 or 23 seconds. Each login path clears the
 * style flags and then sets its own, so a reconnect can replay the same kind of login.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityPluginForWindowsPhone;


public class LoginControl : MonoBehaviour, 
	loginListener,
	updateversionListener,
	dangnhaptrungListener,
	registerListener,
	disvaolaiListner,
	reconnectstartgameListener,
		reconnectstartgamecase2Listener,
		reconnectstartgamecase4Listener {

	private float logintime = -1f;
	//link update
	private string linkupdate = "http://www.game.example/";
	
	/// <summary>
	/// Scene objects assigned in the Inspector; DisButton and EnableButton toggle the BoxCollider
	/// of ten of them to block or allow taps while a request is pending.
	/// </summary>
	public GameObject FrameLogin, FrameMenu, ScrollMenu, DialogLoginUser, sButtonRegisterDialogLogin, ButtonLogin, DialogSignUp, LogoPublic, Bottom, TopTotalMoney, Note, NoteBut,
	sBack,sQuit,sBotton,sPivotBotton,DialogPlayOffline,DialogInvite,DialogInviteTatTay,DialogInviteTour,DialogInviteFriend,ackcontrol;
	public GameObject sButtonFace, sButtonUser, sButtonQuest,sButtonGoogle,sButtonTelsaVel, sUserName, sPass, sRUserName, sRPass, sRRePass,
		PanelLoading, sFrameDialogReconnect, sDialogQuit, sTroGiup, sShare, sDialogUpdate,PanelBaotri,
		tvminbaotri,sButtonLogin, sButtonRegister;
	/// <summary>
	/// Set by CallLoginQuest when it first has to reach the server; Update runs
	/// doneaftercallloginquest on the first frame more than one second later and resets this to -1.
	/// </summary>
	private float timetocallloginquest = -1f;
	/// <summary>
	/// Time of the last accepted CallLoginQuest; any call within 2 seconds of it returns at once,
	/// so a double tap sends one login.
	/// </summary>
	private float vuagoiquest = -1f;
	/// <summary>
	/// Same role as timetocallloginquest, but for the doneaftercallloginface step started by
	/// CallLoginFace.
	/// </summary>
	private float timetocallloginfacebook = -1f;
	/// <summary>
	/// Debounce stamp for CallLoginFace, with the same 2 second window as vuagoiquest.
	/// </summary>
	private float vuagoiloginfb = -1f;
	/// <summary>
	/// Debounce stamp for logintelsaveltoserver; retrylogintelsavel resets it to -1 so its own
	/// retry, made one second after the first try, is not swallowed by the 2 second guard.
	/// </summary>
	private float vualogintelsavel = -1f;
	public GameObject tvFreeGold;

	
	/// <summary>
	/// Sent as "channel:versioncode#build" in every login message; the register message sends
	/// "channel:versioncode" with no build suffix.
	/// </summary>
	private string versioncode="27";
	/// <summary>
	/// CallRegister goes ahead only while this is -1 or more than 10 seconds old.
	/// </summary>
	private float last_timeregister = -1f;
	/// <summary>
	/// Start of the current login attempt. Update clears the loading state if no result arrives
	/// within 23 seconds, and the error branches of Update reset it to -1 so that timeout does not
	/// fire later.
	/// </summary>
	private float last_timelogin = -1f;
	/// <summary>
	/// Set by doWWW when a manual reconnect succeeds; Update abandons the replayed login 20 seconds
	/// after it.
	/// </summary>
	private float last_timereconnectyes = -1f;
	
	/// <summary>
	/// Filled by sendInfofromPref from saved values and written into each login message.
	/// </summary>
	private int tableidloadpref = -1;
	private int touridloadpref = -1;
	private int idtournamentpref = -1;
	/// <summary>
	/// Raised after a successful manual reconnect; Update waits for ShareNetWork.isConnect and then
	/// replays the login matching the style flags.
	/// </summary>
	private bool isreconnectyes=false;
	/// <summary>
	/// Mirrors the "loginnote" pref; while true, a successful login stores the typed user name and
	/// password in PlayerPrefs.
	/// </summary>
	private bool isNote=false;
	/// <summary>
	/// Keeps the maintenance panel from being set up again each frame once ShareNetWork.baotri is
	/// 1.
	/// </summary>
	private bool isbaotri=false;
	
	/// <summary>
	/// One-shot guards so Update starts each scene load only once, even though the conditions that
	/// trigger it stay true across frames.
	/// </summary>
	private bool isvaolaidi = false;
	private bool isvaoscenetournamentdi = false;
	/// <summary>
	/// Flags raised by listener callbacks and consumed by Update, which shows the matching message
	/// and clears them.
	/// </summary>
	private bool isexceptionregister=false;
	/// <summary>
	/// True while the reconnect dialog is open because no session was available; Escape and
	/// CallQuit close that dialog first.
	/// </summary>
	private bool isnotconnected = false;
	/// <summary>
	/// True while the user name dialog is open; Escape and CallQuit close it through CallBack.
	/// </summary>
	private bool iscallloginuser = false;
	private bool isplayreconnectvirtualuser = false;

	private bool isupdateversion = false;
	private bool isLoginSucess = false;
	private bool isLoginException = false;
	private bool isloadAvatar = false;
	private bool isLoginFace = false;
	/// <summary>
	/// The five login style flags: falsestylelogin clears all of them and each login path then sets
	/// one, so Update knows which request to replay after reconnecting.
	/// </summary>
	private bool isloginuser = false, isregister = false;
	private bool isloginquest = false;
	private bool islogintelsavel = false;
	/// <summary>
	/// Set in Start when a saved login style exists; Update calls CallAutoLogin once, on the first
	/// frame the session is connected.
	/// </summary>
	private bool issansanglogin= false;
	/// <summary>
	/// True while ShareNetWork.isdoccongxong was still false at Awake; Update releases the UI when
	/// it turns true or after 20 seconds.
	/// </summary>
	private bool ischuadocxongcong = false;
	
	private string messExceptionLogin;
	private string messLoginSuccess;
	/// <summary>
	/// Defaults stay "no" when the SystemInfo calls in Start throw; iddevice is read in OnEnable.
	/// </summary>
	private string devicename="no", devicemodel="no", osname="no",iddevice;
	private string messregisterexception;

	/// <summary>
	/// Start time of the automatic login; Update hides the loading panel and enables buttons 12
	/// seconds later, whether or not the login has finished.
	/// </summary>
	private float last_autologin=-1;
	private float last_doccong=-1;

	/// <summary>
	/// Chosen by the dialog that opened the user name form: 0 sends the typed credentials to the
	/// game server, 1 sends them through CallLoginTelsaVel.
	/// </summary>
	private int iloginuser;
	/// <summary>
	/// Set by donedangnhaptrung together with messdangnhaptrung; Update shows the message and
	/// clears the flag.
	/// </summary>
	private bool isdangnhaptrung;
	private string messdangnhaptrung;

	/// <summary>
	/// Caption and description passed to the share dialog in CallShare.
	/// </summary>
	private string cap = VN.duongcohuyenao;
	private string des = VN.gamebiadinhcao;

	/// <summary>
	/// Labels whose text Awake takes from LanguageScene.
	/// </summary>
	public UILabel login, accountlogin, passlogin, remembertlogin, inputaccountherelogin, inputpasswordherelogin, register,
	accountregister, passwordregister, retypasswordgegister, inputaccounthereregister, inputpasswordhereregister,
	inputretypasswordhereregister, gamemode, entryfee50;

	/// <summary>
	/// Hides the three modal dialogs so the one shown next is the only one visible.
	/// </summary>
	void closedialog() {
		sFrameDialogReconnect.SetActive (false);
		sDialogQuit.SetActive (false);
		sDialogUpdate.SetActive (false);
	}
	void Awake() {
		// While the shared loading step has not finished, the screen starts locked behind the
		// loading panel; last_doccong starts the 20 second limit that Update checks.
		ischuadocxongcong = false;
		if (!ShareNetWork.isdoccongxong) {
			ischuadocxongcong = true;
			last_doccong = Time.time;
			PanelLoading.SetActive (true);
			DisButton ();
		}

		// The account and password labels of both dialogs take the same texts, and the retype hint
		// reuses the password hint.
		login.text = LanguageScene.login;
		accountlogin.text = LanguageScene.account;
		passlogin.text = LanguageScene.password;
		remembertlogin.text = LanguageScene.remembertlogin;
		register.text = LanguageScene.register;
		accountregister.text = LanguageScene.account;
		passwordregister.text = LanguageScene.password;
		retypasswordgegister.text = LanguageScene.retypepass;
		inputaccounthereregister.text = LanguageScene.inputaccounthere;
		inputpasswordhereregister.text = LanguageScene.inputpasswordhere;
		inputretypasswordhereregister.text = LanguageScene.inputpasswordhere;
		gamemode.text = LanguageScene.gamemode;
		entryfee50.text = LanguageScene.entryfee50;
		inputaccountherelogin.text = LanguageScene.inputaccounthere;
		inputpasswordherelogin.text = LanguageScene.inputpasswordhere;
	}
	// Use this for initialization
	void Start () {

		// Start runs once per load of this object, after the first OnEnable, and decides whether
		// to log in automatically.
		Provider.setprovider (1);

		issansanglogin = false;

		isdangnhaptrung = false;
		last_autologin = -1f;

		// Clears any pending notification so it is not carried into this screen.
		ShareNetWork.isshowdialognotification = false;
		ShareNetWork.iscalldrawiconpublicinvite = false;
		ShareNetWork.iscontentdialognotification = string.Empty;
		ShareNetWork.linkdialognotification = string.Empty;

		
		// SystemInfo reads are wrapped so a failing call leaves the "no" defaults for the device
		// string sent to the server.
		try{
			devicename = SystemInfo.deviceName;
			devicemodel = SystemInfo.deviceModel;
			osname = SystemInfo.operatingSystem;
		}catch(System.Exception e) {}

		
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run never logs in by itself.
		// This check reads ShareNetWork.isBackLogin before the assignment at the end of Start sets
		// it to true.
		if(PlayerPrefs.GetInt("stylelogin")>0 && !ShareNetWork.isBackLogin){
			issansanglogin = true;
			PanelLoading.SetActive(true);
			DisButton();
			last_autologin = Time.time;
		}

		isbaotri = false;

		// Unity calls OnEnable before Start, so on the first activation OnEnable sees the value
		// from before this assignment.
		ShareNetWork.isBackLogin = true;
	}

	void OnDisable()
	{
		ShareNetWork.icurrscene = 1;
	}

	void OnEnable () {
		// Runs each time the screen is shown. It resets the debounce stamps, the shared reconnect
		// and table data, invite state and every pending flag, then optionally opens a login
		// requested through ShareNetWork.iSettingLogin and restores the saved fields.
		timetocallloginquest = vuagoiquest = -1f;
		timetocallloginfacebook = vuagoiloginfb = vualogintelsavel = -1f;
		ShareNetWork.resetpck ();

		// The player exists only after a login, so the resume counters are cleared only when there
		// is one; Update's resume branch needs numvaolai to be nonzero.
		if (ShareNetWork.player != null) {
			ShareNetWork.player.numvaolai = 0;
			ShareNetWork.player.iswaitvaolai = false;
		}

		ShareNative.textFb2 = null;
		ShareNative.textFbOther = null;
		ShareNetWork.vaoscenetournament = false;

		// Ball positions and arcs left by an earlier game or reconnect are dropped so a later
		// resume cannot read stale state.
		ShareNetWork.newarc = null;
		ShareNetWork.newpos = null;
		
		ShareNetWork.reconnewarc = null;
		ShareNetWork.reconnewpos = null;
		
		ShareNetWork.sposx = null;
		ShareNetWork.sposy = null;
		ShareNetWork.singame = null;
		ShareNetWork.guigoitin5roi = false;
		ShareNetWork.startgamenum = -1 ;

		Messenger.resetvalue ();
		
		logintime = Time.time;
		last_timereconnectyes = -1;



		iddevice = SystemInfo.deviceUniqueIdentifier;


		ListAudio.numsound.Add("10");
		ListAudio.volumebackground = 0.5f;
		last_timeregister = -1;
		tableidloadpref = -1;
		touridloadpref = -1;
		idtournamentpref = -1;
		last_timelogin = -1f;

		isreconnectyes = false;
		isLoginSucess = false;
		isupdateversion = false;
		isLoginException = false;
		ShareNetWork.isLogin = false;

		ShareNetWork.isshowinvitefriend = false;
		ShareNetWork.isinvitecommit = false;
		ShareNetWork.isvuacongtieninvite = false;
		ShareNetWork.datainvitefriend = string.Empty;

		ShareNetWork.virtualuser = false;
		ShareNetWork.tourmaster = 0;
		isexceptionregister = false;
		isloadAvatar = false;
		isLoginFace = false;

		isvaolaidi = false;
		isvaoscenetournamentdi = false;

		isloginuser = false;
		isregister = false;
		iscallloginuser = false;

		isnotconnected = false;

		isplayreconnectvirtualuser = false;
		
		ShareNetWork.iApps = 0;
		ShareNetWork.addxp = 0;

		PanelLoading.SetActive (false);
		EnableButton ();
		DialogInvite.SetActive(false);
		DialogInviteTatTay.SetActive(false);
		DialogInviteTour.SetActive(false);
		DialogInviteFriend.SetActive(false);

		EnableButton();

		// iSettingLogin codes: 1 starts the first login path, 2 opens the user dialog with
		// iloginuser 0, 3 starts the quest login, 4 opens the dialog with iloginuser 1. Any other
		// value does nothing, and resetting it to 0 makes the request run once.
		if(ShareNetWork.isBackLogin && ShareNetWork.iSettingLogin > 0){
			if(ShareNetWork.iSettingLogin==1){
				CallLoginFace();
			}else if(ShareNetWork.iSettingLogin==2){
				CallDialogLoginUserZalravan();
			}else if(ShareNetWork.iSettingLogin==3){
				CallLoginQuest();
			}else if(ShareNetWork.iSettingLogin==4){
				CallDialogLoginUserTelsaVel();
			}
			ShareNetWork.iSettingLogin=0;
		}
		
		// Restores the offline game count and the money those games used. The money is kept as a
		// string, and Convert.ToInt32 throws if it does not parse; the default "0" gives 0.
		ShareNetWork.numplayofflinenotlogin = PlayerPrefs.GetInt("numplayofflinenotlogin",0);
		ShareNetWork.moneyusingplayoffline = System.Convert.ToInt32(PlayerPrefs.GetString("moneyusingplayoffline","0"));

		// A "loginnote" value of 1 shows Note and hides NoteBut; any other value, including a
		// missing key, shows the reverse.
		if (PlayerPrefs.GetInt("loginnote") == 1) {
			isNote = true;
			Note.SetActive (true);
			NoteBut.SetActive (false);
		} else {
			Note.SetActive(false);
			NoteBut.SetActive(true);
			isNote = false;
		}

		// GetString returns an empty string for a missing key, so the fields are filled only when
		// a name or password was saved.
		if(! PlayerPrefs.GetString("loginname").Equals(string.Empty) ){
			sUserName.GetComponent<UIInput>().value = PlayerPrefs.GetString("loginname");
		}
		if(! PlayerPrefs.GetString("loginpass").Equals(string.Empty) ){
			sPass.GetComponent<UIInput>().value = PlayerPrefs.GetString("loginpass");
		}

		// iTween slides the bottom bar to the pivot's position over one second.
		iTween.MoveTo(sBotton, new Vector3(sPivotBotton.transform.position.x,sPivotBotton.transform.position.y,sPivotBotton.transform.position.z),1f);

	}

	/// <summary>
	/// Clears all five login style flags; every login path calls this before setting its own flag,
	/// so at most one is true for the reconnect replay in Update.
	/// </summary>
	private void falsestylelogin(){
		isloginquest = false;
		islogintelsavel = false;
		isLoginFace = false;
		isloginuser = false;
		isregister = false;
	}

	private void CallAutoLogin(){
		// Maps the saved stylelogin: 1 and 2 start their logins directly, 4 and 3 need a saved
		// name and password and release the UI when either is missing. Any other value does
		// nothing, leaving the loading panel until Update's 12 second limit.
		if(PlayerPrefs.GetInt("stylelogin")==1){
			CallLoginFace();
		}else if(PlayerPrefs.GetInt("stylelogin")==2){
			CallLoginQuest();
		}else if(PlayerPrefs.GetInt("stylelogin")==4){
			if(!PlayerPrefs.GetString("loginname").Equals(string.Empty) && !PlayerPrefs.GetString("loginpass").Equals(string.Empty)){
				CallLoginTelsaVel(PlayerPrefs.GetString("loginname"),PlayerPrefs.GetString("loginpass"));
			}else{
				EnableButton();
				PanelLoading.SetActive(false);
			}
		}else if(PlayerPrefs.GetInt("stylelogin")==3){
			if(!PlayerPrefs.GetString("loginname").Equals(string.Empty) && !PlayerPrefs.GetString("loginpass").Equals(string.Empty)){
				CallLoginToServer(PlayerPrefs.GetString("loginname"),PlayerPrefs.GetString("loginpass"));
			}else{
				EnableButton();
				PanelLoading.SetActive(false);
			}
		}
	}

	private void CallLayCong() {
		// Sends message 1 holding only the type byte 1 and the version string, after the same 2
		// second delay used by the logins; without a usable session it opens the reconnect dialog,
		// and without a network it shows the not-connected message.
		if (ShareNetWork.IsConnected ()) {
			if(ShareNetWork.session!=null && !ShareNetWork.disconnect)
			{
				
				
				// The same Messenger flags are reset before every login message.
				Messenger.chuanhangoilogin=true;
				Messenger.dangxulygoilogin=false;
				Messenger.luugoi55lai=false;
				Messenger.thoigianluulai55=-1f;
				
				Message mes = new Message (1);
				
				
				myIO.writeByte(1, mes);
				myIO.writeString(ShareNetWork.channel+":"+versioncode+"#"+channelCode.phienbanbuild, mes);

				StartCoroutine(CallSendMessenger(mes));
			}else{
				isnotconnected = true;
				PanelLoading.SetActive(false);
				closedialog ();
				sFrameDialogReconnect.SetActive(true);
			}
		} else {
			PublicControl.tvmessage=VN.chuaketnoimangvuilongketnoidesudung;
			PublicControl.iscallmessage=true;
			EnableButton();
			PanelLoading.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {

		// Runs the quest login deferred by CallLoginQuest. For example, a stamp of 5.0 fires on
		// the first frame after 6.0; doneaftercallloginquest checks the connection again itself.
		if (timetocallloginquest > 0f && Time.time - timetocallloginquest > 1f) {
			timetocallloginquest = -1f;
			doneaftercallloginquest();
		}

		if (timetocallloginfacebook > 0f && Time.time - timetocallloginfacebook > 1f) {
			timetocallloginfacebook = -1f;
			doneaftercallloginface();
		}

		// The shared loading step finished, so the lock set in Awake is released once.
		if (ShareNetWork.isdoccongxong && ischuadocxongcong) {
			ischuadocxongcong = false;
			PanelLoading.SetActive(false);
			EnableButton();
		}
		// Gives up waiting for the loading step after 20 seconds. last_doccong is always set when
		// ischuadocxongcong is true, so the -1 default never triggers this.
		if (Time.time - last_doccong > 20f && !ShareNetWork.isdoccongxong && ischuadocxongcong) {
			last_doccong = Time.time;
			ischuadocxongcong = false;
			PanelLoading.SetActive(false);
			EnableButton();
		}
		
		// Automatic login waits until the session is connected and not flagged as disconnected,
		// then runs once.
		if (issansanglogin && !ShareNetWork.disconnect && ShareNetWork.isConnect) {
			issansanglogin=false;
			CallAutoLogin();
		}

		// Only releases the UI; any login already sent can still finish and be handled by the
		// branches below.
		if(last_autologin > 0f && Time.time - last_autologin > 12f){
			last_autologin = -1f;
			PanelLoading.SetActive(false);
			EnableButton();
		}
		
		// A replayed login after reconnect has 20 seconds before the screen is unlocked.
		if(isreconnectyes && Time.time - last_timereconnectyes > 20f){
			last_timereconnectyes = -1;
			isreconnectyes=false;
			closedialog();
			EnableButton();
			PanelLoading.SetActive(false);
		}
		// Replays the last kind of login on the new connection. The order of the checks sets
		// priority, with register first. The user name and TelsaVel paths use the saved pref
		// credentials, not the text fields.
		if (ShareNetWork.isConnect && isreconnectyes) {
			isreconnectyes=false;
			isnotconnected=false;
			sFrameDialogReconnect.SetActive(false);
			PanelLoading.SetActive(false);

			if(isregister){
				CallRegisterToServer(sRUserName.GetComponent<UIInput>().value.ToString(), sRPass.GetComponent<UIInput>().value.ToString(),
				                     sRRePass.GetComponent<UIInput>().value.ToString());
			}else if(isLoginFace){
				CallLoginFace();

			}else if(isloginquest){
				CallLoginQuest();
			}else if(islogintelsavel){
				if(!PlayerPrefs.GetString("loginname").Equals(string.Empty) && !PlayerPrefs.GetString("loginpass").Equals(string.Empty)){
					CallLoginTelsaVel(PlayerPrefs.GetString("loginname"),PlayerPrefs.GetString("loginpass"));
				}else{
					EnableButton();
					PanelLoading.SetActive(false);
				}
			}else if(isloginuser){
				if(!PlayerPrefs.GetString("loginname").Equals(string.Empty) && !PlayerPrefs.GetString("loginpass").Equals(string.Empty)){
					CallLoginToServer(PlayerPrefs.GetString("loginname"),PlayerPrefs.GetString("loginpass"));
				}else{
					EnableButton();
					PanelLoading.SetActive(false);
				}
			}
		}

		// Login timeout of 23 seconds. If the session reports a disconnect, buttons are locked
		// again and the reconnect dialog is shown; otherwise the screen is simply unlocked.
		if(last_timelogin > 0f && Time.time - last_timelogin > 23f){
			last_timelogin=-1f;
			closedialog ();
			EnableButton();
			PanelLoading.SetActive(false);

			if(ShareNetWork.disconnect){
				DisButton();
				sFrameDialogReconnect.SetActive(true);
			}else{
				EnableButton();
			}
		}

		// Maintenance mode locks the buttons and shows the panel with the minutes from
		// ShareNetWork.timebaotri, once per activation.
		if (ShareNetWork.baotri == 1 && !isbaotri) {
			isbaotri = true;
			DisButton ();
			PanelLoading.SetActive (false);
			tvminbaotri.GetComponent<UILabel>().text = ShareNetWork.timebaotri+VN.phutnua;
			PanelBaotri.SetActive (true);
		}

		// Resume into a running game: donevaolai must have set iswaitvaolai, a reconnect callback
		// must have set numvaolai to 17 or 19, and ssl must equal the player's nick. The return
		// skips the rest of Update for this frame.
		if (ShareNetWork.player != null && ShareNetWork.player.iswaitvaolai && !isvaolaidi && ShareNetWork.player.numvaolai != 0 && ShareNetWork.ssl != null && ShareNetWork.ssl.Equals(ShareNetWork.player.nick)) {
			isvaolaidi=true;

			ShareNetWork.isLogin = true;
			
			if(isLoginFace)
			{
				StartCoroutine(GetTexture(ShareNetWork.player.nick,128,128));
			}
			
			LoadingControl.vaoscene=true;
			LoadingControl.vaosceneluon=true;
			ShareNetWork.timevaogameplay=Time.time;
			AutoFade.LoadLevel("GamePlayScene", 0.5F, 0.2F, Color.clear);
			return;
		} else if (ShareNetWork.player != null && ShareNetWork.vaoscenetournament && !isvaoscenetournamentdi) {
			isvaoscenetournamentdi=true;
			AutoFade.LoadLevel("Tournament", 0.5F, 0.2F, Color.clear);
			return;
		} else if (isplayreconnectvirtualuser) {

			isplayreconnectvirtualuser=false;
			ShareNetWork.isLogin = true;
			
			OfflineVirUserLoadingControl.vaoscene=true;
			OfflineVirUserLoadingControl.vaosceneluon=true;
			AutoFade.LoadLevel("GamePlayVirUserComputerScene", 0.5F, 0.2F, Color.clear);
			return;
		}
		// The server asked for a newer version: the update dialog replaces any other dialog and
		// the buttons stay locked until CallNoUpdate.
		if(isupdateversion){
			isupdateversion = false;
			PanelLoading.SetActive(false);
			DisButton();
			closedialog();
			sDialogUpdate.SetActive(true);
		}
		if(isexceptionregister){
			isexceptionregister = false;
			last_timelogin = -1;
			EnableButton();
			PublicControl.tvmessage=messregisterexception;
			PublicControl.iscallmessage=true;
		}
		// Also clears isLoginException so the same frame does not show a second message over this
		// one.
		if(isdangnhaptrung){
			isLoginException = false;
			last_timelogin = -1;
			isdangnhaptrung = false;
			EnableButton();
			PanelLoading.SetActive(false);
			PublicControl.tvmessage=messdangnhaptrung;
			PublicControl.iscallmessage=true;
		}
		// An error takes priority over success in the same frame. Success also needs
		// ShareNetWork.player, which doneLogin sets; isLoginSucess itself comes from
		// exceptionvaolai or GetTexture.
		if(isLoginException){
			isLoginException = false;
			last_timelogin = -1;
			EnableButton();
			PanelLoading.SetActive(false);
			PublicControl.tvmessage=messExceptionLogin;
			PublicControl.iscallmessage=true;
		}else if(isLoginSucess && ShareNetWork.player!=null){

			sDialogQuit.SetActive(false);
			
			//Login thanh cong thi luu lai ten dang nhap va password vao Prefab
			if(isNote){
				PlayerPrefs.SetString("loginname",sUserName.GetComponent<UIInput>().value.ToString());
				PlayerPrefs.SetString("loginpass",sPass.GetComponent<UIInput>().value.ToString());

			}


			// Only the user name path stores stylelogin here; the other paths store it before
			// sending.
			if(isloginuser){
				isloginuser = false;
				PlayerPrefs.SetInt("stylelogin",3);
			}
			
			// Money used by offline games is taken from the balance, which never goes below 0: 120
			// minus 150 gives 0. Message 79 sends the new balance, and both offline counters are
			// reset and saved.
			if(ShareNetWork.moneyusingplayoffline > 0){
				ShareNetWork.player.moneys = ShareNetWork.player.moneys - ShareNetWork.moneyusingplayoffline;
				if (ShareNetWork.player.moneys<0) {
					ShareNetWork.player.moneys=0;
				}
				Message mes = new Message(79);
				myIO.writeLong(ShareNetWork.player.moneys, mes);
				ShareNetWork.session.sendMessageTCP(mes);
				
				ShareNetWork.moneyusingplayoffline = 0;
				ShareNetWork.numplayofflinenotlogin = 0;
				PlayerPrefs.SetInt("numplayofflinenotlogin",ShareNetWork.numplayofflinenotlogin);
				
				PlayerPrefs.SetString("moneyusingplayoffline",string.Empty+ShareNetWork.moneyusingplayoffline);
			}
			
			
			// Fields are cleared only after the name and password have been saved above.
			sUserName.GetComponent<UIInput>().value = string.Empty;
			sPass.GetComponent<UIInput>().value = string.Empty;
			sRUserName.GetComponent<UIInput>().value = string.Empty;
			sRPass.GetComponent<UIInput>().value = string.Empty;
			sRRePass.GetComponent<UIInput>().value = string.Empty;
			EnableButton();
			ButtonLogin.SetActive(true);
			sQuit.SetActive(true);
			sTroGiup.SetActive(true);
			DialogLoginUser.SetActive(false);

			DialogSignUp.SetActive(false);
			sBack.SetActive(false);

			isLoginSucess = false;
			FrameLogin.SetActive(false);

			// The pref is 0 until the first successful login, which opens the help scene once; if
			// starting that load throws, the menu opens instead.
			if(PlayerPrefs.GetInt("chaygamelandau", 0) == 0){
				// tải game lần đầu
				try {
					PlayerPrefs.SetInt("chaygamelandau",1);
					PanelLoading.SetActive(true);
					AutoFade.LoadLevel("GamePlayHelpScene", 0.5F, 0.2F, Color.clear);
				} catch (System.Exception e) {
					goivaomenu();
				}
			}else{
				goivaomenu();
			}
		}else if(isloadAvatar){
			isloadAvatar=false;
			if(isLoginFace)
			{
				StartCoroutine(GetTexture(ShareNetWork.player.nick,128,128));
			}
		}else{
			// Escape closes the top layer first: the reconnect dialog, then the login or sign-up
			// form, does nothing in maintenance mode, and otherwise asks to quit.
			if (Input.GetKeyDown (KeyCode.Escape)) {
				if(isnotconnected){
					isnotconnected=false;
					sFrameDialogReconnect.SetActive (false);
					EnableButton();
				}else if(iscallloginuser || isregister){
					iscallloginuser=false;
					isregister=false;
					CallBack ();
				}else if(ShareNetWork.baotri == 1){
				}else
				{
					DisButton ();
					closedialog ();
					sDialogQuit.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Hides loading, shows the server's login message and reveals the menu; FrameLogin is already
	/// hidden by the success branch.
	/// </summary>
	private void goivaomenu(){

		PanelLoading.SetActive(false);
		
		PublicControl.tvmessage=messLoginSuccess;
		PublicControl.iscallmessage=true;
		
		FrameMenu.SetActive(true);
		ScrollMenu.SetActive(true);
		Bottom.SetActive(true);
		TopTotalMoney.SetActive(true);
	}

	/// <summary>
	/// Downloads the profile picture for uid into ShareNative.textFb2, created at w by h.
	/// isLoginSucess is set once the request completes, which lets Update finish the login.
	/// </summary>
	IEnumerator GetTexture(string uid, int w, int h) {
		WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
		yield return url;
		
		ShareNative.textFb2 = new Texture2D(w,h,TextureFormat.DXT1, false);
		url.LoadImageIntoTexture(ShareNative.textFb2);
		
		isLoginSucess = true;
	}
	
	/// <summary>
	/// Sends the typed name and password to the game server when iloginuser is 0, otherwise through
	/// the TelsaVel web login.
	/// </summary>
	public void CallLogin() {
		ListAudio.numsound.Add("3");
		DisButton();
		if(iloginuser==0){
			CallLoginToServer(sUserName.GetComponent<UIInput>().value.ToString(),sPass.GetComponent<UIInput>().value.ToString());
		}else{
			CallLoginTelsaVel(sUserName.GetComponent<UIInput>().value.ToString(),sPass.GetComponent<UIInput>().value.ToString());
		}
	}

	public void CallLoginToServer(string uid, string pass) {
		// Message 1 layout: type byte 1, version, device string, language, byte 0, device id, push
		// token, uid, pass, then the four pref ints. The listeners are registered before the
		// delayed send, so a reply cannot arrive before this object is listening.
		ListAudio.numsound.Add("3");
		last_timelogin = Time.time;
		falsestylelogin ();
		isloginuser = true;
		DisButton ();
		// A missing session or disconnect flag opens the reconnect dialog; no network at all shows
		// a message and unlocks the screen.
		if (ShareNetWork.IsConnected ()) {
			if(ShareNetWork.session!=null && !ShareNetWork.disconnect)
			{
				PanelLoading.SetActive(true);
				
				Messenger.chuanhangoilogin=true;
				Messenger.dangxulygoilogin=false;
				Messenger.luugoi55lai=false;
				Messenger.thoigianluulai55=-1f;
				
				Message mes = new Message (1);

				myIO.writeByte (1, mes);
				myIO.writeString(ShareNetWork.channel+":"+versioncode+"#"+channelCode.phienbanbuild, mes);
				myIO.writeString("androidvni:"+devicename + ":"+devicemodel + ":"+osname, mes);
				myIO.writeString(ShareNetWork.paramlanguage, mes);
				myIO.writeByte (0, mes);
				myIO.writeString(iddevice, mes);
				myIO.writeString(ShareNetWork.devicepush, mes);
				myIO.writeString(uid, mes);
				myIO.writeString(pass, mes);

				sendInfofromPref(mes);

				ShareNetWork.session.itsMessenger.setLoginListener(this);
				ackcontrol.SetActive(true);
				
				ShareNetWork.session.itsMessenger.setUpdateVersionListener(this);
				ShareNetWork.session.itsMessenger.setDisVaoLaiListener(this);
				ShareNetWork.session.itsMessenger.setReConnectStartGameListener(this);
				ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener(this);
				ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener(this);

				ShareNetWork.session.itsMessenger.setDangNhapTrungListener(this);

				StartCoroutine(CallSendMessenger(mes));
			}else{
				isnotconnected = true;
				PanelLoading.SetActive(false);
				closedialog ();
				sFrameDialogReconnect.SetActive(true);
			}
		} else {
			PublicControl.tvmessage=VN.chuaketnoimangvuilongketnoidesudung;
			PublicControl.iscallmessage=true;
			EnableButton();
			PanelLoading.SetActive(false);
		}
	}

	/// <summary>
	/// Waits 2 seconds, then sends on whatever ShareNetWork.session holds at that moment.
	/// </summary>
	IEnumerator CallSendMessenger(Message message){
		
		yield return new WaitForSeconds(2f);
		
		ShareNetWork.session.sendMessageTCP(message);
	}
	
	//Call register
	public void CallRegister() {
		// isregister is set before the throttle check, so a reconnect replays a register. With a
		// last register at t=30, a tap at t=35 only shows the wait message and one at t=41 goes
		// ahead.
		ListAudio.numsound.Add("3");
		falsestylelogin ();
		isregister = true;
		if(last_timeregister==-1 || (last_timeregister > 0f && Time.time - last_timeregister > 10f)) {
			last_timeregister = Time.time;
			last_timelogin = Time.time;
			DisButton();
			CallRegisterToServer(sRUserName.GetComponent<UIInput>().value.ToString(), sRPass.GetComponent<UIInput>().value.ToString(),
				sRRePass.GetComponent<UIInput>().value.ToString());
		} else {
			EnableButton();
			PublicControl.tvmessage=VN.vuilongthuchienlaithaotacsau10s;
			PublicControl.iscallmessage=true;
		}
	}

	/// <summary>
	/// Message 3: byte 0, version without the build suffix, device string, language, device id,
	/// push token, uid, pass, repass. Unlike logins, it adds no pref ints, is sent immediately and
	/// also registers the register listener.
	/// </summary>
	public void CallRegisterToServer(string uid, string pass,string repass) {
		if (ShareNetWork.IsConnected ()) {
			if(ShareNetWork.session!=null && !ShareNetWork.disconnect)
			{
				Message mes = new Message (3);

				myIO.writeByte (0, mes);
				myIO.writeString(ShareNetWork.channel+":"+versioncode, mes);
				myIO.writeString("androidvni:"+devicename + ":"+devicemodel + ":"+osname, mes);
				myIO.writeString(ShareNetWork.paramlanguage, mes);
				myIO.writeString(iddevice, mes);
				myIO.writeString(ShareNetWork.devicepush, mes);
				myIO.writeString(uid, mes);
				myIO.writeString(pass, mes);
				myIO.writeString(repass, mes);

				ShareNetWork.session.itsMessenger.setLoginListener(this);
				ackcontrol.SetActive(true);
				
				ShareNetWork.session.itsMessenger.setUpdateVersionListener(this);
				ShareNetWork.session.itsMessenger.setRegisterListener(this);
				ShareNetWork.session.itsMessenger.setDisVaoLaiListener(this);
				ShareNetWork.session.itsMessenger.setReConnectStartGameListener(this);
				ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener(this);
				ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener(this);
				
				ShareNetWork.session.itsMessenger.setDangNhapTrungListener(this);

				ShareNetWork.session.sendMessageTCP(mes);
			}else{
				// With no usable session the buttons stay locked under the reconnect dialog;
				// CallYesReconnect or CallNoReConnect releases them.
				DisButton();
				isnotconnected = true;
				closedialog ();
				sFrameDialogReconnect.SetActive(true);
			}
		} else {
			EnableButton();	
			PanelLoading.SetActive(false);
			PublicControl.tvmessage=VN.chuaketnoimangvuilongketnoidesudung;
			PublicControl.iscallmessage=true;
		}
	}

	/// <summary>
	/// Opens the user name form for the game server (iloginuser 0), with its register button shown.
	/// </summary>
	public void CallDialogLoginUserZalravan() {
		ListAudio.numsound.Add("0");
		iloginuser = 0;
		falsestylelogin ();
		iscallloginuser = true;
		DialogLoginUser.SetActive(true);
		ButtonLogin.SetActive(false);
		sButtonRegisterDialogLogin.SetActive (true);
		sBack.SetActive(true);
		sQuit.SetActive(false);
		sTroGiup.SetActive(false);
	}

	/// <summary>
	/// Same form for the TelsaVel login (iloginuser 1), with the register button hidden.
	/// </summary>
	public void CallDialogLoginUserTelsaVel() {
		ListAudio.numsound.Add("0");
		iloginuser = 1;
		falsestylelogin ();
		iscallloginuser = true;
		DialogLoginUser.SetActive(true);
		ButtonLogin.SetActive(false);
		sButtonRegisterDialogLogin.SetActive (false);
		sBack.SetActive(true);
		sQuit.SetActive(false);
		sTroGiup.SetActive(false);
	}

	/// <summary>
	/// Switches from the login form to the sign-up form and marks register as the style for a
	/// reconnect replay.
	/// </summary>
	public void CallDialogSignUp() {
		ListAudio.numsound.Add("0");
		falsestylelogin ();
		isregister = true;
		DialogLoginUser.SetActive(false);
		DialogSignUp.SetActive(true);
	}

	public void CallCheckServer (){
		StartCoroutine(checkWWWbeforelogin());
	}

	/// <summary>
	/// Fetches server settings, then connects. The reply is five '|' fields: "host:port", then four
	/// ':' lists. For example "h:2000|10:20|5|1|3" gives port 2000, moneysimple 10000 and 20000,
	/// moneytour 5000, a third list of 1000 and numgetluckybox 3.
	/// </summary>
	IEnumerator checkWWWbeforelogin(){

		// Falls back to the last saved port, or the default, when the fetch returns nothing.
		ShareNetWork.port = PlayerPrefs.GetInt("_port",1919);
		
		string url = "http://203.0.113.10:8082/WSMobile/webresources/ranking/readContent2";
		
		WWWForm post = new WWWForm();
		post.AddField("id", ShareNative.cacheid=ShareNative.cacheid+1);

		WWW www = new WWW(url,post);
					
		yield return www;
		Debug.Log ("www = "+www.text);
		// int.Parse throws on a malformed field, which ends the coroutine before connectServer
		// runs. Each list must fit the length of its target array.
		if(www!=null && www.text!=null && !www.text.Equals(string.Empty)){
			string data = www.text;
			ShareNetWork.defIP = data.Split('|')[0].Split(':')[0].Trim();
			ShareNetWork.port = int.Parse(data.Split('|')[0].Split(':')[1]);
			Debug.Log ("ShareNetWork.defIP = "+ShareNetWork.defIP);
			Debug.Log ("ShareNetWork.port = "+ShareNetWork.port);

			PlayerPrefs.SetInt("_port",ShareNetWork.port);
			
			for (int i = 0; i < data.Split('|')[1].Split(':').Length; i++) {
				ShareNetWork.moneysimple[i] = int.Parse (data.Split('|')[1].Split(':')[i])*1000;
			}
			for (int i = 0; i < data.Split('|')[2].Split(':').Length; i++) {
				ShareNetWork.moneytour[i] = int.Parse (data.Split('|')[2].Split(':')[i])*1000;
			}
			for (int i = 0; i < data.Split('|')[3].Split(':').Length; i++) {
				ShareNetWork.moneyresultchungkettour[i] = int.Parse (data.Split('|')[3].Split(':')[i])*1000;
			}
			for (int i = 0; i < data.Split('|')[4].Split(':').Length; i++) {
				ShareNative.numgetluckybox[i] = int.Parse(data.Split('|')[4].Split(':')[i]);
			}
		}
		
		// Connects even when the fetch failed, using the cached host and port.
		if (ShareNetWork.connectServer ()) {
			isnotconnected = false;
		}
		
	}

	public void CallLoginFace() {
		// Debounced to once every 2 seconds. With a live session the login starts now; otherwise
		// the server check runs and Update starts the login one second later.
		if (vuagoiloginfb > 0f && Time.time - vuagoiloginfb < 2f) {
			return;
		}
		vuagoiloginfb = Time.time;
		if(ShareNetWork.session!=null && !ShareNetWork.disconnect)
		{
			doneaftercallloginface();
		}else{
			CallCheckServer();
			timetocallloginfacebook=Time.time;
		}
	}

	/// <summary>
	/// Verifies the credentials with an external web login before the game server is contacted.
	/// </summary>
	public void CallLoginTelsaVel(string user,string pass) {
		ListAudio.numsound.Add("3");
		StartCoroutine(readtelsaveldata("https://ids.idprovider.example/users/login",user,pass));
	}

	IEnumerator readtelsaveldata(string url, string username, string pass) {
		WWWForm post = new WWWForm();
		
		post.AddField("username", username);
		post.AddField("password", pass);
		post.AddField("gate", "0");
		post.AddField("device", "1");
		
		WWW www = new WWW(url, post);
		yield return www;

		// A status of 1 passes the returned uid to logintelsaveltoserver; any other status shows
		// the server's "err" text, and a transport error shows the connection-failed message.
		if ( www.error == null ) {
			JsonData jsonMaps = JsonMapper.ToObject(www.text);
			if(System.Convert.ToInt32(jsonMaps["status"].ToString())==1){
				logintelsaveltoserver(username,pass,jsonMaps["uid"].ToString());
			}else{
				EnableButton();
				PublicControl.tvmessage=jsonMaps["err"].ToString();
				PublicControl.iscallmessage=true;
			}
		} else {
			Debug.Log("ERROR: " + www.error);
			EnableButton();
			PanelLoading.SetActive(false);
			PublicControl.tvmessage=VN.ketnoithatbai;
			PublicControl.iscallmessage=true;
		}
	}

	/// <summary>
	/// Waits one second after the server check, which gives connectServer time. The debounce stamp
	/// is reset because the first call was less than 2 seconds ago and would otherwise return at
	/// once.
	/// </summary>
	private IEnumerator retrylogintelsavel(string username, string pass, string uid) {
		yield return new WaitForSeconds(1f);
		if (ShareNetWork.session != null && !ShareNetWork.disconnect) {
			vualogintelsavel = -1f;
			logintelsaveltoserver(username, pass, uid);
		} else {
			DisButton();
			isnotconnected = true;
			PanelLoading.SetActive(false);
			closedialog ();
			sFrameDialogReconnect.SetActive(true);
		}
	}

	private void logintelsaveltoserver(string username,string pass,string uid) {

		// Debounce: a second call within 2 seconds of the last accepted one is ignored.
		if (vualogintelsavel > 0f && Time.time - vualogintelsavel < 2f) {
			return;
		}
		// Without a session it starts the server check and retries once through
		// retrylogintelsavel.
		vualogintelsavel = Time.time;
		if(ShareNetWork.session!=null && !ShareNetWork.disconnect)
		{

			last_timelogin = Time.time;
			
			try{
				falsestylelogin ();
				islogintelsavel = true;
				
				if (ShareNetWork.IsConnected ()) {
					if(ShareNetWork.session!=null && !ShareNetWork.disconnect)
					{
						
						isLoginFace=false;
						
						
						PlayerPrefs.SetInt("stylelogin",4);
						
						DisButton();
						PanelLoading.SetActive(true);
						
						Messenger.chuanhangoilogin=true;
						Messenger.dangxulygoilogin=false;
						Messenger.luugoi55lai=false;
						Messenger.thoigianluulai55=-1f;
						
						Message mes = new Message (1);
						
						// TelsaVel layout: type byte 3, version, device string, language, byte 0,
						// username, pass, uid, then device id and push token, which come after the
						// credentials here, unlike the user name path.
						myIO.writeByte (3, mes);
						myIO.writeString(ShareNetWork.channel+":"+versioncode+"#"+channelCode.phienbanbuild, mes);
						myIO.writeString("androidvni:"+devicename + ":"+devicemodel + ":"+osname, mes);
						myIO.writeString(ShareNetWork.paramlanguage, mes);
						myIO.writeByte (0, mes);
						myIO.writeString(username, mes);
						myIO.writeString(pass, mes);
						myIO.writeString(uid, mes);
						myIO.writeString(iddevice, mes);
						myIO.writeString(ShareNetWork.devicepush, mes);

						sendInfofromPref(mes);

						ShareNetWork.session.itsMessenger.setLoginListener(this);
						ackcontrol.SetActive(true);
						
						ShareNetWork.session.itsMessenger.setUpdateVersionListener(this);
						ShareNetWork.session.itsMessenger.setDisVaoLaiListener(this);
						ShareNetWork.session.itsMessenger.setReConnectStartGameListener(this);
						ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener(this);
						ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener(this);

						ShareNetWork.session.itsMessenger.setDangNhapTrungListener(this);

						StartCoroutine(CallSendMessenger(mes));
					}else{
						DisButton();
						isnotconnected = true;
						PanelLoading.SetActive(false);
						closedialog ();
						sFrameDialogReconnect.SetActive(true);
					}
				} else {
					EnableButton();
					PanelLoading.SetActive(false);
					PublicControl.tvmessage=VN.chuaketnoimangvuilongketnoidesudung;
					PublicControl.iscallmessage=true;
				}
			}catch(System.Exception e){
			}
			
		}else{
			CallCheckServer();
			StartCoroutine(retrylogintelsavel(username, pass, uid));
		}

	}

	/// <summary>
	/// Debounced like CallLoginFace; without a session Update runs doneaftercallloginquest one
	/// second after the server check starts.
	/// </summary>
	public void CallLoginQuest() {
		ListAudio.numsound.Add("3");
		if (vuagoiquest > 0f && Time.time - vuagoiquest < 2f) {
			return;
		}
		vuagoiquest = Time.time;
		if(ShareNetWork.session!=null && !ShareNetWork.disconnect)
		{
			doneaftercallloginquest();
		}else{
			CallCheckServer();
			timetocallloginquest=Time.time;
		}
	}

	/// <summary>
	/// Login without credentials: type byte 2, version, device string, language, byte 0, device id,
	/// push token and the pref ints. It stores stylelogin 2 before sending so the next start logs
	/// in the same way.
	/// </summary>
	public void doneaftercallloginquest() {
		
		last_timelogin = Time.time;
		
		try{
			falsestylelogin ();
			isloginquest = true;
			
			if (ShareNetWork.IsConnected ()) {
				if(ShareNetWork.session!=null && !ShareNetWork.disconnect)
				{
					
					
					isLoginFace=false;
					
					
					PlayerPrefs.SetInt("stylelogin",2);
					
					DisButton();
					PanelLoading.SetActive(true);
					
					Messenger.chuanhangoilogin=true;
					Messenger.dangxulygoilogin=false;
					Messenger.luugoi55lai=false;
					Messenger.thoigianluulai55=-1f;
					
					Message mes = new Message (1);
					
					myIO.writeByte (2, mes);
					myIO.writeString(ShareNetWork.channel+":"+versioncode+"#"+channelCode.phienbanbuild, mes);
					myIO.writeString("androidvni:"+devicename + ":"+devicemodel + ":"+osname, mes);
					myIO.writeString(ShareNetWork.paramlanguage, mes);
					myIO.writeByte (0, mes);
					myIO.writeString(iddevice, mes);
					myIO.writeString(ShareNetWork.devicepush, mes);

					sendInfofromPref(mes);

					ShareNetWork.session.itsMessenger.setLoginListener(this);
					ackcontrol.SetActive(true);
					
					ShareNetWork.session.itsMessenger.setUpdateVersionListener(this);
					ShareNetWork.session.itsMessenger.setDisVaoLaiListener(this);
					ShareNetWork.session.itsMessenger.setReConnectStartGameListener(this);
					ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener(this);
					ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener(this);

					ShareNetWork.session.itsMessenger.setDangNhapTrungListener(this);

					StartCoroutine(CallSendMessenger(mes));
				}else{
					DisButton();
					isnotconnected = true;
					PanelLoading.SetActive(false);
					closedialog ();
					sFrameDialogReconnect.SetActive(true);
				}
			} else {
				EnableButton();
				PanelLoading.SetActive(false);
				PublicControl.tvmessage=VN.chuaketnoimangvuilongketnoidesudung;
				PublicControl.iscallmessage=true;
			}
		}catch(System.Exception e){
		}
	}

	/// <summary>
	/// Handler for the reconnect dialog's confirm button.
	/// </summary>
	public void CallYesReconnect() {
		ListAudio.numsound.Add("3");
		StartCoroutine(doWWW());
	}
	
	/// <summary>
	/// Same settings fetch and parse as checkWWWbeforelogin. A successful connect sets
	/// isreconnectyes and its stamp, so Update replays the last login or gives up after 20 seconds;
	/// a failure unlocks the screen with a message.
	/// </summary>
	IEnumerator doWWW(){
		ShareNetWork.port = PlayerPrefs.GetInt("_port",1919);
		
		string url = "http://203.0.113.10:8082/WSMobile/webresources/ranking/readContent2";
		
		WWWForm post = new WWWForm();
		post.AddField("id", ShareNative.cacheid=ShareNative.cacheid+1);

		WWW www = new WWW(url,post);
					
		yield return www;
		if(www!=null && www.text!=null && !www.text.Equals(string.Empty)){
			string data = www.text;
			ShareNetWork.defIP = data.Split('|')[0].Split(':')[0].Trim();
			ShareNetWork.port = int.Parse(data.Split('|')[0].Split(':')[1]);
			
			PlayerPrefs.SetInt("_port",ShareNetWork.port);
			
			for (int i = 0; i < data.Split('|')[1].Split(':').Length; i++) {
				ShareNetWork.moneysimple[i] = int.Parse (data.Split('|')[1].Split(':')[i])*1000;
			}
			for (int i = 0; i < data.Split('|')[2].Split(':').Length; i++) {
				ShareNetWork.moneytour[i] = int.Parse (data.Split('|')[2].Split(':')[i])*1000;
			}
			for (int i = 0; i < data.Split('|')[3].Split(':').Length; i++) {
				ShareNetWork.moneyresultchungkettour[i] = int.Parse (data.Split('|')[3].Split(':')[i])*1000;
			}
			for (int i = 0; i < data.Split('|')[4].Split(':').Length; i++) {
				ShareNative.numgetluckybox[i] = int.Parse(data.Split('|')[4].Split(':')[i]);
			}
			
		}
		
		if (ShareNetWork.connectServer ()) {

			isreconnectyes = true;
			Debug.Log ("ket noi server thanh cong");
			last_timereconnectyes = Time.time;
			isnotconnected = false;
			sFrameDialogReconnect.SetActive(false);
			PanelLoading.SetActive(true);
		}else{
			PanelLoading.SetActive (false);
			EnableButton ();
			PublicControl.tvmessage=VN.ketnoithatbai;
			PublicControl.iscallmessage=true;
		}
	}

	/// <summary>
	/// Closes the reconnect dialog and unlocks the screen without retrying.
	/// </summary>
	public void CallNoReConnect() {
		ListAudio.numsound.Add("3");
		isnotconnected=false;
		sFrameDialogReconnect.SetActive(false);
		EnableButton();
	}

	/// <summary>
	/// Stores stylelogin 1 and starts the Face helper with this controller; the login message
	/// itself is sent later through CallLoginFaceToServer with the uid and name.
	/// </summary>
	public void doneaftercallloginface() {
		ListAudio.numsound.Add("3");
		last_timelogin = Time.time;

		falsestylelogin ();
		isLoginFace = true;
		
		if (ShareNetWork.IsConnected ()) {
			if(ShareNetWork.session!=null && !ShareNetWork.disconnect)
			{
				
				PlayerPrefs.SetInt("stylelogin",1);
				
				DisButton();
				PanelLoading.SetActive(true);
				
				ShareNative.face = new Face (this);
				ShareNative.face.CallFBInit ();

			}else{
				DisButton();
				isnotconnected = true;
				PanelLoading.SetActive(false);
				closedialog ();
				sFrameDialogReconnect.SetActive(true);
			}
		}else{
			EnableButton();
			PanelLoading.SetActive(false);
			PublicControl.tvmessage=VN.chuaketnoimangvuilongketnoidesudung;
			PublicControl.iscallmessage=true;
		}
	}

	/// <summary>
	/// Type byte 0, then version, device string, language, byte 0, device id, push token, uid and
	/// name. ShareNetWork.session must be non-null, because the listeners are registered on it
	/// without a check.
	/// </summary>
	public void CallLoginFaceToServer(string uid, string name) {
				
		Messenger.chuanhangoilogin=true;
		Messenger.dangxulygoilogin=false;
		Messenger.luugoi55lai=false;
		Messenger.thoigianluulai55=-1f;
		
		Message mes = new Message (1);
		
		myIO.writeByte (0, mes);
		myIO.writeString(ShareNetWork.channel+":"+versioncode+"#"+channelCode.phienbanbuild, mes);
		myIO.writeString("androidvni:"+devicename + ":"+devicemodel + ":"+osname, mes);
		myIO.writeString(ShareNetWork.paramlanguage, mes);
		myIO.writeByte (0, mes);
		myIO.writeString(iddevice, mes);
		myIO.writeString(ShareNetWork.devicepush, mes);
		myIO.writeString(uid, mes);
		myIO.writeString(name, mes);
		
		//Khao bao da cac du lieu luu trong pref truoc khi vao button login
		sendInfofromPref(mes);

		ShareNetWork.session.itsMessenger.setLoginListener(this);
		ackcontrol.SetActive(true);
		
		ShareNetWork.session.itsMessenger.setUpdateVersionListener(this);
		ShareNetWork.session.itsMessenger.setDisVaoLaiListener(this);
		ShareNetWork.session.itsMessenger.setReConnectStartGameListener(this);
		ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener(this);
		ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener(this);

		ShareNetWork.session.itsMessenger.setDangNhapTrungListener(this);

		StartCoroutine(CallSendMessenger(mes));
		
	}

	/// <summary>
	/// Turns off remembering: the checked mark is hidden and the pref is stored as 0.
	/// </summary>
	public void CallNoteBut() {
		ListAudio.numsound.Add("3");
		Note.SetActive (false);
		NoteBut.SetActive (true);
		PlayerPrefs.SetInt ("loginnote", 0);

		isNote = false;
	}
	/// <summary>
	/// Turns on remembering; a later successful login saves the fields because isNote is true.
	/// </summary>
	public void CallNote() {
		ListAudio.numsound.Add("3");
		Note.SetActive (true);
		NoteBut.SetActive (false);
		PlayerPrefs.SetInt ("loginnote", 1);

		isNote = true;
	}
	/// <summary>
	/// Returns from the login or sign-up form to the main buttons; only iscallloginuser is cleared
	/// here, and callers clear isregister themselves.
	/// </summary>
	private void CallBack() {
		ListAudio.numsound.Add("3");
		iscallloginuser = false;
		closedialog ();
		EnableButton();
		ButtonLogin.SetActive(true);
		sQuit.SetActive(true);
		sTroGiup.SetActive(true);
		DialogLoginUser.SetActive(false);
		sDialogUpdate.SetActive(false);
		DialogSignUp.SetActive(false);
		sBack.SetActive(false);
	}

	/// <summary>
	/// Same priority as the Escape handling in Update, but without the register and maintenance
	/// cases.
	/// </summary>
	private void CallQuit() {
		ListAudio.numsound.Add("3");
		if(isnotconnected){
			isnotconnected=false;
			sFrameDialogReconnect.SetActive (false);
			EnableButton();
		}else if(iscallloginuser){
			CallBack();
		}else{
			DisButton ();
			closedialog ();
			sDialogQuit.SetActive (true);
		}
	}

	public void CallYes() {
		ListAudio.numsound.Add("3");
		Application.Quit ();
	}

	/// <summary>
	/// Opens the update link and quits; the store page is used when no link was received.
	/// </summary>
	public void CallYesUpdate() {
		ListAudio.numsound.Add("3");
		if (linkupdate.Equals (string.Empty)) {
			linkupdate = "https://play.google.com/store/apps/details?id=com.example.game";
		}
		Application.OpenURL (linkupdate);
		Application.Quit ();
	}

	/// <summary>
	/// Closes the quit dialog and unlocks the buttons.
	/// </summary>
	public void CallNo() {
		ListAudio.numsound.Add("3");
		EnableButton ();
		sDialogQuit.SetActive (false);
	}
	
	public void CallNoUpdate() {
		ListAudio.numsound.Add("3");
		EnableButton ();
		sDialogUpdate.SetActive (false);
	}

	/// <summary>
	/// Stores the player and the success message; the success branch in Update runs only after
	/// exceptionvaolai or GetTexture sets isLoginSucess. shopstick is "id&amp;flag" entries joined
	/// by ':', and the first entry with flag 1 sets idstick, for example "3&amp;0:7&amp;1" gives 7.
	/// An entry without '&amp;' throws before isLogin is set.
	/// </summary>
	public virtual void doneLogin(Player player, string mess){
		ShareNetWork.player = player;
		if(ShareNetWork.issetnumwintour){
			ShareNetWork.issetnumwintour = false;
			ShareNetWork.player.numwin=ShareNetWork.numwin;
		}
		for (int i = 0; i < ShareNetWork.player.shopstick.Split(':').Length; i++) {
			if (System.Convert.ToInt16(player.shopstick.Split(':')[i].Split('&')[1])==1) {
				try{
					ShareNetWork.player.idstick = System.Convert.ToInt16(player.shopstick.Split(':')[i].Split('&')[0]);
				}catch(System.Exception e){}
				break;
			}
		}
		ShareNetWork.isLogin = true;

		messLoginSuccess = mess;
	}

	/// <summary>
	/// Recorded for Update, which shows the message and unlocks the screen.
	/// </summary>
	public virtual void exceptionLogin(string mess){
		isLoginException = true;
		messExceptionLogin = mess;
	}
	/// <summary>
	/// Blocks taps by disabling colliders; the objects stay visible.
	/// </summary>
	private void DisButton(){
		sButtonFace.GetComponent<BoxCollider>().enabled=false;
		sButtonUser.GetComponent<BoxCollider>().enabled=false;
		sButtonQuest.GetComponent<BoxCollider>().enabled=false;
		sButtonGoogle.GetComponent<BoxCollider>().enabled=false;
		sButtonTelsaVel.GetComponent<BoxCollider>().enabled=false;
		sTroGiup.GetComponent<BoxCollider>().enabled=false;
		sShare.GetComponent<BoxCollider>().enabled=false;
		sQuit.GetComponent<BoxCollider>().enabled=false;
		sButtonLogin.GetComponent<BoxCollider>().enabled=false;
		sButtonRegister.GetComponent<BoxCollider>().enabled=false;
	}
	
	private void EnableButton(){
		sButtonFace.GetComponent<BoxCollider>().enabled=true;
		sButtonUser.GetComponent<BoxCollider>().enabled=true;
		sButtonQuest.GetComponent<BoxCollider>().enabled=true;
		sButtonGoogle.GetComponent<BoxCollider>().enabled=true;
		sButtonTelsaVel.GetComponent<BoxCollider>().enabled=true;
		sTroGiup.GetComponent<BoxCollider>().enabled=true;
		sShare.GetComponent<BoxCollider>().enabled=true;
		sQuit.GetComponent<BoxCollider>().enabled=true;
		sButtonLogin.GetComponent<BoxCollider>().enabled=true;
		sButtonRegister.GetComponent<BoxCollider>().enabled=true;
	}

	/// <summary>
	/// Unlocks the screen when the Face login is abandoned.
	/// </summary>
	internal void CallCancelLoginFace () {
		PanelLoading.SetActive (false);
		EnableButton ();
	}

	/// <summary>
	/// Marks the player as waiting to resume; Update loads the game scene once numvaolai and ssl
	/// also match.
	/// </summary>
	public virtual void donevaolai(){
		ShareNetWork.player.iswaitvaolai = true;
	}

	public virtual void playwithuservirtual(int tourid, int tableid, long money,bool simple,
	                                        int userid1, string nick1, string name1, long xp1,int login1, int idstick1, long vip1,
	                                        int userid2, string nick2, string name2, long xp2,int login2, int idstick2, long vip2){
		
		
		
		// Builds the table for resuming against a virtual user. The player whose nick matches
		// becomes "you" and the other "sale": with nicks "a" and "b" and player "b", you is b and
		// sale is a.
		ShareNetWork.temptable = new Table ();
		ShareNetWork.temptable.money = money;
		ShareNetWork.temptable.tableId = tableid;
		ShareNetWork.temptable.tourid = tourid;
		ShareNetWork.temptable.simple = simple;
		ShareNetWork.player.table = ShareNetWork.temptable;
		ShareNetWork.player.table.money = money;
		
		ShareNetWork.tempplayer1 = new Player (userid1,nick1,name1,xp1,login1,idstick1,vip1);
		ShareNetWork.tempplayer2 = new Player (userid2,nick2,name2,xp2,login2,idstick2,vip2);
		
		ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer1);
		ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer2);
		
		for (int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++) {
			if(ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick)){
				ShareNetWork.player.table.you = ShareNetWork.player.table.Listlayer[i];
			}else{
				ShareNetWork.player.table.sale = ShareNetWork.player.table.Listlayer[i];
			}
		}
		
		ShareNetWork.virtualuser = true;
		
		isplayreconnectvirtualuser = true;

	}

	/// <summary>
	/// Completes the login: for the first login path the avatar loads first, otherwise Update takes
	/// the success branch.
	/// </summary>
	public virtual void exceptionvaolai(){
		if (isLoginFace) {
			isloadAvatar = true;
		} else {
			isLoginSucess = true;
		}
	}
	
	public virtual void donereconnectstartgamecase2(string sml,  string ssl,  string ml,  string sl,  string tc,  bool sishootable,  bool sisnewshot,  int hostplayerin,  float sxtimeline,  bool hasshoted,  bool spenalty,  int sfirstmove,  bool spenaltyadv,  int sfirstmoveadv,
	                                                int tourid, int tableid, long money,  bool simple,
	                                                int userid1, string nick1, string name1,  long xp1,  int login1,  int idstick1,  int userid2, string nick2,  string name2,  long xp2,  int login2,  int idstick2,
	                                                int isaftershot,  double dx,  double dy,  double dz,  double hitx,  double hity,  double power,  double cuex,  double cuey,  int[] newpos,  double[] newarc,  long vip1,  long vip2){


		// A reconnect for another nick is ignored and clears Messenger.isrecv17.
		if (!ssl.Equals(ShareNetWork.player.nick)) {
			Messenger.isrecv17 = false;
			return;
		}
		
		bool falses = false;
		Messenger.isrecvforshootball = falses;
		Messenger.isrecvforcallhole = falses;
		Messenger.isrecvforxinthua = falses;

		// Copies the shot state into ShareNetWork for the game scene to read after the resume
		// loads.
		ShareNetWork.sml = sml;
		ShareNetWork.sl = sl;
		ShareNetWork.ml = ml;
		ShareNetWork.tc = tc;
		ShareNetWork.sishootable = sishootable;
		ShareNetWork.sisnewshot = sisnewshot;
		ShareNetWork.sxtimeline = sxtimeline;
		ShareNetWork.hostplayerin = hostplayerin;
		ShareNetWork.hasshoted = hasshoted;
		ShareNetWork.spenalty = spenalty;
		ShareNetWork.sfirstmove = sfirstmove;
		ShareNetWork.sfirstmoveadv = sfirstmoveadv;
		ShareNetWork.spenaltyadv = spenaltyadv;
		
		ShareNetWork.temptable = new Table ();
		ShareNetWork.temptable.money = money;
		ShareNetWork.temptable.tableId = tableid;
		ShareNetWork.temptable.tourid = tourid;
		ShareNetWork.temptable.simple = simple;
		ShareNetWork.player.table = ShareNetWork.temptable;
		
		ShareNetWork.tempplayer1 = new Player (userid1,nick1,name1,xp1,login1,idstick1,vip1);
		ShareNetWork.tempplayer2 = new Player (userid2,nick2,name2,xp2,login2,idstick2,vip2);
		
		ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer1);
		ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer2);
		
		for (int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++) {
			if(ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick)){
				ShareNetWork.player.table.you = ShareNetWork.player.table.Listlayer[i];
			}else{
				ShareNetWork.player.table.sale = ShareNetWork.player.table.Listlayer[i];
			}
		}
		
		ShareNetWork.isaftershot = isaftershot;
		ShareNetWork.dx = dx;
		ShareNetWork.dy = dy;
		ShareNetWork.dz = dz;
		ShareNetWork.hitx = hitx;
		ShareNetWork.hity = hity;
		ShareNetWork.power = power;
		ShareNetWork.cuex = cuex;
		ShareNetWork.cuey = cuey;
		
		ShareNetWork.reconnewpos = newpos;
		ShareNetWork.reconnewarc = newarc;

		ShareNetWork.ssl = ssl;
		
		//Phat tin hieu chuyen sang man hinh game thoi
		ShareNetWork.player.numvaolai = 19;
	}

	public virtual void donereconnectstartgamecase4(string sml,  string ssl,  string ml,  string sl,  string tc,  bool sishootable,  bool sisnewshot,  int hostplayerin,  float sxtimeline,  float[] sposx,  float[] sposy,  int[] singame,  bool[] ssmallball,  bool[] sbigball,  bool spenalty,  int sfirstmove,  bool spenaltyadv,  int sfirstmoveadv,
	                                                int snbih,  int[] slocalbih,  bool sselectballforfirstplayer,  bool sselectballforsecondplayer,  bool sendgameplayer1,  bool sendgameplayer2,  bool sisselectball,  int slocalballfirsttouch,  bool localnewballinhole,  bool localball0inhole,  bool localball8inhole,  int localnumberballinwall,  bool localsmallballinwall,  bool localbigballinwall,
	                                                int tourid, int tableid, long money,  bool simple,
	                                                int userid1, string nick1, string name1,  long xp1,  int login1,  int userid2, string nick2,  string name2,  long xp2,  int login2){


	}

	public virtual void donereconnectstartgame(string sml,  string ssl,  string ml,  string sl,  string tc,  bool sishootable,  bool sisnewshot,  int hostplayerin,  float sxtimeline,  double[] sposx,  double[] sposy,  int[] singame,  bool[] ssmallball,  bool[] sbigball,  bool spenalty,  int sfirstmove,  bool spenaltyadv,  int sfirstmoveadv,
	                                           int snbih,  int[] slocalbih,  bool sselectballforfirstplayer,  bool sselectballforsecondplayer,  bool sendgameplayer1,  bool sendgameplayer2,  bool sisselectball,  int slocalballfirsttouch,  bool localballfirstcontactinwall,  bool localnewballinhole,  bool localball0inhole,  bool localball8inhole,  int localnumberballinwall,  bool localsmallballinwall,  bool localbigballinwall,  bool localselectholehasball,  bool localselectholehasbigball,  bool localselectholehassmallball,
	                                           int tourid, int tableid, long money,  bool simple,
	                                           int userid1, string nick1, string name1,  long xp1,  int login1,  int idstick1,  int userid2, string nick2,  string name2,  long xp2,  int login2,  int idstick2,
	                                           int isaftershot,  double dx,  double dy,  double dz,  double hitx,  double hity,  double power,  double cuex,  double cuey,
	                                           int hshr,  bool ishr,  long vip1,  long vip2){
		// Same nick guard as the case2 callback.
		if (!ssl.Equals(ShareNetWork.player.nick)) {
			Messenger.isrecv17 = false;
			return;
		}

		bool falses = false;
		Messenger.isrecvforshootball = falses;
		Messenger.isrecvforcallhole = falses;
		Messenger.isrecvforxinthua = falses;

		
		// Copies the full table state, including ball positions, ball-in-hole data and the pending
		// shot, into ShareNetWork for the game scene.
		ShareNetWork.sml = sml;
		ShareNetWork.sl = sl;
		ShareNetWork.ml = ml;
		ShareNetWork.tc = tc;
		ShareNetWork.sishootable = sishootable;
		ShareNetWork.sisnewshot = sisnewshot;
		ShareNetWork.sxtimeline = sxtimeline;
		ShareNetWork.hostplayerin = hostplayerin;

		ShareNetWork.sposx = sposx;
		ShareNetWork.sposy = sposy;
		ShareNetWork.singame = singame;
		ShareNetWork.ssmallball = ssmallball;
		ShareNetWork.sbigball = sbigball;
		ShareNetWork.spenalty = spenalty;
		ShareNetWork.sfirstmove = sfirstmove;
		ShareNetWork.sfirstmoveadv = sfirstmoveadv;
		ShareNetWork.spenaltyadv = spenaltyadv;

		ShareNetWork.snbih = snbih;
		ShareNetWork.slocalbih = slocalbih;
		ShareNetWork.sselectballforfirstplayer = sselectballforfirstplayer;
		ShareNetWork.sselectballforsecondplayer = sselectballforsecondplayer;
		ShareNetWork.sendgameplayer1 = sendgameplayer1;
		ShareNetWork.sendgameplayer2 = sendgameplayer2;
		ShareNetWork.sisselectball = sisselectball;
		ShareNetWork.slocalballfirsttouch = slocalballfirsttouch;
		ShareNetWork.localfirstcontactinwall = localballfirstcontactinwall;
		ShareNetWork.localnewballinhole = localnewballinhole;
		ShareNetWork.localball0inhole = localball0inhole;
		ShareNetWork.localball8inhole = localball8inhole;
		ShareNetWork.localnumberballinwall = localnumberballinwall;
		ShareNetWork.localsmallballinwall = localsmallballinwall ;
		ShareNetWork.localbigballinwall = localbigballinwall;
		ShareNetWork.localselectholehasball = localselectholehasball;
		ShareNetWork.localselectholehasbigball = localselectholehasbigball;
		ShareNetWork.localselectholehassmallball = localselectholehassmallball;
		
		ShareNetWork.temptable = new Table ();
		ShareNetWork.temptable.money = money;
		ShareNetWork.temptable.tableId = tableid;
		ShareNetWork.temptable.tourid = tourid;
		ShareNetWork.temptable.simple = simple;
		ShareNetWork.player.table = ShareNetWork.temptable;

		
		ShareNetWork.tempplayer1 = new Player (userid1,nick1,name1,xp1,login1,idstick1,vip1);
		ShareNetWork.tempplayer2 = new Player (userid2,nick2,name2,xp2,login2,idstick2,vip2);

		
		ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer1);
		ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer2);

		// Same you and sale split by nick as in playwithuservirtual.
		for (int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++) {
			if(ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick)){
				ShareNetWork.player.table.you = ShareNetWork.player.table.Listlayer[i];
			}else{
				ShareNetWork.player.table.sale = ShareNetWork.player.table.Listlayer[i];
			}
		}
		
		ShareNetWork.isaftershot = isaftershot;
		ShareNetWork.dx = dx;
		ShareNetWork.dy = dy;
		ShareNetWork.dz = dz;
		ShareNetWork.hitx = hitx;
		ShareNetWork.hity = hity;
		ShareNetWork.power = power;
		ShareNetWork.cuex = cuex;
		ShareNetWork.cuey = cuey;

		ShareNetWork.hasselectholerecv = hshr;
		ShareNetWork.isselectholerecv = ishr;
		
		
		ShareNetWork.ssl = ssl;
		//Phat tin hieu chuyen sang man hinh game thoi
		ShareNetWork.player.numvaolai = 17;
	}

	/// <summary>
	/// Recorded for Update, which shows the message once and resets last_timelogin.
	/// </summary>
	public virtual void exceptionRegister(string mess){
		isexceptionregister = true;
		messregisterexception = mess;
	}

	/// <summary>
	/// Update opens the update dialog; the link is kept for CallYesUpdate.
	/// </summary>
	public virtual void doneupdateversion(string link){
		isupdateversion = true;
		linkupdate = link;
	}

	/// <summary>
	/// Update shows this message and unlocks the screen.
	/// </summary>
	public virtual void donedangnhaptrung(string mess){
		isdangnhaptrung = true;
		messdangnhaptrung = mess;
	}
	
	/// <summary>
	/// Appends four ints in a fixed order: tour id, table id, the saved simple value and tournament
	/// id. The login messages call this last, so the server reads them after the credentials.
	/// </summary>
	private void sendInfofromPref(Message mes){
		
		touridloadpref = ShareNative.LoadTouridFromPref ();
		tableidloadpref = ShareNative.LoadTableidFromPref ();
		idtournamentpref = ShareNative.LoadIdTournamentFromPref ();


		myIO.writeInt (touridloadpref, mes);
		myIO.writeInt (tableidloadpref, mes);

		myIO.writeInt (ShareNative.LoadSimpleFromPref (), mes);
		myIO.writeInt (idtournamentpref, mes);
	}
	
	//===================================OffLine=================
	public void CallPlayOffline(){
		// Locks the main buttons while the offline dialog is open; CallCloseDialogOffline unlocks
		// them.
		DisButton();
		DialogPlayOffline.SetActive(true);
	}
	
	public void CallComPlay() {
		// Allows ten offline games without logging in. Each adds 50 to moneyusingplayoffline,
		// which is taken from the balance at the next successful login; with a count of 9 one more
		// game starts, and at 10 the login prompt is shown.
		if(ShareNetWork.numplayofflinenotlogin<10){
			ShareNetWork.numplayofflinenotlogin = ShareNetWork.numplayofflinenotlogin +1 ;
			PlayerPrefs.SetInt("numplayofflinenotlogin",ShareNetWork.numplayofflinenotlogin);
			
			ShareNetWork.moneyusingplayoffline = ShareNetWork.moneyusingplayoffline + 50;
			PlayerPrefs.SetString("moneyusingplayoffline",string.Empty+ShareNetWork.moneyusingplayoffline);
			
			AutoFade.LoadLevel("GamePlayLowAIComputerScene", 0.5F, 0.2F, Color.clear);
		}else{
			PublicControl.tvmessage=VN.bancandangnhapdetieptucchoi;
			PublicControl.iscallmessage=true;
		}
	}

	public void Call2Play() {
		// Same ten-game limit and 50 charge as CallComPlay, but it loads the other computer scene.
		if(ShareNetWork.numplayofflinenotlogin<10){
			ShareNetWork.numplayofflinenotlogin = ShareNetWork.numplayofflinenotlogin +1 ;
			PlayerPrefs.SetInt("numplayofflinenotlogin",ShareNetWork.numplayofflinenotlogin);
			
			ShareNetWork.moneyusingplayoffline = ShareNetWork.moneyusingplayoffline + 50;
			PlayerPrefs.SetString("moneyusingplayoffline",string.Empty+ShareNetWork.moneyusingplayoffline);
			
			AutoFade.LoadLevel("GamePlayComputerScene", 0.5F, 0.2F, Color.clear);
		}else{
			PublicControl.tvmessage=VN.bancandangnhapdetieptucchoi;
			PublicControl.iscallmessage=true;
		}
	}
	
	/// <summary>
	/// Closes the offline dialog and unlocks the buttons locked by CallPlayOffline.
	/// </summary>
	public void CallCloseDialogOffline() {
		DialogPlayOffline.SetActive(false);
		EnableButton ();
	}
	//-----------------------------------------------------------
	
	public void CallTroGiup() {
		// Opens the help scene with the same fade used for the other scene changes.
		ListAudio.numsound.Add("3");
		AutoFade.LoadLevel ("TroGiup", 0.5F, 0.2F, Color.clear);
	}

	public void CallShare() {
		ListAudio.numsound.Add("3");
		// Reuses an existing Face helper to post the share; otherwise it creates one with the
		// share text, and CallFBInit starts it.
		if(ShareNative.face!=null){

			ShareNative.face.CallFBFeed(cap,des,"http://media.example:8086/adicons/banner/quang-cao_shareface.jpg");

		}else{
			ShareNative.face = new Face(this,true,cap,des,"http://media.example:8086/adicons/banner/quang-cao_shareface.jpg");
			ShareNative.face.CallFBInit();
		}
	}

};
