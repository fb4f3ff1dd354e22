/*
 * Drives the in-table quick chat: a panel whose send methods each transmit one preset chat index
 * over UDP, plus two speech bubbles that show received chat text for four seconds. A send builds a
 * Message with the player's userid, a nick and the index, sends it, then closes the panel.
 * Receiving runs the other way: the session calls donechatintable on this listener, which only
 * stores the text and index and raises a flag. Update later shows the matching bubble, sets the
 * sound index and restarts that bubble's timer coroutine. The static isrndchat lets other scripts
 * request one of the eight Com sends, which Update performs once and then clears.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Registered in Start as the session messenger's chat listener, so donechatintable is where
/// received table chat enters this class.
/// </summary>
public class ChatInGameControl : MonoBehaviour , UnityPluginForWindowsPhone.chatListener {


	/// <summary>
	/// Panel holding the chat choices; CallChat shows it, and callclosemessageChat and dischat hide
	/// it.
	/// </summary>
	public GameObject sFrameChat;
	
	/// <summary>
	/// Bubble and label for text received under the local player's nick; CallMessageYou shows the
	/// bubble, fills the label and later clears both.
	/// </summary>
	public GameObject MessYou;
	public GameObject tvMessYou;
	
	/// <summary>
	/// Bubble and label for text received under any other nick, driven by CallMessageOther.
	/// </summary>
	public GameObject MessOther;
	public GameObject tvMessOther;
	
	/// <summary>
	/// Text stored by donechatintable until Update hands it to the bubble coroutine; a second
	/// message arriving before that frame overwrites it.
	/// </summary>
	private string messyou = null;
	private string messother = null;
	
	/// <summary>
	/// Set by donechatintable and cleared by Update, so each received message starts its bubble
	/// once.
	/// </summary>
	private bool ismessyou = false;
	private bool ismessother = false;
	
	/// <summary>
	/// Lets CallChat toggle the panel; every close path resets it to false.
	/// </summary>
	private bool isshowchat = false;
	
	/// <summary>
	/// Phrase index from the last received message, shared by both bubbles; Update turns it into
	/// sound number 10 + idchat.
	/// </summary>
	private short idchat = 0;
	
	/// <summary>
	/// Static selector read by Update: 0 sends the sound index to MainListAudio, any other value
	/// sends it to OfflineVirUserListAudio. Start resets it to 0.
	/// </summary>
	public static byte choithathayao = 0;
	
	/// <summary>
	/// Static request code set by other scripts: values 1 to 8 each pick one Com send in Update,
	/// which then resets it to 0.
	/// </summary>
	public static int isrndchat = 0;

	void Start () {
		// Statics outlive scene loads in Unity, so they are reset here before the listener is
		// registered. The session and its messenger must already exist, or the registration call
		// throws.
		isrndchat = 0;
		choithathayao = 0;
		
		ismessyou = false;
		ismessother = false;
		
		isshowchat = false;
		UnityPluginForWindowsPhone.ShareNetWork.session.itsMessenger.setChatListener(this);
	}
	
	
	void Update () {
		
		// Each code from 1 to 8 maps to one Com send. For example, 5 calls CallComQuaRua, which
		// sends index 8. Clearing the code to 0 afterwards makes each request fire once. Any other
		// nonzero value is left unchanged and checked again every frame.
		if (isrndchat != 0)
		{
			if(isrndchat == 1)
			{
				CallComHehe();
				isrndchat = 0;
			}
			else if(isrndchat == 2)
			{
				CallComCoLenNao();
				isrndchat = 0;
			}
			else if(isrndchat == 3)
			{
				CallComChucMayMan();
				isrndchat = 0;
			}
			else if(isrndchat == 4)
			{
				CallComConPhaiCoGang();
				isrndchat = 0;
			}
			else if(isrndchat == 5)
			{
				CallComQuaRua();
				isrndchat = 0;
			}
			else if(isrndchat == 6)
			{
				CallComHetXuan();
				isrndchat = 0;
			}
			else if(isrndchat == 7)
			{
				CallComXitRoi();
				isrndchat = 0;
			}
			else if(isrndchat == 8)
			{
				CallComCamonNhieu();
				isrndchat = 0;
			}
		}
		
		// An external close request hides the panel without clearing the window flag (false) and
		// returns early. Any pending bubble flags stay set and are handled on the next frame.
		if(WindownControl.isclosechat == true)
		{
			WindownControl.isclosechat = false;
			callclosemessageChat(false);
			return;
		}
		
		// Handles a message received under the local nick. Example: sr 3 gives numsound 13 on
		// whichever audio list choithathayao selects.
		if(ismessyou == true)
		{
			ismessyou = false;
			if(choithathayao == 0)
			{
				MainListAudio.volume = 1f;
				MainListAudio.numsound = 10 + idchat;
			}
			else
			{
				OfflineVirUserListAudio.volume = 1f;
				OfflineVirUserListAudio.numsound = 10 + idchat;
			}
			// Stopping by name before starting restarts the four-second timer. Without it, the
			// earlier coroutine would hide the bubble and blank the new text when its own timer
			// ran out. StopCoroutine with a string only stops coroutines started with a string,
			// which is how this one is started.
			StopCoroutine("CallMessageYou");
			StartCoroutine("CallMessageYou");
		}	
		// Same steps as the local bubble, but for any other nick; both branches read the same
		// idchat.
		if(ismessother == true)
		{
			ismessother = false;
			if(choithathayao == 0)
			{
				MainListAudio.volume = 1f;
				MainListAudio.numsound = 10 + idchat;
			}
			else
			{
				OfflineVirUserListAudio.volume = 1f;
				OfflineVirUserListAudio.numsound = 10 + idchat;
			}
			StopCoroutine("CallMessageOther");
			StartCoroutine("CallMessageOther");
		}	
		
	}
	
	/// <summary>
	/// Shows the local bubble with the stored text, waits four seconds of scaled game time, then
	/// hides the bubble and empties the label.
	/// </summary>
	IEnumerator CallMessageYou()
    {
        MessYou.SetActive(true);
        tvMessYou.GetComponent<UILabel>().text = messyou;
        yield return new WaitForSeconds(4.0f);
        MessYou.SetActive(false);
        tvMessYou.GetComponent<UILabel>().text = string.Empty;
    }
	
	/// <summary>
	/// Counterpart for other players. It runs independently of CallMessageYou, so both bubbles can
	/// be visible at the same time.
	/// </summary>
	IEnumerator CallMessageOther()
    {
        MessOther.SetActive(true);
        tvMessOther.GetComponent<UILabel>().text = messother;
        yield return new WaitForSeconds(4.0f);
        MessOther.SetActive(false);
        tvMessOther.GetComponent<UILabel>().text = string.Empty;
    }
	
	
	
	
	//chat in table
	
	public void CallChat()
    {
        // Toggles the panel. Opening also calls setwinclose(5) and setonwinflag(5) on
        // WindownControl. Closing goes through callclosemessageChat(true), which clears that flag
        // again with setoffwinflag.
        if (isshowchat == false)
        {
        	isshowchat = true;
			WindownControl.setwinclose(5);
			WindownControl.setonwinflag(5);
            sFrameChat.SetActive(true);
        }
        else
        {
        	isshowchat = false;
			callclosemessageChat(true);
        }
    }
	
	/// <summary>
	/// Close entry that always clears the window flag, unlike the Update path, which passes false.
	/// </summary>
	public void CallCloseMessageChat()
    {
		callclosemessageChat(true);
    }


	/// <summary>
	/// Closes the panel; b chooses whether WindownControl.setoffwinflag is also called. Update
	/// passes false when the close came from WindownControl.isclosechat, while the other callers
	/// pass true.
	/// </summary>
	public void callclosemessageChat(bool b)
	{
		isshowchat = false;
		if(b == true)
		{
			WindownControl.setoffwinflag();
		}
		sFrameChat.SetActive(false);
	}

    /// <summary>
    /// Only an object named Chat toggles the panel; on any other object this click does nothing.
    /// </summary>
    void OnClick()
    {
        if (gameObject.name.Equals("Chat"))
        {
            CallChat();
        }
    }
	
	/// <summary>
	/// Closes the panel after a send, with the same effect as callclosemessageChat(true).
	/// </summary>
	private void dischat()
	{
		WindownControl.setoffwinflag();
		isshowchat = false;
		sFrameChat.SetActive(false);
	}
	
	
	// hoan hao, duong co dep, choi tot day, chuc may man,
	public void CallHoanHao()
	{
		// Every send method builds a Message constructed with 100 and writes its fields in this
		// fixed order: the local userid, a nick string, then the phrase index. It then sends the
		// message with sendMessageUDP(m, 1) and closes the panel. Only the nick source and the
		// index vary between methods; this one sends index 0.
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
       UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(0, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	   dischat();
	}
	public void CallDuongCodep()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(1, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	    dischat();
	}
	public void CallChoiTotDay()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(2, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	    dischat();
	}
	public void CallChucMayMan()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(3, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	    dischat();
	}
	public void CallComChucMayMan()
	{
		// Com variants keep the local userid but write the nick of entry 1 of
		// player.table.Listlayer instead of the local nick. That collection must have at least two
		// entries, or indexing fails before anything is sent. Update calls this one when isrndchat
		// is 3.
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer[1].nick, m);
		
		// Uses the same index 3 as CallChucMayMan; only the nick differs.
		UnityPluginForWindowsPhone.myIO.writeInt(3, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	    dischat();
	}
	
	
	
	public void CallCamonNhieu()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(4, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	   dischat();
	}
	public void CallComCamonNhieu()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		// Sends index 4 with the Listlayer[1] nick; isrndchat 8 triggers it.
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer[1].nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(4, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	    dischat();
	}
	
	//, qua xuan, het xuan, qua laca thu
	public void CallQuaXuan()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(5, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	   dischat();
	}
	public void CallHetXuan()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(6, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	    dischat();
	}
	public void CallComHetXuan()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		// Reached through isrndchat 6 and sends index 6, the same index as CallHetXuan.
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer[1].nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(6, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	    dischat();
	}
	public void CallQuaLaCaoThu()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(7, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	    dischat();
	}
	public void CallQuaRua()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(8, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	    dischat();
	}
	public void CallComQuaRua()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer[1].nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(8, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	    dischat();
	}
	public void CallXitRoi()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(9, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	    dischat();
	}
	public void CallComXitRoi()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer[1].nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(9, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	    dischat();
	}
	
	//gan vao, co len nao, con phai co gang, 
	public void CallGanVao()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(10, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	    dischat();
	}
	public void CallCoLenNao()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(11, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	    dischat();
	}	
	public void CallComCoLenNao()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		// Reached through isrndchat 2 and sends index 11, matching CallCoLenNao.
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer[1].nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(11, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	    dischat();
	}
	public void CallConPhaiCoGang()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(12, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	   dischat();
	}	
	public void CallComConPhaiCoGang()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer[1].nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(12, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	    dischat();
	}	
	// hehe, choi tiep, hen lan sau
	public void CallHehe()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.nick, m);
		
		// Sends index 13, the same index CallComHehe sends when isrndchat is 1.
		UnityPluginForWindowsPhone.myIO.writeInt(13, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	   dischat();
	}
	public void CallComHehe()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer[1].nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(13, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	   dischat();
	}	
	public void CallChoiTiep()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(14, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	   dischat();
	}
	public void CallHenLanSau()
	{
		UnityPluginForWindowsPhone.Message m = new UnityPluginForWindowsPhone.Message(100);
        UnityPluginForWindowsPhone.myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		UnityPluginForWindowsPhone.myIO.writeString(UnityPluginForWindowsPhone.ShareNetWork.player.nick, m);
		
		UnityPluginForWindowsPhone.myIO.writeInt(15, m);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	   dischat();
	}	
	
	
	
	/// <summary>
	/// Chat listener callback. It compares the received nick with the local player's nick to choose
	/// a bubble. It only stores the text, index and a flag, so the UI and sound work happens in
	/// Update on a later frame. nick must be non-null, because Equals is called on it. If two
	/// messages arrive before that frame, each bubble shows its own latest text, but both use the
	/// sr of whichever came last.
	/// </summary>
	public virtual void donechatintable(string nick, string mess, short sr)
    {
        //gui message
        if (nick.Equals(UnityPluginForWindowsPhone.ShareNetWork.player.nick))
        {
            messyou = mess;
			ismessyou = true;
			idchat = sr;
        }
        else// nhan gui message
        {
            messother = mess;
			ismessother = true;
			idchat = sr;
        }
    }
}
