/*
 * Runs the settings screen: switching login type, password change, sharing, music, the invite
 * checkbox and links. Password and logout replies come through the doimatkhauListener and
 * logoutListener callbacks, which only set isdoimatkhau or isLogout. Update acts on them the next
 * frame. A login button records the target type in iSettingLogin, then calllogin either asks the
 * server to log out or, when disconnected, takes the logout path directly. That path logs out of
 * Facebook, clears dstr2, sets iGameOver to 11 and loads Game.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class SettingControl : MonoBehaviour ,doimatkhauListener ,logoutListener{
	public GameObject ButtonFace;
	public GameObject ButtonGoogle;
	public GameObject ButtonQuest;
	public GameObject ButtonUser;
	public GameObject ButtonThapThanh;
	public GameObject ButtonMoreGame;
	public GameObject ButtonRepass;
	public GameObject ButtonSound;
	public GameObject ButtonNgonNgu;
	public GameObject DialogRepass;
	public GameObject ButtonMusic;
	public GameObject tvoldpass;
	public GameObject tvnewpass;
	public GameObject tvrenewpass;
	public GameObject sCInviteTatTay;
	private bool isLogout;
	/// <summary>
	/// 0 means nothing pending, 1 success and 2 failure; it is volatile so Update always reads the
	/// latest value written by the callbacks.
	/// </summary>
	private volatile int isdoimatkhau;
	private string messdoimatkhau;
	/// <summary>
	/// Caption and description passed to the Facebook share.
	/// </summary>
	string cap = VN.duongcohuyenao;
	string des = VN.gamebiadinhcao;
	
	public GoogleAnalyticsV3 sgoogleanalytics;
	public GameObject sStreem;
	public GameObject sVolume;
	public GameObject spivotvolumeon;
	public GameObject spivotvolumeoff;
	void Start(){
		ShareNetWork.iscalldrawiconpublicinvite = true;
	}
	
	void OnDisable () {
		ShareNetWork.icurrscene=12;
	}
	void OnEnable () {
		sgoogleanalytics.LogScreen("SETTING Scene");
		
		ListAudio.numsound.Add("100");
		ShareNetWork.isshowdialogpublic = false;

		// The checkbox preference defaults to 1, checked, when the key is absent.
		if (PlayerPrefs.GetInt("checkinvitetattay", 1) == 1) {
			sCInviteTatTay.GetComponent<UISprite>().spriteName = "check";
		} else {
			sCInviteTatTay.GetComponent<UISprite>().spriteName = "check_but";
		}
		
		if(!ShareNetWork.isMusic){
			ButtonMusic.GetComponent<UISprite>().spriteName="rung_un";
			sVolume.GetComponent<UISprite>().spriteName="sound_off";
			sStreem.transform.position=spivotvolumeoff.transform.position;
		}else{
			ButtonMusic.GetComponent<UISprite>().spriteName="rung";
			sVolume.GetComponent<UISprite>().spriteName="sound";
			sStreem.transform.position=spivotvolumeon.transform.position;
		}
	
		ShareNetWork.iApps = 16;
		isLogout = false;
		isdoimatkhau=0;
		
		ButtonFace.GetComponent<UISprite>().spriteName = "caidat_11";
		ButtonQuest.GetComponent<UISprite>().spriteName = "caidat_a_11-26";
		ButtonUser.GetComponent<UISprite>().spriteName = "caidat_a_11-32";

		// The three sprites are reset first, then the current login type's button is marked: 0
		// Face, 1 User, 2 Quest, 3 ThapThanh.
		if (ShareNetWork.player.ilogin == 0) {
			ButtonFace.GetComponent<UISprite>().spriteName = "caidat_a_11";
		} else if (ShareNetWork.player.ilogin == 2) {
			ButtonQuest.GetComponent<UISprite>().spriteName = "caidat_16";
		} else if (ShareNetWork.player.ilogin == 1) {
			ButtonUser.GetComponent<UISprite>().spriteName = "caidat_a_11-30";
		} else if (ShareNetWork.player.ilogin == 3) {
			ButtonThapThanh.GetComponent<UISprite>().spriteName = "logoutthapthanh";
		}
	}
	
	/// <summary>
	/// Enables the colliders of eight buttons so they take input again; ButtonThapThanh is not
	/// among them.
	/// </summary>
	void EnaButton(){
		ButtonFace.GetComponent<BoxCollider>().enabled=true;
		ButtonGoogle.GetComponent<BoxCollider>().enabled=true;
		ButtonQuest.GetComponent<BoxCollider>().enabled=true;
		ButtonUser.GetComponent<BoxCollider>().enabled=true;
		ButtonMoreGame.GetComponent<BoxCollider>().enabled=true;
		ButtonRepass.GetComponent<BoxCollider>().enabled=true;
		ButtonSound.GetComponent<BoxCollider>().enabled=true;
		ButtonNgonNgu.GetComponent<BoxCollider>().enabled=true;
	}
	void DisButton(){
		ButtonFace.GetComponent<BoxCollider>().enabled=false;
		ButtonGoogle.GetComponent<BoxCollider>().enabled=false;
		ButtonQuest.GetComponent<BoxCollider>().enabled=false;
		ButtonUser.GetComponent<BoxCollider>().enabled=false;
		ButtonMoreGame.GetComponent<BoxCollider>().enabled=false;
		ButtonRepass.GetComponent<BoxCollider>().enabled=false;
		ButtonSound.GetComponent<BoxCollider>().enabled=false;
		ButtonNgonNgu.GetComponent<BoxCollider>().enabled=false;
	}
	void Update(){
/// Input BACK Android
		if (Input.GetKeyDown(KeyCode.Escape)){
			CallBack ();
			return;
	    }
///LISTEN CALLS INTERNET
		
		if(isLogout){
			isLogout = false;
			ShareNetWork.isBackLogin = true;
					// A Facebook logout error is ignored so the scene change still happens.
					try{
					FB.Logout();
					}catch(System.Exception){}
			ShareNetWork.dstr2 = string.Empty;
			ShareNetWork.iGameOver = 11;
			AutoFade.LoadLevel("Game",0.5f,0.2f,Color.clear);
			return;
		}
		
		// The message shows for both outcomes, but the dialog closes and buttons re-enable only on
		// success; on failure the dialog stays open for another try.
		if(isdoimatkhau!=0){
			MessagePublic.tvmessage = messdoimatkhau;
			MessagePublic.iscallmessage = true;
			if(isdoimatkhau==1){EnaButton();DialogRepass.SetActive(false);}
			isdoimatkhau=0;
		}
	}
	public void CallInviteTatTay(){
		if(PlayerPrefs.GetInt("checkinvitetattay", 1) == 1){
			sCInviteTatTay.GetComponent<UISprite>().spriteName="check_but";
			PlayerPrefs.SetInt("checkinvitetattay",0);
		}else{
			sCInviteTatTay.GetComponent<UISprite>().spriteName="check";
			PlayerPrefs.SetInt("checkinvitetattay",1);
		}
	}
	public void CallRePass(){
		ListAudio.numsound.Add("3");
		DisButton();
		DialogRepass.SetActive(true);
	}
	public void CallGameKhac(){
		ListAudio.numsound.Add("3");
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Dev+APP");
	}
	public void CallNo(){
		ListAudio.numsound.Add("3");
		EnaButton();DialogRepass.SetActive(false);
	}
	public void CallYes(){
		ListAudio.numsound.Add("3");
		// Only login type 1 can change the password; message 61 carries the old, new and repeated
		// fields.
		if(ShareNetWork.player.ilogin==1){
			Message uB = new Message(61);
			myIO.writeString(tvoldpass.GetComponent<UIInput>().value.ToString(),uB);
			myIO.writeString(tvnewpass.GetComponent<UIInput>().value.ToString(),uB);
			myIO.writeString(tvrenewpass.GetComponent<UIInput>().value.ToString(),uB);
			ShareNetWork.session.itsMessenger.setDoiMatKhauListener(this);
			ShareNetWork.session.sendMessageTCP(uB);
		}else{
			MessagePublic.tvmessage = VN.chihotrotaikhoanzalravan;
			MessagePublic.iscallmessage = true;
			return;
		}
	}
	public void CallSettingFace(){
		ListAudio.numsound.Add("3");
		// iSettingLogin is set only when switching to another type; note its numbering differs
		// from ilogin, e.g. Quest is ilogin 2 but iSettingLogin 3.
		if(ShareNetWork.player.ilogin!=0){
			ShareNetWork.iSettingLogin=1;
		}
		calllogin();
	}
	public void CallSettingShare(){
		ListAudio.numsound.Add("3");
		// Reuses the existing Face instance to post the feed, otherwise creates one and starts its
		// initialization.
		if(ShareNative.face!=null){
			ShareNative.face.CallFBFeed(cap,des,"http://banner-host.example:8086/adicons/banner/quang-cao_shareface.jpg");
		}else{
			ShareNative.face = new Face(this,cap,des,"http://banner-host.example:8086/adicons/banner/quang-cao_shareface.jpg");
			ShareNative.face.CallFBInit();
		}
	}
	public void CallMoreGame(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Dev+Games");
	}
	public void CallSettingQuest(){
		ListAudio.numsound.Add("3");
		if(ShareNetWork.player.ilogin!=2){
			ShareNetWork.iSettingLogin=3;
		}
		calllogin();
	}
	public void CallSettingUser(){
		ListAudio.numsound.Add("3");
		if(ShareNetWork.player.ilogin!=1){
			ShareNetWork.iSettingLogin=2;
		}
		calllogin();
	}	
	public void CallSettingThapThanh(){
		ListAudio.numsound.Add("3");
		if(ShareNetWork.player.ilogin!=3){
			ShareNetWork.iSettingLogin=4;
		}
		calllogin();
	}

	void calllogin(){
		ListAudio.numsound.Add("3");
		// When disconnected, isLogout is set directly so Update logs out without a server reply;
		// otherwise message 99 with the user id is sent and donelogout sets the flag.
		if(ShareNetWork.disconnect)
		{
			isLogout=true;
		}else{
			Message uB = new Message(99);
			myIO.writeInt(ShareNetWork.player.userid,uB);
			ShareNetWork.session.itsMessenger.setLogoutListner(this);
			ShareNetWork.session.sendMessageTCP(uB);
		}
	}
	/// <summary>
	/// The choice is saved as the string "0" or "1" under settingmusic; turning on also sets
	/// ShareNetWork.isMusic.
	/// </summary>
	public void CallMusic(){
		if(ShareNetWork.isMusic){
			ButtonMusic.GetComponent<UISprite>().spriteName="rung_un";
			sVolume.GetComponent<UISprite>().spriteName="sound_off";
			sStreem.transform.position=spivotvolumeoff.transform.position;
			PlayerPrefs.SetString("settingmusic","0");
			ListAudio.numsound.Add("101");
		}else{
			ButtonMusic.GetComponent<UISprite>().spriteName="rung";
			sVolume.GetComponent<UISprite>().spriteName="sound";
			sStreem.transform.position=spivotvolumeon.transform.position;
			PlayerPrefs.SetString("settingmusic","1");
			ShareNetWork.isMusic = true;
			ListAudio.numsound.Add("100");
		}
	}
	/// <summary>
	/// Returns to Game with iGameOver 2, while the logout path uses 11.
	/// </summary>
	public void CallBack(){
		ListAudio.numsound.Add("3");
		ShareNetWork.iGameOver = 2;
		AutoFade.LoadLevel("Game",0.5f,0.2f,Color.clear);
	}
	public void CallHelp(){ListAudio.numsound.Add("3");AutoFade.LoadLevel("TroGiup",0.5f,0.2f,Color.clear);}
	public void donelogout() {
		isLogout = true;
	}

	public void donedoimatkhau(string mess) {
		messdoimatkhau = mess;
		isdoimatkhau=1;
	}
	public void exceptiondoimatkhau(string mess) {
		messdoimatkhau = mess;
		isdoimatkhau=2;
	}
}
