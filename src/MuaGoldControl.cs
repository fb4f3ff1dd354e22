/*
 * The Shop's gold tab, on PanelMuaGold. The Shop opens on it when ShareNetWork.iCallShop is 1, and
 * ShopPublic.CallMuaGold shows it; inmuagold is true while it is shown. It lists the gold packages
 * the store offers (the WinphoneBilling items whose id starts with "gold"), starts the store
 * purchase of the one tapped, and hands each purchase the store completed (WinphoneBilling.vdamua)
 * to the game server, BuyGoldBilling being the messenger's napthe listener; the credit
 * BuyGoldBilling passes back in ismuagoldbilling / messmuagoldbilling shows with the new gold.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;

public class MuaGoldControl : MonoBehaviour
{
	public static bool inmuagold = false;
	public static bool ismuagoldbilling = false;
	public static string messmuagoldbilling = string.Empty;

	public GameObject PanelShop;
	public GameObject FrameBuyStick;
	public GameObject itemgold;
	public GameObject GridGold;
	public GameObject tvmoneygold;
	public BuyGoldBilling buygoldbilling;

	private ArrayList arrItemGold = new ArrayList ();
	private ArrayList arrGoiGold = new ArrayList ();
	private bool isdrawgoi;

	void Awake ()
	{
		// The Shop opens on this tab for iCallShop 1, in place of its own page and the cue list.
		if (ShareNetWork.iCallShop == 1) {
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
		ShopPublic.sceneshop = 1;
		tvmoneygold.GetComponent<UILabel> ().text = string.Empty + ShareNetWork.player.moneys;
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
		// The packages are listed once the store is ready.
		if (!isdrawgoi && WinphoneBilling.isreadybuy) {
			isdrawgoi = true;
			drawgoi ("gold", itemgold, GridGold, arrItemGold, arrGoiGold);
		}
		guidamua (buygoldbilling);
		if (ismuagoldbilling) {
			ismuagoldbilling = false;
			tvmoneygold.GetComponent<UILabel> ().text = string.Empty + ShareNetWork.player.moneys;
			MessagePublic.tvmessage = messmuagoldbilling;
			MessagePublic.iscallmessage = true;
		}
	}

	/// <summary>
	/// One row per store item whose id starts with kind, named kind + its index, 85 units apart.
	/// </summary>
	public static void drawgoi (string kind, GameObject item, GameObject grid, ArrayList rows, ArrayList goi)
	{
		for (int i = 0; i < rows.Count; i++) {
			Destroy (rows[i] as GameObject);
		}
		rows.Clear ();
		goi.Clear ();
		for (int i = 0; i < WinphoneBilling.items.Length; i++) {
			if (!WinphoneBilling.items[i].Id.StartsWith (kind)) {
				continue;
			}
			GameObject row = (GameObject)Instantiate (item);
			row.name = kind + goi.Count;
			row.transform.parent = grid.transform;
			row.transform.localPosition = new Vector3 (0, -goi.Count * 85, 0);
			row.transform.Find ("tvname").gameObject.GetComponent<UILabel> ().text = WinphoneBilling.items[i].Id;
			rows.Add (row);
			goi.Add (WinphoneBilling.items[i]);
		}
	}

	/// <summary>
	/// Each purchase the store completed ("itemId:transactionId") goes to the game server, which
	/// credits it through BuyGoldBilling.donenapthe. Kept while the connection is down.
	/// </summary>
	public static void guidamua (BuyGoldBilling billing)
	{
		while (WinphoneBilling.vdamua.Count > 0 && !ShareNetWork.disconnect) {
			string a = WinphoneBilling.vdamua[0];
			WinphoneBilling.vdamua.RemoveAt (0);
			Message m = new Message (77);
			myIO.writeString (a.Substring (0, a.IndexOf (':')), m);
			myIO.writeString (a.Substring (a.IndexOf (':') + 1), m);
			ShareNetWork.session.itsMessenger.setNapTheListener (billing);
			ShareNetWork.session.sendMessageTCP (m);
		}
	}

	/// <summary>
	/// Row i: the store takes over and answers through WinphoneBilling.
	/// </summary>
	public void CallMuaGoi (int i)
	{
		ListAudio.numsound.Add ("3");
		if (i >= 0 && i < arrGoiGold.Count) {
			Unibiller.initiatePurchase (arrGoiGold[i] as PurchasableItem);
		}
	}

	public void CallBack ()
	{
		ListAudio.numsound.Add ("3");
		ShareNetWork.iGameOver = 2;
		AutoFade.LoadLevel ("Game", 0.5f, 0.2f, Color.clear);
	}
}
