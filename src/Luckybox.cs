/*
 * Runs a 25-slot prize wheel screen. CallStartSpin takes one spin, picks a weighted slot through
 * getnumitem and sets a target angle. FixedUpdate then slows the wheel at a constant rate until it
 * passes that angle, reads the landed slot from the final rotation, applies the reward to
 * ShareNetWork.player and reports it in message 69. closealight then animates the result. Buying
 * spins sends message 71 with this object as listener; the callbacks store their outcome in fields
 * that Update acts on. isstartspin and isshowdialog stop CallBack and CallDialogBuySpin while a
 * spin or dialog is active.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityPluginForWindowsPhone;

public class Luckybox : MonoBehaviour, buyspinListener
{
	public UILabel spinpurchase;
	public UILabel ihavejustspinnedluckybox;
	public UILabel reward;

	public GameObject camLuckybox;

	public GameObject sStar;

	public GameObject sButtonStart;
	public GameObject sCircle;

	public GameObject tvchip;
	public GameObject tvname;
	public GameObject tvlevel;
	public GameObject alight;
	public GameObject sbonus;
	public GameObject tvchipbonus;
	public GameObject tvspin;

	public GameObject sDialog;
	public GameObject tvchipdialog;

	public GameObject DialogBuySpin;

	public GameObject sprofile;

	public GameObject particlesystembonus;
	public GameObject FrameLuckyBox;
	public GameObject ScrollMenuView;
	public GameObject PanelMenu;
	public GameObject LogoPublic;
	public GameObject PublicTotalMoney;
	public GameObject PublicBottom;

	public GameObject sBlue;
	public GameObject sAvatar;
	public GoogleAnalyticsV3 sgoogleanalytics;
	public Sprite	spritedefault;

	private bool isstartspin = false;

	private bool isendspin = false;

	private bool ismualoi = false;

	private bool ismuathanhcong = false;

	private bool isshowdialog = false;

	private string messmualoi;

	private string messmuathanhcong;

	/// <summary>
	/// Slot labels in wheel order; index i matches valueitemnum[i] and covers the wheel angle
	/// around i * 14.4 degrees. Slots 1, 6, 17 and 23 are the spin-count slots in FixedUpdate and
	/// closealight.
	/// </summary>
	private string[] value_items = new string[] { "+500",VN.matluot, "+300", "+7.500", "+500", "+50", VN.them2luot, "+10.000", 
	"+20", "+20.000", "+50", "+2.000", "+50.000", "+1", "+3.000", "+100.000", "+100", VN.them1luot, "+300", "+1.000", "+10", 
	"+100", "+5.000", VN.them5luot, "+30" };

	/// <summary>
	/// Numeric reward per slot: chips for money slots, spins added for slots 6, 17 and 23.
	/// FixedUpdate's slot-1 branch only plays a sound, so the -1 there is never added to numspin.
	/// </summary>
	private int[] valueitemnum = new int[] { 500, -1, 300, 7500, 500, 50, 2, 10000, 20, 20000, 
	50, 2000, 50000, 1, 3000, 100000, 100, 1, 300, 1000, 10, 100, 5000, 5, 30 };

	/// <summary>
	/// Angular deceleration in degrees per second squared, used both to slow the wheel and to size
	/// its starting speed.
	/// </summary>
	private float gia_toc_quay = 100f;
	/// <summary>
	/// Width of one slot: 360 / 25 = 14.4 degrees.
	/// </summary>
	private float goc_item = 14.4f;
	private float gocquay;
	private float thoi_gian_quay;
	private float goc_hien_tai;
	private float tong_goc_quay_duoc;
	private float van_toc_quay;
	private float goc_bg_ket_thuc_quay;
	
	/// <summary>
	/// Landed slot, 0 to 24, set once when the wheel stops.
	/// </summary>
	public int vi_tri_item_nhan_duoc = 0;
	private float time_show_nhan_thuong;
	
	public bool dang_quay;
	/// <summary>
	/// Chip amount of the last money spin. It is reset on each OnEnable, stays unchanged after a
	/// spin-count slot and is quoted in the share texts.
	/// </summary>
	private long moneyspined = 0L;
	private long money;

	void Start()
	{
		sgoogleanalytics.LogScreen("LUCKYBOX Scene");
		spinpurchase.text = LanguageScene.spinpurchase;
		ihavejustspinnedluckybox.text = LanguageScene.ihavejustspinnedluckybox;
		reward.text = VN.nhanthuong;

		// VIP levels 0 to 5 each pick a star sprite; any other value leaves the sprite as it is.
		if (ShareNetWork.getVip(ShareNetWork.player.vip) == 0) {
			sStar.GetComponent<UISprite>().spriteName="star";
		} else if (ShareNetWork.getVip (ShareNetWork.player.vip) == 1) {
			sStar.GetComponent<UISprite>().spriteName="star_1bronze";
		} else if (ShareNetWork.getVip (ShareNetWork.player.vip) == 2) {
			sStar.GetComponent<UISprite>().spriteName="star_2silver";
		} else if (ShareNetWork.getVip (ShareNetWork.player.vip) == 3) {
			sStar.GetComponent<UISprite>().spriteName="star_3Gold";
		} else if (ShareNetWork.getVip (ShareNetWork.player.vip) == 4) {
			sStar.GetComponent<UISprite>().spriteName="star_4Diamond";
		}else if (ShareNetWork.getVip (ShareNetWork.player.vip) == 5) {
			sStar.GetComponent<UISprite>().spriteName="star_5Platinum";
		}
	}

	void OnEnable()
	{
		ListAudio.numsound.Add("10");

		camLuckybox.SetActive(true);

		ShareNetWork.isshowdialogpublic = false;
		
		ListAudio.volumebackground = 0.1f;
		// Clears spin and dialog state so a reopened screen starts idle with the start button
		// usable.
		isstartspin = false;
		isendspin = false;
		ismualoi = false;
		ismuathanhcong = false;
		isshowdialog = false;
		moneyspined = 0L;
		
		sButtonStart.GetComponent<BoxCollider>().enabled = true;
		sButtonStart.GetComponent<UISprite>().spriteName="button";
		
		tvname.GetComponent<UILabel>().text = "" + ShareNetWork.thugonten(ShareNetWork.player.name);
		tvlevel.GetComponent<UILabel>().text = "" + ShareNetWork.player.getLevel();
		tvchip.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
		tvspin.GetComponent<UILabel>().text = VN.luot + ShareNetWork.player.numspin;
		
		// Fraction of the current level's XP span, used as the bar's x scale; e.g. xp 150 with
		// MaxOldXp 100 and MaxXp 200 gives 0.5.
		float num = (float)(ShareNetWork.player.record.getXp() - ShareNetWork.player.MaxOldXp) / 
			(float)(ShareNetWork.player.MaxXp - ShareNetWork.player.MaxOldXp);
		sBlue.transform.localScale = new Vector3(num, sBlue.transform.localScale.y, sBlue.transform.localScale.z);

		// With ilogin 0 the avatar comes from the cached texture if one exists, otherwise it is
		// downloaded; any other login type gets spritedefault.
		if (ShareNative.textFb2 != null && ShareNetWork.player.ilogin == 0)
		{
			this.GetTexture();
		}
		else if (ShareNetWork.player.ilogin == 0)
		{
			base.StartCoroutine(this.LoadAvatar(ShareNetWork.player.nick));
		}else{
			sAvatar.GetComponent<UI2DSprite>().sprite2D = spritedefault;
		}
	}

	void OnDisable()
	{
		ShareNetWork.icurrscene = 21;
		if (camLuckybox != null) {
			camLuckybox.SetActive(false);
		}
	}

	private void GetTexture()
	{
		UI2DSprite component = this.sAvatar.GetComponent<UI2DSprite>();
		// Keeps the current sprite's rect, so the new sprite covers the same pixel region as the
		// one it replaces.
		component.sprite2D = Sprite.Create(ShareNative.textFb2, component.sprite2D.rect, new Vector2(0.5f, 0.5f));
	}

	private IEnumerator LoadAvatar(string uid)
	{
		WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
		// Waits for the download to finish before building the texture.
		yield return url;
		// The sprite is built on this shared texture before the image is loaded into it, and the
		// cached texture lets later visits take the GetTexture path in OnEnable.
		ShareNative.textFb2 = new Texture2D(145, 145, TextureFormat.DXT1, false);
		this.GetTexture();
		url.LoadImageIntoTexture(ShareNative.textFb2);
	}

	void Update()
	{
		// Escape has priority; the buy results are handled one per frame, and each flag is cleared
		// so its branch runs once.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.CallBack();
		}
		else if (ismualoi)
		{
			ismualoi = false;
			this.CallcloseDialogBuySpin();
			// A failed purchase closes the dialog and moves to the Shop scene with the server's
			// message queued for display.
			PublicControl.tvmessage = messmualoi;
			PublicControl.iscallmessage = true;
			ShareNetWork.iCallShop = 2;
			AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
		}
		else if (ismuathanhcong)
		{
			ismuathanhcong = false;
			this.CallcloseDialogBuySpin();
			PublicControl.tvmessage = messmuathanhcong;
			PublicControl.iscallmessage = true;
			// donebuyspin has already added the spins; only the label is refreshed here.
			tvspin.GetComponent<UILabel>().text = VN.luot + ShareNetWork.player.numspin;
		}
	}

	/// <summary>
	/// Maps a roll of 1 to 1957 onto a slot using cumulative thresholds t =
	/// ShareNative.numgetluckybox. Slot 0 covers [t[0], t[1]] and slot k mostly covers (t[k],
	/// t[k+1]]. Slots 12 and 15 match only when the roll equals t[13] or t[16]. A roll matching no
	/// range falls through to slot 13.
	/// </summary>
	private int getnumitem(int num)
	{
		if (num >= ShareNative.numgetluckybox[0] && num <= ShareNative.numgetluckybox[1]) return 0;
		if (num > ShareNative.numgetluckybox[1] && num <= ShareNative.numgetluckybox[2]) return 1;
		if (num > ShareNative.numgetluckybox[2] && num <= ShareNative.numgetluckybox[3]) return 2;
		if (num > ShareNative.numgetluckybox[3] && num <= ShareNative.numgetluckybox[4]) return 3;
		if (num > ShareNative.numgetluckybox[4] && num <= ShareNative.numgetluckybox[5]) return 4;
		if (num > ShareNative.numgetluckybox[5] && num <= ShareNative.numgetluckybox[6]) return 5;
		if (num > ShareNative.numgetluckybox[6] && num <= ShareNative.numgetluckybox[7]) return 6;
		if (num > ShareNative.numgetluckybox[7] && num <= ShareNative.numgetluckybox[8]) return 7;
		if (num > ShareNative.numgetluckybox[8] && num <= ShareNative.numgetluckybox[9]) return 8;
		if (num > ShareNative.numgetluckybox[9] && num <= ShareNative.numgetluckybox[10]) return 9;
		if (num > ShareNative.numgetluckybox[10] && num <= ShareNative.numgetluckybox[11]) return 10;
		if (num > ShareNative.numgetluckybox[11] && num <= ShareNative.numgetluckybox[12]) return 11;
		if (num == ShareNative.numgetluckybox[13]) return 12;
		if (num > ShareNative.numgetluckybox[13] && num <= ShareNative.numgetluckybox[14]) return 13;
		if (num > ShareNative.numgetluckybox[14] && num <= ShareNative.numgetluckybox[15]) return 14;
		if (num == ShareNative.numgetluckybox[16]) return 15;
		if (num > ShareNative.numgetluckybox[16] && num <= ShareNative.numgetluckybox[17]) return 16;
		if (num > ShareNative.numgetluckybox[17] && num <= ShareNative.numgetluckybox[18]) return 17;
		if (num > ShareNative.numgetluckybox[18] && num <= ShareNative.numgetluckybox[19]) return 18;
		if (num > ShareNative.numgetluckybox[19] && num <= ShareNative.numgetluckybox[20]) return 19;
		if (num > ShareNative.numgetluckybox[20] && num <= ShareNative.numgetluckybox[21]) return 20;
		if (num > ShareNative.numgetluckybox[21] && num <= ShareNative.numgetluckybox[22]) return 21;
		if (num > ShareNative.numgetluckybox[22] && num <= ShareNative.numgetluckybox[23]) return 22;
		if (num > ShareNative.numgetluckybox[23] && num <= ShareNative.numgetluckybox[24]) return 23;
		if (num > ShareNative.numgetluckybox[24] && num <= ShareNative.numgetluckybox[25]) return 24;
		return 13;
	}

	void FixedUpdate()
	{
		if (isstartspin && !this.isendspin) {
			// Angles are negative, so tong_goc_quay_duoc falls from 0 toward gocquay; the wheel
			// turns while it is still above the target and speed remains.
			if (tong_goc_quay_duoc > gocquay && van_toc_quay > 0f) {
				thoi_gian_quay += Time.deltaTime;
				van_toc_quay -= gia_toc_quay * Time.deltaTime;
				// Adds the displacement for one step under constant deceleration. Time.deltaTime
				// inside FixedUpdate is the fixed step length.
				tong_goc_quay_duoc += -(van_toc_quay * Time.deltaTime - gia_toc_quay * Time.deltaTime * Time.deltaTime / 2f);
				sCircle.GetComponent<Transform>().localEulerAngles = new Vector3(0f, 0f, tong_goc_quay_duoc);
			} else {
				// localEulerAngles reports z within 0 to 360, so the whole turns drop out here.
				goc_bg_ket_thuc_quay = sCircle.GetComponent<Transform> ().localEulerAngles.z;
				// If the wheel rests within a quarter slot of a divider, it is nudged a quarter
				// slot toward the slot centre. E.g. z = 94: (94 + 7.2) % 14.4 = 0.4 < 3.6, so z
				// becomes 97.6.
				if ((goc_bg_ket_thuc_quay + goc_item / 2f) % goc_item < goc_item / 4f) {
					sCircle.GetComponent<Transform> ().localEulerAngles = new Vector3 (0f, 0f, goc_bg_ket_thuc_quay + goc_item / 4f);
				}
				if ((goc_bg_ket_thuc_quay + goc_item / 2f) % goc_item > 3f * goc_item / 4f) {
					sCircle.GetComponent<Transform> ().localEulerAngles = new Vector3 (0f, 0f, goc_bg_ket_thuc_quay - goc_item / 4f);
				}
				// Slot index uses the angle read before the nudge. E.g. z = 94 gives 101.2 / 14.4
				// = 7.03, slot 7; z = 355 gives 25.15, and % 25 wraps it to slot 0.
				this.vi_tri_item_nhan_duoc = (int)((goc_bg_ket_thuc_quay + goc_item / 2f) / goc_item) % 25;
				tvchipbonus.GetComponent<UILabel> ().text = this.value_items [this.vi_tri_item_nhan_duoc];
				// Stops further FixedUpdate work until the next CallStartSpin clears it.
				isendspin = true;
				alight.SetActive (true);
				sbonus.SetActive (true);
				ListAudio.numsound.Add ("13");
				particlesystembonus.GetComponent<ParticleSystem> ().Play ();
				if (vi_tri_item_nhan_duoc == 1 || vi_tri_item_nhan_duoc == 6 || vi_tri_item_nhan_duoc == 17 || vi_tri_item_nhan_duoc == 23) {
					if (vi_tri_item_nhan_duoc == 1) {
						ListAudio.numsound.Add ("15");
					} else {
						ListAudio.numsound.Add ("14");
						ShareNetWork.player.numspin += valueitemnum [vi_tri_item_nhan_duoc];
					}
					// Keeps the spin count from going below zero.
					if (ShareNetWork.player.numspin < 0)
						ShareNetWork.player.numspin = 0;
					isshowdialog = false;
					
					// For spin-count slots the spin ends at once, so closealight can re-enable the
					// start button. Money slots keep isstartspin set until CallClose.
					isstartspin = false;

					// Message 69 carries user id, flag 0 and the new spin count; the money branch
					// sends flag 1 plus the chip amount.
					Message msg = new Message (69);
					myIO.writeInt (ShareNetWork.player.userid, msg);
					myIO.writeByte (0, msg);
					myIO.writeInt (ShareNetWork.player.numspin, msg);
					ShareNetWork.session.sendMessageUDP(msg, 1);
				} else {
					ListAudio.numsound.Add ("8");
					// Balance before the reward, so closealight can count the label up from it.
					money = ShareNetWork.player.moneys;
					moneyspined = valueitemnum [vi_tri_item_nhan_duoc];
					
					Message msg = new Message (69);
					myIO.writeInt (ShareNetWork.player.userid, msg);
					myIO.writeByte (1, msg);
					myIO.writeInt (ShareNetWork.player.numspin, msg);
					myIO.writeLong (moneyspined, msg);
					ShareNetWork.session.sendMessageUDP(msg, 1);
					long num2 = valueitemnum [vi_tri_item_nhan_duoc];
					// The reward is added locally right after the report is sent, and the stored
					// maximum balance is raised if it was passed.
					ShareNetWork.player.moneys = ShareNetWork.player.moneys + num2;
					ShareNetWork.player.moneyearn += num2;
					if (ShareNetWork.player.moneys > ShareNetWork.player.moneymax) {
						ShareNetWork.player.moneymax = ShareNetWork.player.moneys;
					}
				}
				base.StartCoroutine(closealight(vi_tri_item_nhan_duoc));
			}
		}
	}

	/// <summary>
	/// After 1.2 s the light goes off and 2.5 s later the bonus is hidden. After another 0.2 s a
	/// spin slot refreshes the spin label and frees the button. A money slot instead steps the chip
	/// label in fifths every 0.1 s, e.g. 1000 plus 500 shows 1100, 1200, 1300, 1400, 1500. It then
	/// opens the result dialog, whose CallClose frees the button.
	/// </summary>
	private IEnumerator closealight(int i)
	{
		yield return new WaitForSeconds(1.2f);
		alight.SetActive(false);
		yield return new WaitForSeconds(2.5f);
		sbonus.SetActive(false);
		sButtonStart.GetComponent<UISprite>().spriteName="button";
		yield return new WaitForSeconds(0.2f);
		if (i == 1 || i == 6 || i == 17 || i == 23){
			tvspin.GetComponent<UILabel>().text = VN.luot + ShareNetWork.player.numspin;
			sButtonStart.GetComponent<BoxCollider>().enabled = true;
		}else{
			// Integer division, so fractions of a fifth are dropped; the last step writes the real
			// balance.
			tvchip.GetComponent<UILabel>().text = "" + (money + valueitemnum [i] / 5);
			yield return new WaitForSeconds(0.1f);
			tvchip.GetComponent<UILabel>().text = "" + (money + 2 * valueitemnum [i] / 5);
			yield return new WaitForSeconds(0.1f);
			tvchip.GetComponent<UILabel>().text = "" + (money + 3 * valueitemnum [i] / 5);
			yield return new WaitForSeconds(0.1f);
			tvchip.GetComponent<UILabel>().text = "" + (money + 4 * valueitemnum [i] / 5);
			yield return new WaitForSeconds(0.1f);
			tvchip.GetComponent<UILabel>().text = "" + (money + valueitemnum [i]);
			yield return new WaitForSeconds(0.1f);
			tvchip.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
			this.isshowdialog = true;
			this.sDialog.SetActive(true);
			tvchipdialog.GetComponent<UILabel>().text = "" + valueitemnum[i];
		}
	}

	public void CallShareTwitter()
	{
		ListAudio.numsound.Add("3");
		// The share text includes moneyspined, which is 0 unless this visit has had a money spin.
		ShareNative.ShareTwitter(VN.toivuaquayhopmayman, "https://play.google.com/store/apps/details?id=com.example.luckygame", VN.nhanduoc + moneyspined + " Gold", "en");
	}

	public void CallShareFace()
	{
		ListAudio.numsound.Add("3");
		// Posts through the existing Face instance. If there is none yet, one is created with the
		// post text and initialized instead.
		if (ShareNative.face != null)
		{
			ShareNative.face.CallFBFeed(VN.toivuaquayhopmayman, VN.nhanduoc + moneyspined + " Gold", "http://cdn.example:8086/adicons/icon_quaymayman.jpg");
		}else{
			ShareNative.face = new Face(this, VN.toivuaquayhopmayman, VN.nhanduoc + moneyspined + " Gold", "http://cdn.example:8086/adicons/icon_quaymayman.jpg");
			ShareNative.face.CallFBInit();
		}
	}

	public void CallClose()
	{
		// Closes the result dialog, ending the money spin so CallBack and the buy dialog work
		// again.
		isshowdialog = false;

		isstartspin = false;
		sDialog.SetActive(false);
		ListAudio.numsound.Add("3");
		sButtonStart.GetComponent<BoxCollider>().enabled = true;
	}
	
	public void CallStartSpin()
	{
		ListAudio.numsound.Add("7");

		// With no spins left this opens the buy dialog instead. The spin is deducted locally
		// before the wheel turns.
		if (ShareNetWork.player.numspin > 0) {
			ShareNetWork.player.numspin--;
			tvspin.GetComponent<UILabel>().text = VN.luot + ShareNetWork.player.numspin;
			alight.SetActive(false);
			sbonus.SetActive(false);
			sButtonStart.GetComponent<BoxCollider> ().enabled = false;
			sButtonStart.GetComponent<UISprite>().spriteName="button_un";
			System.Random rd = new System.Random();
			// Next excludes its upper bound, so the roll is 1 to 1957, matching getnumitem's
			// ranges.
			int num = rd.Next(1, 1958);
			float num2 = (float)getnumitem(num) + 0.4f;
			// Adds 6 to 8 full turns to a partial angle that lands 0.4 of a slot into a slot. E.g.
			// slot 1 with 6 turns: num2 = 1.4, 374.4 - 12.96 = 361.44, so gocquay = -2521.44. The
			// wheel ends near z = 358.56, which FixedUpdate reads as slot 0.
			gocquay = -(float)(rd.Next(6, 9) * 360 + (374.4f - (num2 * 14.4f - 7.2f)));
			
			tong_goc_quay_duoc = 0f;
			// From v^2 = 2a*d, this speed reaches zero after about |gocquay| degrees. For 2521.44
			// that is about 710 degrees per second, stopping after about 7.1 s.
			van_toc_quay = Mathf.Sqrt(2f * gia_toc_quay * Mathf.Abs(gocquay));
			time_show_nhan_thuong = 0f;
			
			isstartspin = true;
			isendspin = false;
			ListAudio.numsound.Add("11");
		} else {
			CallDialogBuySpin();
		}
	}

	public void CallBack()
	{
		// Ignored while a spin or dialog is active, so the screen cannot be left mid-result.
		if (isshowdialog || isstartspin) {
			return;
		}
		FrameLuckyBox.SetActive(false);
		ScrollMenuView.SetActive(true);
		PanelMenu.SetActive(true);
		LogoPublic.SetActive(true);
		PublicTotalMoney.SetActive(true);
		PublicBottom.SetActive(true);
	}
	
	public void CallDialogBuySpin()
	{
		// Same guard as CallBack; opening the dialog also disables the start button until
		// CallcloseDialogBuySpin.
		if (isshowdialog || isstartspin) {
			return;
		}
		isshowdialog = true;
		DisButton();
		sprofile.SetActive(false);
		DialogBuySpin.SetActive(true);
	}
	
	public void CallcloseDialogBuySpin()
	{
		isshowdialog = false;
		EnableButton();
		sprofile.SetActive(true);
		DialogBuySpin.SetActive(false);
	}
	
	private void EnableButton()
	{
		sButtonStart.GetComponent<BoxCollider>().enabled = true;
	}
	
	private void DisButton()
	{
		sButtonStart.GetComponent<BoxCollider>().enabled = false;
	}

	public void CallBuy1Spin()
	{
		// Without jewels the player is sent to the Shop. Otherwise message 71 asks for 1 spin, and
		// this object becomes the buy-spin listener before sending so the reply reaches
		// exceptionbuyspin or donebuyspin.
		if(ShareNetWork.player.jewel < 1)
		{
			ShareNetWork.iCallShop = 2;
			AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);	
		}else{
			Message msg = new Message (71);
			myIO.writeInt (ShareNetWork.player.userid, msg);
			myIO.writeInt (1, msg);
			ShareNetWork.session.itsMessenger.setBuySpinListener (this);
			ShareNetWork.session.sendMessageUDP(msg, 1);
		}
	}
	public void Call10Spin()
	{
		// Same jewel check and listener setup as CallBuy1Spin, but requests 10 spins.
		if(ShareNetWork.player.jewel < 1)
		{
			ShareNetWork.iCallShop = 2;
			AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);	
		}else{
			Message msg = new Message (71);
			myIO.writeInt (ShareNetWork.player.userid, msg);
			myIO.writeInt (10, msg);
			ShareNetWork.session.itsMessenger.setBuySpinListener (this);
			ShareNetWork.session.sendMessageUDP(msg, 1);
		}
	}

	public  void exceptionbuyspin (string mess )
	{
		// Only records the failure; Update closes the dialog and moves to the Shop.
		ismualoi = true;
		messmualoi = mess;
	}

	public virtual void donebuyspin(int spin, string mess)
	{
		ismuathanhcong = true;
		messmuathanhcong = mess;
		// Spins are credited here at once; Update refreshes the label and shows the message.
		ShareNetWork.player.numspin += spin;
	}
}
