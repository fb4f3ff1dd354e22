/*
 * Drives the reconnect panel. Enabling it tries a re-login immediately and again 9 seconds later.
 * After 15 seconds in total, unless the coroutine has been stopped, it reloads the Game scene with
 * iGameOver 0 if a player exists. When the server calls exceptionvaolai, a flag is set, and Update
 * then reopens the panel chosen by ShopPublic.sceneshop and hides the reconnect panel.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;

public class ShopRecon : MonoBehaviour, disvaolaiListner
{

	public GameObject PanelRecon;
	public GameObject PanelShop;
	public GameObject PanelKimCuong;
	public GameObject PanelGold;
	/// <summary>
	/// Written by the listener callback and consumed in Update, so the panel changes happen in the
	/// frame loop.
	/// </summary>
	private bool isreconxong = false;
	
	void OnEnable ()
	{
		isreconxong = false;
		StartCoroutine ("CallRe");
	}

	void OnDisable ()
	{
		// Lets ShopPublic.Update show this panel again on the next disconnect.
		ShopPublic.isrecon = true;
	}
	
	void Update ()
	{
		if (isreconxong) {
			isreconxong = false;
			PanelShop.SetActive (false);
			// Example: sceneshop 1 reopens the gold panel, while 3 or any other unknown value
			// falls back to the shop.
			if (ShopPublic.sceneshop == 0) {
				PanelShop.SetActive (true);
			} else if (ShopPublic.sceneshop == 1) {
				PanelGold.SetActive (true);
			} else if (ShopPublic.sceneshop == 2) {
				PanelKimCuong.SetActive (true);
			} else {
				PanelShop.SetActive (true);
			}
			PanelRecon.SetActive (false);
		}
	}

	IEnumerator CallRe ()
	{
		checkconnect ();
		yield return new WaitForSeconds (9.0f);
		checkconnect ();
		yield return new WaitForSeconds (6.0f);
		if (ShareNetWork.player != null) {
			ShareNetWork.iGameOver = 0;
			AutoFade.LoadLevel ("Game", 0.5f, 0.2f, Color.clear);
		}
	}

	private void checkconnect ()
	{
		// Short-circuit order means connectServer is only tried while still disconnected and
		// connected, and the login only follows if it returns true.
		if (ShareNetWork.disconnect && ShareNetWork.IsConnected () && ShareNetWork.connectServer ()) {
			LoginReconnect ();
		}
	}

	private void LoginReconnect ()
	{
		Message m = new Message (58);
		myIO.writeString (ShareNetWork.player.nick, m);	
		myIO.writeInt (ShareNetWork.player.userid, m);	
		myIO.writeString (ShareNetWork.paramlanguage, m);	
		myIO.writeInt (ShareNetWork.player.ilogin, m);
		myIO.writeString (ShareNetWork.player.name, m);
		myIO.writeByte (0, m);
		myIO.writeInt (-1, m);
		myIO.writeInt (-1, m);
		myIO.writeInt (1, m);
		myIO.writeInt (-1, m);
		// Registered before the delayed send so the server's reply reaches exceptionvaolai.
		ShareNetWork.session.itsMessenger.setDisVaoLaiListener (this);
		StartCoroutine (CallSendMessenger (m));
	}

	IEnumerator CallSendMessenger (Message message)
	{
		// The login message goes out 2 seconds after the connect, not at once.
		yield return new WaitForSeconds (2.0f);
		ShareNetWork.session.sendMessageTCP (message);
	}
	
	public void exceptionvaolai ()
	{
		isreconxong = true;
	}
	
	public void playwithuservirtual (int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int idstick1, long vip1, int userid2, string nick2, string name2, long xp2, int login2, int idstick2, long vip2)
	{
	}
	public void donevaolai ()
	{
	}
}
