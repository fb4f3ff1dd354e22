/*
 * Runs the in-match menu, the stick shop, the music toggle and the quit dialog for a game table,
 * and sends requests through ShareNetWork.session. Button handlers and the
 * buystickgameplayListener callbacks mostly raise flags or store values. Update polls those flags,
 * along with static flags on ShareNetWork, WindownControl and this class, and then sends requests,
 * refreshes the UI and shows the message popup. CallStickShop rebuilds the two visible shop rows
 * from ShareNetWork.arrStick, the player's level, the current page index and the promotion list.
 * It also writes discounted prices back into arrStick, so a request sends the prices from the last
 * redraw.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityPluginForWindowsPhone;

/// <summary>
/// MonoBehaviour that registers itself in Start as the messenger's buy-stick listener, so the four
/// public virtual callbacks near the end receive server results.
/// </summary>
public class BuyStickOffline : MonoBehaviour,buystickgameplayListener
{
    public GameObject BoxcoliderMenu;
    public GameObject sMenu;
    public GameObject sFrameMenu;
    public GameObject pivotmenuon, pivotmenuoff;
    public GameObject sDialog;
    public GameObject FrameStick;
    public GameObject ButtonMusic;
    public GameObject sFrameMessage;
    public GameObject stvMessage;
    public GameObject sPivotOnMessage,sPivotOffMessage;
    /// <summary>
    /// Index into ShareNetWork.arrStick of the stick last chosen by callbuystick; Update reads it
    /// when sending either request, so it must be set before ismua or issudung is raised.
    /// </summary>
    public static int numstick;
    /// <summary>
    /// Static one-shot flags raised by callbuystick and cleared by Update on a later frame, which
    /// then either closes the stick panel or sends a request.
    /// </summary>
    public static bool isdasudung;
    public static bool issudung;
    public static bool ismua;
    /// <summary>
    /// Flags set by the listener callbacks or by Update and consumed on a later frame; each Update
    /// block clears its flag before acting, so the action runs once per raise.
    /// </summary>
    bool ismenu,isshowstick,
    ismuathanhcong,ismualoi,issudungthanhcong;
    string messmuathanhcong,messmualoi;
    /// <summary>
    /// -1 means no quit request has been sent yet; otherwise it holds the Time.time of the first
    /// one, and the 35 second timeout in Update measures from it.
    /// </summary>
    float last_timebackgame;
    bool isreconnectdi;
    /// <summary>
    /// Row GameObjects currently instantiated under StickGrid; they are destroyed and the list
    /// cleared on every redraw or close, so old rows do not pile up.
    /// </summary>
    ArrayList arrItemStick;
    /// <summary>
    /// Stick ids, as strings, that the promotion discount applies to; refilled on each
    /// CallStickShop.
    /// </summary>
    ArrayList arrSaleID;
    /// <summary>
    /// Discount percentage from the promotion; it starts at 100 but only takes effect when an id in
    /// arrSaleID matches.
    /// </summary>
    int isale;
    public GameObject itemstick1,itemstick2,StickGrid;
    public GameObject tvpagestick;
    /// <summary>
    /// Count of sticks in arrStick whose level the player has reached, computed once in Start; it
    /// sets the page count and the last page CallNextStickShop allows.
    /// </summary>
    int numsizestickshop;
    public static bool isxinthua;
    public static bool isxinthang;
    /// <summary>
    /// Index of the first stick on the current page; a page holds two sticks, so it moves in steps
    /// of 2.
    /// </summary>
    int iarrstick;

    public GameObject sStreem, sVolume;
    public GameObject spivotvolumeon, spivotvolumeoff;
	public GoogleAnalyticsV3 sgoogleanalytics;

    // Use this for initialization
    void Start()
    {
        isshowstick = false;
        ismuathanhcong = false;
        ismualoi = false;
        ismenu = false;
        isreconnectdi = false;
        isxinthua = isxinthang = false;
        iarrstick = 0;
        last_timebackgame = -1f;
        // Counts every eligible stick wherever it sits in the list; the level is read only here,
        // so a level gained later in the scene does not change the page count.
        int le = ShareNetWork.player.getLevel();
        for (int i = 0; i < ShareNetWork.arrStick.Count; i++)
        {
            if (le >= ShareNetWork.arrStick[i].level)
                numsizestickshop++;
        }
        // Registering here lets this instance receive donebuystick, donebuystickbyjewel,
        // exceptionbuystick and doneusingstick.
        ShareNetWork.session.itsMessenger.setBuyStickGamePlayListener(this);
        arrItemStick = new ArrayList();
        arrSaleID = new ArrayList();
        isale = 100;
        // Syncs the music button and slider with the stored setting; CallSound uses the same
        // sprite names and pivots when toggling.
        if (!ShareNetWork.isMusic)
        {
            ButtonMusic.GetComponent<UISprite>().spriteName = "rung_un";
            sVolume.GetComponent<UISprite>().spriteName = "sound_off";
            sStreem.transform.position = spivotvolumeoff.transform.position;
        }
        else
        {
            ButtonMusic.GetComponent<UISprite>().spriteName = "rung";
            sVolume.GetComponent<UISprite>().spriteName = "sound";
            sStreem.transform.position = spivotvolumeon.transform.position;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // After a quit request, the UDP session is dropped with setnullUDP once 35 seconds have
        // passed since the first request; later requests do not restart the timer.
        if (isreconnectdi)
        {
            if (Time.time - last_timebackgame > 35f)
            {
                isreconnectdi = false;
                ShareNetWork.session.setnullUDP();
                return;
            }
        }
        // The branches below run in this priority order, and a branch that returns ends the frame;
        // branches without a return let later checks run in the same frame.
        if (isxinthua)
        {
            isxinthua = false;
            XinThua();
            return;
        }
        if (isxinthang)
        {
            isxinthang = false;
            XinThang();
            return;
        }
        // Sends the chosen stick's id with the discounted money and jewel prices that
        // CallStickShop last stored in arrStick; the byte here is 1, while the issudung branch
        // writes 0 and sends no prices.
        if (ismua)
        {
            ismua = false;
            Message m = new Message((byte)81);
            myIO.writeInt(ShareNetWork.player.userid, m);
            myIO.writeByte(1, m);
            myIO.writeInt(ShareNetWork.arrStick[numstick].id, m);
            myIO.writeLong(ShareNetWork.arrStick[numstick].moneysale, m);
            myIO.writeLong(ShareNetWork.arrStick[numstick].jewelsale, m);
            ShareNetWork.session.sendMessageUDP(m, 1);
            return;
        }
        // Close requests that come through WindownControl pass false, so setoffwinflag is not
        // called on this path, unlike the button handlers, which pass true.
        if (WindownControl.isclosemenu)
        {
            WindownControl.isclosemenu = false;
            callclosecenu(false);
            return;
        }
        if (WindownControl.isclosestick)
        {
            WindownControl.isclosestick = false;
            callclosedialogstick(false);
            return;
        }
        if (WindownControl.isclosedialogquit)
        {
            WindownControl.isclosedialogquit = false;
            callclosediaog(false);
        }
        // The chosen stick is already flagged 1 in shopstick, so nothing is sent and the panel
        // just closes.
        if (isdasudung)
        {
            isdasudung = false;
            callclosedialogstick(true);
            return;
        }
        if (issudung)
        {
            issudung = false;
            Message m = new Message((byte)81);
            myIO.writeInt(ShareNetWork.player.userid, m);
            myIO.writeByte(0, m);
            myIO.writeInt(ShareNetWork.arrStick[numstick].id, m);
            ShareNetWork.session.sendMessageUDP(m, 1);
            return;
        }
        if (ismualoi)
        {
            ismualoi = false;
            stvMessage.GetComponent<UILabel>().text = messmualoi;
            StartCoroutine(CallMessage());
            return;
        }
        // Error text can also arrive through ShareNetWork.mess81 instead of exceptionbuystick;
        // both end in the same popup.
        if (ShareNetWork.isbuystickexception)
        {
            ShareNetWork.isbuystickexception = false;
            stvMessage.GetComponent<UILabel>().text = ShareNetWork.mess81;
            StartCoroutine(CallMessage());
            return;
        }
        if (ismuathanhcong)
        {
            ismuathanhcong = false;
            CallStickShop();
            stvMessage.GetComponent<UILabel>().text = messmuathanhcong;
            StartCoroutine(CallMessage());
            return;
        }
        // Polled counterpart of donebuystick that uses the values staged in ShareNetWork's 81
        // fields; for our own nick it also sets ismuathanhcong, so on the next frame that branch
        // redraws the shop and shows messmuathanhcong again.
        if (ShareNetWork.isdonebuystickmoney)
        {
            ShareNetWork.isdonebuystickmoney = false;
            if (ShareNetWork.nick81.Equals(ShareNetWork.player.table.you.nick))
            {
                ismuathanhcong = true;
                ShareNetWork.player.moneys -= ShareNetWork.money81;
                ShareNetWork.player.shopstick = ShareNetWork.shopstick81;
                ShareNetWork.player.idstick = ShareNetWork.idstick81;
                ShareNetWork.player.table.you.idstick = ShareNetWork.idstick81;
                messmuathanhcong = ShareNetWork.mess81;
            }
            else
            {
                ShareNetWork.player.table.sale.idstick = ShareNetWork.idstick81;
            }
            OfflineVirUserEightBallClientGamePlay.isdoistick = true;

            CallStickShop();
            stvMessage.GetComponent<UILabel>().text = ShareNetWork.mess81;
            StartCoroutine(CallMessage());
        }
        // Same as the money branch, but money81 is subtracted from player.jewel.
        if (ShareNetWork.isdonebuystickjewel)
        {
            ShareNetWork.isdonebuystickjewel = false;
            if (ShareNetWork.nick81.Equals(ShareNetWork.player.table.you.nick))
            {
                ismuathanhcong = true;
                ShareNetWork.player.jewel -= ShareNetWork.money81;
                ShareNetWork.player.shopstick = ShareNetWork.shopstick81;
                ShareNetWork.player.idstick = ShareNetWork.idstick81;
                ShareNetWork.player.table.you.idstick = ShareNetWork.idstick81;
                messmuathanhcong = ShareNetWork.mess81;
            }
            else
            {
                ShareNetWork.player.table.sale.idstick = ShareNetWork.idstick81;
            }
            OfflineVirUserEightBallClientGamePlay.isdoistick = true;

            CallStickShop();
            stvMessage.GetComponent<UILabel>().text = ShareNetWork.mess81;
            StartCoroutine(CallMessage());
        }
        // Only updates state; for our own nick, the redraw happens in the issudungthanhcong branch
        // just below, in the same frame.
        if (ShareNetWork.isdoneusingstick)
        {
            ShareNetWork.isdoneusingstick = false;
            if (ShareNetWork.nick81.Equals(ShareNetWork.player.table.you.nick))
            {
                issudungthanhcong = true;
                ShareNetWork.player.idstick = ShareNetWork.idstick81;
                ShareNetWork.player.table.you.idstick = ShareNetWork.idstick81;
                ShareNetWork.player.shopstick = ShareNetWork.shopstick81;
            }
            else
            {
                ShareNetWork.player.table.sale.idstick = ShareNetWork.idstick81;
            }
            OfflineVirUserEightBallClientGamePlay.isdoistick = true;
        }
        if (issudungthanhcong)
        {
            issudungthanhcong = false;
            CallStickShop();
            return;
        }
        // Escape toggles the menu through CallMenu, which opens or closes it.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                CallMenu();
            }
        }
    } 
    /// <summary>
    /// The slide-in takes 1 s and the 3 s wait starts at the same moment, so the message stays
    /// fully shown for about 2 s before sliding out; overlapping calls start separate coroutines,
    /// and the later text replaces the earlier.
    /// </summary>
    IEnumerator CallMessage()
    {
        iTween.MoveTo(sFrameMessage, new Vector3(sPivotOnMessage.transform.position.x, sPivotOnMessage.transform.position.y, sPivotOnMessage.transform.position.z), 1f);  
        yield return new WaitForSeconds(3f);
        iTween.MoveTo(sFrameMessage, new Vector3(sPivotOffMessage.transform.position.x, sPivotOffMessage.transform.position.y, sPivotOffMessage.transform.position.z), 1f);
    }
    /// <summary>
    /// Does nothing until OfflineVirUserControl.initcontrol is true. Opening the menu also tears
    /// down the stick panel without calling setoffwinflag and switches WindownControl to window 1;
    /// a second call closes the menu.
    /// </summary>
    public void CallMenu()
    {
        if (!OfflineVirUserControl.initcontrol)
            return;
        if (!ismenu)
        {
            ismenu = true;
            BoxcoliderMenu.SetActive(true);
            BoxcoliderMenu.GetComponent<BoxCollider>().enabled = true;
            WindownControl.setwinclose(1);
            WindownControl.setonwinflag(1);
            isshowstick = false;
            for (int i = 0; i < arrItemStick.Count; i++)
                Destroy(arrItemStick[i] as GameObject);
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
    public void CallCloseMenu()
    {
        callclosecenu(true);
    }
    /// <summary>
    /// b is true on button paths, which clear the WindownControl flag, and false when
    /// WindownControl itself asked for the close; nothing happens if the menu is not open.
    /// </summary>
    public void callclosecenu(bool b)
    {
        if (ismenu)
        {
            ismenu = false;
            BoxcoliderMenu.SetActive(false);
            BoxcoliderMenu.GetComponent<BoxCollider>().enabled = false;
            if (b)
                WindownControl.setoffwinflag();
            iTween.MoveTo(sFrameMenu, pivotmenuoff.transform.position, 0.6f);
        }
    }
    /// <summary>
    /// Toggles the stick panel; opening resets the page index to 0 before drawing.
    /// </summary>
    public void CallSelectStick()
    {
        if (isshowstick)
        {
            callclosedialogstick(true);
        }
        else
        {
            isshowstick = true;
            WindownControl.setwinclose(2);
            WindownControl.setonwinflag(2);
            FrameStick.SetActive(true);
            iarrstick = 0;
            CallStickShop();
        }
    }
    void CallCloseDialogStick()
    {
        callclosedialogstick(true);
    }
    /// <summary>
    /// As in callclosecenu, b decides whether setoffwinflag is called; the rows are destroyed
    /// rather than hidden, so reopening rebuilds them.
    /// </summary>
    void callclosedialogstick(bool b)
    {
        isshowstick = false;
        if(b)
            WindownControl.setoffwinflag();
        for (int i = 0; i < arrItemStick.Count; i++)
            Destroy(arrItemStick[i] as GameObject);
        arrItemStick.Clear();
        arrSaleID.Clear();
        FrameStick.SetActive(false);
    }
    /// <summary>
    /// Advances only while a further page of eligible sticks exists. Example: with numsizestickshop
    /// 5, iarrstick goes 0, 2, 4 and stops because 4 &lt; 3 fails; the label then reads 3/3.
    /// </summary>
    public void CallNextStickShop()
    {
        if (iarrstick < (ShareNetWork.arrStick.Count - 1) && iarrstick < numsizestickshop - 2)
        {
            iarrstick += 2;
            CallStickShop();
        }
    }
    /// <summary>
    /// Redraws even when already on the first page.
    /// </summary>
    public void CallPrevStickShop()
    {
        if (iarrstick >= 2)
        {
            iarrstick -= 2;
        }
        CallStickShop();
    }
    /// <summary>
    /// Row buttons: the upper row, at y -123, shows arrStick[iarrstick], and the lower row, at y
    /// -215, shows arrStick[iarrstick + 1].
    /// </summary>
    public void CallBuyStickHigh()
    {
        callbuystick(iarrstick + 1);
    }
    public void CallBuyStickSmall()
    {
        callbuystick(iarrstick);
    }
    /// <summary>
    /// Ignores sticks above the player's level. It looks up the id in shopstick, whose entries are
    /// separated by ':' and each read as 'id&amp;flag'. With '3&amp;1:5&amp;0', id 3 raises
    /// isdasudung and id 5 raises issudung; an unlisted id raises ismua. A parse exception stops
    /// the scan, and if nothing matched before it, the stick counts as unlisted.
    /// </summary>
    void callbuystick(int i)
    {
        if (ShareNetWork.player.getLevel() >= ShareNetWork.arrStick[i].level)
        {
            bool b = false;
            numstick = i;
            try
            {
                for (int s = 0; s < ShareNetWork.player.shopstick.Split(':').Length; s++)
                {
                    if (Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[s].Split('&')[0]) == ShareNetWork.arrStick[i].id)
                    {
                        if (Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[s].Split('&')[1]) == 1)
                        {
                            isdasudung = true;
                            b = true;
                        }
                        else
                        {
                            issudung = true;
                            b = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
            }
            if (!b)
                ismua = true;
        }
    }
    public void CallStickShop()
    {
        // The page label is the current page over ceil(numsizestickshop / 2). Example: iarrstick 2
        // with numsizestickshop 5 gives 2/3.
        tvpagestick.GetComponent<UILabel>().text = (((int)(iarrstick / 2)) + 1) + "/" + ((((int)(numsizestickshop / 2)) + (numsizestickshop % 2 > 0 ? 1 : 0)));

        // Clearing first means a promotion removed since the last redraw stops applying.
        for (int i = 0; i < arrItemStick.Count; i++)
            Destroy(arrItemStick[i] as GameObject);
        arrItemStick.Clear();
        arrSaleID.Clear();
        // check ban co bi gay danh khong
        for (int i = 1; i < ShareNetWork.player.vKhuyenMai.Count; i++)
        {
            // Uses the first promotion whose image is 'gaydanh': its value becomes isale and its
            // details, split on ';', fill arrSaleID. If none matches, isale keeps its previous
            // value and arrSaleID stays empty.
            if (ShareNetWork.player.vKhuyenMai[i].image.Equals("gaydanh"))
            {
                isale = ShareNetWork.player.vKhuyenMai[i].value;
                for (int j = 0; j < ShareNetWork.player.vKhuyenMai[i].details.Split(';').Length; j++)
                {
                    arrSaleID.Add(ShareNetWork.player.vKhuyenMai[i].details.Split(';')[j]);
                }
                break;
            }
        }

        for (int i = 0; i < 2; i++)
        {
            // Builds at most two rows; a slot past the end of arrStick or above the player's level
            // stays empty.
            if (iarrstick + i < ShareNetWork.arrStick.Count && ShareNetWork.player.getLevel() >= ShareNetWork.arrStick[iarrstick + i].level)
            {
                GameObject itemstick = null;
                if (i == 0)
                {
                    itemstick = (GameObject)Instantiate(itemstick1);
                }
                else
                {
                    itemstick = (GameObject)Instantiate(itemstick2);
                }
                if (itemstick == null)
                    break;
                itemstick.transform.parent = StickGrid.transform;
                itemstick.transform.localScale = new Vector3(1, 1, 1);
                if (i == 0)
                    itemstick.transform.localPosition = new Vector3(0, -123f, 0);
                else
                    itemstick.transform.localPosition = new Vector3(0, -215f, 0);
                arrItemStick.Add(itemstick);
                itemstick.transform.Find("tvname").gameObject.GetComponent<UILabel>().text = ShareNetWork.arrStick[iarrstick + i].name;
                // 100 means full price, and a matching sale id lowers it to 100 - isale. Example:
                // isale 30 and money 1000 give moneysale 1000 * 70 / 100 = 700, using integer
                // division.
                int isaletientaming = 100;
                // kiem tra giam gia
                for (int j = 0; j < arrSaleID.Count; j++)
                {
                    if (ShareNetWork.arrStick[iarrstick + i].id == Convert.ToInt16(arrSaleID[j] as string))
                    {
                        isaletientaming = 100 - isale;
                        
                    }
                }
                // When discounted, the sale badge, the old price and its strike sprite are shown,
                // and the old-price icon switches to 'kcuong' for jewel-priced sticks.
                if (isaletientaming < 100)
                {
                    itemstick.transform.Find("ssale").gameObject.SetActive(true);
                    itemstick.transform.Find("smoneyold").gameObject.SetActive(true);
                    if(ShareNetWork.arrStick[iarrstick+i].jewel>0)
                        itemstick.transform.Find("smoneyold").gameObject.GetComponent<UISprite>().spriteName = "kcuong";
                    itemstick.transform.Find("tvmoneyold").gameObject.SetActive(true);
                    itemstick.transform.Find("sgach").gameObject.SetActive(true);
                }
                // The money price takes precedence when both are positive; only the matching sale
                // field is rewritten, so the other keeps whatever it held before.
                if (ShareNetWork.arrStick[iarrstick + i].money > 0)
                {
                    itemstick.transform.Find("tvmoneyold").gameObject.GetComponent<UILabel>().text = "" + ShareNetWork.arrStick[iarrstick + i].money;
                    ShareNetWork.arrStick[iarrstick + i].moneysale = ShareNetWork.arrStick[iarrstick + i].money * isaletientaming / 100;
                    itemstick.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = "" + ShareNetWork.arrStick[iarrstick + i].moneysale;
                }
                else if (ShareNetWork.arrStick[iarrstick + i].jewel > 0)
                {
                    itemstick.transform.Find("tvmoneyold").gameObject.GetComponent<UILabel>().text = "" + ShareNetWork.arrStick[iarrstick + i].jewel;
                    ShareNetWork.arrStick[iarrstick + i].jewelsale = ShareNetWork.arrStick[iarrstick + i].jewel * isaletientaming / 100;
                    itemstick.transform.Find("schip").gameObject.GetComponent<UISprite>().spriteName = "kcuong";
                    itemstick.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = "" + ShareNetWork.arrStick[iarrstick + i].jewelsale;
                }
                else
                {
                    itemstick.transform.Find("schip").gameObject.SetActive(false);
                    itemstick.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = "";
                }
                // Rating bars: the first sucmanh, duongdan and doxoay sprites, named with suffixes
                // 1, 2 and so on, switch to 'on'; the rest keep their prefab sprite.
                for (int j = 0; j < ShareNetWork.arrStick[iarrstick + i].sucmanh; j++)
                {
                    itemstick.transform.Find("ssucmanh" + (j + 1)).gameObject.GetComponent<UISprite>().spriteName = "on";
                }
                for (int j = 0; j < ShareNetWork.arrStick[iarrstick + i].duongdan; j++)
                {
                    itemstick.transform.Find("sduongdan" + (j + 1)).gameObject.GetComponent<UISprite>().spriteName = "on";
                }
                for (int j = 0; j < ShareNetWork.arrStick[iarrstick + i].doxoay; j++)
                {
                    itemstick.transform.Find("sdoxoay" + (j + 1)).gameObject.GetComponent<UISprite>().spriteName = "on";
                }
                itemstick.transform.Find("simage").gameObject.GetComponent<UISprite>().spriteName = ShareNetWork.arrStick[iarrstick+i].image;
                GameObject g = itemstick.transform.Find("sbuy").gameObject;
                // This is string concatenation, not addition: iarrstick 2 and i 1 give 'buy21'.
                g.name = "buy" + iarrstick + i;
                // Same shopstick lookup as callbuystick, used here to pick the button sprite:
                // 'dung' for flag 1, 'sd' for any other flag, and the prefab sprite when the id is
                // absent or parsing fails.
                try
                {
                    for (int s = 0; s < ShareNetWork.player.shopstick.Split(':').Length; s++)
                    {
                        if (Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[s].Split('&')[0]) == ShareNetWork.arrStick[iarrstick + i].id)
                        {
                            if (Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[s].Split('&')[1]) == 1)
                            {
                                g.GetComponent<UISprite>().spriteName = "dung";
                            }
                            else
                            {
                                g.GetComponent<UISprite>().spriteName = "sd";
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                }
            }
        }
    }
    /// <summary>
    /// Listener callback for a money result. It only updates player state and flags, and Update
    /// redraws and shows the message later. For another nick, only table.sale.idstick changes; both
    /// branches set isdoistick for the game play.
    /// </summary>
    public virtual void donebuystick(string nick, int idstick, long money, string shopstick, string mess)
    {
        if (nick.Equals(ShareNetWork.player.table.you.nick))
        {
            ismuathanhcong = true;
            ShareNetWork.player.moneys -= money;
            ShareNetWork.player.shopstick = shopstick;
            ShareNetWork.player.idstick = idstick;
            ShareNetWork.player.table.you.idstick = idstick;
            messmuathanhcong = mess;
        }
        else
        {
            ShareNetWork.player.table.sale.idstick = idstick;
        }
        OfflineVirUserEightBallClientGamePlay.isdoistick = true;

    }


    /// <summary>
    /// Jewel version of donebuystick; it is identical except that it subtracts from player.jewel.
    /// </summary>
    public virtual void donebuystickbyjewel(string nick, int idstick, long jewel, string shopstick, string mess)
    {
        if (nick.Equals(ShareNetWork.player.table.you.nick))
        {
            ismuathanhcong = true;
            ShareNetWork.player.jewel -= jewel;
            ShareNetWork.player.shopstick = shopstick;
            ShareNetWork.player.idstick = idstick;
            ShareNetWork.player.table.you.idstick = idstick;
            messmuathanhcong = mess;
        }
        else
        {
            ShareNetWork.player.table.sale.idstick = idstick;
        }
        OfflineVirUserEightBallClientGamePlay.isdoistick = true;

    }


    /// <summary>
    /// Stores the text for Update's ismualoi branch, which shows it in the popup.
    /// </summary>
    public virtual void exceptionbuystick(string mess)
    {
        ismualoi = true;
        messmualoi = mess;
    }
    /// <summary>
    /// Result of the id-only request; no currency changes here, and for our own nick Update's
    /// issudungthanhcong branch redraws the shop.
    /// </summary>
    public virtual void doneusingstick(string nick, int idstick, string shopstick)
    {
        if (nick.Equals(ShareNetWork.player.table.you.nick))
        {
            issudungthanhcong = true;
            ShareNetWork.player.idstick = idstick;
            ShareNetWork.player.table.you.idstick = idstick;
            ShareNetWork.player.shopstick = shopstick;
        }
        else
        {
            ShareNetWork.player.table.sale.idstick = idstick;
        }
        OfflineVirUserEightBallClientGamePlay.isdoistick = true;

    }
    /// <summary>
    /// Flips ShareNetWork.isMusic and saves it under 'settingmusic' as '0' or '1'; the sprites and
    /// slider position match those Start uses.
    /// </summary>
    public void CallSound()
    {
        if (ShareNetWork.isMusic)
        {
            ButtonMusic.GetComponent<UISprite>().spriteName = "rung_un";
            sVolume.GetComponent<UISprite>().spriteName = "sound_off";
            sStreem.transform.position = spivotvolumeoff.transform.position;
            PlayerPrefs.SetString("settingmusic", "0");
            ShareNetWork.isMusic = false;
        }
        else
        {
            ButtonMusic.GetComponent<UISprite>().spriteName = "rung";
            sVolume.GetComponent<UISprite>().spriteName = "sound";
            sStreem.transform.position = spivotvolumeon.transform.position;
            PlayerPrefs.SetString("settingmusic", "1");
            ShareNetWork.isMusic = true;
        }
    }
    /// <summary>
    /// Opens the dialog as window 3 and disables the menu's collider until callclosediaog enables
    /// it again.
    /// </summary>
    public void CallBack()
    {
        sMenu.GetComponent<BoxCollider>().enabled = false;
        sDialog.SetActive(true);
        WindownControl.setwinclose(3);
        WindownControl.setonwinflag(3);
    }
    /// <summary>
    /// Ignored once the game is finished. Otherwise it sends message 75 with byte 0, starts
    /// Update's 35 second timeout if it is not already running, and closes the dialog.
    /// </summary>
    public void CallQuit()
    {
        if (OfflineVirUserEightBallClientGamePlay.isfinished)
            return;
        isreconnectdi = true;
        if (last_timebackgame == -1f)
            last_timebackgame = Time.time;
        Message m = new Message((byte)75);
        myIO.writeInt(ShareNetWork.player.userid, m);
        myIO.writeByte(0, m);
        ShareNetWork.session.sendMessageUDP(m, 1);
        callclosediaog(true);
    }
    /// <summary>
    /// Run from Update when the static isxinthua flag is raised. Queues VN.ketthucthoigiantong in
    /// the game's message list, sets ShareNetWork.thuadohetthoigiantong, and sends the same message
    /// 75 with byte 0 as CallQuit without touching the dialog.
    /// </summary>
    public void XinThua()
    {
        if (OfflineVirUserEightBallClientGamePlay.isfinished)
            return;
        OfflineVirUserEightBallClientGamePlay.arraymes.Add(VN.ketthucthoigiantong);
        ShareNetWork.thuadohetthoigiantong = true;
        isreconnectdi = true;
        if (last_timebackgame == -1f)
            last_timebackgame = Time.time;
        Message m = new Message((byte)75);
        myIO.writeInt(ShareNetWork.player.userid, m);
        myIO.writeByte(0, m);
        ShareNetWork.session.sendMessageUDP(m, 1);
    }
    /// <summary>
    /// Like XinThua, but queues VN.thangdothoigiantong, leaves thuadohetthoigiantong unchanged and
    /// writes 10 instead of 0.
    /// </summary>
    public void XinThang()
    {
        if (OfflineVirUserEightBallClientGamePlay.isfinished)
            return;
        OfflineVirUserEightBallClientGamePlay.arraymes.Add(VN.thangdothoigiantong);
        isreconnectdi = true;
        if (last_timebackgame == -1f)
            last_timebackgame = Time.time;
        Message m = new Message((byte)75);
        myIO.writeInt(ShareNetWork.player.userid, m);
        int moi = 10;
        myIO.writeByte(moi, m);
        ShareNetWork.session.sendMessageUDP(m, 1);
    }
    public void CallCloseDiaog()
    {
        callclosediaog(true);
    }
    /// <summary>
    /// Counterpart of CallBack; b false skips setoffwinflag, as when Update handles
    /// WindownControl.isclosedialogquit.
    /// </summary>
    public void callclosediaog(bool b)
    {
        sMenu.GetComponent<BoxCollider>().enabled = true;
        if(b)
            WindownControl.setoffwinflag();
        sDialog.SetActive(false);
    }
}
