/*
 * Runs the end-of-match screen for a two-seat table. When table.tattay is false it runs a
 * countdown into the next match instead. Start credits winnings, builds the share caption and
 * text, and starts either a 20-second auto-return timer or the countdown, while OnEnable fills in
 * names, levels, VIP stars and avatars and starts the chip animation toward the winner. The
 * network listener methods only store values and raise flags, and Update reads and clears them,
 * applying the UI changes. After the add-friend block, each branch Update handles returns, so
 * later flags wait for a later frame. Buttons send UDP messages through the shared
 * ShareNetWork.session, and most state is shared through the static ShareNetWork and ShareNative
 * classes.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;

public class GameOverTatTay : MonoBehaviour, noreplayListener, startgameListener, levelupListener, chatListener, profilegameplayListener, addfriendListener
{
    /// <summary>
    /// Camera for the main result view; CallInfoOther and CallInfoYou swap it with
    /// camGameoverTatTayInfo, and CallCloseDialogViewPlayer swaps them back.
    /// </summary>
    public GameObject camGameoverTatTay;
    public GameObject camGameoverTatTayInfo;
    public GameObject sTotalMoney;
    public GameObject sLogoPublic;

    public GameObject tvmyJewel;
    public GameObject tvratio;
    public GameObject tvwaitstartgame;

    public GameObject sBack;


    /// <summary>
    /// Win marker placed at pivot01 when iwin is 0 and at pivot02 otherwise.
    /// </summary>
    public GameObject sWin;
    public GameObject pivot01;
    public GameObject pivot02;
    public GameObject particle01;
    public GameObject paticle02;

    public GameObject iconMessage;
    public GameObject saddfriendbottom;
    /// <summary>
    /// The six chip objects fly from the pot to the winner's avatar in CallWin; only totalchip6's
    /// tween carries the completion callback.
    /// </summary>
    public GameObject totalchip1;
    public GameObject totalchip2;
    public GameObject totalchip3;
    public GameObject totalchip4;
    public GameObject totalchip5;
    public GameObject totalchip6;
    public GameObject tvtotalchip;
    public GameObject AvatarYou;
    public GameObject AvatarOther;
    public GameObject tvmyMoney;
    public GameObject sTotal;

    /// <summary>
    /// Bottom bar that OnEnable moves to pivotaddfriend, or to pivotnoaddfriend when the opponent
    /// is already a friend and the add button is hidden.
    /// </summary>
    public GameObject sButtomGameOver;
    public GameObject pivotnoaddfriend;
    public GameObject pivotaddfriend;


    public GameObject sFrameChat;

    public GameObject FrameGameOver;
    public GameObject TopLogoGameOver;
    public GameObject TopMenuLogo;
    public GameObject FrameMenu;
    public GameObject ScrollMenu;
    public GameObject TopTotalMoney;
    public GameObject Bottom;

    public GameObject tvtitledialoglevelup;
    public GameObject sDialogLevelup;

    public GameObject MessYou;
    public GameObject tvMessYou;
    public GameObject MessOther;
    public GameObject tvMessOther;

    /// <summary>
    /// Set when CallWaitStartGame finishes; Update clears it and loads GamePlayScene.
    /// </summary>
    private bool isreadynewgame;
    private bool isstartgame;
    /// <summary>
    /// Set by CallBack; together with last_timebackgame it makes Update drop the UDP session 5
    /// seconds after the first CallBack.
    /// </summary>
    private bool isreconnectdi;
    /// <summary>
    /// Flags written by listener callbacks and consumed in Update; OnEnable clears them each time
    /// the screen is shown.
    /// </summary>
    private bool isnoreplay;
    private bool issendroiban;
    private bool islencaproikia;
    private bool iskhonglencapdau;
    private bool isshowdialoglevelup;

    /// <summary>
    /// All three timers hold -1 when idle, and Update only checks them while they are above 0.
    /// </summary>
    private float last_timebackgame;
    /// <summary>
    /// Set in Start on the result branch; Update calls CallBack once it is more than 20 seconds
    /// old.
    /// </summary>
    private float last_overtime;
    /// <summary>
    /// Set when the countdown ends; if the scene is still here more than 10 seconds later, Update
    /// drops the UDP session.
    /// </summary>
    private float last_timechoitieptattay;

    public GameObject youLevel;
    public GameObject youName;

    public GameObject otherLevel;
    public GameObject otherName;

    public GameObject staryou;
    public GameObject starother;

    public GameObject FrameInfo;

    public GameObject saddfriend;

    public GameObject sstarinfo;
    public GameObject sProAvatar;
    public GameObject tvname;
    public GameObject tvlevel;
    public GameObject tvachi;

    public GameObject sproStick;

    public GameObject moneymax;
    public GameObject chipmoneymax;
    public GameObject moneyearn;
    public GameObject chipmoneyearn;
    public GameObject moneywin;
    public GameObject chipmoneywin;
    public GameObject totalball;
    public GameObject win;
    public GameObject wintour;
    public GameObject tilethang;
    public GameObject winconsec;

    public GameObject shuyhieuvietnam;
    public GameObject shuyhieuchina;
    public GameObject shuyhieuindia;
    public GameObject shuyhieugerman;
    public GameObject shuyhieuamerica;

    public GameObject tvnumhuyhieuvietnam;
    public GameObject tvnumhuyhieuchina;
    public GameObject tvnumhuyhieuindia;
    public GameObject tvnumhuyhieugerman;
    public GameObject tvnumhuyhieuamerica;

    /// <summary>
    /// Star1 to Star6 match ShareNetWork.getVip results 0 to 5 for the in-scene star sprites.
    /// </summary>
    public Sprite Star1;
    public Sprite Star2;
    public Sprite Star3;
    public Sprite Star4;
    public Sprite Star5;
    public Sprite Star6;
    public Sprite sQuest;

    /// <summary>
    /// Nick received by donenoreplay; Update compares it with the local player's nick.
    /// </summary>
    private string nicknoreplay;
    /// <summary>
    /// Caption and description built in Start and passed to the Twitter and Facebook share calls.
    /// </summary>
    private string cap;
    private string des;

    private bool ismessyou;
    private bool ismessother;

    private bool isshowdialogprofile;

    /// <summary>
    /// Static, so the chat-open state is shared by every instance; Start and CallCloseMessageChat
    /// reset it.
    /// </summary>
    public static bool isshowchat;

    private string messyou;
    private string messother;

    /// <summary>
    /// Profile snapshot written by doneprofile and drawn by Update when isviewprofile is set;
    /// useridview decides whether the local player's or the opponent's name, avatar and stick are
    /// shown.
    /// </summary>
    private int useridview;

    private long nummoneymax;
    private long nummoneyearn;
    private long numbestmoney;
    private long numtotalball;
    private long numachievement;
    private long vip;
    private int numwin;
    private int numtotal;
    private int numwinconsec;
    private int numwintour;
    private int numtotaltour;
    private int numdanhhieuvietnam;
    private int numdanhhieuchina;
    private int numdanhhieuindia;
    private int numdanhhieugerman;
    private int numdanhhieuamerica;
    private bool isviewprofile;

    private bool isaddfriend;
    private string messaddfriend;
    // Use this for initialization
    void Start()
    {
        // Queues a sound id on ListAudio.numsound; this class only appends ids and never plays
        // them itself.
        ListAudio.numsound.Add("10");

        ListAudio.volumebackground = 0.1f;
        // getVip is evaluated again in each branch; a result of 0 to 5 picks Star1 to Star6, for
        // example 3 gives Star4, and any other result leaves the sprite set in the scene.
        if (ShareNetWork.getVip(ShareNetWork.player.vip) == 0)
        {
            staryou.GetComponent<SpriteRenderer>().sprite = Star1;
        }
        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 1)
        {
            staryou.GetComponent<SpriteRenderer>().sprite = Star2;
        }
        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 2)
        {
            staryou.GetComponent<SpriteRenderer>().sprite = Star3;
        }
        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 3)
        {
            staryou.GetComponent<SpriteRenderer>().sprite = Star4;
        }
        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 4)
        {
            staryou.GetComponent<SpriteRenderer>().sprite = Star5;
        }
        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 5)
        {
            staryou.GetComponent<SpriteRenderer>().sprite = Star6;
        }
        // Start runs once per component, while OnEnable resets a different set of flags on every
        // activation.
        isreadynewgame = false;
        isstartgame = false;
        isreconnectdi = false;
        issendroiban = false;
        isshowdialogprofile = false;
        ismessyou = ismessother = isshowchat = false;

        // -1 marks every timer as idle, which also lets CallBack detect its first call through
        // last_timebackgame.
        last_timebackgame = -1f;
        last_overtime = -1f;
        last_timechoitieptattay = -1f;
        sLogoPublic.SetActive(false);
        sTotalMoney.SetActive(true);
        // Shows the two values iwintattay1 and iwintattay2 as "a : b".
        tvratio.GetComponent<UILabel>().text = ShareNetWork.player.table.iwintattay1 + " : " + ShareNetWork.player.table.iwintattay2;
        // With tattay set, the screen shows a finished match; otherwise it only counts down to the
        // next one.
        if (ShareNetWork.player.table.tattay)
        {
            // When iwin is 0 the pot is added to the local balance here. OnEnable runs before
            // Start on first activation in Unity, so the money label first shows the old balance,
            // and completeWinChip shows the new one once the chips land.
            if (ShareNetWork.player.table.iwin == 0)
            {
                ListAudio.numsound.Add("1");
                ShareNetWork.player.moneys += ShareNetWork.player.table.money;
            }
            else
            {
                ListAudio.numsound.Add("5");
            }


            // The caption always names the winner first. Example: the local player sits at
            // Listlayer[1] and iwin is 0, so Listlayer[1] is named first and credited with
            // table.money in des. The code reads both seats, so Listlayer must hold at least two
            // entries.
            if (ShareNetWork.player.table.iwin == 0)
            {
                if (ShareNetWork.player.table.Listlayer[0].nick.Equals(ShareNetWork.player.nick))
                {
                    cap = ShareNetWork.player.table.Listlayer[0].name + VN.thang2daucach + ShareNetWork.player.table.Listlayer[1].name;
                    des = VN.trandautattay + ShareNetWork.player.table.Listlayer[0].name + VN.dathangduoc + ShareNetWork.player.table.money + " Gold";
                }
                else
                {
                    cap = ShareNetWork.player.table.Listlayer[1].name + VN.thang2daucach + ShareNetWork.player.table.Listlayer[0].name;
                    des = VN.trandautattay + ShareNetWork.player.table.Listlayer[1].name + VN.dathangduoc + ShareNetWork.player.table.money + " Gold";
                }
            }
            else
            {
                if (ShareNetWork.player.table.Listlayer[0].nick.Equals(ShareNetWork.player.nick))
                {
                    cap = ShareNetWork.player.table.Listlayer[1].name + VN.thang2daucach + ShareNetWork.player.table.Listlayer[0].name;
                    des = VN.trandautattay + ShareNetWork.player.table.Listlayer[1].name + VN.dathangduoc + ShareNetWork.player.table.money + " Gold";
                }
                else
                {
                    cap = ShareNetWork.player.table.Listlayer[0].name + VN.thang2daucach + ShareNetWork.player.table.Listlayer[1].name;
                    des = VN.trandautattay + ShareNetWork.player.table.Listlayer[0].name + VN.dathangduoc + ShareNetWork.player.table.money + " Gold";
                }
            }
            // Starts the 20-second window after which Update calls CallBack automatically.
            last_overtime = Time.time;
            tvwaitstartgame.SetActive(false);
            particle01.SetActive(true);
            paticle02.SetActive(true);
            sBack.SetActive(true);
        }
        else
        {
            sBack.SetActive(false);
            // No result to show, so the 6-second countdown coroutine drives the move to the next
            // match.
            StartCoroutine(CallWaitStartGame());
        }

        // Registers this component as the chat, no-replay and start-game listener on the shared
        // messenger; their callbacks only set fields that Update reads.
        ShareNetWork.session.itsMessenger.setChatListener(this);
        ShareNetWork.session.itsMessenger.setNoreplayListener(this);
        ShareNetWork.session.itsMessenger.setStartGameListener(this);
    }

    void OnEnable()
    {
        camGameoverTatTay.SetActive(true);

        ShareNetWork.isshowdialogpublic = false;
        // The add-friend button is shown by default and hidden only when a friend's nick equals
        // the opponent's nick (table.sale.nick); a null friend list keeps the default.
        saddfriendbottom.SetActive(true);
        sButtomGameOver.transform.position = pivotaddfriend.transform.position;
        if (ShareNetWork.player.vFriends != null)
        {
            for (int i = 0; i < ShareNetWork.player.vFriends.Count; i++)
            {
                if (ShareNetWork.player.vFriends[i].nick.Equals(ShareNetWork.player.table.sale.nick))
                {
                    sButtomGameOver.transform.position = pivotnoaddfriend.transform.position;
                    saddfriendbottom.SetActive(false);
                    break;
                }
            }
        }

        // Clears the per-showing flags so stale level-up or no-replay events from an earlier
        // showing are not acted on.
        isnoreplay = islencaproikia = iskhonglencapdau = false;
        isshowdialoglevelup = false;
        // Publishes this screen's state into shared ShareNetWork statics that other code reads;
        // the values are used as given.
        ShareNetWork.iApps = 11;
        ShareNetWork.isdangogameovertattay = true;
        ShareNetWork.guigoitin5roi = false;
        ShareNetWork.startgamenum = -1;
        ShareNetWork.laydulieubandau = false;
        ShareNetWork.iGameOver = 5;
        // Labels take the current balance, jewels and pot; on first activation this happens before
        // Start adds any winnings.
        tvmyMoney.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
        tvmyJewel.GetComponent<UILabel>().text = "" + ShareNetWork.player.jewel;
        tvtotalchip.GetComponent<UILabel>().text = "" + ShareNetWork.player.table.money;



        youLevel.GetComponent<TextMesh>().text = "" + ShareNetWork.player.getLevel();
        youName.GetComponent<TextMesh>().text = ShareNetWork.thugonten(ShareNetWork.player.name);
        // A cached local avatar texture is reused first; otherwise a download starts only when
        // login is 0, and other login values keep the scene's sprite.
        if (ShareNative.textFb2 != null)
        {
            GetTextureSpriteRenderer(AvatarYou, ShareNative.textFb2);
        }
        else if (ShareNetWork.player.login == 0)
        {
            StartCoroutine(GetTextureYou(ShareNetWork.player.nick, AvatarYou));
        }

        // Scans both seats and fills the opponent panel from the first seat whose nick differs
        // from the local one, then stops; if both seats match, the panel is left unchanged.
        for (int i = 0; i < 2; i++)
        {
            if (!ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick))
            {
                if (ShareNetWork.getVip(ShareNetWork.player.table.Listlayer[i].vip) == 0)
                {
                    starother.GetComponent<SpriteRenderer>().sprite = Star1;
                }
                else if (ShareNetWork.getVip(ShareNetWork.player.table.Listlayer[i].vip) == 1)
                {
                    starother.GetComponent<SpriteRenderer>().sprite = Star2;
                }
                else if (ShareNetWork.getVip(ShareNetWork.player.table.Listlayer[i].vip) == 2)
                {
                    starother.GetComponent<SpriteRenderer>().sprite = Star3;
                }
                else if (ShareNetWork.getVip(ShareNetWork.player.table.Listlayer[i].vip) == 3)
                {
                    starother.GetComponent<SpriteRenderer>().sprite = Star4;
                }
                else if (ShareNetWork.getVip(ShareNetWork.player.table.Listlayer[i].vip) == 4)
                {
                    starother.GetComponent<SpriteRenderer>().sprite = Star5;
                }
                else if (ShareNetWork.getVip(ShareNetWork.player.table.Listlayer[i].vip) == 5)
                {
                    starother.GetComponent<SpriteRenderer>().sprite = Star6;
                }

                otherLevel.GetComponent<TextMesh>().text = "" + ShareNetWork.player.table.Listlayer[i].getLevelOther();
                otherName.GetComponent<TextMesh>().text = ShareNetWork.thugonten(ShareNetWork.player.table.Listlayer[i].name);
                // Login 0 uses the cached textFbOther or downloads the picture, while any other
                // login value shows the sQuest placeholder.
                if (ShareNetWork.player.table.Listlayer[i].login == 0)
                {
                    if (ShareNative.textFbOther != null)
                    {
                        GetTextureSpriteRenderer(AvatarOther, ShareNative.textFbOther);
                    }
                    else
                    {
                        StartCoroutine(GetTextureOther(ShareNetWork.player.table.Listlayer[i].nick, AvatarOther));
                    }
                }
                else
                {
                    AvatarOther.GetComponent<SpriteRenderer>().sprite = sQuest;
                }
                break;
            }
        }
        // Only a finished match animates: sWin is placed on the winner's side and CallWin moves
        // the chips to that avatar.
        if (ShareNetWork.player.table.tattay)
        {
            sWin.SetActive(true);
            if (ShareNetWork.player.table.iwin == 0)
            {
                sWin.transform.position = pivot01.transform.position;
                StartCoroutine(CallWin(true));
            }
            else
            {
                sWin.transform.position = pivot02.transform.position;
                StartCoroutine(CallWin(false));
            }
        }
    }

    void OnDisable()
    {
        // Publishes the scene id used by shared code and turns off both cameras. The null checks
        // also cover destroyed objects, which Unity's overloaded equality reports as null.
        ShareNetWork.icurrscene = 20;
        if (camGameoverTatTay != null)
        {
            camGameoverTatTay.SetActive(false);
        }
        if (camGameoverTatTayInfo != null)
        {
            camGameoverTatTayInfo.SetActive(false);
        }
        // Resets the message icon to its base sprite at 16 by 25.
        iconMessage.GetComponent<UISprite>().spriteName = "s_tb";
        iconMessage.GetComponent<UISprite>().SetDimensions(16, 25);
    }

    /// <summary>
    /// Downloads a 145 by 145 profile picture for uid, which callers pass as a nick, and caches it
    /// in ShareNative.textFbOther so later views skip the download. It targets a UI2DSprite when
    /// the object has one and a SpriteRenderer otherwise.
    /// </summary>
    IEnumerator GetTextureOther(string uid, GameObject avatar)
    {
        WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
        // Suspends until the WWW request finishes; the texture is then filled from the response.
        yield return url;
        ShareNative.textFbOther = new Texture2D(145, 145, TextureFormat.DXT1, false);
        url.LoadImageIntoTexture(ShareNative.textFbOther);
        if (avatar.GetComponent<UI2DSprite>() != null)
        {
            GetTextureUI2DSprite(avatar, ShareNative.textFbOther);
            yield break;
        }
        SpriteRenderer spriter = avatar.GetComponent<SpriteRenderer>();
        // The new sprite reuses the rect of the current sprite, so the SpriteRenderer must already
        // hold a sprite.
        spriter.sprite = Sprite.Create(ShareNative.textFbOther, spriter.sprite.rect, new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Same flow as GetTextureOther, but it caches into ShareNative.textFb2, which OnEnable and the
    /// profile view reuse for the local player.
    /// </summary>
    IEnumerator GetTextureYou(string uid, GameObject avatar)
    {
        WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
        yield return url;
        ShareNative.textFb2 = new Texture2D(145, 145, TextureFormat.DXT1, false);
        url.LoadImageIntoTexture(ShareNative.textFb2);
        if (avatar.GetComponent<UI2DSprite>() != null)
        {
            GetTextureUI2DSprite(avatar, ShareNative.textFb2);
            yield break;
        }
        SpriteRenderer spriter = avatar.GetComponent<SpriteRenderer>();
        spriter.sprite = Sprite.Create(ShareNative.textFb2, spriter.sprite.rect, new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Rebuilds the UI2DSprite's sprite from t using the old sprite's rect and a centered pivot, so
    /// sprite2D must already be set.
    /// </summary>
    void GetTextureUI2DSprite(GameObject a, Texture2D t)
    {

        UI2DSprite sp2d = a.GetComponent<UI2DSprite>();
        sp2d.sprite2D = Sprite.Create(t, sp2d.sprite2D.rect, new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Same as GetTextureUI2DSprite but for a SpriteRenderer; its current sprite supplies the rect.
    /// </summary>
    void GetTextureSpriteRenderer(GameObject a, Texture2D t)
    {

        SpriteRenderer sp2d = a.GetComponent<SpriteRenderer>();
        sp2d.sprite = Sprite.Create(t, sp2d.sprite.rect, new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Waits 2.5 seconds, clears and hides the pot label, then moves the six chips over 2 seconds
    /// to fixed offsets around AvatarYou when p is true or AvatarOther when it is false.
    /// </summary>
    IEnumerator CallWin(bool p)
    {
        yield return new WaitForSeconds(2.5f);
        tvtotalchip.GetComponent<UILabel>().text = "0";
        tvtotalchip.SetActive(false);
        if (p)
        {
            iTween.MoveTo(totalchip1, new Vector3(AvatarYou.transform.position.x - 0.2f, AvatarYou.transform.position.y - 0.5f, AvatarYou.transform.position.z), 2.0f);
            iTween.MoveTo(totalchip2, new Vector3(AvatarYou.transform.position.x - 0.15f, AvatarYou.transform.position.y - 0.21f, AvatarYou.transform.position.z), 2.0f);
            iTween.MoveTo(totalchip3, new Vector3(AvatarYou.transform.position.x, AvatarYou.transform.position.y - 0.1f, AvatarYou.transform.position.z), 2.0f);
            iTween.MoveTo(totalchip4, new Vector3(AvatarYou.transform.position.x + 0.2f, AvatarYou.transform.position.y - 0.38f, AvatarYou.transform.position.z), 2.0f);
            iTween.MoveTo(totalchip5, new Vector3(AvatarYou.transform.position.x + 0.25f, AvatarYou.transform.position.y - 0.15f, AvatarYou.transform.position.z), 2.0f);
            // Only this tween has an oncomplete callback, so completeWinChip runs once when this
            // chip lands; it sets x and y only, leaving z unchanged.
            iTween.MoveTo(totalchip6, iTween.Hash("x", AvatarYou.transform.position.x + 0.3f, "y", AvatarYou.transform.position.y - 0.21f, "time", 2.0f, "oncomplete", "completeWinChip", "onCompleteTarget", gameObject));
        }
        else
        {
            iTween.MoveTo(totalchip1, new Vector3(AvatarOther.transform.position.x - 0.2f, AvatarOther.transform.position.y - 0.5f, AvatarOther.transform.position.z), 2.0f);
            iTween.MoveTo(totalchip2, new Vector3(AvatarOther.transform.position.x - 0.15f, AvatarOther.transform.position.y - 0.21f, AvatarOther.transform.position.z), 2.0f);
            iTween.MoveTo(totalchip3, new Vector3(AvatarOther.transform.position.x, AvatarOther.transform.position.y - 0.1f, AvatarOther.transform.position.z), 2.0f);
            iTween.MoveTo(totalchip4, new Vector3(AvatarOther.transform.position.x + 0.2f, AvatarOther.transform.position.y - 0.38f, AvatarOther.transform.position.z), 2.0f);
            iTween.MoveTo(totalchip5, new Vector3(AvatarOther.transform.position.x + 0.25f, AvatarOther.transform.position.y - 0.15f, AvatarOther.transform.position.z), 2.0f);
            iTween.MoveTo(totalchip6, iTween.Hash("x", AvatarOther.transform.position.x + 0.3f, "y", AvatarOther.transform.position.y - 0.21f, "time", 2.0f, "oncomplete", "completeWinChip", "onCompleteTarget", gameObject));
        }
    }

    /// <summary>
    /// Hides all six chips, refreshes the money label with the balance Start credited, and then
    /// sets iwin to -1.
    /// </summary>
    void completeWinChip()
    {
        totalchip1.SetActive(false);
        totalchip2.SetActive(false);
        totalchip3.SetActive(false);
        totalchip4.SetActive(false);
        totalchip5.SetActive(false);
        totalchip6.SetActive(false);
        if (ShareNetWork.player.table.iwin == 0)
        {
            tvmyMoney.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
        }
        // After this point, a later iskhonglencapdau event in Update takes the non-zero branch of
        // its iwin check.
        ShareNetWork.player.table.iwin = -1;
        StartCoroutine(setFalseTotal());
    }

    /// <summary>
    /// Toggles the quick-chat frame; closing it goes through CallCloseMessageChat, which clears the
    /// static flag again.
    /// </summary>
    public void CallChat()
    {

        if (!isshowchat)
        {
            isshowchat = true;
            sFrameChat.SetActive(true);
        }
        else
        {
            isshowchat = false;
            CallCloseMessageChat();
        }
    }

    public void CallCloseMessageChat()
    {
        isshowchat = false;
        sFrameChat.SetActive(false);
    }

    /// <summary>
    /// Every quick-chat button sends message 100 with the sender's userid, nick and a phrase index,
    /// here 0, over UDP channel 1 and closes the frame. The following methods differ only in the
    /// index, 1 through 15 in order. Incoming chat reaches the screen through donechatintable.
    /// </summary>
    public void CallHoanHao()
    {
        Message msg = new Message(100);
        myIO.writeInt(ShareNetWork.player.userid, msg);
        myIO.writeString(ShareNetWork.player.nick, msg);
        myIO.writeInt(0, msg);
        ShareNetWork.session.sendMessageUDP(msg, 1);
        sFrameChat.SetActive(false);
    }
    public void CallDuongCodep()
    {
        Message msg = new Message(100);
        myIO.writeInt(ShareNetWork.player.userid, msg);
        myIO.writeString(ShareNetWork.player.nick, msg);
        myIO.writeInt(1, msg);
        ShareNetWork.session.sendMessageUDP(msg, 1);
        sFrameChat.SetActive(false);
    }
    public void CallChoiTotDay()
    {
        Message msg = new Message(100);
        myIO.writeInt(ShareNetWork.player.userid, msg);
        myIO.writeString(ShareNetWork.player.nick, msg);
        myIO.writeInt(2, msg);
        ShareNetWork.session.sendMessageUDP(msg, 1);
        sFrameChat.SetActive(false);
    }
    public void CallChucMayMan()
    {
        Message msg = new Message(100);
        myIO.writeInt(ShareNetWork.player.userid, msg);
        myIO.writeString(ShareNetWork.player.nick, msg);
        myIO.writeInt(3, msg);
        ShareNetWork.session.sendMessageUDP(msg, 1);
        sFrameChat.SetActive(false);
    }
    public void CallCamonNhieu()
    {
        Message msg = new Message(100);
        myIO.writeInt(ShareNetWork.player.userid, msg);
        myIO.writeString(ShareNetWork.player.nick, msg);
        myIO.writeInt(4, msg);
        ShareNetWork.session.sendMessageUDP(msg, 1);
        sFrameChat.SetActive(false);
    }
    public void CallQuaXuan()
    {
        Message msg = new Message(100);
        myIO.writeInt(ShareNetWork.player.userid, msg);
        myIO.writeString(ShareNetWork.player.nick, msg);
        myIO.writeInt(5, msg);
        ShareNetWork.session.sendMessageUDP(msg, 1);
        sFrameChat.SetActive(false);
    }
    public void CallHetXuan()
    {
        Message msg = new Message(100);
        myIO.writeInt(ShareNetWork.player.userid, msg);
        myIO.writeString(ShareNetWork.player.nick, msg);
        myIO.writeInt(6, msg);
        ShareNetWork.session.sendMessageUDP(msg, 1);
        sFrameChat.SetActive(false);
    }
    public void CallQuaLaCaoThu()
    {
        Message msg = new Message(100);
        myIO.writeInt(ShareNetWork.player.userid, msg);
        myIO.writeString(ShareNetWork.player.nick, msg);
        myIO.writeInt(7, msg);
        ShareNetWork.session.sendMessageUDP(msg, 1);
        sFrameChat.SetActive(false);
    }
    public void CallQuaRua()
    {
        Message msg = new Message(100);
        myIO.writeInt(ShareNetWork.player.userid, msg);
        myIO.writeString(ShareNetWork.player.nick, msg);
        myIO.writeInt(8, msg);
        ShareNetWork.session.sendMessageUDP(msg, 1);
        sFrameChat.SetActive(false);
    }
    public void CallXitRoi()
    {
        Message msg = new Message(100);
        myIO.writeInt(ShareNetWork.player.userid, msg);
        myIO.writeString(ShareNetWork.player.nick, msg);
        myIO.writeInt(9, msg);
        ShareNetWork.session.sendMessageUDP(msg, 1);
        sFrameChat.SetActive(false);
    }
    public void CallGanVao()
    {
        Message msg = new Message(100);
        myIO.writeInt(ShareNetWork.player.userid, msg);
        myIO.writeString(ShareNetWork.player.nick, msg);
        myIO.writeInt(10, msg);
        ShareNetWork.session.sendMessageUDP(msg, 1);
        sFrameChat.SetActive(false);
    }
    public void CallCoLenNao()
    {
        Message msg = new Message(100);
        myIO.writeInt(ShareNetWork.player.userid, msg);
        myIO.writeString(ShareNetWork.player.nick, msg);
        myIO.writeInt(11, msg);
        ShareNetWork.session.sendMessageUDP(msg, 1);
        sFrameChat.SetActive(false);
    }
    public void CallConPhaiCoGang()
    {
        Message msg = new Message(100);
        myIO.writeInt(ShareNetWork.player.userid, msg);
        myIO.writeString(ShareNetWork.player.nick, msg);
        myIO.writeInt(12, msg);
        ShareNetWork.session.sendMessageUDP(msg, 1);
        sFrameChat.SetActive(false);
    }
    public void CallHehe()
    {
        Message msg = new Message(100);
        myIO.writeInt(ShareNetWork.player.userid, msg);
        myIO.writeString(ShareNetWork.player.nick, msg);
        myIO.writeInt(13, msg);
        ShareNetWork.session.sendMessageUDP(msg, 1);
        sFrameChat.SetActive(false);
    }
    public void CallChoiTiep()
    {
        Message msg = new Message(100);
        myIO.writeInt(ShareNetWork.player.userid, msg);
        myIO.writeString(ShareNetWork.player.nick, msg);
        myIO.writeInt(14, msg);
        ShareNetWork.session.sendMessageUDP(msg, 1);
        sFrameChat.SetActive(false);
    }
    public void CallHenLanSau()
    {
        Message msg = new Message(100);
        myIO.writeInt(ShareNetWork.player.userid, msg);
        myIO.writeString(ShareNetWork.player.nick, msg);
        myIO.writeInt(15, msg);
        ShareNetWork.session.sendMessageUDP(msg, 1);
        sFrameChat.SetActive(false);
    }



    /// <summary>
    /// Runs after the chips land: the total panel hides after 0.2 seconds and the bottom bar
    /// appears 0.25 seconds later.
    /// </summary>
    IEnumerator setFalseTotal()
    {
        yield return new WaitForSeconds(0.2f);
        sTotal.SetActive(false);

        yield return new WaitForSeconds(0.25f);
        sButtomGameOver.SetActive(true);
    }

    /// <summary>
    /// When the app is paused, it stores a marker string in ShareNetWork.dstr3 and drops the UDP
    /// session; resuming is not handled here.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            ShareNetWork.dstr3 = "con27";
            ShareNetWork.session.setnullUDP();
        }
    }

    /// <summary>
    /// Shows five one-second countdown labels, then the preparing label for one more second, 6
    /// seconds in total. It then raises isreadynewgame and starts the 10-second timer that Update
    /// checks.
    /// </summary>
    IEnumerator CallWaitStartGame()
    {
        tvwaitstartgame.GetComponent<UILabel>().text = VN.trandaubatdausau5s;
        yield return new WaitForSeconds(1);
        tvwaitstartgame.GetComponent<UILabel>().text = VN.trandaubatdausau4s;
        yield return new WaitForSeconds(1);
        tvwaitstartgame.GetComponent<UILabel>().text = VN.trandaubatdausau3s;
        yield return new WaitForSeconds(1);
        tvwaitstartgame.GetComponent<UILabel>().text = VN.trandaubatdausau2s;
        yield return new WaitForSeconds(1);
        tvwaitstartgame.GetComponent<UILabel>().text = VN.trandaubatdausau1s;
        yield return new WaitForSeconds(1);
        tvwaitstartgame.GetComponent<UILabel>().text = VN.chuanbivaotrandau;
        yield return new WaitForSeconds(1);
        isreadynewgame = true;
        last_timechoitieptattay = Time.time;
    }

    /// <summary>
    /// Shows the local player's chat bubble for 4 seconds. Update starts it by name, so
    /// StopCoroutine with the same string can cancel a running bubble and restart the 4 seconds for
    /// a new message.
    /// </summary>
    IEnumerator CallMessageYou()
    {
        MessYou.SetActive(true);
        tvMessYou.GetComponent<UILabel>().text = messyou;
        yield return new WaitForSeconds(4);
        MessYou.SetActive(false);
        tvMessYou.GetComponent<UILabel>().text = string.Empty;
    }

    /// <summary>
    /// The opponent's version of CallMessageYou, also started and stopped by name from Update.
    /// </summary>
    IEnumerator CallMessageOther()
    {
        MessOther.SetActive(true);
        tvMessOther.GetComponent<UILabel>().text = messother;
        yield return new WaitForSeconds(4);
        MessOther.SetActive(false);
        tvMessOther.GetComponent<UILabel>().text = string.Empty;
    }

    /// <summary>
    /// Opens the opponent's profile only for a finished match. It swaps cameras, resets every field
    /// to placeholders, sends request 94 with the local and opponent user ids, and waits for
    /// doneprofile, which Update then draws.
    /// </summary>
    public void CallInfoOther()
    {
        ListAudio.numsound.Add("3");
        if (!ShareNetWork.player.table.tattay)
        {
            return;
        }

        isshowdialogprofile = true;
        camGameoverTatTayInfo.SetActive(true);
        camGameoverTatTay.SetActive(false);

        sProAvatar.GetComponent<UI2DSprite>().sprite2D = sQuest;
        tvname.GetComponent<UILabel>().text = string.Empty;
        tvlevel.GetComponent<UILabel>().text = "1";
        tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(0);
        sproStick.GetComponent<UISprite>().spriteName = "1";

        totalball.GetComponent<UILabel>().text = string.Empty;
        tilethang.GetComponent<UILabel>().text = string.Empty;
        win.GetComponent<UILabel>().text = string.Empty;
        wintour.GetComponent<UILabel>().text = string.Empty;
        winconsec.GetComponent<UILabel>().text = string.Empty;

        //moneyearn
        moneyearn.GetComponent<TextMesh>().text = "0";
        // Puts the chip icon 0.4 to the right of the text's rendered width. For example, text at x
        // 1.0 with width 0.6 puts the icon at 2.0; Update later uses 0.2 once real values arrive.
        chipmoneyearn.transform.position = new Vector3(moneyearn.transform.position.x + moneyearn.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneyearn.transform.position.y, chipmoneyearn.transform.position.z);
        //moneymax
        moneymax.GetComponent<TextMesh>().text = "0";
        chipmoneymax.transform.position = new Vector3(moneymax.transform.position.x + moneymax.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneymax.transform.position.y, chipmoneymax.transform.position.z);
        //moneywin
        moneywin.GetComponent<TextMesh>().text = "0";
        chipmoneywin.transform.position = new Vector3(moneywin.transform.position.x + moneywin.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneywin.transform.position.y, chipmoneywin.transform.position.z);

        sstarinfo.GetComponent<UISprite>().spriteName = "star";
        shuyhieuvietnam.GetComponent<UISprite>().spriteName = "thanhtich_vietnam_no";
        tvnumhuyhieuvietnam.GetComponent<UILabel>().text = string.Empty;
        shuyhieuchina.GetComponent<UISprite>().spriteName = "thanhtich_china_no";
        tvnumhuyhieuchina.GetComponent<UILabel>().text = string.Empty;
        shuyhieuindia.GetComponent<UISprite>().spriteName = "thanhtich_india_no";
        tvnumhuyhieuindia.GetComponent<UILabel>().text = string.Empty;
        shuyhieugerman.GetComponent<UISprite>().spriteName = "thanhtich_german_no";
        tvnumhuyhieugerman.GetComponent<UILabel>().text = string.Empty;
        shuyhieuamerica.GetComponent<UISprite>().spriteName = "thanhtich_america_no";
        tvnumhuyhieuamerica.GetComponent<UILabel>().text = string.Empty;

        Message m = new Message(94);
        myIO.writeInt(ShareNetWork.player.userid, m);
        myIO.writeInt(ShareNetWork.player.table.sale.userid, m);
        // The listener is registered before the request is sent, so the reply reaches doneprofile
        // on this instance.
        ShareNetWork.session.itsMessenger.setGetProfileGamePlayListener(this);
        ShareNetWork.session.sendMessageUDP(m, 1);
        FrameInfo.SetActive(true);



        // The add-friend button stays hidden unless the friend list exists, the opponent is not
        // the local player, and no friend has the opponent's nick; the early return on a match
        // keeps it hidden.
        saddfriend.SetActive(false);
        if (ShareNetWork.player.vFriends != null)
        {
            if (!ShareNetWork.player.nick.Equals(ShareNetWork.player.table.sale.nick))
            {
                for (int i = 0; i < ShareNetWork.player.vFriends.Count; i++)
                {
                    if (ShareNetWork.player.vFriends[i].nick.Equals(ShareNetWork.player.table.sale.nick))
                    {
                        return;
                    }
                }
                saddfriend.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Closes the profile view and restores the main camera, which lets share and back actions work
    /// again.
    /// </summary>
    public void CallCloseDialogViewPlayer()
    {
        ListAudio.numsound.Add("3");
        isshowdialogprofile = false;
        FrameInfo.SetActive(false);
        camGameoverTatTay.SetActive(true);
        camGameoverTatTayInfo.SetActive(false);
    }

    /// <summary>
    /// Same reset and request as CallInfoOther, but the local userid is sent for both ids, so the
    /// reply describes the local player; the add-friend button is always hidden.
    /// </summary>
    public void CallInfoYou()
    {
        ListAudio.numsound.Add("3");
        if (!ShareNetWork.player.table.tattay)
        {
            return;
        }
        isshowdialogprofile = true;
        camGameoverTatTay.SetActive(false);
        camGameoverTatTayInfo.SetActive(true);

        sProAvatar.GetComponent<UI2DSprite>().sprite2D = sQuest;
        tvname.GetComponent<UILabel>().text = string.Empty;
        tvlevel.GetComponent<UILabel>().text = "1";
        tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(0);
        sproStick.GetComponent<UISprite>().spriteName = "1";

        totalball.GetComponent<UILabel>().text = string.Empty;
        tilethang.GetComponent<UILabel>().text = string.Empty;
        win.GetComponent<UILabel>().text = string.Empty;
        wintour.GetComponent<UILabel>().text = string.Empty;
        winconsec.GetComponent<UILabel>().text = string.Empty;

        //moneyearn
        moneyearn.GetComponent<TextMesh>().text = "0";
        chipmoneyearn.transform.position = new Vector3(moneyearn.transform.position.x + moneyearn.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneyearn.transform.position.y, chipmoneyearn.transform.position.z);
        //moneymax
        moneymax.GetComponent<TextMesh>().text = "0";
        chipmoneymax.transform.position = new Vector3(moneymax.transform.position.x + moneymax.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneymax.transform.position.y, chipmoneymax.transform.position.z);
        //moneywin
        moneywin.GetComponent<TextMesh>().text = "0";
        chipmoneywin.transform.position = new Vector3(moneywin.transform.position.x + moneywin.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneywin.transform.position.y, chipmoneywin.transform.position.z);

        sstarinfo.GetComponent<UISprite>().spriteName = "star";
        shuyhieuvietnam.GetComponent<UISprite>().spriteName = "thanhtich_vietnam_no";
        tvnumhuyhieuvietnam.GetComponent<UILabel>().text = string.Empty;
        shuyhieuchina.GetComponent<UISprite>().spriteName = "thanhtich_china_no";
        tvnumhuyhieuchina.GetComponent<UILabel>().text = string.Empty;
        shuyhieuindia.GetComponent<UISprite>().spriteName = "thanhtich_india_no";
        tvnumhuyhieuindia.GetComponent<UILabel>().text = string.Empty;
        shuyhieugerman.GetComponent<UISprite>().spriteName = "thanhtich_german_no";
        tvnumhuyhieugerman.GetComponent<UILabel>().text = string.Empty;
        shuyhieuamerica.GetComponent<UISprite>().spriteName = "thanhtich_america_no";
        tvnumhuyhieuamerica.GetComponent<UILabel>().text = string.Empty;

        Message m = new Message(94);
        myIO.writeInt(ShareNetWork.player.userid, m);
        myIO.writeInt(ShareNetWork.player.userid, m);
        ShareNetWork.session.itsMessenger.setGetProfileGamePlayListener(this);
        ShareNetWork.session.sendMessageUDP(m, 1);
        FrameInfo.SetActive(true);



        saddfriend.SetActive(false);
    }


    /// <summary>
    /// Toggles friendship with the opponent (table.sale). When the nick is already in the friend
    /// list it sends message 90 with byte 0, otherwise with byte 1; a null list counts as not a
    /// friend. The reply arrives in doneaddfriend.
    /// </summary>
    public void Calladdfriend()
    {
        ListAudio.numsound.Add("3");

        bool flag = false;
        for (int i = 0; ShareNetWork.player.vFriends != null && i < ShareNetWork.player.vFriends.Count; i++)
        {
            if (ShareNetWork.player.vFriends[i].nick.Equals(ShareNetWork.player.table.sale.nick))
            {
                flag = true;
                break;
            }
        }
        if (flag)
        {
            Message m = new Message(90);

            myIO.writeInt(ShareNetWork.player.userid, m);
            myIO.writeByte(0, m);//unfriend
            myIO.writeString(ShareNetWork.player.table.sale.nick, m);
            myIO.writeInt(ShareNetWork.player.table.sale.userid, m);
            ShareNetWork.session.itsMessenger.setAddFriendListener(this);
            ShareNetWork.session.sendMessageUDP(m, 1);
        }
        else
        {
            Message m = new Message(90);

            myIO.writeInt(ShareNetWork.player.userid, m);
            myIO.writeByte(1, m);
            myIO.writeString(ShareNetWork.player.table.sale.nick, m);
            myIO.writeInt(ShareNetWork.player.table.sale.userid, m);
            ShareNetWork.session.itsMessenger.setAddFriendListener(this);
            ShareNetWork.session.sendMessageUDP(m, 1);
        }
    }


    /// <summary>
    /// Linear search of ShareNetWork.arrStick for a matching id that returns its image name; an
    /// empty list or an unknown id gives "1".
    /// </summary>
    string getStickId(int idstick)
    {
        string nameids = "1";
        for (int i = 0; i < ShareNetWork.arrStick.Count; i++)
        {
            if (idstick == ShareNetWork.arrStick[i].id)
            {
                nameids = ShareNetWork.arrStick[i].image;
                break;
            }
        }
        return nameids;
    }

    // Update is called once per frame
    void Update()
    {
        // Add-friend reply: both add buttons hide and the server's message is handed to
        // PublicControl for display. This block does not return, so a profile reply can be drawn
        // in the same frame.
        if (isaddfriend)
        {
            isaddfriend = false;

            saddfriendbottom.SetActive(false);
            saddfriend.SetActive(false);

            PublicControl.tvmessage = messaddfriend;
            iconMessage.GetComponent<UISprite>().spriteName = "s_tb";
            iconMessage.GetComponent<UISprite>().SetDimensions(16, 26);
            PublicControl.iscallmessage = true;
        }

        if (isviewprofile)
        {
            isviewprofile = false;
            // Chooses whose name, level, stick and avatar to show by comparing the replied userid
            // with the local one; any other id is treated as the opponent.
            if (useridview == ShareNetWork.player.userid)
            {
                if (ShareNetWork.player.table.you.login == 0)
                {
                    if (ShareNative.textFb2 != null)
                    {
                        GetTextureUI2DSprite(sProAvatar, ShareNative.textFb2);
                    }
                    else
                    {
                        StartCoroutine(GetTextureYou(ShareNetWork.player.table.you.nick, sProAvatar));
                    }
                }
                tvname.GetComponent<UILabel>().text = ShareNetWork.player.name;
                tvlevel.GetComponent<UILabel>().text = "" + ShareNetWork.player.getLevel();
                tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(numachievement);
                sproStick.GetComponent<UISprite>().spriteName = getStickId(ShareNetWork.player.table.you.idstick);
            }
            else
            {
                if (ShareNetWork.player.table.sale.login == 0)
                {
                    if (ShareNative.textFbOther != null)
                    {
                        GetTextureUI2DSprite(sProAvatar, ShareNative.textFbOther);
                    }
                    else
                    {
                        StartCoroutine(GetTextureOther(ShareNetWork.player.table.sale.nick, sProAvatar));
                    }
                }
                tvname.GetComponent<UILabel>().text = ShareNetWork.player.table.sale.name;
                tvlevel.GetComponent<UILabel>().text = "" + ShareNetWork.player.table.sale.getLevelOther();
                tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(numachievement);
                sproStick.GetComponent<UISprite>().spriteName = getStickId(ShareNetWork.player.table.sale.idstick);
            }
            // Maps getVip 0 to 5 to the dialog's star sprite names; any other value keeps the
            // "star" sprite set by CallInfoOther or CallInfoYou.
            if (ShareNetWork.getVip(vip) == 0)
            {
                sstarinfo.GetComponent<UISprite>().spriteName = "star";
            }
            else if (ShareNetWork.getVip(vip) == 1)
            {
                sstarinfo.GetComponent<UISprite>().spriteName = "star_1bronze";
            }
            else if (ShareNetWork.getVip(vip) == 2)
            {
                sstarinfo.GetComponent<UISprite>().spriteName = "star_2silver";
            }
            else if (ShareNetWork.getVip(vip) == 3)
            {
                sstarinfo.GetComponent<UISprite>().spriteName = "star_3Gold";
            }
            else if (ShareNetWork.getVip(vip) == 4)
            {
                sstarinfo.GetComponent<UISprite>().spriteName = "star_4Diamond";
            }
            else if (ShareNetWork.getVip(vip) == 5)
            {
                sstarinfo.GetComponent<UISprite>().spriteName = "star_5Platinum";
            }

            totalball.GetComponent<UILabel>().text = string.Empty + numtotalball;
            // Integer win rate: with numwin 7 and numtotal 10 this gives 7*100/10 = 70%, and
            // numtotal 0 shows 0% instead of dividing by zero.
            tilethang.GetComponent<UILabel>().text = ((numtotal == 0) ? 0 : (numwin * 100 / numtotal)) + "%";
            win.GetComponent<UILabel>().text = string.Empty + numwin;
            wintour.GetComponent<UILabel>().text = string.Empty + numwintour + "/" + numtotaltour;
            winconsec.GetComponent<UILabel>().text = string.Empty + numwinconsec;

            //moneyearn
            if (nummoneyearn >= 1000000000)
            {
                string name = "" + nummoneyearn;
                moneyearn.GetComponent<TextMesh>().text = ">" + name.Substring(0, 1);
            }
            else
            {
                moneyearn.GetComponent<TextMesh>().text = string.Empty + nummoneyearn;
            }
            chipmoneyearn.transform.position = new Vector3(moneyearn.transform.position.x + moneyearn.GetComponent<Renderer>().bounds.size.x + 0.2f, chipmoneyearn.transform.position.y, chipmoneyearn.transform.position.z);
            //moneymax
            if (nummoneymax >= 1000000000)
            {
                string name = "" + nummoneymax;
                moneymax.GetComponent<TextMesh>().text = ">" + name.Substring(0, 1);
            }
            else
            {
                moneymax.GetComponent<TextMesh>().text = string.Empty + nummoneymax;
            }
            chipmoneymax.transform.position = new Vector3(moneymax.transform.position.x + moneymax.GetComponent<Renderer>().bounds.size.x + 0.2f, chipmoneymax.transform.position.y, chipmoneymax.transform.position.z);
            //moneywin
            moneywin.GetComponent<TextMesh>().text = string.Empty + numbestmoney;
            chipmoneywin.transform.position = new Vector3(moneywin.transform.position.x + moneywin.GetComponent<Renderer>().bounds.size.x + 0.2f, chipmoneywin.transform.position.y, chipmoneywin.transform.position.z);
            // Each badge switches to its lit sprite and count only when the count is positive;
            // otherwise it keeps the "_no" sprite and empty label from the reset.
            if (numdanhhieuvietnam > 0)
            {
                shuyhieuvietnam.GetComponent<UISprite>().spriteName = "thanhtich_vietnam";
                tvnumhuyhieuvietnam.GetComponent<UILabel>().text = string.Empty + numdanhhieuvietnam;
            }
            if (numdanhhieuchina > 0)
            {
                shuyhieuchina.GetComponent<UISprite>().spriteName = "thanhtich_china";
                tvnumhuyhieuchina.GetComponent<UILabel>().text = string.Empty + numdanhhieuchina;
            }
            if (numdanhhieuindia > 0)
            {
                shuyhieuindia.GetComponent<UISprite>().spriteName = "thanhtich_india";
                tvnumhuyhieuindia.GetComponent<UILabel>().text = string.Empty + numdanhhieuindia;
            }
            if (numdanhhieugerman > 0)
            {
                shuyhieugerman.GetComponent<UISprite>().spriteName = "thanhtich_german";
                tvnumhuyhieugerman.GetComponent<UILabel>().text = string.Empty + numdanhhieugerman;
            }
            if (numdanhhieuamerica > 0)
            {
                shuyhieuamerica.GetComponent<UISprite>().spriteName = "thanhtich_america";
                tvnumhuyhieuamerica.GetComponent<UILabel>().text = string.Empty + numdanhhieuamerica;
            }
            // Profile drawing ends this frame's work; the remaining flags wait for the next frame.
            return;
        }


        // Auto-back fires once, 20 seconds after a result screen starts, unless the level-up
        // dialog is open. issendroiban is set before CallBack runs, so it never repeats even if
        // CallBack returns early.
        if (last_overtime > 0 && (Time.time - last_overtime) > 20f && !issendroiban && ShareNetWork.player.table.tattay && !isshowdialoglevelup)
        {
            issendroiban = true;
            CallBack();
            return;
        }
        // A new message restarts the bubble coroutine so the latest text gets the full 4 seconds.
        if (ismessyou)
        {
            ismessyou = false;
            StopCoroutine("CallMessageYou");
            StartCoroutine("CallMessageYou");
            return;
        }
        if (ismessother)
        {
            ismessother = false;
            StopCoroutine("CallMessageOther");
            StartCoroutine("CallMessageOther");
            return;
        }
        // If the scene is still here 10 seconds after the countdown ended, the UDP session is
        // dropped; resetting the timer to -1 makes this happen once.
        if (last_timechoitieptattay > 0 && (Time.time - last_timechoitieptattay) > 10f)
        {
            ShareNetWork.dstr3 = "con28";
            last_timechoitieptattay = -1f;
            ShareNetWork.session.setnullUDP();
            return;
        }
        // Reached after the countdown; it sets LoadingControl's static flags and fades into
        // GamePlayScene over the given times.
        if (isreadynewgame)
        {
            isreadynewgame = false;
            isstartgame = false;
            LoadingControl.vaoscene = true;
            LoadingControl.vaosceneluon = false;
            AutoFade.LoadLevel("GamePlayScene", 0.5f, .2f, Color.clear);
            return;
        }
        // Five seconds after the first CallBack, the UDP session is dropped if the screen is still
        // active. Repeated presses do not extend the window because last_timebackgame is only set
        // while it is -1.
        if (isreconnectdi && (Time.time - last_timebackgame) > 5f)
        {
            isreconnectdi = false;
            ShareNetWork.dstr3 = "con29";
            ShareNetWork.session.setnullUDP();
            return;
        }
        // A level-up can come from this instance or from the shared static flag, and both are
        // cleared. The result frame is hidden and the level dialog shown, and isshowdialoglevelup
        // then blocks CallBack and the auto-back.
        if (islencaproikia || ShareNetWork.islencaproikia)
        {
            islencaproikia = false;
            isshowdialoglevelup = true;
            ShareNetWork.islencaproikia = false;
            FrameGameOver.SetActive(false);

            tvtitledialoglevelup.GetComponent<UILabel>().text = VN.capdo + ShareNetWork.player.getLevel();
            sDialogLevelup.SetActive(true);
            return;
        }
        // A failed level-up event only queues a sound chosen by iwin, which reads -1 once
        // completeWinChip has run.
        if (iskhonglencapdau || ShareNetWork.iskhonglencapdau)
        {
            iskhonglencapdau = false;
            ShareNetWork.iskhonglencapdau = false;
            if (ShareNetWork.player.table.iwin == 0)
            {
                ListAudio.numsound.Add("1");
            }
            else
            {
                ListAudio.numsound.Add("5");
            }
            return;
        }

        // When the no-replay event names the local player, shared state is set and the layout
        // switches from the result frame to the menu panels; for any other nick the flag is simply
        // cleared.
        if (isnoreplay)
        {
            isnoreplay = false;
            if (nicknoreplay.Equals(ShareNetWork.player.nick))
            {
                ShareNetWork.isdangogameovertattay = false;
                ShareNetWork.iGameOver = 2;
                FrameGameOver.SetActive(false);

                TopLogoGameOver.SetActive(false);
                TopMenuLogo.SetActive(true);
                FrameMenu.SetActive(true);
                ScrollMenu.SetActive(true);
                TopTotalMoney.SetActive(true);
                Bottom.SetActive(true);
            }
            return;
        }
    }

    /// <summary>
    /// Ignored while a profile view is open; it shares the cap and des strings built in Start.
    /// </summary>
    public void CallShareTwitter()
    {
        ListAudio.numsound.Add("3");
        if (isshowdialogprofile)
        {
            return;
        }
        ShareNative.ShareTwitter(cap, "http://gamestudio.example", des, "en");
    }

    /// <summary>
    /// Reuses the existing ShareNative.face object to post the feed; otherwise it creates one with
    /// this component and the texts, and calls CallFBInit.
    /// </summary>
    public void CallShareFaceBook()
    {
        ListAudio.numsound.Add("3");
        if (isshowdialogprofile)
        {
            return;
        }
        if (ShareNative.face != null)
        {
            ShareNative.face.CallFBFeed(cap, des);
        }
        else
        {
            ShareNative.face = new Face(this, cap, des);
            ShareNative.face.CallFBInit();
        }
    }
    /// <summary>
    /// Ignored while the level-up or profile dialog is open. Otherwise it starts the 5-second
    /// reconnect window and sends message 54 with the userid and tableId.
    /// </summary>
    public void CallBack()
    {
        ListAudio.numsound.Add("3");
        if (isshowdialoglevelup)
        {
            return;
        }
        if (isshowdialogprofile)
        {
            return;
        }
        isreconnectdi = true;
        if (last_timebackgame == -1f)
        {
            last_timebackgame = Time.time;
        }
        Message m = new Message(54);
        myIO.writeInt(ShareNetWork.player.userid, m);
        myIO.writeInt(ShareNetWork.player.table.tableId, m);
        ShareNetWork.session.sendMessageUDP(m, 1);
    }
    #region noreplayListener
    /// <summary>
    /// Only stores the nick and raises the flag; Update does the UI work.
    /// </summary>
    virtual public void donenoreplay(string nick)
    {
        nicknoreplay = nick;
        isnoreplay = true;
    }
    #endregion

    #region startgameListener
    /// <summary>
    /// Start-game failures are ignored on this screen.
    /// </summary>
    virtual public void exceptionstartgame(string strmes)
    {
    }

    /// <summary>
    /// Copies the new match data into ShareNetWork statics; nothing on this screen reads them.
    /// </summary>
    virtual public void donestartgame(string nameplayer, bool sh, int[] newposin, double[] newarcin, string ratio)
    {
        ShareNetWork.shoot = sh;
        ShareNetWork.newpos = newposin;
        ShareNetWork.newarc = newarcin;
        ShareNetWork.ratio = ratio;
    }
    #endregion

    #region levelupListener
    /// <summary>
    /// Both level-up outcomes only raise flags that Update handles.
    /// </summary>
    virtual public void donelevelup()
    {
        islencaproikia = true;
    }

    virtual public void exceptionlevelup()
    {
        iskhonglencapdau = true;
    }
    #endregion


    #region chatListener
    /// <summary>
    /// Routes the text to the local or opponent bubble by comparing nicks; Update starts the
    /// matching coroutine.
    /// </summary>
    virtual public void donechatintable(string nick, string mess, short sr)
    {
        if (nick.Equals(ShareNetWork.player.nick))
        {
            messyou = mess;
            ismessyou = true;
        }
        else
        {
            messother = mess;
            ismessother = true;
        }
    }
    #endregion

    #region profilegameplayListener
    /// <summary>
    /// Stores the reply and raises isviewprofile last, after every field is written. numtotal keeps
    /// one less than the received total, so total 11 with 7 wins shows 70%. Each badge count comes
    /// from getsohuyhieumodeplayer with modes 0 to 4.
    /// </summary>
    virtual public void doneprofile(int userid, long moneymax, long moneyearn, long bestmoney, long totalball, long achi, int win, int total, int winconsec, int wtour, int ttour, long vip, int numwinvietnam, int numwinchina, int numwinindia, int numwingerman, int numwinamerica)
    {
        useridview = userid;
        nummoneymax = moneymax;
        nummoneyearn = moneyearn;
        numbestmoney = bestmoney;
        numtotalball = totalball;
        numachievement = achi;
        numwin = win;
        numtotal = total - 1;
        numwinconsec = winconsec;
        numwintour = wtour;
        numtotaltour = ttour;
        this.vip = vip;
        numdanhhieuvietnam = ShareNetWork.getsohuyhieumodeplayer(0, numwinvietnam);
        numdanhhieuchina = ShareNetWork.getsohuyhieumodeplayer(1, numwinchina);
        numdanhhieuindia = ShareNetWork.getsohuyhieumodeplayer(2, numwinindia);
        numdanhhieugerman = ShareNetWork.getsohuyhieumodeplayer(3, numwingerman);
        numdanhhieuamerica = ShareNetWork.getsohuyhieumodeplayer(4, numwinamerica);
        isviewprofile = true;
    }
    #endregion

    #region addfriendListener
    /// <summary>
    /// Stores the server's message; Update hides the add buttons and shows it.
    /// </summary>
    virtual public void doneaddfriend(string mess)
    {
        isaddfriend = true;
        messaddfriend = mess;
    }
    #endregion
}
