/*
 * The Shop's jewel tab, on PanelMuaJewel: the gold tab's twin (MuaGoldControl) for the store items
 * whose id starts with "jewel". The Shop opens on it when ShareNetWork.iCallShop is 2, and
 * ShopPublic.CallMuaKimCuong shows it; inmuagold is true while it is shown. BuyGoldBilling passes
 * a jewel credit back in ismuajewelbilling / messmuajewelbilling.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;

public class MuaKimCuong : MonoBehaviour
{
	public static bool inmuagold = false;
	public static bool ismuajewelbilling = false;
	public static string messmuajewelbilling = string.Empty;

	public GameObject PanelShop;
	public GameObject FrameBuyStick;
	public GameObject itemjewel;
	public GameObject GridJewel;
	public GameObject tvjewelkimcuong;
	public BuyGoldBilling buygoldbilling;

	private ArrayList arrItemJewel = new ArrayList ();
	private ArrayList arrGoiJewel = new ArrayList ();
	private bool isdrawgoi;

	void Awake ()
	{
		if (ShareNetWork.iCallShop == 2) {
			PanelShop.SetActive (false);
			FrameBuyStick.SetActive (false);
		} else {
			gameObject.SetActive (false);
		}
	}

	void OnEnable ()
	{
		inmuagold = true;
		ShareNetWork.isshowdialogpublic = false;
		ShopPublic.sceneshop = 2;
		tvjewelkimcuong.GetComponent<UILabel> ().text = string.Empty + ShareNetWork.player.jewel;
		isdrawgoi = false;
	}

	void OnDisable ()
	{
		inmuagold = false;
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			CallBack ();
			return;
		}
		if (!isdrawgoi && WinphoneBilling.isreadybuy) {
			isdrawgoi = true;
			MuaGoldControl.drawgoi ("jewel", itemjewel, GridJewel, arrItemJewel, arrGoiJewel);
		}
		MuaGoldControl.guidamua (buygoldbilling);
		if (ismuajewelbilling) {
			ismuajewelbilling = false;
			tvjewelkimcuong.GetComponent<UILabel> ().text = string.Empty + ShareNetWork.player.jewel;
			MessagePublic.tvmessage = messmuajewelbilling;
			MessagePublic.iscallmessage = true;
		}
	}

	public void CallMuaGoi (int i)
	{
		ListAudio.numsound.Add ("3");
		if (i >= 0 && i < arrGoiJewel.Count) {
			Unibiller.initiatePurchase (arrGoiJewel[i] as PurchasableItem);
		}
	}

	public void CallBack ()
	{
		ListAudio.numsound.Add ("3");
		ShareNetWork.iGameOver = 2;
		AutoFade.LoadLevel ("Game", 0.5f, 0.2f, Color.clear);
	}
}
