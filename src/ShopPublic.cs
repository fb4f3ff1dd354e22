/*
 * Switches the shop between its main panel, the gold and gem purchase panels and a VIP info panel,
 * using ShareNetWork.isshowdialogpublic so only one dialog opens at a time. A pause drops the TCP
 * session and re-arms isrecon. Update then reacts once to a disconnect while a player exists by
 * hiding the shop and showing the reconnect panel. ShopRecon.OnDisable sets isrecon back to true.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class ShopPublic : MonoBehaviour
{

	/// <summary>
	/// Makes Update swap in the reconnect panel once per disconnect. Update clears it, and Start, a
	/// pause and ShopRecon.OnDisable set it again.
	/// </summary>
	public static bool isrecon = true;
	/// <summary>
	/// Read by ShopRecon to pick the panel to reopen: 0 shop, 1 gold, 2 gems, anything else shop.
	/// </summary>
	public static int sceneshop = 0;
	public GameObject PanelShop;
	public GameObject PanelMuaGold;
	public GameObject PanelMuaJewel;
	public GameObject PanelRecon;
	public GameObject FrameBuyStick;
	
	public GameObject bangvip;

	void Start ()
	{
		sceneshop = 0;
		isrecon = true;
	}

	void OnApplicationPause (bool pauseStatus)
	{
		if (pauseStatus) {
			isrecon = true;
			ShareNetWork.session.setnullTCP ();
		}
	}

	public void CallMuaGold ()
	{     
		ListAudio.numsound.Add ("3");
		if (MuaGoldControl.inmuagold) {
			return;
		}
		if (ShareNetWork.isshowdialogpublic) {
			return;
		}
		ShareNetWork.isshowdialogpublic = true;
		// Clears the gem panel's own flag so its guard cannot block a later switch back.
		MuaKimCuong.inmuagold = false;
		PanelShop.SetActive (false);
		FrameBuyStick.SetActive (false);
		PanelMuaJewel.SetActive (false);
		PanelMuaGold.SetActive (true);
	}

	public void CallMuaKimCuong ()
	{     
		ListAudio.numsound.Add ("3");
		if (MuaKimCuong.inmuagold) {
			return;
		}
		if (ShareNetWork.isshowdialogpublic) {
			return;
		}
		ShareNetWork.isshowdialogpublic = true;
		MuaGoldControl.inmuagold = false;
		PanelShop.SetActive (false);
		FrameBuyStick.SetActive (false);
		PanelMuaGold.SetActive (false);
		PanelMuaJewel.SetActive (true);
	}
	
	public void CallInfoVip ()
	{ 
		ListAudio.numsound.Add ("3");
		if (ShareNetWork.isshowdialogpublic) {
			return;
		}
		ShareNetWork.isshowdialogpublic = true;
		bangvip.SetActive(true);
	}
	
	
	public void CallCloseInfoVip ()
	{
		ListAudio.numsound.Add ("3");
		ShareNetWork.isshowdialogpublic = false;
		bangvip.SetActive(false);
	}

	void Update ()
	{
		if (ShareNetWork.disconnect && ShareNetWork.player != null && isrecon) {
			isrecon = false;
			PanelShop.SetActive (false);
			PanelRecon.SetActive (true);
		}
	}
}
