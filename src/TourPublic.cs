/*
 * Shows the tournament logo chosen by ShareNetWork.player.tourId and drives a slide-in message
 * banner. Other code sets tvmessage and the static iscallmessage flag. Update then copies the text
 * into the label and restarts CallMessage, or hides the banner when iscallstopmessage is set.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;
using System.Collections.Generic;
public class TourPublic : MonoBehaviour {
	
	public GameObject sLogo;
	
	public GameObject sFrameMessage;
	public GameObject stvMessage;
	public GameObject sPivotOnMessage;
	public GameObject sPivotOffMessage;

	public static bool iscallmessage;
	public static bool iscallstopmessage;
	public static string tvmessage;
	
	// Use this for initialization
	void Start () {
		iscallstopmessage = false;
		// Ids outside 0 to 7 leave the sprite unchanged.
		if (ShareNetWork.player.tourId == 0) {
			sLogo.GetComponent<UISprite> ().spriteName = "Untitled-1_07";
		}else if (ShareNetWork.player.tourId == 1) {
			sLogo.GetComponent<UISprite> ().spriteName = "Untitled-1_04";
		}else if (ShareNetWork.player.tourId == 2) {
			sLogo.GetComponent<UISprite> ().spriteName = "Untitled-1_12";
		}else if (ShareNetWork.player.tourId == 3) {
			sLogo.GetComponent<UISprite> ().spriteName = "Untitled-1_05";
		}else if (ShareNetWork.player.tourId == 4) {
			sLogo.GetComponent<UISprite> ().spriteName = "Untitled-1_09";
		}else if (ShareNetWork.player.tourId == 5) {
			sLogo.GetComponent<UISprite> ().spriteName = "Untitled-1_16";
		}else if (ShareNetWork.player.tourId == 6) {
			sLogo.GetComponent<UISprite> ().spriteName = "Untitled-1_20";
		}else if (ShareNetWork.player.tourId == 7) {
			sLogo.GetComponent<UISprite> ().spriteName = "Untitled-1_23";
		}
	}
	
	
	/// <summary>
	/// Slides the frame to the on pivot over one second, keeps it there five seconds, then slides
	/// it to the off pivot.
	/// </summary>
	IEnumerator CallMessage() {
		iTween.MoveTo(sFrameMessage, new Vector3(sPivotOnMessage.transform.position.x, sPivotOnMessage.transform.position.y, sPivotOnMessage.transform.position.z), 1);
		yield return new WaitForSeconds(5f);
		iTween.MoveTo(sFrameMessage, new Vector3(sPivotOffMessage.transform.position.x, sPivotOffMessage.transform.position.y, sPivotOffMessage.transform.position.z), 1);
	}
	
	void Update () {
		if (iscallmessage) {
			iscallmessage=false;
			stvMessage.GetComponent<UILabel>().text = tvmessage;
			
			// Stopping by name before starting restarts the five-second hold for a new message;
			// this works because the coroutine is also started by name. If both flags are set in
			// one frame, the message shows and the stop runs next frame.
			StopCoroutine("CallMessage");
			StartCoroutine("CallMessage");
		}else if (iscallstopmessage) {
			iscallstopmessage = false;
			
			StopCoroutine("CallMessage");
			iTween.MoveTo(sFrameMessage, new Vector3(sPivotOffMessage.transform.position.x, sPivotOffMessage.transform.position.y, sPivotOffMessage.transform.position.z), 0.5f);
		}
	}
}
