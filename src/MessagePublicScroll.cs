/*
 * Runs the same five-second poll to the server and the same sliding banner as MessagePublic, but
 * registers no invite listener, so only its own static iscallmessage and tvmessage drive it. These
 * statics are separate from MessagePublic's, so text must be set on this class to show here.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;
public class MessagePublicScroll : MonoBehaviour {

	public GameObject sFrameMessage;
	public GameObject stvMessage;
	public GameObject sPivotOnMessage;
	public GameObject sPivotOffMessage;
	
	public static bool iscallmessage = false;
	public static string tvmessage = "";
	
	float lasttimetcpsyn = -1;
	
	// Use this for initialization
	void Start () {

		lasttimetcpsyn = -1;
	}

	//Check co dang call Mess hay ko
	IEnumerator CallMessage () {
		iTween.MoveTo(sFrameMessage, new Vector3(sPivotOnMessage.transform.position.x, sPivotOnMessage.transform.position.y, sPivotOnMessage.transform.position.z), 1);
		yield return new WaitForSeconds( 5 );
		iTween.MoveTo(sFrameMessage, new Vector3(sPivotOffMessage.transform.position.x, sPivotOffMessage.transform.position.y, sPivotOffMessage.transform.position.z), 1);
	}
	
	// Update is called once per frame
	void Update () {
		
		// A negative last time sends at once; after that, only once more than five seconds have
		// passed.
		if (lasttimetcpsyn < 0 || Time.time - lasttimetcpsyn > 5) {
			lasttimetcpsyn = Time.time;

			Message mess = new Message(105);
			myIO.writeByte(1, mess);
			ShareNetWork.session.sendMessageTCP(mess);
		}
		
		if (iscallmessage) {
			iscallmessage = false;
			stvMessage.GetComponent<UILabel>().text = tvmessage;
			// Stopping first restarts the slide-in and five-second hold for each new message.
			StopCoroutine("CallMessage");
			StartCoroutine("CallMessage");
		}
	}

}
