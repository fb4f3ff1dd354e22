using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// Scene controller of a match against the virtual user. The table starts once the pre-match panel
/// sets initcontrol. The match is played on this device, but the server must still hear from it:
/// a keep-alive goes out every 2 seconds, and a lost link leaves for the reconnect screen.
/// </summary>
public class OfflineVirUserControl : MonoBehaviour
{
	public static bool initcontrol;
	/// <summary>The table is a new rack (not one restored from this device's save).</summary>
	public static bool danhlandau;
	private float lasttimeudpsyn;

	void OnEnable()
	{
		initcontrol = false;
		danhlandau = false;
		ShareNetWork.gui105 = ShareNetWork.nhan105 = 0;
		lasttimeudpsyn = Time.time;
	}

	void Update()
	{
		// More than 8 keep-alives without an answer count as a dead link.
		if (ShareNetWork.gui105 - ShareNetWork.nhan105 > 8) {
			ShareNetWork.session.setnullUDP();
		}
		if (Time.time - lasttimeudpsyn > 2f) {
			lasttimeudpsyn = Time.time;
			ShareNetWork.gui105++;
			Message m = new Message((byte)105);
			myIO.writeInt(ShareNetWork.player.userid, m);
			myIO.writeByte(1, m);
			ShareNetWork.session.sendMessageUDP(m, 0);
		}
		if (ShareNetWork.disconnectudp || OfflineDisConnectManager.disconnectcase) {
			OfflineDisConnectManager.disconnectcase = false;
			ShareNetWork.iGameOver = 5;
			AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
			enabled = false;
		}
	}
}
