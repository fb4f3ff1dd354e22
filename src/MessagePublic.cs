/*
 * Sends the server a message of type 105 carrying the byte 1 every five seconds, and slides a text
 * banner onto its on-pivot, holds it five seconds, then slides it back whenever another script
 * sets the static iscallmessage and tvmessage. Start registers the component as the messenger's
 * invite listener; donepublicsyninvitefriend filters each invite, stores the accepted one on the
 * player and only raises a flag, and Update then sets iGameOver and loads the Game scene.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;


public class MessagePublic : MonoBehaviour, publicsyninvitefriendListner {
	
	public GameObject sFrameMessage;
	public GameObject stvMessage;
	public GameObject sPivotOnMessage;
	public GameObject sPivotOffMessage;
	
	public static bool iscallmessage = false;
	public static string tvmessage = "";
	
	private bool iscallsyninvitefriend = false;
	
	float lasttimetcpsyn = -1;
	private int checkinvitetattay;
	
	// Use this for initialization
	void Start () {
		lasttimetcpsyn = -1;
		iscallsyninvitefriend = false;
		ShareNetWork.session.itsMessenger.setPublicInviteFriend (this);
	}

	void OnEnable()
	{
		// Read again on every enable, with a default of 1; a stored 0 makes
		// donepublicsyninvitefriend drop every invite.
		checkinvitetattay = PlayerPrefs.GetInt ("checkinvitetattay",1);
	}


	//Check co dang call Mess hay ko
	IEnumerator CallMessage () {
		iTween.MoveTo(sFrameMessage, new Vector3(sPivotOnMessage.transform.position.x, sPivotOnMessage.transform.position.y, sPivotOnMessage.transform.position.z), 1);
		yield return new WaitForSeconds( 5 );
		iTween.MoveTo(sFrameMessage, new Vector3(sPivotOffMessage.transform.position.x, sPivotOffMessage.transform.position.y, sPivotOffMessage.transform.position.z), 1);
	}
	
	// Update is called once per frame
	void Update () {
		
		// The -1 start value forces a send on the first frame.
		if (lasttimetcpsyn < 0 || Time.time - lasttimetcpsyn > 5) {
			lasttimetcpsyn = Time.time;

			Message mess = new Message(105);
			myIO.writeByte(1, mess);
			ShareNetWork.session.sendMessageTCP(mess);
		}
		
		if (iscallmessage) {
			iscallmessage = false;
			stvMessage.GetComponent<UILabel>().text = tvmessage;
			// Restarting by name cancels a banner still showing, so new text gets its full five
			// seconds.
			StopCoroutine("CallMessage");
			StartCoroutine("CallMessage");
		} else if (iscallsyninvitefriend) {
			iscallsyninvitefriend = false;

			ShareNetWork.iGameOver = 12;
			AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
		}
	}

	public virtual void exceptionsyninvitefriend (string mess) {
	}
	public virtual void donepublicsyninvitefriend (byte idmoi, int syninvite, int simpleid, long money, string name, long level, long vip) {
		// Invites are dropped while isclickfindtour is set, and those with idmoi 1 while
		// iskhongdongbomoichoibanbenua is set.
		if(ShareNetWork.isclickfindtour == true)
			return;
		if((idmoi == 1 && ShareNetWork.iskhongdongbomoichoibanbenua == true) || checkinvitetattay ==0)
			return;

		ShareNetWork.player.syninvite = new SynFriendInvite(syninvite, simpleid, money, name, level, vip);
		iscallsyninvitefriend = true;

		
	}
}
