/*
 * Handles the app leaving the foreground and connection callbacks. On enable it clears its flags
 * and registers with the session messenger for out-home, disconnect and reconnect events; each
 * callback only stores its argument and raises a flag. Update consumes those flags, applies a
 * requested restart and sends a deferred out-home notice once the timeline is ready.
 */
using UnityEngine;
using System.Threading;
using LitJson;
using UnityPluginForWindowsPhone;
using Message = UnityPluginForWindowsPhone.Message;

public class DisConnectManager : MonoBehaviour, disconnectListener, outhomeListener, reconnectListener
{
    void OnEnable()
    {
        delayouthome = false;
        reStart();
        ShareNetWork.session.itsMessenger.setOutHomeListener(this);
        ShareNetWork.session.itsMessenger.setDisConnectListener(this);
        ShareNetWork.session.itsMessenger.setReConnectListener(this);
    }

    public bool paused;
    public static bool playeroutofgame;
    public bool isrecv1 = false;
    public bool isrecv2 = false;
    public bool isrecv3 = false;
    public bool isrecv4 = false;
    public bool isrecv5 = false;
    public static bool outhome = false;
    public bool isrecvdiscon;
	public bool disconnect;
	public bool isrecvrecon;
	public bool reconnect;
    public static bool disconnectcase;
    public static bool requestconnectcase4;
	public static bool disconnectstate;
    public static int firstmove_preserve;
    public static string ml;//me level
    public static string sl;//se level
    public static string mlevel;
    public static string slevel;
    public static string tiencuoc;


    public static bool isshootable;
    public static bool isnewshot;
    public static bool penalty;
    public static bool penaltyadv;
    public static bool selectballforfirstplayer;
    public static bool selectballforsecondplayer;
    public static bool endgameplayer1;
    public static bool endgameplayer2;
    public static bool isselectball;
    public static bool localnewballinhole;
    public static bool localball0inhole;
    public static bool localball8inhole;
    public static bool localsmallballinwall;
    public static bool localbigballinwall;
    public static int hostplayer;
    public static int firstmove;
    public static int firstmoveadv;
    public static int nbih;
    public static int localballfirsttouch;
    public static int localnumberballinwall;
    public static float xtimeline;
    public static float[] posx;
    public static float[] posy;
    public static int[] ingame;
    public static int[] localbih;
    public static bool[] smallball;
    public static bool[] bigball;
    public static bool isrestart = false;
    /// <summary>
    /// The next Update runs reStart, which clears this request.
    /// </summary>
    public static void setrestart()
    {
        isrestart = true;
    }

    void reStart()
    {
        isrecv1 = isrecv2 = isrecv3 = isrecv4 = isrecv5 = false;
        disconnect = reconnect = false;
        disconnectstate = disconnectcase = requestconnectcase4 = false;
        // -1 marks that no first move is preserved.
        firstmove_preserve = -1;
        isrestart = false;
    }
	
	bool delayouthome;

    void Update()
    {
		if(isrestart)
		{
			reStart();
		}
        // A pause that arrived before the timeline was ready is handled here once it is, with the
        // same steps as OnApplicationPause; the frame then ends.
        if (delayouthome&&EightBallTimeLine.initflag)
        {
			delayouthome=false;
            synOutHome(true);
            Messenger.isrecv17 = false;
            myDebug.mDebug(1, "\n---Timeout, reconnect do ra home\n");
            ShareNetWork.session.setnullUDP();
            return;
        }


        if (isrecv1)
        {
            isrecv1 = false;
        }

        // The disconnect callback only raises isrecvdiscon; this is where it becomes the static
        // disconnectcase.
        if (isrecvdiscon)
        {
            isrecvdiscon = false;
            disconnectcase =true;
        }
    }
	
	void OnApplicationPause(bool pauseStatus)
	{
		paused=pauseStatus;
		// Only pausing acts; resuming just records paused as false.
		if(paused)
		{
			if(EightBallTimeLine.initflag)
			{
				synOutHome(true);
                Messenger.isrecv17 = false;
                myDebug.mDebug(1, "\n---Timeout, reconnect do ra home\n");
                ShareNetWork.session.setnullUDP();
			}
			else
			{
				delayouthome=true;
			}
		}
	}


    /// <summary>
    /// Message type 10 carries the flag as the text "True" or "False" and is sent over TCP.
    /// </summary>
    public static void synOutHome(bool og)
    {
        Message msg = new Message(10);
        myIO.writeString("" + og, msg);
        ShareNetWork.session.sendMessageTCP(msg);
    }

    /// <summary>
    /// Stores the value for Update; Update clears isrecv1 with no further action.
    /// </summary>
    public void doneouthome(bool og)
    {
        outhome = og;
        isrecv1 = true;
    }


    public void donedisconnect(bool dcn)
    {
        disconnect = dcn;
        isrecvdiscon=true;
    }

    public void donereconnect(bool drn)
    {
        reconnect = drn;
        isrecvrecon=true;
    }

}
