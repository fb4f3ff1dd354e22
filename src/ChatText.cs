/*
 * Shows a scrolling list of 16 preset chat phrases and sends the one the player picks to the
 * server. Start builds the list once; a click on an item sets the shared click flag and index in
 * ShareNetWork, and Update polls that flag each frame. When it is set, Update sends the index in a
 * UDP message whose code and fields depend on isintable, then hides the chat frame and clears the
 * window state through WindownControl.setoffwinflag.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
using System;

public class ChatText : MonoBehaviour {
    public GameObject sFrameChat;
	public GameObject GridChat;
	public GameObject itemchat;
	public int isintable;

    public static String[] dschat ={VN.playallin,
        VN.goodluck,VN.thanks,VN.seemyturn,VN.youaremaster,VN.goodjob,
        VN.niceshot,VN.wellplayer,VN.hurryup,VN.solucky,VN.hehe,
        VN.lookilebeginer,VN.nicestick,VN.trymore,VN.onemoregame,
        VN.seeyouagain};

    public static int[] nhomgoiy1 = {4,5,6,7};
    public static int[] nhomgoiy2 = {8,11,9,13};
    public static int[] nhomgoiy3 = {1,2,1,2};

	void Start () {
		ShareNetWork.isclickchat = false;
		// The count of 16 matches the length of dschat and the loop in clickchat, which finds the
		// clicked index from the "itemchat"+i name set here.
		for (int i = 0 ; i < 16; i ++) {
			GameObject chat;
			chat = ((GameObject)Instantiate(itemchat));
			chat.name = "itemchat"+i;
			chat.transform.parent = GridChat.transform;
			chat.transform.localScale = new Vector3(1,1,1);
			// Items stack downward 95 units apart, so item 3 sits at y = -285.
			chat.transform.localPosition = new Vector3(0,-i*95,0);
			GameObject tvname_gameObject = chat.transform.Find("tvname").gameObject;
			tvname_gameObject.GetComponent<UILabel>().text = dschat[i];
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (ShareNetWork.isclickchat) {
			// Clearing the flag first means one click sends at most one message.
			ShareNetWork.isclickchat = false;
			try{
				// Mode 0 sends code 100, mode 1 sends code 87 with a 4 byte and the tournament id,
				// and mode 2 sends code 101 with the user id of Listlayer[1]; any other value
				// sends nothing.
				if (isintable == 0) {
					Message send = new Message((byte)100);
					myIO.writeInt(ShareNetWork.player.userid,send);
					myIO.writeString(ShareNetWork.player.nick,send);
					myIO.writeInt(ShareNetWork.iclickchat,send);
					ShareNetWork.session.sendMessageUDP (send, 1);
				} else if (isintable == 1) {
					Message send = new Message((byte)87);
					myIO.writeInt(ShareNetWork.player.userid,send);
					myIO.writeByte((byte)4,send);
					myIO.writeInt(ShareNetWork.player.tournament.idtournament,send);
					myIO.writeString(ShareNetWork.player.nick,send);
					myIO.writeInt(ShareNetWork.iclickchat,send);
					ShareNetWork.session.sendMessageUDP (send, 1);
				} else if (isintable == 2) {
					Message send = new Message((byte)101);
					myIO.writeInt(ShareNetWork.player.userid,send);
					myIO.writeString(ShareNetWork.player.nick,send);
					myIO.writeInt(ShareNetWork.player.table.Listlayer[1].userid,send);
					myIO.writeInt(ShareNetWork.iclickchat,send);
					ShareNetWork.session.sendMessageUDP (send, 1);
				}

			}catch(Exception){}

			// This runs even when building or sending the message threw, so the frame always
			// closes after a click.
			sFrameChat.SetActive(false);
			WindownControl.setoffwinflag();
		}
	}
}
