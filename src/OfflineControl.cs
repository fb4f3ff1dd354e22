using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityPluginForWindowsPhone;

public class OfflineControl : MonoBehaviour {
	public static bool initcontrol = false;
	private float lasttimetcpsyn;
	void Start(){
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		ShareNetWork.iscalldrawiconpublicinvite = true;
		initcontrol = true;
		lasttimetcpsyn = -1;
	}

	void OnDisable(){
		ShareNetWork.icurrscene = 3;
	}

	void Update () {
		// The first keep-alive goes out once a live session exists; after that one goes every five
		// seconds while the session is live.
		if (ShareNetWork.session != null && !ShareNetWork.disconnect && (lasttimetcpsyn < 0f 
			|| (Time.time - lasttimetcpsyn > 5f)))
		{
			lasttimetcpsyn = Time.time;
			Message m = new Message(105);
			myIO.writeByte(1, m);
			if(ShareNetWork.session != null)
			ShareNetWork.session.sendMessageTCP(m);
		}
	}
}
