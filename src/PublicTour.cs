/*
 * Runs the tournament lobby screen. OnEnable clones the view panel, sets the logo, resets timers
 * and flags, and picks one mode (game over, start or view) from static ShareNetWork state that
 * other scenes also read and write. Update sends a UDP heartbeat (message 105) every two seconds
 * and reacts to flags that other code raises, such as huytimkiemtour, roitour and disconnectudp.
 * CallVongLoai and CallChungKet take an entry fee and open the search panel. CallBack sends
 * message 87 to cancel, and Update refunds the fee when the server confirms or when five seconds
 * pass without an answer.
 */
using System.Collections;
using UnityEngine;
using UnityPluginForWindowsPhone;

public class PublicTour : MonoBehaviour
{
    public AudioSource audiostart;
    public GameObject sLogo;
    public GameObject lbmoneytotal;
    public GameObject lbjeweltotal;
    public GameObject canvastext;
    public GameObject PanelStartTour;
    public GameObject PanelFindTour;
    public GameObject tvtitlefind;
    public GameObject PanelViewTour;
    public GameObject PanelQuitGame;
    public GameObject PanelGameOver;
    public GameObject CameraViewTour;
    /// <summary>
    /// Clone of PanelViewTour made in every OnEnable. It is destroyed before the next clone is made
    /// and when roitour arrives.
    /// </summary>
    private GameObject prefabPanelViewTour;
    public GameObject tvmoneynewtour;

    public GoogleAnalyticsV3 sgoogleanalytics;

    /// <summary>
    /// Time.time of the last heartbeat send. -1 makes the first Update send at once.
    /// </summary>
    float lasttimeudpsyn;
    /// <summary>
    /// Time of the first pending cancel or quit click, or -1 when none is pending. Update measures
    /// its 5 s refund timeout and 6 s lock release from it.
    /// </summary>
    float last_timebackgame;
    /// <summary>
    /// Start time of the current search, or -1. After 180 s of searching, Update triggers CallBack.
    /// </summary>
    float last_time_findtour;
    /// <summary>
    /// Blocks CallBack from sending more cancels until the server confirms or 6 s pass.
    /// </summary>
    bool isclickhuytimkiemtour;

    bool isFindTour;
    bool isViewTour;
    bool isGameOver;
    /// <summary>
    /// Set while a cancel or quit request waits for the server. Update's 5 s branch refunds the fee
    /// and drops UDP if it is still set.
    /// </summary>
    bool isclickhuytimkiem;
    bool isstartgame;

    /// <summary>
    /// Raised by other scripts and consumed and cleared in Update, which then calls CallBack.
    /// </summary>
    public static bool isbackgame = false;
    /// <summary>
    /// Makes the 180 s search timeout fire only once. It is reset only in OnEnable.
    /// </summary>
    public static bool iscallbackfindtour = false;
    public static bool isviewprofiletatchat = false;
    /// <summary>
    /// 0 means idle. CallYes sets 1; roitour turns 1 into 2; the next Update with no other event
    /// turns 2 back into 0 and calls CallVongLoai.
    /// </summary>
    byte istimchoitourmoi;

    /// <summary>
    /// Records a scene code in ShareNetWork.icurrscene each time this component is disabled.
    /// </summary>
    void OnDisable()
    {
        ShareNetWork.icurrscene = 18;
    }

    void OnEnable()
    {
        // Created on demand because every button handler appends to it, and a null list would
        // throw there.
        if (AudioTour.numsound == null)
        {
            AudioTour.numsound = new System.Collections.ArrayList();
        }
        // Destroying the old clone keeps repeated enables from stacking copies under
        // CameraViewTour.
        if (prefabPanelViewTour != null)
        {
            GameObject.Destroy(prefabPanelViewTour);
        }
        ShareNetWork.isshowdialogpublic = false;
        prefabPanelViewTour = GameObject.Instantiate(PanelViewTour) as GameObject;
        // Setting transform.parent keeps world scale and position, so the local values are set
        // again afterwards.
        prefabPanelViewTour.transform.parent = CameraViewTour.transform;
        prefabPanelViewTour.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        prefabPanelViewTour.transform.localPosition = new Vector3(360.0f, -61.0f, 0.0f);
        //LOGO
        if (ShareNetWork.player.tourId == 0)
        {
            this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_07";
            this.sLogo.GetComponent<UISprite>().SetDimensions(300, 106);
        }
        else if (ShareNetWork.player.tourId == 1)
        {
            this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_12";
            this.sLogo.GetComponent<UISprite>().SetDimensions(286, 148);
        }
        else if (ShareNetWork.player.tourId == 2)
        {
            this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_05";
            this.sLogo.GetComponent<UISprite>().SetDimensions(280, 134);
        }
        else if (ShareNetWork.player.tourId == 3)
        {
            this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_09";
            this.sLogo.GetComponent<UISprite>().SetDimensions(358, 116);
        }
        else if (ShareNetWork.player.tourId == 4)
        {
            this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_16";
            this.sLogo.GetComponent<UISprite>().SetDimensions(335, 121);
        }

        isbackgame = false;
        istimchoitourmoi = 0;
        ViewTour.isshowchat = false;
        iscallbackfindtour = false;
        isviewprofiletatchat = false;
        ShareNetWork.iscalldrawiconpublicinvite = true;

        // -1 means a timer is not running.
        lasttimeudpsyn = -1;
        last_time_findtour = -1;
        // Clearing the sent and received heartbeat counters stops an old gap from causing a
        // reconnect or a drop.
        ShareNetWork.gui105 = ShareNetWork.nhan105 = 0;

        this.lbmoneytotal.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
        this.lbjeweltotal.GetComponent<UILabel>().text = "" + ShareNetWork.player.jewel;

        last_timebackgame = -1;
        isclickhuytimkiem = false;
        isclickhuytimkiemtour = false;
        ShareNetWork.huytimkiemtour = false;
        ShareNetWork.roitour = false;

        isstartgame = isFindTour = isViewTour = isGameOver = false;

        // Checked in priority order: a pending final game over, then steptournament 0, then 1. Any
        // other steptournament value leaves every mode flag false, so CallBack does nothing,
        // though Update keeps polling.
        if (ShareNetWork.dangdautranfinaltour)
        {
            ShareNetWork.dangdautranfinaltour = false;
            PanelGameOver.SetActive(true);
            isGameOver = true;
        }
        else if (ShareNetWork.steptournament == 0)
        {
            isstartgame = true;
            // The same list of shared resets appears in the fee-failure paths of CallVongLoai and
            // CallChungKet, so the three copies should be kept in step.
            ShareNetWork.clickxinchoivodichgiaidau = 0;
            ShareNetWork.sizewaittour = 0;
            ShareNetWork.sizeplayerwait = 0;
            ShareNetWork.isdonefind = false;
            ShareNetWork.isdonefindplayer = false;
            ShareNetWork.iscothemoidau = true;
            ShareNetWork.isshowdialogpublic = false;
            ShareNetWork.stagetournament = 0;
            ShareNetWork.steptournament = 0;
            ShareNetWork.dangdautranfinaltour = false;
            ShareNetWork.gameovertour = false;
            ShareNetWork.matchinvite = false;
            ShareNetWork.isdangogameovertattay = false;
            ShareNetWork.isplaywithvirtual = false;
            ShareNetWork.guigoitin5roi = false;
            ShareNetWork.startgamenum = -1;
            ShareNetWork.islencaproikia = false;
            ShareNetWork.iskhonglencapdau = false;
            ShareNetWork.ischoilairoi = false;
            ShareNetWork.isstartgame = false;
            ShareNetWork.iscalldrawiconpublicinvite = true;
            ShareNetWork.iskhongdongbomoichoibanbenua = true;
            PanelStartTour.SetActive(true);
            // Resumes a join that was agreed to earlier. The qualifier runs only for players not
            // already entitled to the final. The final runs only when the player is entitled or
            // has enough jewels; otherwise isclickdongytimtourchungket stays set.
            if (ShareNetWork.isclickdongytimtourvongloai && !ShareNetWork.player.isdcchoichungkettour[ShareNetWork.player.tourId])
            {
                ShareNetWork.isclickdongytimtourvongloai = false;
                this.CallVongLoai();
            }
            else if (ShareNetWork.isclickdongytimtourchungket)
            {
                if (ShareNetWork.player.isdcchoichungkettour[ShareNetWork.player.tourId] || ShareNetWork.player.jewel >= ShareNetWork.jeweltour[ShareNetWork.player.tourId])
                {
                    ShareNetWork.isclickdongytimtourchungket = false;
                    this.CallChungKet();
                }
            }
        }
        else if (ShareNetWork.steptournament == 1)
        {
            isViewTour = true;
            this.prefabPanelViewTour.SetActive(true);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // On pause, unless the game is over, the UDP session is dropped with a status code in
        // dstr3.
        if (pauseStatus && !this.isGameOver)
        {
            ShareNetWork.dstr3 = "con12";
            ShareNetWork.session.setnullUDP();
        }
        if (!pauseStatus)
        {
            // On resume the counters are cleared so that heartbeats lost while paused do not count
            // toward a drop.
            ShareNetWork.gui105 = ShareNetWork.nhan105 = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (PublicTour.isviewprofiletatchat)
        {
            // Consumed here: chat reopens and the quit panel closes.
            PublicTour.isviewprofiletatchat = false;
            ViewTour.isshowchat = true;
            ViewTour.iscallchat = true;
            PanelQuitGame.SetActive(false);
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape runs CallBack in every mode but view mode. The early return skips the
            // heartbeat and event checks for that frame.
            if (!this.isViewTour)
            {
                this.CallBack();
            }
            return;
        }
        if (PublicTour.isbackgame)
        {
            PublicTour.isbackgame = false;
            // The flag is cleared even when a player dialog is open, so the back request is
            // dropped rather than delayed.
            if (!ViewTour.isdialogviewplayer)
            {
                this.CallBack();
            }
        }
        // After 180 s of searching, the search is cancelled as if the player had pressed back.
        if (this.isFindTour && last_time_findtour > 0 && Time.time - last_time_findtour > 180.000f && !PublicTour.iscallbackfindtour)
        {
            last_time_findtour = -1;
            PublicTour.iscallbackfindtour = true;
            this.CallBack();
        }

        // Heartbeat every 2 s. A sent-minus-received gap of exactly 2, 4 or 6 reopens UDP before
        // the send. Example: 4 sent and 2 received gives a gap of 2, so UDP reconnects and gui105
        // becomes 5.
        if (lasttimeudpsyn < 0 || Time.time - lasttimeudpsyn > 2.000f)
        {
            lasttimeudpsyn = Time.time;
            if (ShareNetWork.session != null && ShareNetWork.player != null)
            {
                if (ShareNetWork.gui105 - ShareNetWork.nhan105 == 2
                    || ShareNetWork.gui105 - ShareNetWork.nhan105 == 4
                    || ShareNetWork.gui105 - ShareNetWork.nhan105 == 6)
                {
                    ShareNetWork.session.RefreshCloseUDP();
                    ShareNetWork.session.RefreshConnectUDP();
                }
                ShareNetWork.gui105++;
                // Payload is the user id and a byte 1, sent on channel 0.
                Message msg105 = new Message(105);
                myIO.writeInt(ShareNetWork.player.userid, msg105);
                myIO.writeByte(1, msg105);
                ShareNetWork.session.sendMessageUDP(msg105, 0);
            }
        }
        else
        {
            // Runs only on frames without a heartbeat, and the first matching case wins. With no
            // replies at all, the gap passes 15 after the sixteenth send, about 30 s after the
            // first, and the session is dropped.
            if (ShareNetWork.gui105 - ShareNetWork.nhan105 > 15)
            {
                ShareNetWork.dstr3 = "con13";
                ShareNetWork.session.setnullUDP();
            }
            else if (isclickhuytimkiem && Time.time - last_timebackgame > 5.000f)
            {
                isclickhuytimkiem = false;
                if (ShareNetWork.clickxinchoivodichgiaidau > 0)
                {
                    ShareNetWork.player.jewel += ShareNetWork.jeweltour[ShareNetWork.player.tourId];
                }
                else if (ShareNetWork.clickxinchoivodichgiaidau == 0 && !ShareNetWork.player.isdcchoichungkettour[ShareNetWork.player.tourId])
                {
                    ShareNetWork.player.moneys += ShareNetWork.moneytour[ShareNetWork.player.tourId];
                }
                ShareNetWork.dstr3 = "con14";
                ShareNetWork.session.setnullUDP();
            }
            else if (ShareNetWork.disconnectudp)
            {
                // A lost UDP link sends the player to the Game scene with iGameOver set to 5.
                ShareNetWork.iGameOver = 5;
                AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
            }
            else
            {
                // Releases the cancel lock after 6 s. While last_timebackgame is -1 this test also
                // passes, so the lock stays clear.
                if (Time.time - last_timebackgame > 6.000f)
                {
                    last_timebackgame = -1;
                    isclickhuytimkiemtour = false;
                }
                // The server confirmed the cancel. The fee is refunded with the same rule as the
                // timeout, the labels are updated, the search panel closes and music resumes.
                if (ShareNetWork.huytimkiemtour)
                {
                    ShareNetWork.huytimkiemtour = false;
                    isclickhuytimkiemtour = false;
                    isclickhuytimkiem = false;
                    if (ShareNetWork.clickxinchoivodichgiaidau > 0)
                    {
                        ShareNetWork.player.jewel += ShareNetWork.jeweltour[ShareNetWork.player.tourId];
                        lbjeweltotal.GetComponent<UILabel>().text = "" + ShareNetWork.player.jewel;
                    }
                    else
                        if (ShareNetWork.clickxinchoivodichgiaidau == 0 && !ShareNetWork.player.isdcchoichungkettour[ShareNetWork.player.tourId])
                    {
                        ShareNetWork.player.moneys += ShareNetWork.moneytour[ShareNetWork.player.tourId];
                        lbmoneytotal.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
                    }
                    isFindTour = false;
                    PanelFindTour.SetActive(false);
                    if (ShareNetWork.isMusic)
                    {
                        audiostart.Play();
                    }
                }
                else if (ShareNetWork.roitour)
                {
                    ShareNetWork.roitour = false;
                    GameObject.Destroy(prefabPanelViewTour, 0.0f);
                    isclickhuytimkiem = false;
                    isstartgame = true;
                    isViewTour = false;
                    if (this.istimchoitourmoi == 1)
                    {
                        this.istimchoitourmoi = 2;
                    }
                    PanelStartTour.SetActive(true);
                }
                else
                {
                    // On a later frame with no other event, state 2 starts a new qualifier search.
                    if (this.istimchoitourmoi == 2)
                    {
                        this.istimchoitourmoi = 0;
                        this.CallVongLoai();
                    }
                }
            }
        }


    }

    /// <summary>
    /// The click sound is queued before the checks, so it plays even when the click is ignored. The
    /// button works only in start mode, and isshowdialogpublic prevents a double scene load.
    /// iCallShop 2 selects the jewel shop.
    /// </summary>
    public void CallMuaKimCuong()
    {
        AudioTour.numsound.Add("3");
        if (!isstartgame)
        {
            return;
        }
        if (ShareNetWork.isshowdialogpublic)
        {
            return;
        }
        ShareNetWork.isshowdialogpublic = true;
        ShareNetWork.iCallShop = 2;
        AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Same as CallMuaKimCuong but with iCallShop 1.
    /// </summary>
    public void CallMuaGold()
    {
        AudioTour.numsound.Add("3");
        if (!isstartgame)
        {
            return;
        }
        if (ShareNetWork.isshowdialogpublic)
        {
            return;
        }
        ShareNetWork.isshowdialogpublic = true;
        ShareNetWork.iCallShop = 1;
        AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// The action depends on the mode, checked in order: find, view, game over, start. isstartgame
    /// stays true during a search, so find has to be tested first.
    /// </summary>
    public void CallBack()
    {
        if (isFindTour)
        {
            AudioTour.numsound.Add("3");
            if (isclickhuytimkiemtour)
            {
                return;
            }
            last_timebackgame = Time.time;
            isclickhuytimkiem = true;
            isclickhuytimkiemtour = true;
            // Message 87 payload: user id, byte 1, a byte that is 1 when jewels were paid or the
            // player is entitled to the final and 0 otherwise, then tourId.
            if (ShareNetWork.player.tourId >= 0)
            {
                Message msg = new Message(87);
                myIO.writeInt(ShareNetWork.player.userid, msg);
                myIO.writeByte(1, msg);
                if (ShareNetWork.player.isdcchoichungkettour[ShareNetWork.player.tourId] || ShareNetWork.clickxinchoivodichgiaidau > 0)
                {
                    myIO.writeByte(1, msg);
                }
                else
                {
                    myIO.writeByte(0, msg);
                }

                myIO.writeInt(ShareNetWork.player.tourId, msg);
                ShareNetWork.session.sendMessageUDP(msg, 1);
            }
        }
        else if (isViewTour)
        {
            // Opens the quit panel with chat enabled and shows this tournament's money fee.
            ViewTour.isshowchat = true;
            ViewTour.iscallchat = true;
            ViewTour.iscallchattatdialogthongtin = true;
            tvmoneynewtour.GetComponent<UILabel>().text = "" + ShareNetWork.moneytour[ShareNetWork.player.tourId];
            PanelQuitGame.SetActive(true);
        }
        else if (isGameOver)
        {
            // Ignored while a profile dialog is open. Otherwise it returns from game over to the
            // start panel and refreshes the money label.
            if (ShareNetWork.isshowdialogprofile)
            {
                return;
            }
            PanelGameOver.SetActive(false);
            isGameOver = false;
            isstartgame = true;
            lbmoneytotal.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
            PanelStartTour.SetActive(true);
        }
        else if (isstartgame)
        {
            if (ShareNetWork.isshowdialogprofile)
            {
                return;
            }
            // From the start screen: sends message 87 with bytes 3 and 0 and the tourId, then
            // loads Game with iGameOver set to 4.
            Message msg = new Message(87);
            myIO.writeInt(ShareNetWork.player.userid, msg);
            myIO.writeByte(3, msg);
            myIO.writeByte(0, msg);
            myIO.writeInt(ShareNetWork.player.tourId, msg);
            ShareNetWork.session.sendMessageUDP(msg, 1);
            ShareNetWork.iGameOver = 4;
            AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);

        }
    }

    /// <summary>
    /// Returns from game over like CallBack. icothechoitiepgiaidau then picks a follow-up: 1 starts
    /// a qualifier, 2 starts a final, anything else starts nothing. It is always reset to 0.
    /// </summary>
    public void CallMoreGame()
    {
        if (ShareNetWork.isshowdialogprofile)
        {
            return;
        }
        PanelGameOver.SetActive(false);
        isGameOver = false;
        isstartgame = true;
        lbmoneytotal.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
        PanelStartTour.SetActive(true);
        if (ShareNetWork.icothechoitiepgiaidau == 1)
        {
            this.CallVongLoai();
        }
        else if (ShareNetWork.icothechoitiepgiaidau == 2)
        {
            this.CallChungKet();
        }
        ShareNetWork.icothechoitiepgiaidau = 0;
    }

    /// <summary>
    /// Ignored during a search and for players already entitled to the final. Without enough money,
    /// a message is shown, shared state is reset and the gold shop opens.
    /// </summary>
    public void CallVongLoai()
    {
        if (isFindTour)
        {
            return;
        }
        AudioTour.numsound.Add("3");
        if (ShareNetWork.player.isdcchoichungkettour[ShareNetWork.player.tourId])
        {
            return;
        }
        if (ShareNetWork.player.moneys < ShareNetWork.moneytour[ShareNetWork.player.tourId])
        {
            MessagePublic.iscallmessage = true;
            MessagePublic.tvmessage = VN.bankhongdutienthamgia;
            ShareNetWork.clickxinchoivodichgiaidau = 0;
            ShareNetWork.sizewaittour = 0;
            ShareNetWork.sizeplayerwait = 0;
            ShareNetWork.isdonefind = false;
            ShareNetWork.isdonefindplayer = false;
            ShareNetWork.iscothemoidau = true;
            ShareNetWork.isshowdialogpublic = false;
            ShareNetWork.stagetournament = 0;
            ShareNetWork.steptournament = 0;
            ShareNetWork.dangdautranfinaltour = false;
            ShareNetWork.gameovertour = false;
            ShareNetWork.matchinvite = false;
            ShareNetWork.isdangogameovertattay = false;
            ShareNetWork.isplaywithvirtual = false;
            ShareNetWork.guigoitin5roi = false;
            ShareNetWork.startgamenum = -1;
            ShareNetWork.islencaproikia = false;
            ShareNetWork.iskhonglencapdau = false;
            ShareNetWork.ischoilairoi = false;
            ShareNetWork.isstartgame = false;
            ShareNetWork.iscalldrawiconpublicinvite = true;
            ShareNetWork.iskhongdongbomoichoibanbenua = true;
            ShareNetWork.iCallShop = 1;
            AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
            return;
        }
        sgoogleanalytics.LogEvent("CHOI VONG LOAI TOUR " + ShareNetWork.player.tourId, "Call FIND VONGLOAI", "Tournament", 0);
        // 0 marks a money payment, so a cancel refunds money.
        ShareNetWork.clickxinchoivodichgiaidau = 0;
        // Example: 5000 moneys and a fee of 1000 leave 4000. A confirmed cancel adds 1000 back,
        // giving 5000.
        ShareNetWork.player.moneys -= ShareNetWork.moneytour[ShareNetWork.player.tourId];
        PanelFindTour.SetActive(true);
        isFindTour = true;
        last_time_findtour = Time.time;
        if (ShareNetWork.isMusic)
        {
            audiostart.Stop();
        }
        // tourId 0 uses the final title even in the qualifier.
        if (ShareNetWork.player.tourId == 0)
        {
            tvtitlefind.GetComponent<UILabel>().text = VN.vongchungkethoa;
        }
        else
        {
            tvtitlefind.GetComponent<UILabel>().text = VN.vongloaihoa;
        }
    }

    /// <summary>
    /// Entitled players join for free. Other players need at least jeweltour jewels, or the jewel
    /// shop opens after the same shared reset.
    /// </summary>
    public void CallChungKet()
    {
        if (isFindTour)
        {
            return;
        }
        AudioTour.numsound.Add("3");
        if (!ShareNetWork.player.isdcchoichungkettour[ShareNetWork.player.tourId] &&
            ShareNetWork.player.jewel < ShareNetWork.jeweltour[ShareNetWork.player.tourId])
        {
            ShareNetWork.iCallShop = 2;
            ShareNetWork.clickxinchoivodichgiaidau = 0;
            ShareNetWork.sizewaittour = 0;
            ShareNetWork.sizeplayerwait = 0;
            ShareNetWork.isdonefind = false;
            ShareNetWork.isdonefindplayer = false;
            ShareNetWork.iscothemoidau = true;
            ShareNetWork.isshowdialogpublic = false;
            ShareNetWork.stagetournament = 0;
            ShareNetWork.steptournament = 0;
            ShareNetWork.dangdautranfinaltour = false;
            ShareNetWork.gameovertour = false;
            ShareNetWork.matchinvite = false;
            ShareNetWork.isdangogameovertattay = false;
            ShareNetWork.isplaywithvirtual = false;
            ShareNetWork.guigoitin5roi = false;
            ShareNetWork.startgamenum = -1;
            ShareNetWork.islencaproikia = false;
            ShareNetWork.iskhonglencapdau = false;
            ShareNetWork.ischoilairoi = false;
            ShareNetWork.isstartgame = false;
            ShareNetWork.iscalldrawiconpublicinvite = true;
            ShareNetWork.iskhongdongbomoichoibanbenua = true;
            AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
            return;
        }
        else
        {
            sgoogleanalytics.LogEvent("CHOI CHUNG KET TOUR " + ShareNetWork.player.tourId, "Call FIND CHUNG KET", "Tournament", 0);
            if (!ShareNetWork.player.isdcchoichungkettour[ShareNetWork.player.tourId])
            {
                // Storing tourId + 1 marks a jewel payment, so it is above 0 for every
                // tournament and a cancel refunds jewels.
                ShareNetWork.clickxinchoivodichgiaidau = ShareNetWork.player.tourId + 1;
                ShareNetWork.player.jewel -= ShareNetWork.jeweltour[ShareNetWork.player.tourId];
            }

            // Starts the search and its 180 s timeout, just as CallVongLoai does.
            PanelFindTour.SetActive(true);
            isFindTour = true;
            last_time_findtour = Time.time;
            if (ShareNetWork.isMusic)
            {
                audiostart.Stop();
            }
            tvtitlefind.GetComponent<UILabel>().text = VN.vongchungkethoa;
        }
    }

    /// <summary>
    /// Confirms leaving and rejoining. The cancel timer keeps its earliest start. istimchoitourmoi
    /// 1 makes roitour lead to a new qualifier search. Message 87 with byte 2 and the tournament id
    /// is sent only when that id is not negative.
    /// </summary>
    public void CallYes()
    {
        AudioTour.numsound.Add("3");
        if (last_timebackgame == -1)
        {
            last_timebackgame = Time.time;
        }
        isclickhuytimkiem = true;
        PanelQuitGame.SetActive(false);
        this.istimchoitourmoi = 1;
        if (ShareNetWork.player.tournament.idtournament >= 0)
        {
            Message msg = new Message(87);
            myIO.writeInt(ShareNetWork.player.userid, msg);
            myIO.writeByte(2, msg);
            myIO.writeInt(ShareNetWork.player.tournament.idtournament, msg);
            ShareNetWork.session.sendMessageUDP(msg, 1);
        }
    }

    /// <summary>
    /// Same as CallYes, but istimchoitourmoi 0 means no new search follows roitour.
    /// </summary>
    public void CallThoat()
    {
        AudioTour.numsound.Add("3");
        if (last_timebackgame == -1)
        {
            last_timebackgame = Time.time;
        }
        isclickhuytimkiem = true;
        PanelQuitGame.SetActive(false);
        this.istimchoitourmoi = 0;
        if (ShareNetWork.player.tournament.idtournament >= 0)
        {
            Message msg = new Message(87);
            myIO.writeInt(ShareNetWork.player.userid, msg);
            myIO.writeByte(2, msg);
            myIO.writeInt(ShareNetWork.player.tournament.idtournament, msg);
            ShareNetWork.session.sendMessageUDP(msg, 1);
        }

    }

    /// <summary>
    /// Only closes the quit panel. View mode and chat flags stay as they are.
    /// </summary>
    public void CallNo()
    {
        AudioTour.numsound.Add("3");
        PanelQuitGame.SetActive(false);
    }
}
