/*
 * Runs the shared overlay of the game's public screens. Server callbacks only store their data in
 * fields and raise flags, and Update reads each flag once, clears it and changes the UI. Three of
 * the four slide-in invite panels share one slot through istatusmoi: a callback sets it to 1, 2 or
 * 3, and it goes back to 0 when the user answers or the panel's coroutine ends, with a 30-second
 * cooldown per kind on top. Free gold is a countdown held in ShareNetWork.minfreegold and
 * secfreegold. refreshgold seeds it by comparing a server time string, fetched on enable, with a
 * copy saved in PlayerPrefs, and FixedUpdate then ticks it down until the reward can be claimed.
 * Update also sends message 105 every 2 seconds over UDP and every 5 seconds over TCP, and drops
 * the UDP link when gui105 runs more than 15 ahead of nhan105.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using UnityPluginForWindowsPhone;
using LitJson;
using System.Collections.Generic;
using System;

/// <summary>
/// The session messenger is handed this instance as listener for several kinds of reply, and those
/// replies arrive through the done* and exception* methods at the end of the class. Those methods
/// do no UI work: they set fields and flags, and Update reads them on a later frame.
/// </summary>
public class PublicControl : MonoBehaviour, moidauListener, moidautattayListener, moidautourListener, nhanfreegoldListener, nhanthuongListener, publicsyninvitefriendListner
{
    /// <summary>
    /// Frame/Scroll pairs are chosen by ShareNetWork.iApps throughout the class: 1 selects
    /// FrameMenu/ScrollMenu, 2 selects FrameSimple/ScrollSimple and 3 selects
    /// FrameWorld/ScrollWorld. 10 selects FrameGameOver in the hide blocks.
    /// </summary>
    public GameObject FrameMenu, ScrollMenu, FrameSimple, ScrollSimple, FrameWorld, ScrollWorld, LogoPublic, PublicBottom, TotalMoney;
    public GameObject FrameGameOver, FrameLuckyBox, FrameGameOverTatTay;
    /// <summary>
    /// callclosealldialog hides all twelve of these dialog frames. The hide blocks in Update turn
    /// off only the first four.
    /// </summary>
    public GameObject FrameDialogDisconnect, FrameDialogReconnect, FrameDialogSimpleTour, FrameDialogQuitGame, FrameLevelUp, FrameUpdateVersion, FrameRate, FrameBaoTri, FrameRecon30s, FrameTour, FrameNotification, Framequangcao;
    public GameObject FrameReconnect;
    public GameObject sBgReconnect, PanelInvite, PanelBaotri, tvminbaotri, FrameLoadding;
    /// <summary>
    /// CallMessage slides sFrameMessage between sPivotOffMessage and sPivotOnMessage, and
    /// stvMessage holds the text it shows.
    /// </summary>
    public GameObject sFrameMessage, stvMessage, sPivotOnMessage, sPivotOffMessage, tvMoney;

    //INVITE
    public GameObject sFrameMoiDauTour, tvtitleinvitetour, tvcointour, schiptourmoney, schiptourjewel, tvfreetour, tvthuphitour, sicontour, sFrameMoiDau, sFrameMoiDauTatTay, cshowinvitetattay, cshowinvitechoidon, cshowinvitechoitour, cshowinvitebanbe, tvnamemoidau, tvchipmoidau, spivotonmoidau, spivotoffmoidau, spivotonmoidautattay, spivotoffmoidautaytay, sFrameMoiDauFriend, tvcoinmoidaufriend, tvmoidaufriend, sFrameSynInviteFriend;
    public GameObject tvFreeGold;
    public GameObject FrameDialogInvite;
    /// <summary>
    /// drawbuttonanimation swaps sDefaultButtonAnimation for sButtonInviteBonusAchi and shows
    /// either scontentthuong (a pending reward) or scontentthanhtich (an unmet achievement).
    /// </summary>
    public GameObject sDefaultButtonAnimation, sButtonInviteBonusAchi, scontentInviteFriend, scontentthuong, scontentthanhtich, tvmoneythuongbuttonanimation, tvcontentthuongbuttionanimation, tvmoneythanhtichbuttonanimation, tvcontentthanhtichbuttionanimation;
    public GameObject sbgnenthanhtich, tvnamethanhtichanimetion;

    public UILabel moiban, nhanngay, thanhtich, nhanthuong, gopy;
    /// <summary>
    /// Public static so they can be set from outside this instance. Update shows tvmessage when
    /// iscallmessage is true and clears the flag. iscallreconnectmenu lets the reconnect screen be
    /// built once until Start sets it back to true.
    /// </summary>
    public static bool iscallmessage, iscallreconnectmenu, isbaotri;
    public static string tvmessage;

    /// <summary>
    /// 1 lets invite callbacks through and 0 makes donemoidau, donemoidautattay, donemoidautour and
    /// donepublicsyninvitefriend return at once. It is copied from PlayerPrefs in OnEnable and kept
    /// in step by CallCheckBoxTatTay.
    /// </summary>
    private int checkinvitetattay;
    /// <summary>
    /// Invite slot: 0 means free, 1 means a donemoidau invite, 2 a tattay invite and 3 a tour
    /// invite. A callback is accepted only while it is 0.
    /// </summary>
    int istatusmoi;
    bool isexceptionacceptinvitefriend, iscallsyninvitefriend;



    /// <summary>
    /// isdonefreegold is raised by the donefreegold callback. codulieufreegold is raised when the
    /// first server time fetch finishes, whether or not it succeeded.
    /// </summary>
    bool isdonefreegold, codulieufreegold;
    string messexceptionacceptinvitefriend, messfreegold;
    /// <summary>
    /// Time.time of the last countdown tick in FixedUpdate. A tick happens only once more than a
    /// second has passed since this value.
    /// </summary>
    float last_timecountfreegold;
    /// <summary>
    /// Both keep-alive timers start at -1, so the first Update sends at once instead of waiting a
    /// full period.
    /// </summary>
    float lasttimetcpsyn;
    float lasttimeudpsyn;
    /// <summary>
    /// codulieusaukhidonefreegold marks the second kind of time fetch, made after a claim, which
    /// Update handles differently from the first.
    /// </summary>
    bool isdonenhanthuong, isexceptionnhanthuong, codulieusaukhidonefreegold;
    string messexceptionnhanthuong;
    /// <summary>
    /// Raw reply of the time request: six integers separated by colons, or string.Empty when the
    /// request failed.
    /// </summary>
    string curtimefreegold;
    /// <summary>
    /// Static, so the sprites loaded from Resources "Cue" persist across instances and scene
    /// reloads, and getstick loads them only while this is null.
    /// </summary>
    public static Sprite[] StickTable;
    public GameObject debug1, debug2, debug3, debug4, debug5, debug6;

    /// <summary>
    /// Puts every flag in its idle state. The iscomplete* flags start true so the first invite of
    /// each kind is accepted, and tournamentid starts at -1 until a tour invite arrives.
    /// </summary>
    void Start()
    {
        // Update treats gui105 - nhan105 > 15 as a lost UDP link, so both counters begin at zero
        // here to keep an old gap from dropping the link at once.
        ShareNetWork.gui105 = ShareNetWork.nhan105 = 0;

        moiban.text = LanguageScene.moiban;
        nhanngay.text = LanguageScene.nhanngay;
        nhanthuong.text = LanguageScene.nhanthuong;
        thanhtich.text = LanguageScene.thanhtich;
        gopy.text = LanguageScene.gopy;

        iscallmessage = false;

        isdonefreegold = false;
        isdonenhanthuong = false;
        isexceptionnhanthuong = false;
        isexceptionacceptinvitefriend = false;
        iscallsyninvitefriend = false;

        // istatusmoi = 0 frees the invite slot, so the callbacks can accept an invite.
        isconguoimoidautour = false; iscompletemoidautour = true;
        isconguoimoidau = false; isexceptionmoidau = false;
        istatusmoi = 0;
        tournamentid = -1;

        lasttimeudpsyn = -1;
        lasttimetcpsyn = -1;

        iskieumoidau = false;
        last_timecountfreegold = Time.time;

        iscompletemoidau = true;

        iscompletemoidautattay = true;

        iscallreconnectmenu = true;
        isbaotri = false;
        isdonedau = false;

        // The list is created before the request runs, so code that reads it meanwhile sees an
        // empty list, not null. A failed request leaves it empty, and a later Start tries again.
        if (ShareNetWork.arrthanhtich == null || ShareNetWork.arrthanhtich.Count == 0)
        {
            ShareNetWork.arrthanhtich = new List<ThanhTich>();
            StartCoroutine(readachievement("http://203.0.113.10:8082/WSMobile/webresources/ranking/readAchivement"));
        }
    }
    /// <summary>
    /// Posts id=1 and reads the "thanhtich" array of the JSON reply. It adds one ThanhTich per
    /// entry with id, number, icon, money, jewel and a name taken from the key held in
    /// ShareNetWork.paramnamelanguage. On a request error nothing is added.
    /// </summary>
    IEnumerator readachievement(string url)
    {
        WWWForm post = new WWWForm();
        post.AddField("id", 1);
        WWW www = new WWW(url, post);
        yield return www;
        if (www.error == null)
        {
            string json = www.text;
            JsonData jsonMaps = JsonMapper.ToObject(json);
            for (int i = 0; i < jsonMaps["thanhtich"].Count; i++)
            {
                string id = jsonMaps["thanhtich"][i]["id"].ToString();
                int number = Convert.ToInt16(jsonMaps["thanhtich"][i]["number"].ToString());
                string icon = jsonMaps["thanhtich"][i]["icon"].ToString();
                string name = jsonMaps["thanhtich"][i][ShareNetWork.paramnamelanguage].ToString();
                long money = Convert.ToInt32(jsonMaps["thanhtich"][i]["money"].ToString());
                long jewel = Convert.ToInt32(jsonMaps["thanhtich"][i]["jewel"].ToString());
                ShareNetWork.arrthanhtich.Add(new ThanhTich(id, number, icon, name, money, jewel));
            }
        }
    }

    /// <summary>
    /// Runs each time the object is enabled. It clears the free-gold state, closes the two invite
    /// panels, mirrors the debug strings and starts a new time fetch. Update calls refreshgold once
    /// that fetch reports back and the player is logged in.
    /// </summary>
    void OnEnable()
    {
        ShareNetWork.gui105 = ShareNetWork.nhan105 = 0;

        ShareNetWork.isdangmanhinhdongbodoithu = false;

        ShareNetWork.isdonefreegold = false;
        ShareNetWork.iscallfreegold = false;
        // With no saved value the default is 1, which means invites are shown.
        checkinvitetattay = PlayerPrefs.GetInt("checkinvitetattay", 1);
        curtimefreegold = string.Empty;
        codulieufreegold = false;
        codulieusaukhidonefreegold = false;
        // Loads the cue sprites only on the first call. StickTable is static and keeps them after
        // that.
        getstick();
        CallCloseInvite();
        CallCloseInviteTatTay();

        debug1.GetComponent<GUIText>().text = ShareNetWork.dstr1;
        debug2.GetComponent<GUIText>().text = ShareNetWork.dstr2;
        debug3.GetComponent<GUIText>().text = ShareNetWork.dstr3;
        debug4.GetComponent<GUIText>().text = ShareNetWork.dstr4;
        debug5.GetComponent<GUIText>().text = ShareNetWork.dstr5;
        debug6.GetComponent<GUIText>().text = ShareNetWork.dstr6;
        // The reply lands in curtimefreegold and sets codulieufreegold, which Update checks.
        StartCoroutine(readfreegoldhtml("http://203.0.113.10:8080/WSMobile/webresources/ranking/getCurrTimeWP"));
    }
    /// <summary>
    /// Acts on whatever drawbuttonanimation last put on the animated button. Mode 1 claims the
    /// shown reward, and mode 2 opens the Inbox scene with numinbox 3. It does nothing for any
    /// other mode.
    /// </summary>
    public void CallFaceInviteFriend()
    {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic || ShareNative.isshowdialogoffline) return;
        ShareNetWork.isshowdialogpublic = true;
        ShareNetWork.isshowdialogpublic = false;
        if (ShareNetWork.numbuttonanimetion == 1)
        {
            // numthuonganimation is the index drawbuttonanimation chose in vThuong.
            Thuong getvalthuong = ShareNetWork.player.vThuong[ShareNetWork.numthuonganimation];
            // Message 68 carries user id, reward id, money and jewel.
            Message message = new Message((byte)68);
            myIO.writeInt(ShareNetWork.player.userid, message);
            myIO.writeInt(getvalthuong.id, message);
            myIO.writeLong(getvalthuong.money, message);
            myIO.writeLong(getvalthuong.jewel, message);
            // The listener is set before sending so that donenhanthuong or exceptionnhanthuong
            // reaches this instance.
            ShareNetWork.session.itsMessenger.setNhanThuongListener(this);
            ShareNetWork.session.sendMessageUDP(message, 1);
            // The reward leaves the local list right away, without waiting for the server.
            // drawbuttonanimation then fills the button from what is left, or falls back to an
            // achievement.
            ShareNetWork.player.vThuong.RemoveAt(ShareNetWork.numthuonganimation);
            drawbuttonanimation();
        }
        else if (ShareNetWork.numbuttonanimetion == 2)
        {
            MenuControl.numinbox = 3;
            AutoFade.LoadLevel("Inbox", 0.5f, 0.2f, Color.clear);
        }

    }
    /// <summary>
    /// On resume both keep-alive counters are reset. Messages sent before the pause that got no
    /// reply then cannot push the gap past 15 and drop UDP.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
        }
        else
        {
            ShareNetWork.gui105 = ShareNetWork.nhan105 = 0;
        }
    }
    public void CallFaceRequest()
    {
        ListAudio.numsound.Add("3");
        // Only plays the click sound and hands this object to a new Face to start its request.
        new Face(this).CallFBRequest();
    }
    /// <summary>
    /// Closes the invite dialog and brings back the scroll of the current screen. Any iApps other
    /// than 1 or 2 restores ScrollWorld.
    /// </summary>
    public void CallCloseDialogInviteFriend()
    {
        ListAudio.numsound.Add("3");
        ShareNetWork.isshowdialogpublic = false;
        FrameDialogInvite.SetActive(false);
        if (ShareNetWork.iApps == 1)
            ScrollMenu.SetActive(true);
        else if (ShareNetWork.iApps == 2)
            ScrollSimple.SetActive(true);
        else
            ScrollWorld.SetActive(true);
    }
    /// <summary>
    /// First free-gold time fetch. On success it stores the text and on failure it stores
    /// string.Empty. In both cases it raises codulieufreegold, and refreshgold treats the empty
    /// string as no countdown.
    /// </summary>
    IEnumerator readfreegoldhtml(string url)
    {
        WWWForm post = new WWWForm();
        // The += both increments the shared cacheid and sends the new value, so each request posts
        // a different id.
        post.AddField("id", ShareNative.cacheid += 1);
        WWW www = new WWW(url, post);
        yield return www;
        if (www.error == null)
        {
            Debug.Log("fuck done = " + www.text);
            curtimefreegold = www.text;
            codulieufreegold = true;
        }
        else
        {
            //Failed to Download
            curtimefreegold = string.Empty;
            codulieufreegold = true;
        }
    }
    /// <summary>
    /// Same request as readfreegoldhtml, but it raises codulieusaukhidonefreegold. Update then
    /// starts a fresh 59:59 countdown from the reply instead of comparing it with the saved one.
    /// </summary>
    IEnumerator readfreegoldhtmlsaukhidone(string url)
    {
        WWWForm post = new WWWForm();
        post.AddField("id", ShareNative.cacheid += 1);
        WWW www = new WWW(url, post);
        yield return www;
        if (www.error == null)
        {
            Debug.Log("fuck = " + www.text);
            curtimefreegold = www.text;
            codulieusaukhidonefreegold = true;
        }
        else
        {
            //Failed to Download
            curtimefreegold = string.Empty;
            codulieusaukhidonefreegold = true;
        }
    }
    /// <summary>
    /// Plays the click sound and sets isshowdialogpublic unless it is already set. The method does
    /// nothing else.
    /// </summary>
    public void Callclosevinhdanh()
    {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic)
            return;
        ShareNetWork.isshowdialogpublic = true;
    }
    /// <summary>
    /// Like Callclosevinhdanh: it plays a sound and sets isshowdialogpublic only when it was clear.
    /// </summary>
    public void CallPlayNowVinhDanh()
    {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic)
            return;
        ShareNetWork.isshowdialogpublic = true;
    }

    public void getstick()
    {
        if (StickTable == null)
            StickTable = Resources.LoadAll<Sprite>("Cue");
    }
    /// <summary>
    /// Sends the claim only after the countdown has reached zero, when FixedUpdate or refreshgold
    /// has set ShareNetWork.isdonefreegold. Message 95 carries the user id and byte 1, and the
    /// reply goes to donefreegold through the listener set here.
    /// </summary>
    public void CallDoneFreeGold()
    {
        if (ShareNative.isshowdialogoffline)
            return;
        if (ShareNetWork.isdonefreegold)
        {
            Message messege = new Message((byte)95);
            myIO.writeInt(ShareNetWork.player.userid, messege);
            myIO.writeByte(1, messege);
            ShareNetWork.session.itsMessenger.setDoneFreeGoldListener(this);
            ShareNetWork.session.sendMessageUDP(messege, 1);
        }
    }

    /// <summary>
    /// Slides the message in over 1 s, holds it 5 s, then slides it out over 1 s. Callers stop it
    /// by name and start it by name, so a new message restarts the 5-second hold instead of running
    /// two slides at once.
    /// </summary>
    IEnumerator CallMessage()
    {
        iTween.MoveTo(sFrameMessage, new Vector3(sPivotOnMessage.transform.position.x, sPivotOnMessage.transform.position.y, sPivotOnMessage.transform.position.z), 1.0f);
        yield return new WaitForSeconds(5.0f);
        iTween.MoveTo(sFrameMessage, new Vector3(sPivotOffMessage.transform.position.x, sPivotOffMessage.transform.position.y, sPivotOffMessage.transform.position.z), 1.0f);
    }

    string nickmoidau, namemoidau;
    /// <summary>
    /// touridmoidau indexes ShareNetWork.moneysimple for the stake label, and -1 marks an invite
    /// that Update drops. tournamentid indexes player.isdcchoichungkettour and picks the flag icon
    /// in seticontour.
    /// </summary>
    int touridmoidau, tournamentid;
    /// <summary>
    /// isconguoimoidau means an accepted invite is waiting for Update to show it. iscompletemoidau
    /// is false during its 30-second cooldown. iskieumoidau is false for tour style 0 and true for
    /// any other style.
    /// </summary>
    bool isconguoimoidau, iscompletemoidau, iskieumoidau;
    /// <summary>
    /// Start time of the last shown invite of this kind. Update measures the 30-second cooldown
    /// from it.
    /// </summary>
    float last_timemoidau;
    /// <summary>
    /// Raised by donedau. Update then hides every screen and shows PanelInvite.
    /// </summary>
    bool isdonedau;

    bool isconguoimoidautattay, iscompletemoidautattay;

    float last_timemoidautattay;
    bool isexceptionmoidau;

    string messexceptionmoidau;

    float last_timemoidautour;
    /// <summary>
    /// Amount from donemoidautour, shown as the coin text of the tour panel.
    /// </summary>
    long moneytournament;
    bool isconguoimoidautour, iscompletemoidautour;

    /// <summary>
    /// Plays sound 16 and slides the panel in over 1 s. It stays 15 s, then slides out. The extra 1
    /// s wait lets the slide finish before istatusmoi returns to 0 and frees the slot for the next
    /// invite.
    /// </summary>
    IEnumerator CallInvite()
    {
        ListAudio.numsound.Add("16");
        iTween.MoveTo(sFrameMoiDau, new Vector3(spivotonmoidau.transform.position.x, spivotonmoidau.transform.position.y, spivotonmoidau.transform.position.z), 1.0f);
        yield return new WaitForSeconds(15.0f);
        iTween.MoveTo(sFrameMoiDau, new Vector3(spivotoffmoidau.transform.position.x, spivotoffmoidau.transform.position.y, spivotoffmoidau.transform.position.z), 1.0f);
        yield return new WaitForSeconds(1.0f);
        istatusmoi = 0;
    }
    /// <summary>
    /// Clears the other three panels first and shows the friend invite with the same pivots as
    /// sFrameMoiDau. At the end it sets issreadyhowinvitefriend back to true, which lets Update
    /// take the next vRevInvite entry, so queued friend invites appear one at a time about 17 s
    /// apart.
    /// </summary>
    IEnumerator CallInviteFriend()
    {
        ListAudio.numsound.Add("16");
        CallCloseInvite();
        CallCloseInviteTatTay();
        CallCloseInviteTour();

        iTween.MoveTo(sFrameMoiDauFriend, new Vector3(spivotonmoidau.transform.position.x, spivotonmoidau.transform.position.y, spivotonmoidau.transform.position.z), 1.0f);
        yield return new WaitForSeconds(15.0f);
        iTween.MoveTo(sFrameMoiDauFriend, new Vector3(spivotoffmoidau.transform.position.x, spivotoffmoidau.transform.position.y, spivotoffmoidau.transform.position.z), 1.0f);
        yield return new WaitForSeconds(1.0f);
        ShareNetWork.issreadyhowinvitefriend = true;
        istatusmoi = 0;
    }
    /// <summary>
    /// Fills the tour panel from the fields donemoidautour set. When iskieumoidau is true it shows
    /// the final-round title without the money chip, and then either a free label (if
    /// isdcchoichungkettour[tournamentid] is true) or the fee with the jewel chip. Otherwise it
    /// shows the tournament title with the money chip and fee.
    /// </summary>
    IEnumerator CallInviteTour()
    {
        ListAudio.numsound.Add("16");
        tvcointour.GetComponent<UILabel>().text = "" + moneytournament;
        if (iskieumoidau)
        {
            schiptourmoney.SetActive(false);
            tvtitleinvitetour.GetComponent<UILabel>().text = LanguageScene.finalroundinvitation;

            if (ShareNetWork.player.isdcchoichungkettour[tournamentid])
            {
                tvthuphitour.SetActive(false);
                tvfreetour.SetActive(true);
                schiptourjewel.SetActive(false);
            }
            else
            {
                tvthuphitour.SetActive(true);
                schiptourjewel.SetActive(true);
                tvfreetour.SetActive(false);
            }
        }
        else
        {
            tvtitleinvitetour.GetComponent<UILabel>().text = LanguageScene.tournamentinvitation;
            schiptourmoney.SetActive(true);
            tvthuphitour.SetActive(true);
            schiptourjewel.SetActive(false);
            tvfreetour.SetActive(false);
        }
        seticontour(tournamentid);

        // The tour panel borrows the tattay pivots, so it and sFrameMoiDauTatTay slide to the same
        // on-screen spot.
        iTween.MoveTo(sFrameMoiDauTour, new Vector3(spivotonmoidautattay.transform.position.x, spivotonmoidautattay.transform.position.y, spivotonmoidautattay.transform.position.z), 1.0f);
        yield return new WaitForSeconds(15.0f);
        iTween.MoveTo(sFrameMoiDauTour, new Vector3(spivotoffmoidautaytay.transform.position.x, spivotoffmoidautaytay.transform.position.y, spivotoffmoidautaytay.transform.position.z), 1.0f);
        yield return new WaitForSeconds(1.0f);
        istatusmoi = 0;
    }
    /// <summary>
    /// Tour ids 0 to 4 each map to one flag sprite. Any other id leaves the sprite the panel had
    /// before.
    /// </summary>
    void seticontour(int i)
    {
        if (i == 0)
            sicontour.GetComponent<UISprite>().spriteName = "thanhtich_vietnam";
        else if (i == 1)
            sicontour.GetComponent<UISprite>().spriteName = "thanhtich_china";
        else if (i == 2)
            sicontour.GetComponent<UISprite>().spriteName = "thanhtich_india";
        else if (i == 3)
            sicontour.GetComponent<UISprite>().spriteName = "thanhtich_german";
        else if (i == 4)
            sicontour.GetComponent<UISprite>().spriteName = "thanhtich_america";
    }
    /// <summary>
    /// Unlike the other invite coroutines it sets no text; the panel is shown as it stands.
    /// </summary>
    IEnumerator CallInviteTatTay()
    {
        ListAudio.numsound.Add("16");
        iTween.MoveTo(sFrameMoiDauTatTay, new Vector3(spivotonmoidautattay.transform.position.x, spivotonmoidautattay.transform.position.y, spivotonmoidautattay.transform.position.z), 1.0f);
        yield return new WaitForSeconds(15.0f);
        iTween.MoveTo(sFrameMoiDauTatTay, new Vector3(spivotoffmoidautaytay.transform.position.x, spivotoffmoidautaytay.transform.position.y, spivotoffmoidautaytay.transform.position.z), 1.0f);
        yield return new WaitForSeconds(1.0f);
        istatusmoi = 0;
    }

    /// <summary>
    /// Shows four warnings 8 s apart, waits a last 6 s and then shuts the screens down, for 30 s in
    /// all. Each warning restarts CallMessage, whose 1 s slide-in and 5 s hold fit inside the 8 s
    /// gap.
    /// </summary>
    IEnumerator CallBaotri()
    {
        stvMessage.GetComponent<UILabel>().text = VN.hethongsebaotritrong30s; ;
        StopCoroutine("CallMessage");
        StartCoroutine("CallMessage");
        yield return new WaitForSeconds(8.0f);
        stvMessage.GetComponent<UILabel>().text = VN.hethongsebaotritrong22s; ;
        StopCoroutine("CallMessage");
        StartCoroutine("CallMessage");
        yield return new WaitForSeconds(8.0f);
        stvMessage.GetComponent<UILabel>().text = VN.hethongsebaotritrong14s; ;
        StopCoroutine("CallMessage");
        StartCoroutine("CallMessage");
        yield return new WaitForSeconds(8.0f);
        stvMessage.GetComponent<UILabel>().text = VN.hethongsebaotritrong6s; ;
        StopCoroutine("CallMessage");
        StartCoroutine("CallMessage");

        yield return new WaitForSeconds(6.0f);
        callbaotrithoi();
    }

    /// <summary>
    /// Loads the TroGiup scene unless the offline dialog is open.
    /// </summary>
    public void CallDefaultButtonAnimation()
    {
        if (ShareNative.isshowdialogoffline)
            return;
        ListAudio.numsound.Add("3");
        AutoFade.LoadLevel("TroGiup", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Hides the screen chosen by iApps (1, 2, 3 or 10), the shared frames and all dialogs, then
    /// shows PanelBaotri. That panel's label is ShareNetWork.timebaotri followed by a fixed suffix.
    /// </summary>
    void callbaotrithoi()
    {
        if (ShareNetWork.iApps == 1)
        {
            FrameMenu.SetActive(false);
            ScrollMenu.SetActive(false);
        }
        else if (ShareNetWork.iApps == 2)
        {
            FrameSimple.SetActive(false);
            ScrollSimple.SetActive(false);
        }
        else if (ShareNetWork.iApps == 3)
        {
            FrameWorld.SetActive(false);
            ScrollWorld.SetActive(false);
        }
        else if (ShareNetWork.iApps == 10)
        {
            FrameGameOver.SetActive(false);
        }
        FrameGameOverTatTay.SetActive(false);
        FrameLuckyBox.SetActive(false);
        PublicBottom.SetActive(false);
        TotalMoney.SetActive(false);
        sBgReconnect.SetActive(false);
        callclosealldialog();
        tvminbaotri.GetComponent<UILabel>().text = ShareNetWork.timebaotri + " phút nữa";
        PanelBaotri.SetActive(true);
    }
    /// <summary>
    /// Called before answering an invite and from callbaotrithoi, so that no dialog stays over the
    /// next screen.
    /// </summary>
    public void callclosealldialog()
    {
        FrameDialogDisconnect.SetActive(false);
        FrameDialogReconnect.SetActive(false);
        FrameDialogSimpleTour.SetActive(false);
        FrameDialogQuitGame.SetActive(false);
        FrameLevelUp.SetActive(false);
        FrameUpdateVersion.SetActive(false);
        FrameRate.SetActive(false);
        FrameBaoTri.SetActive(false);
        FrameRecon30s.SetActive(false);
        FrameTour.SetActive(false);
        FrameNotification.SetActive(false);
        Framequangcao.SetActive(false);
    }
    /// <summary>
    /// Slides sFrameMoiDau back to spivotoffmoidau over 1 s. CallCloseInviteTatTay,
    /// CallCloseInviteTour and CallCloseInviteFriend do the same for their own panels and pivots.
    /// </summary>
    void CallCloseInvite()
    {
        StopCoroutine(CallInvite());
        iTween.MoveTo(sFrameMoiDau, new Vector3(spivotoffmoidau.transform.position.x, spivotoffmoidau.transform.position.y, spivotoffmoidau.transform.position.z), 1.0f);
    }
    void CallCloseInviteTatTay()
    {
        StopCoroutine(CallInviteTatTay());
        iTween.MoveTo(sFrameMoiDauTatTay, new Vector3(spivotoffmoidautaytay.transform.position.x, spivotoffmoidautaytay.transform.position.y, spivotoffmoidautaytay.transform.position.z), 1.0f);
    }
    void CallCloseInviteTour()
    {
        StopCoroutine(CallInviteTour());
        iTween.MoveTo(sFrameMoiDauTour, new Vector3(spivotoffmoidautaytay.transform.position.x, spivotoffmoidautaytay.transform.position.y, spivotoffmoidautaytay.transform.position.z), 1.0f);
    }
    /// <summary>
    /// Ticks the free-gold countdown about once per second while iscallfreegold is set. The check
    /// uses elapsed Time.time, so it does not depend on the fixed step rate. From 1:00 the next
    /// tick gives 0:59. At 0:00 the tick sets seconds to 59, finds minutes at 0 and ends the
    /// countdown.
    /// </summary>
    void FixedUpdate()
    {
        if (ShareNetWork.iscallfreegold && Time.time - last_timecountfreegold > 1.0f)
        {
            last_timecountfreegold = Time.time;
            // Seconds count down first. At 0 they wrap to 59 and one minute is taken, so 3:00
            // becomes 2:59.
            if (ShareNetWork.secfreegold > 0)
                ShareNetWork.secfreegold--;
            else
            {
                ShareNetWork.secfreegold = 59;
                if (ShareNetWork.minfreegold > 0)
                    ShareNetWork.minfreegold--;
                else
                    ShareNetWork.iscallfreegold = false;
            }
            if (ShareNetWork.iscallfreegold)
                tvFreeGold.GetComponent<UILabel>().text = ShareNetWork.minfreegold + ":" + (ShareNetWork.secfreegold < 10 ? "0" + ShareNetWork.secfreegold : string.Empty + ShareNetWork.secfreegold);
            else
            {
                // The reward shown depends on the VIP level from getVip: 0 gives 500, 1 gives 1000
                // and so on up to 5 giving 3000, which is 500 × (level + 1). Any other level keeps
                // 500.
                long numobj = 500;

                if (ShareNetWork.getVip(ShareNetWork.player.vip) == 0)
                    numobj = 500;
                else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 1)
                    numobj = 1000;
                else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 2)
                    numobj = 1500;
                else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 3)
                    numobj = 2000;
                else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 4)
                    numobj = 2500;
                else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 5)
                    numobj = 3000;

                tvFreeGold.GetComponent<UILabel>().text = VN.nhancach + numobj + " G";
                // Allows CallDoneFreeGold to send the claim.
                ShareNetWork.isdonefreegold = true;
            }
        }
    }
    /// <summary>
    /// Integer Random.Range excludes its upper bound, so callrannum(5) gives 0 to 4.
    /// </summary>
    int callrannum(int num)
    {
        return UnityEngine.Random.Range(0, num);
    }
    /// <summary>
    /// Fills the animated button. Pending rewards in vThuong come first (mode 1). With none, it
    /// finds for each of five achievement kinds the first entry the player's record hasn't reached,
    /// picks one kind at random and shows its progress (mode 2). If that finds nothing, the button
    /// is left as it was.
    /// </summary>
    void drawbuttonanimation()
    {
        if (ShareNetWork.player.vThuong != null && ShareNetWork.player.vThuong.Count > 0)
        {
            int numthuong = 0;
            // With a single reward the index stays 0 without a random draw.
            if (ShareNetWork.player.vThuong.Count > 1) numthuong = UnityEngine.Random.Range(0, ShareNetWork.player.vThuong.Count - 1);
            ShareNetWork.numbuttonanimetion = 1;
            ShareNetWork.numthuonganimation = numthuong;
            sDefaultButtonAnimation.SetActive(false);
            sButtonInviteBonusAchi.SetActive(true);
            tvnamethanhtichanimetion.SetActive(false);
            sButtonInviteBonusAchi.GetComponent<UISprite>().spriteName = ShareNetWork.player.vThuong[numthuong].idimage;
            tvmoneythuongbuttonanimation.GetComponent<UILabel>().text = ShareNetWork.player.vThuong[numthuong].money + "G";
            tvcontentthuongbuttionanimation.GetComponent<UILabel>().text = ShareNetWork.player.vThuong[numthuong].title;
            sButtonInviteBonusAchi.GetComponent<UISprite>().SetDimensions(78, 71);
            scontentInviteFriend.SetActive(false);
            scontentthuong.SetActive(true);
            scontentthanhtich.SetActive(false);
        }
        else
        {
            int idthamgiagd = -1;
            int idvdgd = -1;
            int idwin = -1;
            int idwinconsec = -1;
            int iddvl = -1;

            // Each loop keeps the first matching entry in server order, so a kind counts as open
            // only while some target is above the current count. With win targets 10, 50 and 100
            // and getWin() 37, idwin points at the 50 entry and the label later reads "37/50".
            for (int i = 0; i < ShareNetWork.arrthanhtich.Count; i++)
            {
                if (ShareNetWork.arrthanhtich[i].id.Equals("thamgiagiaidau") && ShareNetWork.player.record.getTotaltour() < ShareNetWork.arrthanhtich[i].number)
                {
                    idthamgiagd = i;
                    break;
                }
            }

            for (int i = 0; i < ShareNetWork.arrthanhtich.Count; i++)
            {
                if (ShareNetWork.arrthanhtich[i].id.Equals("vodichgiaidau") && ShareNetWork.player.record.getWintour() < ShareNetWork.arrthanhtich[i].number)
                {
                    idvdgd = i;
                    break;
                }
            }
            for (int i = 0; i < ShareNetWork.arrthanhtich.Count; i++)
            {
                if (ShareNetWork.arrthanhtich[i].id.Equals("win") && ShareNetWork.player.record.getWin() < ShareNetWork.arrthanhtich[i].number)
                {
                    idwin = i;
                    break;
                }
            }
            for (int i = 0; i < ShareNetWork.arrthanhtich.Count; i++)
            {
                if (ShareNetWork.arrthanhtich[i].id.Equals("winconsec") && ShareNetWork.player.record.getWinconsec() < ShareNetWork.arrthanhtich[i].number)
                {
                    idwinconsec = i;
                    break;
                }
            }
            for (int i = 0; i < ShareNetWork.arrthanhtich.Count; i++)
            {
                if (ShareNetWork.arrthanhtich[i].id.Equals("danhvaolo") && ShareNetWork.player.record.getTotalball() < ShareNetWork.arrthanhtich[i].number)
                {
                    iddvl = i;
                    break;
                }
            }

            int idclose = 0;
            int vitri = -1;
            int numthanhtich = 0;
            // Draws up to five random kinds and stops at the first one that has an open target. A
            // kind with no open target gives -1, and if all five draws miss, vitri stays -1 and
            // nothing changes.
            while (idclose < 5 && vitri < 0)
            {
                idclose++;
                numthanhtich = callrannum(5);
                if (numthanhtich == 0)
                    vitri = idthamgiagd;
                else if (numthanhtich == 1)
                    vitri = idvdgd;
                else if (numthanhtich == 2)
                    vitri = idwin;
                else if (numthanhtich == 3)
                    vitri = idwinconsec;
                else if (numthanhtich == 4)
                    vitri = iddvl;
            }
            if (vitri >= 0)
            {

                ShareNetWork.numbuttonanimetion = 2;
                sDefaultButtonAnimation.SetActive(false);
                sButtonInviteBonusAchi.SetActive(true);
                sButtonInviteBonusAchi.GetComponent<UISprite>().spriteName = ShareNetWork.arrthanhtich[vitri].icon;
                tvmoneythanhtichbuttonanimation.GetComponent<UILabel>().text = ShareNetWork.arrthanhtich[vitri].money + "G";
                tvcontentthanhtichbuttionanimation.GetComponent<UILabel>().text = ShareNetWork.arrthanhtich[vitri].name;
                sButtonInviteBonusAchi.GetComponent<UISprite>().SetDimensions(78, 71);
                scontentInviteFriend.SetActive(false);
                scontentthuong.SetActive(false);
                scontentthanhtich.SetActive(true);
                sbgnenthanhtich.SetActive(true);
                tvnamethanhtichanimetion.SetActive(true);
                // The record count shown must be the one for the kind drawn, so the same
                // numthanhtich chooses both the target and the numerator.
                if (numthanhtich == 0)
                    tvnamethanhtichanimetion.GetComponent<UILabel>().text = ShareNetWork.player.record.getTotaltour() + "/" + ShareNetWork.arrthanhtich[vitri].number; 
                else if (numthanhtich == 1)
                    tvnamethanhtichanimetion.GetComponent<UILabel>().text = ShareNetWork.player.record.getWintour() + "/" + ShareNetWork.arrthanhtich[vitri].number;
                else if (numthanhtich == 2)
                    tvnamethanhtichanimetion.GetComponent<UILabel>().text = ShareNetWork.player.record.getWin() + "/" + ShareNetWork.arrthanhtich[vitri].number;
                else if (numthanhtich == 3)
                    tvnamethanhtichanimetion.GetComponent<UILabel>().text = ShareNetWork.player.record.getWinconsec() + "/" + ShareNetWork.arrthanhtich[vitri].number;
                else if (numthanhtich == 4)
                    tvnamethanhtichanimetion.GetComponent<UILabel>().text = ShareNetWork.player.record.getTotalball() + "/" + ShareNetWork.arrthanhtich[vitri].number;

            }
        }
    }
    /// <summary>
    /// Work is done in a fixed order each frame. Keep-alives, reward results, the invite bonus,
    /// free gold and friend invites come first. The invite and message branches then return early,
    /// so at most one of them acts per frame, and the reconnect screen is built last.
    /// </summary>
    void Update()
    {
        // dstr6 shows how many UDP keep-alives are outstanding, and the six debug labels are
        // refreshed from the shared strings each frame.
        ShareNetWork.dstr6 = "" + (ShareNetWork.gui105 - ShareNetWork.nhan105);
        debug1.GetComponent<GUIText>().text = ShareNetWork.dstr1;
        debug2.GetComponent<GUIText>().text = ShareNetWork.dstr2;
        debug3.GetComponent<GUIText>().text = ShareNetWork.dstr3;
        debug4.GetComponent<GUIText>().text = ShareNetWork.dstr4;
        debug5.GetComponent<GUIText>().text = ShareNetWork.dstr5;
        debug6.GetComponent<GUIText>().text = ShareNetWork.dstr6;

        // Sends are 2 s apart, so a gap of 16 means more than about 30 s of UDP keep-alives
        // without a matching nhan105 count.
        if (ShareNetWork.gui105 - ShareNetWork.nhan105 > 15)
        {
            ShareNetWork.dstr3 = "con18";
            ShareNetWork.session.setnullUDP();
        }
        // The UDP keep-alive (message 105 with user id and byte 1, sent on channel 0) goes out
        // only when logged in with a live session and UDP not marked disconnected. Every one sent
        // raises gui105.
        if (lasttimeudpsyn < 0 || Time.time - lasttimeudpsyn > 2.0f)
        {
            if (ShareNetWork.session != null && ShareNetWork.player != null && ShareNetWork.isLogin && !ShareNetWork.disconnectudp)
            {
                lasttimeudpsyn = Time.time;
                ShareNetWork.gui105++;
                Message messege = new Message((byte)105);
                myIO.writeInt(ShareNetWork.player.userid, messege);
                myIO.writeByte(1, messege);
                ShareNetWork.session.sendMessageUDP(messege, 0);
            }
        }
        // The TCP keep-alive carries only byte 1 and does not depend on login. The timer advances
        // even when there is no session, so the next try comes 5 s later.
        if (lasttimetcpsyn < 0 || Time.time - lasttimetcpsyn > 5.0f)
        {
            lasttimetcpsyn = Time.time;
            Message messege = new Message((byte)105);
            myIO.writeByte(1, messege);
            if (ShareNetWork.session != null) ShareNetWork.session.sendMessageTCP(messege);
        }

        // A confirmed reward claim refreshes the money label, shows the success message and
        // redraws the button with the next reward or achievement.
        if (isdonenhanthuong)
        {
            isdonenhanthuong = false;
            tvMoney.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
            stvMessage.GetComponent<UILabel>().text = VN.nhanthuongthanhcong; StopCoroutine("CallMessage"); StartCoroutine("CallMessage");
            drawbuttonanimation();
        }
        if (isexceptionnhanthuong)
        {
            isexceptionnhanthuong = false;
            // Reward errors are shown through MessagePublic, not through this class's own message
            // frame.
            MessagePublic.tvmessage = messexceptionnhanthuong;
            MessagePublic.iscallmessage = true;
        }
        if (ShareNetWork.isLogin && ShareNetWork.iscalldrawiconpublicinvite)
        {
            ShareNetWork.iscalldrawiconpublicinvite = false;
            drawbuttonanimation();
        }
        // The bonus tier comes from the number of entries in the "to" array of the invite data:
        // 1–4 gives 1, 5–9 gives 5, 10–19 gives 10, 20–29 gives 20 and 30 or more gives 30. For 12
        // entries the tier is 10. An empty array sends nothing, and a parse error is swallowed so
        // the commit is simply skipped.
        if (ShareNetWork.isinvitecommit)
        {
            ShareNetWork.isinvitecommit = false;
            try
            {
                JsonData itemdata = JsonMapper.ToObject(ShareNetWork.datainvitefriend);
                int numcount = itemdata["to"].Count;
                int valinvitebonus = 0;
                if (numcount > 0 && numcount < 5)
                    valinvitebonus = 1;
                else if (numcount >= 5 && numcount < 10)
                    valinvitebonus = 5;
                else if (numcount >= 10 && numcount < 20)
                    valinvitebonus = 10;
                else if (numcount >= 20 && numcount < 30)
                    valinvitebonus = 20;
                else if (numcount >= 30) valinvitebonus = 30;
                if (valinvitebonus != 0)
                {
                    // Message 85 carries the user id and the tier as one byte.
                    Message messeg = new Message((byte)85);
                    myIO.writeInt(ShareNetWork.player.userid, messeg);
                    myIO.writeByte(valinvitebonus, messeg);
                    ShareNetWork.session.sendMessageUDP(messeg, 1);
                }
            }
            catch (Exception) { }
        }
        // Waits until the player is logged in, because refreshgold reads player.vip. The flag is
        // cleared so refreshgold runs once per fetch.
        if (ShareNetWork.player != null && ShareNetWork.isLogin && codulieufreegold)
        {
            codulieufreegold = false;
            refreshgold();
        }
        // After the server accepts a claim, a new time fetch starts the next countdown. The money
        // label is updated, and the server's own message is shown.
        if (isdonefreegold)
        {
            isdonefreegold = false;
            StartCoroutine(readfreegoldhtmlsaukhidone("http://203.0.113.10:8080/WSMobile/webresources/ranking/getCurrTimeWP"));
            tvMoney.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
            stvMessage.GetComponent<UILabel>().text = messfreegold; StopCoroutine("CallMessage"); StartCoroutine("CallMessage");
        }
        // After a claim the countdown always restarts at 59:59. The reply is saved as is for
        // refreshgold to compare against. A failed fetch clears the saved copy and stops the
        // countdown.
        if (codulieusaukhidonefreegold)
        {
            codulieusaukhidonefreegold = false;
            int hour = 0;
            int minute = 0;
            int second = 0;
            int currhour = 0;
            int currminute = 0;
            int currsecond = 0;
            if (!curtimefreegold.Equals(string.Empty))
            {
                currhour = int.Parse(curtimefreegold.Split(':')[0]);
                currminute = int.Parse(curtimefreegold.Split(':')[1]);
                currsecond = int.Parse(curtimefreegold.Split(':')[2]);
                hour = int.Parse(curtimefreegold.Split(':')[3]);
                minute = int.Parse(curtimefreegold.Split(':')[4]);
                second = int.Parse(curtimefreegold.Split(':')[5]);
                // The saved string keeps the six values in the order they arrived. refreshgold
                // relies on that order when it splits the string again.
                PlayerPrefs.SetString("luulaifreegold", currhour + ":" + currminute + ":" + currsecond + ":" + hour + ":" + minute + ":" + second);
                ShareNetWork.minfreegold = 59;
                ShareNetWork.secfreegold = 59;
                ShareNetWork.iscallfreegold = true;
            }
            else
            {
                PlayerPrefs.SetString("luulaifreegold", string.Empty);
                ShareNetWork.iscallfreegold = false;
            }
        }
        // Shows the next queued friend invite only after the previous one has finished, because
        // CallInviteFriend sets issreadyhowinvitefriend again at its end.
        if (ShareNetWork.player != null && ShareNetWork.player.vRevInvite != null && ShareNetWork.player.vRevInvite.Count > 0 && ShareNetWork.issreadyhowinvitefriend)
        {

            ShareNetWork.issreadyhowinvitefriend = false;
            tvmoidaufriend.GetComponent<UILabel>().text = ShareNetWork.player.vRevInvite[0].name;
            // simpleid below 7 indexes moneysimple for the stake, 7 shows "All in", and any larger
            // id leaves the label's old text.
            if (ShareNetWork.player.vRevInvite[0].simpleid < 7)
                tvcoinmoidaufriend.GetComponent<UILabel>().text = "" + ShareNetWork.moneysimple[ShareNetWork.player.vRevInvite[0].simpleid];
            else if (ShareNetWork.player.vRevInvite[0].simpleid == 7)
                tvcoinmoidaufriend.GetComponent<UILabel>().text = "All in";
            ShareNetWork.player.vRevInvite.RemoveAt(0);
            StartCoroutine(CallInviteFriend());
        }
        // An accepted invite hides every screen and shows PanelInvite. The early return leaves all
        // other flags for the next frame.
        if (isdonedau)
        {
            isdonedau = false;
            ShareNetWork.isshowdialogpublic = false;
            if (ShareNetWork.iApps == 1)
            {
                FrameMenu.SetActive(false);
                ScrollMenu.SetActive(false);
            }
            else if (ShareNetWork.iApps == 2)
            {
                FrameSimple.SetActive(false);
                ScrollSimple.SetActive(false);
            }
            else if (ShareNetWork.iApps == 3)
            {
                FrameWorld.SetActive(false);
                ScrollWorld.SetActive(false);
            }
            else if (ShareNetWork.iApps == 10)
            {
                FrameGameOver.SetActive(false);
            }
            FrameGameOverTatTay.SetActive(false);
            FrameLuckyBox.SetActive(false);
            PublicBottom.SetActive(false);
            TotalMoney.SetActive(false);
            sBgReconnect.SetActive(false);
            FrameDialogDisconnect.SetActive(false);
            FrameDialogReconnect.SetActive(false);
            FrameDialogSimpleTour.SetActive(false);
            FrameDialogQuitGame.SetActive(false);

            // The invite panel is placed at its off pivot at once, without a slide, so it is out
            // of view behind the new panel.
            sFrameMoiDau.transform.position = spivotoffmoidau.transform.position;

            LogoPublic.SetActive(false);
            PanelInvite.SetActive(true);
            return;
        }
        // Registers this object as listener for the donemoidau, tattay, tour and friend-sync
        // callbacks, so those callbacks reach it only after this flag has been seen.
        if (ShareNetWork.iscothemoidau)
        {
            ShareNetWork.iscothemoidau = false;
            ShareNetWork.isshowdialogpublic = false;
            ShareNetWork.session.itsMessenger.setMoiDauTatTayListener(this);
            ShareNetWork.session.itsMessenger.moidauListener(this);
            ShareNetWork.session.itsMessenger.setmoidautourListner(this);
            ShareNetWork.session.itsMessenger.setPublicInviteFriend(this);
            return;
        }
        if (isexceptionacceptinvitefriend)
        {
            isexceptionacceptinvitefriend = false;
            ShareNetWork.isshowdialogpublic = false;
            stvMessage.GetComponent<UILabel>().text = messexceptionacceptinvitefriend;
            // A failed friend-invite acceptance shows the server text and closes the friend panel.
            CallNoInviteFriend();
            StopCoroutine("CallMessage");
            StartCoroutine("CallMessage");
        }
        // A friend sync stored by donepublicsyninvitefriend hides all screens and opens
        // sFrameSynInviteFriend. Unlike the donedau branch it does not return.
        if (iscallsyninvitefriend)
        {
            iscallsyninvitefriend = false;
            ShareNetWork.isshowdialogpublic = false;
            if (ShareNetWork.iApps == 1)
            {
                FrameMenu.SetActive(false);
                ScrollMenu.SetActive(false);
            }
            else if (ShareNetWork.iApps == 2)
            {
                FrameSimple.SetActive(false);
                ScrollSimple.SetActive(false);
            }
            else if (ShareNetWork.iApps == 3)
            {
                FrameWorld.SetActive(false);
                ScrollWorld.SetActive(false);
            }
            else if (ShareNetWork.iApps == 10)
            {
                FrameGameOver.SetActive(false);
            }
            FrameGameOverTatTay.SetActive(false);
            FrameLuckyBox.SetActive(false);
            PublicBottom.SetActive(false);
            TotalMoney.SetActive(false);
            sBgReconnect.SetActive(false);
            FrameDialogDisconnect.SetActive(false);
            FrameDialogReconnect.SetActive(false);
            FrameDialogSimpleTour.SetActive(false);
            FrameDialogQuitGame.SetActive(false);
            sFrameMoiDauFriend.transform.position = spivotoffmoidau.transform.position;
            LogoPublic.SetActive(false);
            sFrameSynInviteFriend.SetActive(true);
        }
        // Errors and plain messages return early, so a waiting invite is shown one frame later at
        // the earliest.
        if (isexceptionmoidau)
        {
            ShareNetWork.isshowdialogpublic = false;
            isexceptionmoidau = false;
            stvMessage.GetComponent<UILabel>().text = messexceptionmoidau;
            StopCoroutine("CallMessage");
            StartCoroutine("CallMessage");
            return;
        }
        if (iscallmessage)
        {
            iscallmessage = false;
            stvMessage.GetComponent<UILabel>().text = tvmessage;
            StopCoroutine("CallMessage");
            StartCoroutine("CallMessage");
            return;
        }
        // Invites are shown only while MenuControl.goiluckyboxomenucontrol is false. If it is
        // true, the pending flag is cleared below and the invite is discarded rather than kept.
        if (isconguoimoidau && (!MenuControl.goiluckyboxomenucontrol))
        {
            // An invite with tour id -1 names no venue: it is dropped, and the next one is taken once
            // the 30-second gap below has passed.
            if (touridmoidau == -1)
            {
                isconguoimoidau = false;
                istatusmoi = 0;
                return;
            }
            isconguoimoidau = false;
            last_timemoidau = Time.time;
            // touridmoidau indexes moneysimple, so the stake shown is the amount stored for that
            // id.
            tvnamemoidau.GetComponent<UILabel>().text = namemoidau; tvchipmoidau.GetComponent<UILabel>().text = "" + ShareNetWork.moneysimple[touridmoidau];
            // The other panels are closed first so that only one invite panel is on screen.
            CallCloseInviteTatTay();
            CallCloseInviteTour();
            CallCloseInviteFriend();
            // Started by name so that CallMessage-style stopping by name would match it.
            StartCoroutine("CallInvite");
            return;
        }
        if (isconguoimoidau)
        {
            isconguoimoidau = false;
        }
        if (isconguoimoidautattay && (!MenuControl.goiluckyboxomenucontrol))
        {
            isconguoimoidautattay = false;
            last_timemoidautattay = Time.time;
            CallCloseInvite();
            CallCloseInviteTour();
            CallCloseInviteFriend();
            StartCoroutine("CallInviteTatTay");
            return;
        }
        if (isconguoimoidautattay)
        {
            isconguoimoidautattay = false;
        }
        if (isconguoimoidautour && (!MenuControl.goiluckyboxomenucontrol))
        {
            isconguoimoidautour = false;
            last_timemoidautour = Time.time;
            CallCloseInvite();
            CallCloseInviteTatTay();
            CallCloseInviteFriend();
            StartCoroutine("CallInviteTour");
            return;
        }
        if (isconguoimoidautour)
        {
            isconguoimoidautour = false;
        }
        // Each iscomplete* flag becomes true again 30 s after its panel started. Because of the
        // else-if chain only one is cleared per frame, and the reconnect branch runs only in a
        // frame where none is cleared.
        if ((!iscompletemoidau) && Time.time - last_timemoidau > 30.0f)
        {
            iscompletemoidau = true;
        }
        else if ((!iscompletemoidautattay) && Time.time - last_timemoidautattay > 30.0f)
        {
            iscompletemoidautattay = true;
        }
        else if ((!iscompletemoidautour) && Time.time - last_timemoidautour > 30.0f)
        {
            iscompletemoidautour = true;
        }
        else if (ShareNetWork.disconnect && ShareNetWork.iApps != 0 && iscallreconnectmenu && (!ShareNetWork.matchinvite))
        {
            if (ShareNetWork.iApps == 1)
            {
                FrameMenu.SetActive(false);
                ScrollMenu.SetActive(false);
            }
            else if (ShareNetWork.iApps == 2)
            {
                FrameSimple.SetActive(false);
                ScrollSimple.SetActive(false);
            }
            else if (ShareNetWork.iApps == 3)
            {
                FrameWorld.SetActive(false);
                ScrollWorld.SetActive(false);
            }
            FrameLoadding.SetActive(false);
            FrameGameOver.SetActive(false);
            FrameGameOverTatTay.SetActive(false);
            FrameLuckyBox.SetActive(false);
            PublicBottom.SetActive(false);
            TotalMoney.SetActive(false);
            sBgReconnect.SetActive(false);
            LogoPublic.SetActive(true);
            FrameReconnect.SetActive(true);
            FrameDialogDisconnect.SetActive(false);
            FrameDialogReconnect.SetActive(false);
            FrameDialogSimpleTour.SetActive(false);
            FrameDialogQuitGame.SetActive(false);
            PanelInvite.SetActive(false);
            ShareNetWork.isLogin = false;
            iscallreconnectmenu = false;
        }
    }
    /// <summary>
    /// Decides the free-gold state from curtimefreegold and the copy saved under "luulaifreegold".
    /// The outcome is one of three: a new full countdown, a resumed countdown, the reward ready to
    /// claim, or no countdown at all.
    /// </summary>
    void refreshgold()
    {
        System.DateTime date = new System.DateTime(1990, 10, 20);
        System.DateTime date2 = System.DateTime.Now;
        long curTime = date2.Ticks - date.Ticks;
        System.TimeSpan ts = new System.TimeSpan(curTime);

        string ctgold = PlayerPrefs.GetString("luulaifreegold", string.Empty);
        int hour = 0;
        int minute = 0;
        int second = 0;
        int currhour = 0;
        int currminute = 0;
        int currsecond = 0;

        int ctgold_hour = 0;
        int ctgold_minute = 0;
        int ctgold_second = 0;
        int ctgold_currhour = 0;
        int ctgold_currminute = 0;
        int ctgold_currsecond = 0;
        // With nothing saved, a valid reply is saved and starts a full 59:59 countdown. An empty
        // reply leaves no countdown.
        if (ctgold.Equals(string.Empty))
        {
            if (!curtimefreegold.Equals(string.Empty))
            {
                currhour = int.Parse(curtimefreegold.Split(':')[0]);
                currminute = int.Parse(curtimefreegold.Split(':')[1]);
                currsecond = int.Parse(curtimefreegold.Split(':')[2]);
                hour = int.Parse(curtimefreegold.Split(':')[3]);
                minute = int.Parse(curtimefreegold.Split(':')[4]);
                second = int.Parse(curtimefreegold.Split(':')[5]);
                PlayerPrefs.SetString("luulaifreegold", currhour + ":" + currminute + ":" + currsecond + ":" + hour + ":" + minute + ":" + second);
                ShareNetWork.minfreegold = 59;
                ShareNetWork.secfreegold = 59;
                ShareNetWork.iscallfreegold = true;
            }
            else
            {
                PlayerPrefs.SetString("luulaifreegold", string.Empty);
                ShareNetWork.iscallfreegold = false;
            }
        }
        else
        {
            Debug.Log("vao day roi nhé 2");
            // The saved copy is dropped whenever the new fetch failed.
            if (curtimefreegold.Equals(string.Empty))
            {
                PlayerPrefs.SetString("luulaifreegold", string.Empty);
                ShareNetWork.iscallfreegold = false;
            }
            else
            {
                // The saved string is split into the same six positions as the fresh one. The
                // first three go to ctgold_hour/minute/second and the last three to ctgold_curr*,
                // matching hour/minute/second and curr* below.
                ctgold_hour = int.Parse(ctgold.Split(':')[0]);
                ctgold_minute = int.Parse(ctgold.Split(':')[1]);
                ctgold_second = int.Parse(ctgold.Split(':')[2]);
                ctgold_currhour = int.Parse(ctgold.Split(':')[3]);
                ctgold_currminute = int.Parse(ctgold.Split(':')[4]);
                ctgold_currsecond = int.Parse(ctgold.Split(':')[5]);
                // A fresh reply that can't be split into six integers clears the saved copy and
                // stops the countdown.
                try
                {
                    hour = int.Parse(curtimefreegold.Split(':')[0]);
                    minute = int.Parse(curtimefreegold.Split(':')[1]);
                    second = int.Parse(curtimefreegold.Split(':')[2]);
                    currhour = int.Parse(curtimefreegold.Split(':')[3]);
                    currminute = int.Parse(curtimefreegold.Split(':')[4]);
                    currsecond = int.Parse(curtimefreegold.Split(':')[5]);
                    // The first triples are compared field by field. If the fresh one is later,
                    // the reward is ready; for example, saved 8:15:00 and fresh 8:16:00 make the
                    // reward claimable without a countdown.
                    if (hour > ctgold_hour || (hour == ctgold_hour && minute > ctgold_minute) || (hour == ctgold_hour && minute == ctgold_minute && second > ctgold_second))
                    {
                        ShareNetWork.isdonefreegold = true;

                        long numobj = 500;

                        if (ShareNetWork.getVip(ShareNetWork.player.vip) == 0)
                            numobj = 500;
                        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 1)
                            numobj = 1000;
                        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 2)
                            numobj = 1500;
                        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 3)
                            numobj = 2000;
                        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 4)
                            numobj = 2500;
                        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 5)
                            numobj = 3000;

                        tvFreeGold.GetComponent<UILabel>().text = VN.nhancach + numobj + " G";
                    }
                    else if (hour == ctgold_hour && minute == ctgold_minute && second == ctgold_second)
                    {
                        // Both last triples are turned into seconds as h×3600 + m×60 + s. With
                        // saved 10:00:00 (36000) and fresh 11:00:05 (39605) the difference is
                        // 3605, which is at least 3600, so the reward is ready.
                        int curgiay = ctgold_currhour * 3600 + ctgold_currminute * 60 + ctgold_currsecond;
                        int timestart = currhour * 3600 + currminute * 60 + currsecond;
                        if (timestart - curgiay >= 3600)
                        {
                            ShareNetWork.isdonefreegold = true;

                            long numobj = 500;

                            if (ShareNetWork.getVip(ShareNetWork.player.vip) == 0)
                                numobj = 500;
                            else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 1)
                                numobj = 1000;
                            else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 2)
                                numobj = 1500;
                            else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 3)
                                numobj = 2000;
                            else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 4)
                                numobj = 2500;
                            else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 5)
                                numobj = 3000;

                            tvFreeGold.GetComponent<UILabel>().text = VN.nhancach + numobj + " G";
                        }
                        else
                        {
                            // Remaining time is rebuilt from elapsed seconds, as a fresh 59:59
                            // countdown would stand. With 1530 elapsed, minutes = 59 - 25 = 34 and
                            // seconds = 59 - 30 = 29, then both are clamped into 0..59.
                            int amount = timestart - curgiay;
                            ShareNetWork.minfreegold = 59 - amount / 60;
                            if (ShareNetWork.minfreegold < 0) ShareNetWork.minfreegold = 0;
                            if (ShareNetWork.minfreegold >= 60) ShareNetWork.minfreegold = 59;
                            ShareNetWork.secfreegold = 59 - (amount % 60);
                            if (ShareNetWork.secfreegold < 0) ShareNetWork.secfreegold = 0;
                            if (ShareNetWork.secfreegold >= 60) ShareNetWork.secfreegold = 59;
                            ShareNetWork.iscallfreegold = true;
                        }
                    }
                    else
                    {
                        // A fresh first triple earlier than the saved one clears the saved copy
                        // and ends the countdown.
                        PlayerPrefs.SetString("luulaifreegold", string.Empty);
                        ShareNetWork.iscallfreegold = false;
                    }
                }
                catch (Exception)
                {
                    PlayerPrefs.SetString("luulaifreegold", string.Empty);
                    ShareNetWork.iscallfreegold = false;
                }
            }
        }
    }
    public void CallAcceptBaoTri()
    {
        // Leaving the maintenance panel closes the application.
        Application.Quit();
    }
    /// <summary>
    /// Info, Shop and Rank all use the same guard: a second tap while isshowdialogpublic is set
    /// returns before another scene load starts.
    /// </summary>
    public void CallInfo()
    {

        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic || ShareNative.isshowdialogoffline)
            return;
        ShareNetWork.isshowdialogpublic = true;
        AutoFade.LoadLevel("Info", 0.5f, 0.2f, Color.clear);

    }
    public void CallShop()
    {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic || ShareNative.isshowdialogoffline)
            return;
        ShareNetWork.isshowdialogpublic = true;
        // iCallShop tells the Shop scene which view to open: 0 here, 1 from CallMuaGold and 2 from
        // CallMuaKimCuong.
        ShareNetWork.iCallShop = 0;
        AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);

    }
    public void CallMuaGold()
    {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic)
            return;
        ShareNetWork.isshowdialogpublic = true;
        // The Shop scene is loaded only when MuaGoldControl.inmuagold is clear, the tattay
        // game-over flag is clear and iGameOver is not 5.
        if (!MuaGoldControl.inmuagold && !ShareNetWork.isdangogameovertattay && ShareNetWork.iGameOver != 5)
        {
            ShareNetWork.iCallShop = 1;
            AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
        }
    }
    public void CallMuaKimCuong()
    {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic)
            return;
        ShareNetWork.isshowdialogpublic = true;
        if (!MuaKimCuong.inmuagold && !ShareNetWork.isdangogameovertattay && ShareNetWork.iGameOver != 5)
        {
            ShareNetWork.iCallShop = 2;
            AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
        }
    }
    /// <summary>
    /// Accepts a donemoidau invite. It frees the slot, closes the panel and dialogs, and sends
    /// message 120 with the user id, touridmoidau, nickmoidau and namemoidau from the callback.
    /// </summary>
    public void CallYesInvite()
    {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic)
            return;
        ShareNetWork.isshowdialogpublic = true;
        istatusmoi = 0;
        CallCloseInvite();
        callclosealldialog();
        Message message = new Message((byte)120);
        myIO.writeInt(ShareNetWork.player.userid, message);
        myIO.writeInt(touridmoidau, message);
        myIO.writeString(nickmoidau, message);
        myIO.writeString(namemoidau, message);
        ShareNetWork.session.sendMessageUDP(message, 1);
    }
    /// <summary>
    /// Accepting a tattay invite sets simpleplayId to 7, the same id the friend-invite label shows
    /// as "All in", and loads FindPlayer.
    /// </summary>
    public void CallYesInviteTatTay()
    {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic)
            return;
        ShareNetWork.isshowdialogpublic = true;
        callclosealldialog();
        istatusmoi = 0;
        ShareNetWork.player.simpleplayId = 7;
        AutoFade.LoadLevel("FindPlayer", 0.5f, 0.2f, Color.clear);
    }
    /// <summary>
    /// Exactly one of the two tour flags ends up true: the vongloai one when iskieumoidau is false,
    /// the chungket one otherwise. The player's tourId is then set from the invite before
    /// Tournament loads.
    /// </summary>
    public void CallYesInviteTour()
    {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic)
            return;
        ShareNetWork.isshowdialogpublic = true;
        istatusmoi = 0;
        callclosealldialog();
        ShareNetWork.isclickdongytimtourvongloai = false;
        ShareNetWork.isclickdongytimtourchungket = false;
        if (!iskieumoidau)
            ShareNetWork.isclickdongytimtourvongloai = true;
        else
            ShareNetWork.isclickdongytimtourchungket = true;

        ShareNetWork.player.tourId = tournamentid;
        AutoFade.LoadLevel("Tournament", 0.5f, 0.2f, Color.clear);
    }
    /// <summary>
    /// Sends message 91 with only the user id. The panel stays where it is.
    /// </summary>
    public void CallYesInviteFriend()
    {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic)
            return;
        ShareNetWork.isshowdialogpublic = true;
        callclosealldialog();
        Message message = new Message((byte)91);
        myIO.writeInt(ShareNetWork.player.userid, message);
        ShareNetWork.session.sendMessageUDP(message, 1);
    }
    /// <summary>
    /// Frees the invite slot and slides the friend panel out. CallNoInvite, CallNoInviteTour and
    /// CallNoInviteTatTay do the same for their panels.
    /// </summary>
    public void CallNoInviteFriend()
    {
        istatusmoi = 0;
        CallCloseInviteFriend();
    }
    void CallCloseInviteFriend()
    {
        StopCoroutine(CallInviteFriend());
        iTween.MoveTo(sFrameMoiDauFriend, new Vector3(spivotoffmoidau.transform.position.x, spivotoffmoidau.transform.position.y, spivotoffmoidau.transform.position.z), 1.0f);
    }
    /// <summary>
    /// Flips the shared invite setting between 1 and 0. Going from 1 to 0 puts "check_but" on all
    /// four checkboxes, and going back puts "check". The field is updated with PlayerPrefs so the
    /// callbacks see the new value at once.
    /// </summary>
    public void CallCheckBoxTatTay()
    {
        if (PlayerPrefs.GetInt("checkinvitetattay", 1) == 1)
        {
            cshowinvitetattay.GetComponent<UISprite>().spriteName = "check_but";
            cshowinvitechoidon.GetComponent<UISprite>().spriteName = "check_but";
            cshowinvitechoitour.GetComponent<UISprite>().spriteName = "check_but";
            cshowinvitebanbe.GetComponent<UISprite>().spriteName = "check_but";

            PlayerPrefs.SetInt("checkinvitetattay", 0);
            checkinvitetattay = 0;
        }
        else
        {
            cshowinvitetattay.GetComponent<UISprite>().spriteName = "check";
            cshowinvitechoidon.GetComponent<UISprite>().spriteName = "check";
            cshowinvitechoitour.GetComponent<UISprite>().spriteName = "check";
            cshowinvitebanbe.GetComponent<UISprite>().spriteName = "check";
            PlayerPrefs.SetInt("checkinvitetattay", 1);
            checkinvitetattay = 1;
        }
    }
    public void CallNoInvite()
    {
        istatusmoi = 0;
        CallCloseInvite();
    }
    public void CallNoInviteTour()
    {
        istatusmoi = 0;
        CallCloseInviteTour();
    }
    public void CallNoInviteTatTay()
    {
        istatusmoi = 0;
        CallCloseInviteTatTay();
    }
    public void CallRank()
    {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic)
            return;
        ShareNetWork.isshowdialogpublic = true;
        AutoFade.LoadLevel("Rank", 0.5f, 0.2f, Color.clear);
    }
    /// <summary>
    /// Accepts an invite only when its cooldown is over, no panel holds the slot, the sync screen
    /// isn't open and invites are enabled. A rejected invite is dropped, not queued. Setting
    /// istatusmoi here makes a second callback before the next Update fail the check.
    /// </summary>
    public virtual void donemoidau(string nick, string name, int tourid)
    {
        if (!iscompletemoidau || istatusmoi != 0 || ShareNetWork.isdangmanhinhdongbodoithu || checkinvitetattay == 0) return;
        istatusmoi = 1;
        isconguoimoidau = true;
        iscompletemoidau = false;
        nickmoidau = nick;
        namemoidau = name;
        touridmoidau = tourid;
    }
    /// <summary>
    /// Ignored while the sync screen is open. Otherwise it stores tourid as simpleplayId and lets
    /// Update switch to PanelInvite.
    /// </summary>
    public virtual void donedau(int tourid)
    {
        if (ShareNetWork.isdangmanhinhdongbodoithu)
        {
            return;
        }
        ShareNetWork.player.simpleplayId = tourid;
        isdonedau = true;
    }
    /// <summary>
    /// Same gate as donemoidau for the tattay kind, with its own cooldown flag, and it takes slot
    /// value 2.
    /// </summary>
    public virtual void donemoidautattay()
    {
        if (!iscompletemoidautattay || istatusmoi != 0 || checkinvitetattay == 0 || ShareNetWork.isdangmanhinhdongbodoithu)
        {
            return;
        }
        istatusmoi = 2;
        isconguoimoidautattay = true;
        iscompletemoidautattay = false;
    }
    /// <summary>
    /// Update shows mess through the message frame and frees the dialog flag.
    /// </summary>
    public virtual void exceptiondau(string mess)
    {
        isexceptionmoidau = true;
        messexceptionmoidau = mess;
    }
    /// <summary>
    /// Takes slot value 3. Style 0 sets iskieumoidau false and any other style sets it true, which
    /// decides the title, chips and flag CallYesInviteTour sets.
    /// </summary>
    public virtual void donemoidautour(byte style, long moeny, int tourid)
    {
        if (!iscompletemoidau || istatusmoi != 0 || ShareNetWork.isdangmanhinhdongbodoithu || checkinvitetattay == 0) return;
        istatusmoi = 3;
        moneytournament = moeny;
        tournamentid = tourid;
        if (style == 0)
        {
            iskieumoidau = false;
            Debug.Log("moi dau gold");
        }
        else
        {
            Debug.Log("moi dau kim cuong");
            iskieumoidau = true;
        }
        isconguoimoidautour = true;
        iscompletemoidautour = false;
    }
    /// <summary>
    /// Update shows mess and closes the friend panel.
    /// </summary>
    public virtual void exceptionsyninvitefriend(string mess)
    {
        isexceptionacceptinvitefriend = true;
        messexceptionacceptinvitefriend = mess;
    }
    /// <summary>
    /// Ignored while isclickfindtour is set or invites are off, and for idmoi 1 also while
    /// iskhongdongbomoichoibanbenua is set. Otherwise the data goes into player.syninvite and
    /// Update opens the sync panel.
    /// </summary>
    public virtual void donepublicsyninvitefriend(byte idmoi, int syninvite, int simpleid, long money, string name, long level, long vip)
    {
        if (ShareNetWork.isclickfindtour || checkinvitetattay == 0)
            return;
        if (idmoi == 1 && ShareNetWork.iskhongdongbomoichoibanbenua)
            return;
        ShareNetWork.player.syninvite = new SynFriendInvite(syninvite, simpleid, money, name, level, vip);
        iscallsyninvitefriend = true;
    }
    /// <summary>
    /// Only mess is kept. Update shows it, refreshes money and starts the next countdown fetch.
    /// </summary>
    public virtual void donefreegold(int id, string mess)
    {
        isdonefreegold = true;
        messfreegold = mess;
    }
    public virtual void donenhanthuong()
    {
        isdonenhanthuong = true;
    }
    public virtual void exceptionnhanthuong(string mess)
    {
        isexceptionnhanthuong = true;
        messexceptionnhanthuong = mess;
    }
}
