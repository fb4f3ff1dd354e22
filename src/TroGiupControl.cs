/*
 * Runs the help screen, which has a feedback tab and an about tab. normalbutton resets both tab
 * sprites and panels before either tab is highlighted. Choosing a reason writes its text into the
 * title label and re-enables the content field's collider, which is off while the list is open.
 * CallSendServer enforces a five-minute gap after a successful send, then sends through the game
 * server when logged in, or as a blocking HTTP GET when only the network is up. Outcomes are shown
 * by setting MessagePublic's text and flag, and Escape or CallBack leaves the screen.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityPluginForWindowsPhone;
using System.Net;
using System.IO;

public class TroGiupControl : MonoBehaviour
{

	public GameObject loaddingluatchoi;
	public GameObject buttongopy;
	public GameObject buttongioithieu;
	
	public GameObject obGoiy;
	public GameObject obGioiThieu;
	public static bool issceneluatchoi = false;
	private bool isshowluatchoi;
	/// <summary>
	/// Until a send succeeds, every attempt passes the five-minute check.
	/// </summary>
	private bool isfirstsend = true;
	/// <summary>
	/// Time.time of the last attempt that passed the limit check, with -1 meaning none yet.
	/// </summary>
	private float last_timesend = -1f; // limit sent 5 minutes

	public GameObject FrameListLyDo;
	public GameObject buttonlydo;
	
	public GameObject tvlydoname;
	public GameObject tvnoidung;
	public GameObject tvdefaultcontent;
	public GameObject cCamera;
	public GoogleAnalyticsV3 sgoogleanalytics;
	private bool cobackcung;
	
	void Start ()
	{
		ShareNetWork.iscalldrawiconpublicinvite = true;
		CallGopY ();
	}

	void OnDisable ()
	{
		ShareNetWork.icurrscene = 2;
	}
	
	void OnEnable ()
	{
		// The dialog flag and the rate limit are reset each time the screen is shown.
		sgoogleanalytics.LogScreen ("TRO GIUP Scene");
		ShareNetWork.isshowdialogpublic = false;
		last_timesend = -1f;
		isfirstsend = true;
	}
	
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			CallBack ();
			return;
		}		
	}
	
	void normalbutton ()
	{
		buttongopy.GetComponent<UISprite> ().spriteName = "gopy";
		buttongioithieu.GetComponent<UISprite> ().spriteName = "gioithieu";
		obGoiy.SetActive (false);
		obGioiThieu.SetActive (false);
	}
	
	public void CallLuatChoi ()
	{
		Application.OpenURL ("http://203.0.113.10:8080/rules/Luatbida8bong.html");
	}
	
	public void CallGopY ()
	{
		normalbutton ();
		buttongopy.GetComponent<UISprite> ().spriteName = "gopy_click";
		obGoiy.SetActive (true);
	}
	
	public void CallGioiThieu ()
	{
		normalbutton ();
		buttongioithieu.GetComponent<UISprite> ().spriteName = "gioithieu_click";
		obGioiThieu.SetActive (true);
	}
	
	public void CallListLyDo ()
	{
		buttonlydo.GetComponent<UISprite> ().spriteName = "list_click";
		// The content input takes no taps while the list is open, and each reason handler below
		// turns it back on.
		tvnoidung.GetComponent<BoxCollider> ().enabled = false;
		FrameListLyDo.SetActive (true);
	}
	
	/// <summary>
	/// Each reason handler restores the list sprite, puts its VN string in the title label (later
	/// sent as the feedback title) and closes the list.
	/// </summary>
	public void callilove ()
	{
		buttonlydo.GetComponent<UISprite> ().spriteName = "list";
		tvlydoname.GetComponent<UILabel> ().text = VN.toithichcothupro;
		tvnoidung.GetComponent<BoxCollider> ().enabled = true;
		FrameListLyDo.SetActive (false);
	}
	
	public void callihate ()
	{
		buttonlydo.GetComponent<UISprite> ().spriteName = "list";
		tvlydoname.GetComponent<UILabel> ().text = VN.toighetcothupro;
		tvnoidung.GetComponent<BoxCollider> ().enabled = true;
		FrameListLyDo.SetActive (false);
	}
	
	public void callineed ()
	{
		buttonlydo.GetComponent<UISprite> ().spriteName = "list";
		tvlydoname.GetComponent<UILabel> ().text = VN.toicantrogiup;
		tvnoidung.GetComponent<BoxCollider> ().enabled = true;
		FrameListLyDo.SetActive (false);
	}
	
	public void callicantopen ()
	{
		buttonlydo.GetComponent<UISprite> ().spriteName = "list";
		tvlydoname.GetComponent<UILabel> ().text = VN.toikhongvaochoidc;
		tvnoidung.GetComponent<BoxCollider> ().enabled = true;
		FrameListLyDo.SetActive (false);
	}
	
	public void callnotierror ()
	{
		buttonlydo.GetComponent<UISprite> ().spriteName = "list";
		tvlydoname.GetComponent<UILabel> ().text = VN.thongbaoloi;
		tvnoidung.GetComponent<BoxCollider> ().enabled = true;
		FrameListLyDo.SetActive (false);
	}
	
	public void calliup ()
	{
		buttonlydo.GetComponent<UISprite> ().spriteName = "list";
		tvlydoname.GetComponent<UILabel> ().text = VN.gopynangcap;
		tvnoidung.GetComponent<BoxCollider> ().enabled = true;
		FrameListLyDo.SetActive (false);
	}
	
	public void callkhac ()
	{
		buttonlydo.GetComponent<UISprite> ().spriteName = "list";
		tvlydoname.GetComponent<UILabel> ().text = VN.lydokhac;
		tvnoidung.GetComponent<BoxCollider> ().enabled = true;
		FrameListLyDo.SetActive (false);
	}
	
	public void CallSendServer ()
	{			
		// Example: after a success at Time.time 100, a retry at 250 shows the wait message (150 <
		// 300), while one at 401 goes through.
		if (!isfirstsend && last_timesend > 0 && Time.time - last_timesend < 300f) {
			MessagePublic.tvmessage = VN.gopycachnhau5phut; 
			MessagePublic.iscallmessage = true;
			return;
		}
		// Stamped before the content checks, so any attempt that passes the limit restarts the
		// window, even an empty one.
		last_timesend = Time.time;
		if (tvnoidung.GetComponent<UIInput> ().value.ToString ().Equals (string.Empty)) {
			MessagePublic.tvmessage = VN.noidunggopykodetrong;
			MessagePublic.iscallmessage = true;
		} else if (ShareNetWork.isLogin) {
			// Sends nick, chosen reason and text as message 83 over the session's TCP link, then
			// clears the input and thanks the player without waiting for a reply.
			Message cs = new Message (83);
			myIO.writeString (ShareNetWork.player.nick, cs);
			myIO.writeString (tvlydoname.GetComponent<UILabel> ().text.ToString (), cs);
			myIO.writeString (tvnoidung.GetComponent<UIInput> ().value.ToString (), cs);
			ShareNetWork.session.sendMessageTCP (cs);
			tvnoidung.GetComponent<UIInput> ().value = string.Empty;
			MessagePublic.tvmessage = VN.camonbangopy;
			MessagePublic.iscallmessage = true;
			isfirstsend = false;
		} else if (ShareNetWork.IsConnected ()) {
			// Title and content are escaped because they travel as query parameters, and
			// GetResponse blocks the frame until the server answers.
			string strurl = "http://feedback.example:8086" + "/CollectionServices/CoThuPro?" + 
							  "type=" + "GY" + "&" + "deviceId=" + SystemInfo.deviceUniqueIdentifier 
							  + "&" + "title=" + Uri.EscapeDataString (tvlydoname.GetComponent<UILabel> ().text.ToString ())
							  + "&" + "content=" + Uri.EscapeDataString (tvnoidung.GetComponent<UIInput> ().value.ToString ());
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create (strurl);	
			HttpWebResponse response;
			try {
				response = (HttpWebResponse)req.GetResponse ();
			} catch (WebException) {
				// Unreachable, or an error status: the send failed.
				MessagePublic.tvmessage = VN.guigopykhongthanhcong;
				MessagePublic.iscallmessage = true;
				return;
			}
			if ((int)response.StatusCode == 200) {
				// connection was successful 
				Stream stream = response.GetResponseStream ();	
				StreamReader reader = null;
				// Both branches read the body as UTF-8, whatever CharacterSet reports.
				if (response.CharacterSet == null) {
					reader = new StreamReader (stream, System.Text.Encoding.UTF8);
				} else {
					reader = new StreamReader (stream, System.Text.Encoding.UTF8);
				}
					
				string datastream = reader.ReadToEnd ();
				// The body is split on colons and the second piece must equal "1}"; for example,
				// {"r":1} counts as success and {"r":0} as failure.
				if (datastream.Split (':') [1].Equals ("1}")) { 
					isfirstsend = false;
					tvnoidung.GetComponent<UIInput> ().value = string.Empty;
					MessagePublic.tvmessage = VN.camonbangopy; 
					MessagePublic.iscallmessage = true;
				} else { 
					MessagePublic.tvmessage = VN.guigopykhongthanhcong; 
					MessagePublic.iscallmessage = true;
				}			
				response.Close ();
				reader.Close ();
			}
		} else {
			MessagePublic.tvmessage = VN.chuaketnoimangvuilongketnoidesudung; 
			MessagePublic.iscallmessage = true;
		}
	}
	
	IEnumerator WaitForRequest (WWW www)
	{
		yield return www;
		
		// check for errors
		if (www.error == null) {  		
			MessagePublic.tvmessage = VN.camonbangopy; 
			MessagePublic.iscallmessage = true;
		} else { 
			MessagePublic.tvmessage = VN.guigopykhongthanhcong; 
			MessagePublic.iscallmessage = true;
		}		
	}
	
	public void CallBack ()
	{
		// Stops this behaviour's coroutines before the scene change starts.
		StopAllCoroutines ();
		if (ShareNetWork.isLogin) {
			AutoFade.LoadLevel ("Setting", 0.5f, 0.2f, Color.clear);
		} else {
			// When logged out, the screen returns to Game with iGameOver set to 11 instead of
			// going to Setting.
			ShareNetWork.iGameOver = 11;
			AutoFade.LoadLevel ("Game", 0.5f, 0.2f, Color.clear);
		}
	}
}
