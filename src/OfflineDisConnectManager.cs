/*
 * Keeps the flags for one network session and reacts to out-home, disconnect and reconnect notices
 * from the session messenger. Start clears the flags, then registers this component as all three
 * listeners. Each callback only stores its value and raises a pending flag, and Update consumes
 * those flags on the next frame. When the app is paused, an out-home message goes over TCP and the
 * UDP side is dropped.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityPluginForWindowsPhone;

public class OfflineDisConnectManager : MonoBehaviour, disconnectListener, outhomeListener, reconnectListener {
	public bool paused;
	public static bool playeroutofgame = false;
	public bool isrecv1 = false;
	public bool isrecv2 = false;
	public bool isrecv3 = false;
	public bool isrecv4 = false;
	public bool isrecv5 = false;
	public static bool outhome = false;
	public bool isrecvdiscon = false;
	public bool disconnect = false;
	public bool isrecvrecon = false;
	public bool reconnect = false;
	public static bool disconnectcase = false;
	public static bool requestconnectcase4 = false;
	public static bool disconnectstate = false;
	public static int firstmove_preserve = -1;

	public static string ml= string.Empty;
	public static string sl= string.Empty;
	public static string mlevel= string.Empty;
	public static string slevel= string.Empty;
	public static string tiencuoc= string.Empty;
	public static bool isshootable = false;
	public static bool isnewshot = false;
	public static bool penalty = false;
	public static bool penaltyadv = false;
	public static bool selectballforfirstplayer = false;
	public static bool selectballforsecondplayer = false;
	public static bool endgameplayer1 = false;
	public static bool endgameplayer2 = false;
	public static bool isselectball = false;
	public static bool localnewballinhole = false;
	public static bool localball0inhole = false;
	public static bool localball8inhole = false;
	public static bool localsmallballinwall = false;
	public static bool localbigballinwall = false;
	public static int hostplayer;
	public static int firstmove = -1;
	public static int firstmoveadv = -1;
	public static int nbih = -1;
	public static int localballfirsttouch = -1;
	public static int localnumberballinwall = -1;
	public static float xtimeline = 0;
	public static float[] posx = new float[16];
	public static float[] posy = new float[16];
	public static int[] ingame = new int[16];
	public static int[] localbih = new int[9];
	public static bool[] smallball = new bool[16];
	public static bool[] bigball = new bool[16];
	public static bool isrestart = false;
	void Start(){
		reStart ();
		// Needs a non-null ShareNetWork.session. Flags are cleared before registering, so no
		// callback can land and then be wiped.
		ShareNetWork.session.itsMessenger.setOutHomeListener (this);
		ShareNetWork.session.itsMessenger.setDisConnectListener (this);
		ShareNetWork.session.itsMessenger.setReConnectListener (this);
	}

	/// <summary>
	/// Only sets a flag; the reset runs in the next Update, on the main loop.
	/// </summary>
	public static void setrestart(){
		isrestart = true;
	}

	void reStart(){
		isrecv1 = false;
		isrecv2 = false;
		isrecv3 = false;
		isrecv4 = false;
		isrecv5 = false;
		disconnect = false;
		reconnect = false;
		disconnectstate = false;
		disconnectcase = false;
		requestconnectcase4 = false;
		firstmove_preserve = -1;
		isrestart = false;
	}

	void Update () {
		if (isrestart) {
			reStart ();
		}
		if (isrecv1) {
			isrecv1 = false;
		}
		// A disconnect notice becomes the static disconnectcase one frame later, and it stays true
		// until a reStart clears it.
		if (isrecvdiscon) {
			isrecvdiscon = false;
			disconnectcase = true;
		}
	}

	void OnApplicationPause(bool pauseStatus) {
		paused = pauseStatus;
		// Only the pause transition acts; resuming just sets paused to false and sends nothing.
		if(paused)
		{
			synOutHome (true);	
			Messenger.isrecv17 = false;
			ShareNetWork.session.setnullUDP ();
		}
	}

	public static void synOutHome(bool og){
		Message m = new Message (10);
		// The bool goes as its string form, so true is sent as "True".
		myIO.writeString(string.Empty + og, m);
		ShareNetWork.session.sendMessageTCP (m);
	}

	/// <summary>
	/// outhome is static, so the last notice is visible to other code even after this component is
	/// gone.
	/// </summary>
	public virtual void doneouthome(bool og) {
		outhome = og;
		isrecv1 = true;
	}

	public virtual void donedisconnect(bool dcn) {
		disconnect = dcn;
		isrecvdiscon = true;
	}

	public virtual void donereconnect(bool drn) {
		reconnect = drn;
		isrecvrecon = true;
	}
}
