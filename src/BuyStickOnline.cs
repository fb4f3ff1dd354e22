/*
 * Runs the in-match menu: a sliding menu panel, a cue shop that shows two cues per page, a sound
 * toggle and a quit dialog. Button handlers and the buystickgameplayListener callbacks mostly set
 * flags and store results. Update polls those flags once per frame and does the sends,
 * player-state updates, shop redraws and popups. A purchase starts in callbuystick, which reads
 * player.shopstick to choose between buying, using or an already-used cue. Update then sends
 * message 81, and the replies refresh the shop and set EightBallClientGamePlay.isdoistick.
 * Quitting sends message 98, and five seconds later Update calls setnullUDP.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityPluginForWindowsPhone;

public class BuyStickOnline : MonoBehaviour, buystickgameplayListener {

	public GameObject BoxcoliderMenu;

	public GameObject sMenu;

	public GameObject sFrameMenu;

	public GameObject pivotmenuon;

	public GameObject pivotmenuoff;

	public GameObject sDialog;

	public GameObject FrameStick;

	public GameObject ButtonMusic;

	public GameObject sFrameMessage;

	public GameObject stvMessage;

	public GameObject sPivotOnMessage;

	public GameObject sPivotOffMessage;

	/// <summary>
	/// Index into ShareNetWork.arrStick that callbuystick sets and Update reads to build message
	/// 81; it is static, so every instance shares it.
	/// </summary>
	public static int numstick;

	/// <summary>
	/// Set by callbuystick when the cue is owned with flag 1; for it Update only closes the shop
	/// and sends nothing.
	/// </summary>
	public static bool isdasudung;

	/// <summary>
	/// Set by callbuystick when the cue is owned with any flag other than 1; Update then sends
	/// message 81 with action byte 0.
	/// </summary>
	public static bool issudung;

	/// <summary>
	/// Set by callbuystick when the cue is not in player.shopstick; Update then sends message 81
	/// with action byte 1 and the sale prices.
	/// </summary>
	public static bool ismua;

	/// <summary>
	/// True while the menu panel is at pivotmenuon; CallMenu toggles on it, and callclosecenu does
	/// nothing while it is false.
	/// </summary>
	private bool ismenu;

	private bool isshowstick;

	/// <summary>
	/// Raised by the listener callbacks for the player's own purchase; Update consumes it to redraw
	/// the shop and show messmuathanhcong.
	/// </summary>
	private bool ismuathanhcong;

	private bool ismualoi;

	private bool issudungthanhcong;

	private string messmuathanhcong;

	private string messmualoi;

	/// <summary>
	/// Items that CallStickShop instantiated for the current page; every redraw or close destroys
	/// them and clears the list.
	/// </summary>
	private ArrayList arrItemStick;

	/// <summary>
	/// Stick ids, as strings, from the first promotion whose image is "gaydanh"; a stick listed
	/// here gets the isale discount.
	/// </summary>
	private ArrayList arrSaleID;

	/// <summary>
	/// Discount percent for listed sticks, so a price becomes price * (100 - isale) / 100. It
	/// starts at 100 and keeps its last value across redraws when no promotion matches.
	/// </summary>
	private int isale;

	public GameObject itemstick1;

	public GameObject itemstick2;

	public GameObject StickGrid;

	public GameObject tvpagestick;

	/// <summary>
	/// Nick for a pending message 98. Update calls xinthua while it is not empty, and xinthua
	/// clears it, so it is sent once.
	/// </summary>
	public static string nickxinthua = string.Empty;

	/// <summary>
	/// Time.time of the first quit request, or -1 before any; Update measures the five-second wait
	/// from it.
	/// </summary>
	private float last_timebackgame;

	/// <summary>
	/// Raised by CallQuit and xinthua; while it is set, Update calls setnullUDP once more than five
	/// seconds have passed since last_timebackgame.
	/// </summary>
	private bool isreconnectdi;

	/// <summary>
	/// Count of arrStick entries whose level the player has reached, computed once in Start; it
	/// drives the page count and the Next limit.
	/// </summary>
	private int numsizestickshop;

	/// <summary>
	/// Index of the first stick on the current page. It moves in steps of two, so the page is
	/// iarrstick / 2 + 1.
	/// </summary>
	private int iarrstick;

	public GameObject sStreem;

	public GameObject sVolume;

	public GameObject spivotvolumeon;

	public GameObject spivotvolumeoff;

		private void Start()
	{
		isshowstick = false;
		ismuathanhcong = false;
		ismualoi = false;
		ismenu = false;
		isreconnectdi = false;
		iarrstick = 0;
		last_timebackgame = -1f;
		// Example: at player level 5 with stick levels 1, 3, 5 and 8, numsizestickshop becomes 3.
		int a = ShareNetWork.player.getLevel();
		for (int i = 0; i < ShareNetWork.arrStick.Count; i++) {
			if (a >= ShareNetWork.arrStick[i].level) {
				numsizestickshop++;
			}
		}
		// Registers this object so the server's replies to message 81 reach donebuystick,
		// donebuystickbyjewel, exceptionbuystick and doneusingstick.
		ShareNetWork.session.itsMessenger.setBuyStickGamePlayListener(this);
		arrItemStick = new ArrayList();
		arrSaleID = new ArrayList();
		isale = 100;
		// Matches the music button, volume sprite and slider to the current ShareNetWork.isMusic;
		// CallSound uses the same sprites.
		if (!ShareNetWork.isMusic) {
			ButtonMusic.GetComponent<UISprite>().spriteName = "rung_un";
			sVolume.GetComponent<UISprite>().spriteName = "sound_off";
			sStreem.transform.position = spivotvolumeoff.transform.position;
		} else {
			ButtonMusic.GetComponent<UISprite>().spriteName = "rung";
			sVolume.GetComponent<UISprite>().spriteName = "sound";
			sStreem.transform.position = spivotvolumeon.transform.position;
		}
	}
	

		private void OnEnable()
	{
		// Clears any leftover nick so re-enabling the menu does not send an old message 98.
		nickxinthua = string.Empty;
	}

	private void Update()
	{
		// The timeout check runs first and returns, so nothing else is handled on the frame the
		// UDP session is dropped.
		if (isreconnectdi && Time.time - last_timebackgame > 5f) {
			isreconnectdi = false;
			ShareNetWork.session.setnullUDP();
			return;
		}
		if (!nickxinthua.Equals(string.Empty)) {
			xinthua();
		}
		// At most one of the buy request and the three window-close flags is handled per frame.
		// Each returns, except the quit-dialog close, which falls through to the chain below.
		if (BuyStickOnline.ismua) {
			BuyStickOnline.ismua = false;
			Message msg060x = new Message(81);
			myIO.writeInt(ShareNetWork.player.userid, msg060x);
			// Message 81 for a buy holds the user id, action byte 1, the stick id, then the
			// moneysale and jewelsale that CallStickShop last wrote for this stick.
			myIO.writeByte(1, msg060x);
			myIO.writeInt(ShareNetWork.arrStick[numstick].id, msg060x);
			myIO.writeLong(ShareNetWork.arrStick[numstick].moneysale, msg060x);
			myIO.writeLong(ShareNetWork.arrStick[numstick].jewelsale, msg060x);
			ShareNetWork.session.sendMessageUDP(msg060x, 1);
			return;
		} else if (WindownControl.isclosemenu) {
			WindownControl.isclosemenu = false;
			callclosecenu(false);
			return;
		} else if (WindownControl.isclosestick) {
			WindownControl.isclosestick = false;
			callclosedialogstick(false);
			return;
		} else if (WindownControl.isclosedialogquit) {
			WindownControl.isclosedialogquit = false;
			callclosediaog(false);
		}
		// This chain handles at most one result per frame; the others stay raised and wait for
		// later frames.
		if (isdasudung) {
			isdasudung = false;
			callclosedialogstick(true);
		}
		else if (issudung) {
			issudung = false;
			Message msg061 = new Message(81);
			myIO.writeInt(ShareNetWork.player.userid, msg061);
			// Message 81 for a use carries action byte 0 and no prices.
			myIO.writeByte(0, msg061);
			myIO.writeInt(ShareNetWork.arrStick[numstick].id, msg061);
			ShareNetWork.session.sendMessageUDP(msg061, 1);
		}
		else if (ismualoi) {
			ismualoi = false;
			stvMessage.GetComponent<UILabel>().text = messmualoi;
			StartCoroutine(CallMessage());
		}
		else if (ShareNetWork.isbuystickexception) {
			ShareNetWork.isbuystickexception = false;
			stvMessage.GetComponent<UILabel>().text = ShareNetWork.mess81;
			StartCoroutine( CallMessage());
		}
		else if (ismuathanhcong) {
			ismuathanhcong = false;
			CallStickShop();
			stvMessage.GetComponent<UILabel>().text = messmuathanhcong;
			StartCoroutine( CallMessage());
		}
		else {
			// These replies come through ShareNetWork flags instead of the callbacks, and all
			// three blocks may run in the same frame. For the player's own nick the money and
			// jewel cases charge money81 and copy the owned list and equipped cue; for any other
			// nick only table.sale's cue changes. ismuathanhcong is cleared because the popup
			// shown here already carries mess81.
			if (ShareNetWork.isdonebuystickmoney) {
				ShareNetWork.isdonebuystickmoney = false;
				if (ShareNetWork.nick81.Equals(ShareNetWork.player.table.you.nick)) {
					ismuathanhcong = false;
					ShareNetWork.player.moneys -= ShareNetWork.money81;
					ShareNetWork.player.shopstick = ShareNetWork.shopstick81;
					ShareNetWork.player.idstick = ShareNetWork.idstick81;
					ShareNetWork.player.table.you.idstick = ShareNetWork.idstick81;
					messmuathanhcong = ShareNetWork.mess81;
				} else {
					ShareNetWork.player.table.sale.idstick = ShareNetWork.idstick81;
				}
				EightBallClientGamePlay.isdoistick = true;
				CallStickShop();
				stvMessage.GetComponent<UILabel>().text = ShareNetWork.mess81;
				StartCoroutine( CallMessage());
			}
			if (ShareNetWork.isdonebuystickjewel) {
				ShareNetWork.isdonebuystickjewel = false;
				if (ShareNetWork.nick81.Equals(ShareNetWork.player.table.you.nick)) {
					ismuathanhcong = false;
					ShareNetWork.player.jewel -= ShareNetWork.money81;
					ShareNetWork.player.shopstick = ShareNetWork.shopstick81;
					ShareNetWork.player.idstick = ShareNetWork.idstick81;
					ShareNetWork.player.table.you.idstick = ShareNetWork.idstick81;
					messmuathanhcong = ShareNetWork.mess81;
				} else {
					ShareNetWork.player.table.sale.idstick = ShareNetWork.idstick81;
				}
				EightBallClientGamePlay.isdoistick = true;
				CallStickShop();
				stvMessage.GetComponent<UILabel>().text = ShareNetWork.mess81;
				StartCoroutine( CallMessage());
			}
			if (ShareNetWork.isdoneusingstick) {
				ShareNetWork.isdoneusingstick = false;
				if (ShareNetWork.nick81.Equals(ShareNetWork.player.table.you.nick)) {
					issudungthanhcong = true;
					ShareNetWork.player.idstick = ShareNetWork.idstick81;
					ShareNetWork.player.table.you.idstick = ShareNetWork.idstick81;
					ShareNetWork.player.shopstick = ShareNetWork.shopstick81;
				} else {
					ShareNetWork.player.table.sale.idstick = ShareNetWork.idstick81;
				}
				EightBallClientGamePlay.isdoistick = true;
			}
			// Redraws after a successful use; the Escape check runs only on frames with no such
			// redraw.
			if (issudungthanhcong) {
				issudungthanhcong = false;
				CallStickShop();
			}
			else if ((Input.GetKeyDown(KeyCode.Escape))&&(Input.GetKeyDown(KeyCode.Escape))) {
				CallMenu();
			}
		}
	}

	private IEnumerator CallMessage()
	{
		// The slide-in takes 1 s and the 3 s wait starts at once, so the frame rests at
		// sPivotOnMessage for about 2 s before sliding out.
		iTween.MoveTo(sFrameMessage, new Vector3(sPivotOnMessage.transform.position.x, sPivotOnMessage.transform.position.y, sPivotOnMessage.transform.position.z), 1f);
		yield return new WaitForSeconds(3);
		iTween.MoveTo(sFrameMessage, new Vector3(sPivotOffMessage.transform.position.x, sPivotOffMessage.transform.position.y, sPivotOffMessage.transform.position.z), 1f);
	}

	public void CallMenu()
	{
		// Does nothing until playcontrol.initcontrol is set. Opening registers window id 1, and it
		// discards the shop items and hides FrameStick, so the shop and the menu are not open
		// together.
		if (playcontrol.initcontrol)
		{
			if (!ismenu)
			{
				ismenu = true;
				BoxcoliderMenu.SetActive(true);
				BoxcoliderMenu.GetComponent<BoxCollider>().enabled = true;
				WindownControl.setwinclose(1);
				WindownControl.setonwinflag(1);
				isshowstick = false;
				for (int i = 0; i < arrItemStick.Count; i++) {
					UnityEngine.Object.Destroy(arrItemStick[i] as GameObject);
				}
				arrItemStick.Clear();
				arrSaleID.Clear();
				FrameStick.SetActive(false);
				iTween.MoveTo(sFrameMenu, pivotmenuon.transform.position, 1.2f);
			}
			else
			{
				callclosecenu(true);
			}
		}
	}

	public void CallCloseMenu()
	{
		callclosecenu(true);
	}

	public void callclosecenu(bool b)
	{
		// b is false when the close came from WindownControl.isclosemenu, which leaves the window
		// flag alone; the buttons pass true, which clears it with setoffwinflag.
		if (ismenu)
		{
			ismenu = false;
			BoxcoliderMenu.SetActive(false);
			BoxcoliderMenu.GetComponent<BoxCollider>().enabled = false;
			if (b)
			{
				WindownControl.setoffwinflag();
			}
			iTween.MoveTo(sFrameMenu, pivotmenuoff.transform.position, 0.6f);
		}
	}

	public void CallSelectStick()
	{
		if (isshowstick)
		{
			callclosedialogstick(true);
		}
		else
		{
			// Opens on the first page and registers window id 2 with WindownControl.
			isshowstick = true;
			WindownControl.setwinclose(2);
			WindownControl.setonwinflag(2);
			FrameStick.SetActive(true);
			iarrstick = 0;
			CallStickShop();
		}
	}

	private void CallCloseDialogStick()
	{
		callclosedialogstick(true);
	}

	private void callclosedialogstick(bool b)
	{
		// Destroying the page items here makes the next open rebuild them from current data.
		isshowstick = false;
		if (b)
		{
			WindownControl.setoffwinflag();
		}
		for (int i = 0; i < arrItemStick.Count; i++) {
			UnityEngine.Object.Destroy(arrItemStick[i] as GameObject);
		}
		arrItemStick.Clear();
		arrSaleID.Clear();
		FrameStick.SetActive(false);
	}


	public void CallNextStickShop()
	{
		// Next moves only while another page of eligible sticks remains. With numsizestickshop =
		// 5, iarrstick goes 0, 2, 4, then stops because 4 < 3 fails.
		if (iarrstick < ShareNetWork.arrStick.Count - 1 && iarrstick < numsizestickshop - 2) {
			iarrstick += 2;
			CallStickShop();
		}
	}

	public void CallPrevStickShop()
	{
		// Prev stops at 0 but redraws either way.
		if (iarrstick >= 2) {
			iarrstick -= 2;
		}
		CallStickShop();
	}

	public void CallBuyStickHigh()
	{
		// The second slot on the page is index iarrstick + 1; CallBuyStickSmall uses the first
		// slot, iarrstick.
		callbuystick(iarrstick + 1);
	}

	public void CallBuyStickSmall()
	{
		callbuystick(iarrstick);
	}

	private void callbuystick(int i)
	{
		// A stick above the player's level is ignored: no flag is set.
		if (ShareNetWork.player.getLevel() >= ShareNetWork.arrStick[i].level) {
			bool btrung = false;
			numstick = i;
			try
			{
				// player.shopstick is read as ':'-separated "id&flag" entries. With "3&1:7&0",
				// stick id 3 sets isdasudung, 7 sets issudung, and any other id sets ismua. A
				// parse error ends the scan; flags already set stay set, and an unmatched stick
				// still falls through to a buy.
				for (int a = 0; a < ShareNetWork.player.shopstick.Split(':').Length; a++) {
					if (Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[a].Split('&')[0]) == ShareNetWork.arrStick[i].id) {
						if (Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[a].Split('&')[1]) == 1) {
							isdasudung = true;
							btrung = true;
						} else {
							issudung = true;
							btrung = true;
						}
					}
				}
			}
			catch (System.Exception)
			{
			}
			if (!btrung) {
				ismua = true;
			}
		}
	}
	
	public void CallStickShop()
	{
		// Example: iarrstick = 2 and numsizestickshop = 5 give the label "2/3".
		tvpagestick.GetComponent<UILabel>().text = string.Concat(iarrstick / 2 + 1, "/", numsizestickshop / 2 + ((numsizestickshop % 2 > 0) ? 1 : 0));
		for (int i = 0; i < arrItemStick.Count; i++) {
			UnityEngine.Object.Destroy(arrItemStick[i] as GameObject);
		}
		arrItemStick.Clear();
		arrSaleID.Clear();
		// Promotions are scanned from index 1, and only the first one with image "gaydanh" is
		// used.
		for (int i = 1; i < ShareNetWork.player.vKhuyenMai.Count; i++) {
			if (ShareNetWork.player.vKhuyenMai[i].image.Equals("gaydanh")) {
				isale = ShareNetWork.player.vKhuyenMai[i].value;
				for (int j = 0; j < ShareNetWork.player.vKhuyenMai[i].details.Split(';').Length; j++) {
					arrSaleID.Add(ShareNetWork.player.vKhuyenMai[i].details.Split(';')[j]);
				}
				break;
			}
		}
		for (int i = 0; i < 2; i++) {
			// A slot past the end of arrStick, or above the player's level, is left empty.
			if (this.iarrstick + i >= ShareNetWork.arrStick.Count || ShareNetWork.player.getLevel() < ShareNetWork.arrStick[iarrstick + i].level)
				continue;
			// Slot 0 uses itemstick1 at y -123 and slot 1 uses itemstick2 at y -215, both under
			// StickGrid.
			var obj = (i != 0) ? UnityEngine.Object.Instantiate(itemstick2) : UnityEngine.Object.Instantiate(itemstick1);
			if (obj == null) {
				break;
			}
			obj.transform.parent = StickGrid.transform;
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			if (i == 0) {
				obj.transform.localPosition = new Vector3(0.0f, -123f, 0.0f);
			}
			else {
				obj.transform.localPosition = new Vector3(0.0f, -215f, 0.0f);
			}
			arrItemStick.Add(obj);
			obj.transform.Find("tvname").gameObject.GetComponent<UILabel>().text = ShareNetWork.arrStick[iarrstick + i].name;
			int num = 100;
			// Example: with isale 20 a listed stick gets num 80, so a money price of 5000 shows as
			// 4000 with 5000 struck through.
			for (var j = 0; j < arrSaleID.Count; j++) {
				if (ShareNetWork.arrStick[iarrstick + i].id == Convert.ToInt16(arrSaleID[j] as string)) {
					num = 100 - isale;
				}
			}
			if (num < 100) {
				obj.transform.Find("ssale").gameObject.SetActive(true);
				obj.transform.Find("smoneyold").gameObject.SetActive(true);
				if (ShareNetWork.arrStick[iarrstick + i].jewel > 0L) {
					obj.transform.Find("smoneyold").gameObject.GetComponent<UISprite>().spriteName = "kcuong";
				}
				obj.transform.Find("tvmoneyold").gameObject.SetActive(true);
				obj.transform.Find("sgach").gameObject.SetActive(true);
			}
			// A money price takes priority over a jewel price. The discounted value is stored back
			// into the arrStick entry, which is what message 81 sends; a stick with neither price
			// hides the chip icon.
			if (ShareNetWork.arrStick[iarrstick + i].money > 0L) {
				obj.transform.Find("tvmoneyold").gameObject.GetComponent<UILabel>().text = string.Empty + ShareNetWork.arrStick[iarrstick + i].money;
				 ShareNetWork.arrStick[iarrstick + i].moneysale = ShareNetWork.arrStick[iarrstick + i].money * num / 100L;
				obj.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = string.Empty + ShareNetWork.arrStick[iarrstick + i].moneysale;
			}
			else if (ShareNetWork.arrStick[iarrstick + i].jewel > 0L) {
				obj.transform.Find("tvmoneyold").gameObject.GetComponent<UILabel>().text = string.Empty + ShareNetWork.arrStick[iarrstick + i].jewel;
				ShareNetWork.arrStick[iarrstick + i].jewelsale = ShareNetWork.arrStick[iarrstick + i].jewel * num / 100L;
				obj.transform.Find("schip").gameObject.GetComponent<UISprite>().spriteName = "kcuong";
				obj.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = string.Empty + ShareNetWork.arrStick[iarrstick + i].jewelsale;
			}
			else {
				obj.transform.Find("schip").gameObject.SetActive(false);
				obj.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = string.Empty;
			}

			// Turns on the first N bars for a stat value of N, so the prefab needs children
			// numbered up to each value.
			for (int k = 0; k < ShareNetWork.arrStick[iarrstick + i].sucmanh; k++) {
				obj.transform.Find("ssucmanh" + (k + 1)).gameObject.GetComponent<UISprite>().spriteName = "on";
			}
			for (int k = 0; k < ShareNetWork.arrStick[iarrstick + i].duongdan; k++) {
				obj.transform.Find("sduongdan" + (k + 1)).gameObject.GetComponent<UISprite>().spriteName = "on";
			}
			for (int k = 0; k < ShareNetWork.arrStick[iarrstick + i].doxoay; k++) {
				obj.transform.Find("sdoxoay" + (k + 1)).gameObject.GetComponent<UISprite>().spriteName = "on";
			}
			obj.transform.Find("simage").gameObject.GetComponent<UISprite>().spriteName = ShareNetWork.arrStick[iarrstick + i].image;
			var gameObject = obj.transform.Find("sbuy").gameObject;
			// String concatenation gives, for iarrstick 2 and slot 1, the name "buy21".
			gameObject.name = "buy" + iarrstick + i;
			try
			{
				// Uses the same shopstick format as callbuystick: "dung" for flag 1, "sd"
				// otherwise, and an unmatched stick keeps the prefab sprite.
				for (int j = 0; j < ShareNetWork.player.shopstick.Split(':').Length; j++) {
					if (Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[j].Split('&')[0]) == ShareNetWork.arrStick[iarrstick + i].id) {
						if (Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[j].Split('&')[1]) == 1) {
							gameObject.GetComponent<UISprite>().spriteName = "dung";
						} else {
							gameObject.GetComponent<UISprite>().spriteName = "sd";
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}

	//buystickgameplayListener
	public virtual void donebuystick(string nick, int idstick, long money, string shopstick, string mess)
	{
		// For the local nick this charges money and stores the owned list and the equipped cue;
		// for any other nick only table.sale's cue changes. isdoistick is set either way, and the
		// UI work waits for Update.
		if (nick.Equals(ShareNetWork.player.table.you.nick)) {
			ismuathanhcong = true;
			ShareNetWork.player.moneys -= money;
			ShareNetWork.player.shopstick = shopstick;
			ShareNetWork.player.idstick = idstick;
			ShareNetWork.player.table.you.idstick = idstick;
			messmuathanhcong = mess;
		} else {
			ShareNetWork.player.table.sale.idstick = idstick;
		}
		EightBallClientGamePlay.isdoistick = true;
	}

		public virtual void donebuystickbyjewel(string nick, int idstick, long jewel, string shopstick, string mess)
	{
		// Same as donebuystick, but charges jewel.
		if (nick.Equals(ShareNetWork.player.table.you.nick)) {
			ismuathanhcong = true;
			ShareNetWork.player.jewel -= jewel;
			ShareNetWork.player.shopstick = shopstick;
			ShareNetWork.player.idstick = idstick;
			ShareNetWork.player.table.you.idstick = idstick;
			messmuathanhcong = mess;
		} else {
			ShareNetWork.player.table.sale.idstick = idstick;
		}
		EightBallClientGamePlay.isdoistick = true;
	}

		public virtual void exceptionbuystick(string mess)
	{
		// Stores the server's message; Update shows it on its next pass.
		ismualoi = true;
		messmualoi = mess;
	}

		public virtual void doneusingstick(string nick, int idstick, string shopstick)
	{
		if (nick.Equals(ShareNetWork.player.table.you.nick)) {
			// No charge applies; issudungthanhcong makes Update redraw the shop.
			issudungthanhcong = true;
			ShareNetWork.player.idstick = idstick;
			ShareNetWork.player.table.you.idstick = idstick;
			ShareNetWork.player.shopstick = shopstick;
		} else {
			ShareNetWork.player.table.sale.idstick = idstick;
		}
		EightBallClientGamePlay.isdoistick = true;
	}
	

		public void CallSound()
	{
		// Toggles the setting and saves it as "0" or "1" under "settingmusic"; Start reads
		// ShareNetWork.isMusic, not this pref.
		if (ShareNetWork.isMusic) {
			ButtonMusic.GetComponent<UISprite>().spriteName = "rung_un";
			sVolume.GetComponent<UISprite>().spriteName = "sound_off";
			sStreem.transform.position = spivotvolumeoff.transform.position;
			PlayerPrefs.SetString("settingmusic", "0");
			ShareNetWork.isMusic = false;
		} else {
			ButtonMusic.GetComponent<UISprite>().spriteName = "rung";
			sVolume.GetComponent<UISprite>().spriteName = "sound";
			sStreem.transform.position = spivotvolumeon.transform.position;
			PlayerPrefs.SetString("settingmusic", "1");
			ShareNetWork.isMusic = true;
		}
	}

	public void CallBack()
	{
		// The menu collider stays disabled while the dialog, window id 3, is open; callclosediaog
		// turns it back on.
		sMenu.GetComponent<BoxCollider>().enabled = false;
		sDialog.SetActive(true);
		WindownControl.setwinclose(3);
		WindownControl.setonwinflag(3);
	}
		
		public void CallQuit()
	{
		// Once the match is finished, quitting does nothing.
		if (EightBallClientGamePlay.isfinished) {
			return;
		}
		isreconnectdi = true;
		// The -1 check lets only the first request start the five-second timer.
		if (last_timebackgame == -1f) {
			last_timebackgame = Time.time;
		}
		Message msg098 = new Message(98);
		// Message 98 holds the user id and the player's own nick; xinthua sends the same message
		// with nickxinthua instead.
		myIO.writeInt(ShareNetWork.player.userid, msg098);
		myIO.writeString(ShareNetWork.player.nick, msg098);
		ShareNetWork.session.sendMessageUDP(msg098, 1);
		callclosediaog(true);
	}

	public void xinthua()
	{
		if (EightBallClientGamePlay.isfinished)
		{
			return;
		}
		isreconnectdi = true;
		if (last_timebackgame == -1f)
		{
			last_timebackgame = Time.time;
		}
		Message msg098 = new Message(98);
		myIO.writeInt(ShareNetWork.player.userid, msg098);
		myIO.writeString(nickxinthua, msg098);
		ShareNetWork.session.sendMessageUDP(msg098, 1);
		nickxinthua = string.Empty;
	}

	public void CallCloseDiaog()
	{
		callclosediaog(true);
	}

	public void callclosediaog(bool b)
	{
		sMenu.GetComponent<BoxCollider>().enabled = true;
		if (b)
		{
			WindownControl.setoffwinflag();
		}
		sDialog.SetActive(false);
	}
}
