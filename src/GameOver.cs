/*
 * Runs the post-match screen of a two-player table: it shows who won, moves the pot chips to the
 * winner, and offers replay, leave, chat, profile, add-friend and share actions. The listener
 * callbacks only store their data and raise a flag. Update picks those flags up on a later frame,
 * mostly one per frame, clears each one and changes the UI. OnEnable resets every flag and paints
 * both players, Start settles the winnings and registers most listeners, and then CallWin,
 * completeWinChip and setFalseTotal run in turn through coroutines and iTween callbacks. A replay
 * runs CallGame, MoveChip, completeChip and StartGame in that order before a gameplay scene loads,
 * and after 20 seconds without an agreed replay the screen sends the leave message itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// The messenger calls each listener method below (donechoilai, doneprofile and the rest) after
/// this object registers itself in OnEnable, Start, Calladdfriend, CallInfoOther or CallInfoYou.
/// </summary>
public class GameOver : MonoBehaviour, addfriendListener, chatListener, checkpoinrankListener, choilaiListener, choilaivirtualListener, levelupListener, noreplayListener, profilegameplayListener, startgameListener, thongbaothuongListener
{
    /// <summary>
    /// Update shows this once donecheckpoinrank has raised ischeckrankpoin.
    /// </summary>
    public GameObject tvCheckRankPoin;

    public GameObject sLogo;

    public GameObject sTotalMoney;

    public GameObject tvmyMoney;

    public GameObject tvmyJewel;

    /// <summary>
    /// The winner banner. OnEnable places it at pivot01 when the local player won and at pivot02
    /// otherwise.
    /// </summary>
    public GameObject Win;

    public GameObject pivot01;

    public GameObject pivot02;

    public GameObject control;

    /// <summary>
    /// These are the bubbles over each player. Update and CallGame set their label children to
    /// VN.toimuonchoilai or VN.toikhongchoitiep.
    /// </summary>
    public GameObject ReplayYou;

    public GameObject ReplayOther;

    public GameObject tvReplayYou;

    public GameObject tvReplayOther;

    /// <summary>
    /// CallWin tweens these six pot chips to the winner's avatar, and completeWinChip hides them
    /// once the sixth one arrives.
    /// </summary>
    public GameObject totalchip1;

    public GameObject totalchip2;

    public GameObject totalchip3;

    public GameObject totalchip4;

    public GameObject totalchip5;

    public GameObject totalchip6;

    public GameObject tvtotalchip;

    /// <summary>
    /// These are the stake chips for each side. CallGame reveals them and MoveChip tweens them into
    /// sTotal when a new game begins.
    /// </summary>
    public GameObject youchip01;

    public GameObject youchip02;

    public GameObject youchip03;

    public GameObject otherchip01;

    public GameObject otherchip02;

    public GameObject otherchip03;

    public GameObject sMoneyYou;

    public GameObject sMoneyOther;

    public GameObject sTotal;

    public GameObject tvChipYou;

    public GameObject tvChipOther;

    public GameObject youLevel;

    public GameObject youName;

    public GameObject otherLevel;

    public GameObject otherName;

    public GameObject AvatarYou;

    public GameObject AvatarOther;

    /// <summary>
    /// The level-up dialog. While it is open, CallBack and the 20-second auto-leave are blocked
    /// through isshowdialoglevelup.
    /// </summary>
    public GameObject sDialogLevelup;

    public GameObject tvtitledialoglevelup;

    /// <summary>
    /// The two cameras are swapped when the profile panel opens or closes, so only one of them is
    /// active at a time.
    /// </summary>
    public GameObject camGameover;

    public GameObject camGameoverInfo;

    /// <summary>
    /// This placeholder avatar is used for players whose login is not 0 and for the profile panel
    /// before doneprofile arrives.
    /// </summary>
    public Sprite sQuest;

    public GameObject DialogInvite;

    public GameObject DialogInviteTatTay;

    public GameObject sButtomGameOver;

    public GameObject FrameMenu;

    public GameObject ScrollMenu;

    public GameObject Bottom;

    public GameObject TopTotalMoney;

    public GameObject TopMenuLogo;

    public GameObject TopLogoGameOver;

    public GameObject FrameGameOver;

    public GameObject sVAT;

    public GameObject iconMessage;

    public GameObject Button;

    public GameObject saddfriendbottom;

    /// <summary>
    /// Button sits at one of these two positions, depending on whether the bottom add-friend
    /// control is visible.
    /// </summary>
    public GameObject pivotnoaddfriend;

    public GameObject pivotaddfriend;

    /// <summary>
    /// A "+N" experience label that Update tweens up to pivotaddxp and completeAddXp hides.
    /// </summary>
    public GameObject sAddXp;

    public GameObject pivotaddxp;

    public GameObject sFrameChat;

    public GameObject MessYou;

    public GameObject tvMessYou;

    public GameObject MessOther;

    public GameObject tvMessOther;

    public GameObject staryou;

    public GameObject starother;

    /// <summary>
    /// These are the widgets of the profile panel. CallInfoOther and CallInfoYou reset them to
    /// placeholders, and Update fills them from doneprofile's numbers.
    /// </summary>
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

    /// <summary>
    /// There is one badge sprite and one count label per country. A badge switches from its "_no"
    /// sprite only when its count is above zero.
    /// </summary>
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
    /// ShareNetWork.getVip results 0 to 5 map to Star1 to Star6. Any other result leaves the
    /// current sprite in place.
    /// </summary>
    public Sprite Star1;

    public Sprite Star2;

    public Sprite Star3;

    public Sprite Star4;

    public Sprite Star5;

    public Sprite Star6;

    /// <summary>
    /// This holds the latest chat text for each side until CallMessageYou or CallMessageOther shows
    /// it.
    /// </summary>
    private string messyou = string.Empty;

    private string messother = string.Empty;

    private bool ismessyou;

    private bool ismessother;

    /// <summary>
    /// Static, so the chat-open state lives on the type rather than on this instance. OnEnable and
    /// CallCloseMessageChat reset it.
    /// </summary>
    public static bool isshowchat;

    private string nickchoilai = string.Empty;

    private string nicknoreplay = string.Empty;

    private string nicknotgold = string.Empty;

    private string messnotgold = string.Empty;

    /// <summary>
    /// The callbacks or this script raise the flags below, and Update clears each one when it acts
    /// on it. OnEnable resets them, so a re-shown screen starts with none pending.
    /// </summary>
    private bool ischeckrankpoin;

    private bool isguichoilai;

    private bool ischoilai;

    private bool isnoreplay;

    private bool isnotgold;

    /// <summary>
    /// Set just before the timed CallBack in Update, so the 20-second auto-leave fires at most once
    /// per enable.
    /// </summary>
    private bool issendroiban;

    private bool isreconnectdi;

    private bool isshowdialogprofile;

    private bool ismessthuong;

    private bool islencaproikia;

    private bool isshowdialoglevelup;

    private bool iskhonglencapdau;

    /// <summary>
    /// CallGame sets this so that setFalseTotal leaves the pot visible while a new game's stakes
    /// move into it.
    /// </summary>
    private bool isnosetfalsetotalmoney;

    private string messthuong = string.Empty;

    private string iconthuong = string.Empty;

    private string cap = string.Empty;

    private string des = string.Empty;

    /// <summary>
    /// Set to Time.time in OnEnable. Update measures the 20-second auto-leave from this moment.
    /// </summary>
    private float last_overtime;

    /// <summary>
    /// The value -1 means CallBack has not run yet. The first CallBack stores the time, and Update
    /// drops UDP 5 seconds later.
    /// </summary>
    private float last_timebackgame;

    /// <summary>
    /// The start time and the random delay in whole seconds (1 to 7) for the scheduled reaction of
    /// a virtual opponent, both set in Start.
    /// </summary>
    private float last_timexinchoilaimayao;

    private int numsendmayaoxinchoilai;

    private bool ismayaoxinchoilai;

    private bool ismayaokhongchoitiep;

    private bool ischoilaivoivirtual;

    private bool isvaoscenevirtualdi;

    /// <summary>
    /// The user id that doneprofile reports. Update compares it with the local id to decide whose
    /// table details to show.
    /// </summary>
    private int useridview;

    /// <summary>
    /// Profile numbers copied in by doneprofile and shown by Update once isviewprofile is raised.
    /// </summary>
    private long nummoneymax;

    private long nummoneyearn;

    private long numbestmoney;

    private long numtotalball;

    private long numachievement;

    private long vip;

    private int numwin;

    /// <summary>
    /// This holds the reported total minus one, and Update divides by it for the win rate.
    /// </summary>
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

    private string messaddfriend = string.Empty;

    private void OnEnable()
    {
        // The main camera comes on with the screen. CallInfoOther and CallInfoYou switch it off
        // while the profile panel is shown.
        this.camGameover.SetActive(true);
        // Maps the local player's vip tier to a star sprite, for example tier 2 to Star3.
        if (ShareNetWork.getVip(ShareNetWork.player.vip) == 0)
        {
            this.staryou.GetComponent<SpriteRenderer>().sprite = this.Star1;
        }
        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 1)
        {
            this.staryou.GetComponent<SpriteRenderer>().sprite = this.Star2;
        }
        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 2)
        {
            this.staryou.GetComponent<SpriteRenderer>().sprite = this.Star3;
        }
        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 3)
        {
            this.staryou.GetComponent<SpriteRenderer>().sprite = this.Star4;
        }
        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 4)
        {
            this.staryou.GetComponent<SpriteRenderer>().sprite = this.Star5;
        }
        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 5)
        {
            this.staryou.GetComponent<SpriteRenderer>().sprite = this.Star6;
        }
        // Add-friend is visible by default. The loop below hides it and moves Button when the
        // opponent in table.sale is already in the friend list.
        this.saddfriendbottom.SetActive(true);
        this.Button.transform.position = this.pivotaddfriend.transform.position;

        if (ShareNetWork.player.vFriends != null)
        {
            for (int i = 0; i < ShareNetWork.player.vFriends.Count; i++)
            {
                if (ShareNetWork.player.vFriends[i].nick.Equals(ShareNetWork.player.table.sale.nick))
                {
                    this.saddfriendbottom.SetActive(false);
                    this.Button.transform.position = this.pivotnoaddfriend.transform.position;
                    break;
                }
            }
        }
        // Only the rank-point listener is registered here. Start registers the others, so they are
        // set once, when the component first starts.
        ShareNetWork.session.itsMessenger.setRankPoinListener(this);
        // These shared statics are reset on every enable, so flags left over from the previous
        // match cannot trigger this screen's handlers.
        ShareNetWork.isshowdialogpublic = false;
        ShareNetWork.isdangogameovertattay = false;
        ShareNetWork.guigoitin5roi = false;
        this.isviewprofile = false;
        ShareNetWork.startgamenum = -1;
        ShareNetWork.laydulieubandau = false;
        ShareNetWork.iGameOver = 5;
        PlayerPrefs.SetInt("loadvirdata", 0);
        this.ischoilai = false;
        ShareNetWork.isstartgame = false;
        ShareNetWork.ischoilairoi = false;
        this.isshowdialogprofile = false;
        this.isnoreplay = false;
        this.isaddfriend = false;
        this.isnotgold = false;
        this.ischeckrankpoin = false;
        this.isvaoscenevirtualdi = false;
        this.isguichoilai = false;
        this.ismessthuong = false;
        this.issendroiban = false;
        this.ischoilaivoivirtual = false;
        this.isreconnectdi = false;
        GameOver.isshowchat = false;
        this.isnosetfalsetotalmoney = false;
        this.ismessyou = false;
        this.ismessother = false;
        this.isshowdialoglevelup = false;
        this.iskhonglencapdau = false;
        this.islencaproikia = false;
        // Starts the 20-second window that Update uses for the automatic leave.
        this.last_overtime = Time.time;
        this.last_timebackgame = -1f;
        this.DialogInvite.SetActive(true);
        this.DialogInviteTatTay.SetActive(true);
        this.sTotalMoney.SetActive(true);
        // Unity runs OnEnable before the first Start, so this shows the balance before Start adds
        // any winnings. completeWinChip refreshes it later.
        this.tvmyMoney.GetComponent<UILabel>().text = string.Empty + ShareNetWork.player.moneys;
        this.tvmyJewel.GetComponent<UILabel>().text = string.Empty + ShareNetWork.player.jewel;
        this.tvtotalchip.GetComponent<TextMesh>().text = string.Empty + ShareNetWork.player.table.money;
        this.youLevel.GetComponent<TextMesh>().text = string.Empty + ShareNetWork.player.getLevel();
        this.youName.GetComponent<TextMesh>().text = ShareNetWork.thugonten(ShareNetWork.player.name);
        // Uses the cached texture if there is one. Otherwise it downloads the local picture only
        // when login is 0, and leaves the sprite unchanged when login is not 0.
        if (ShareNative.textFb2 != null)
        {
            this.GetTexture(this.AvatarYou, ShareNative.textFb2);
        }
        else
        {
            if (ShareNetWork.player.login == 0)
            {
                base.StartCoroutine(this.GetTextureYou(ShareNetWork.player.nick, this.AvatarYou));
            }
        }
        // Scans both seats for the entry whose nick is not the local one. It fills the opponent's
        // star, level, name and avatar, then stops at the first match.
        for (int i = 0; i < 2; i++)
        {
            if (!ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick))
            {
                if (ShareNetWork.getVip(ShareNetWork.player.table.Listlayer[i].vip) == 0)
                {
                    this.starother.GetComponent<SpriteRenderer>().sprite = this.Star1;
                }
                else if (ShareNetWork.getVip(ShareNetWork.player.table.Listlayer[i].vip) == 1)
                {
                    this.starother.GetComponent<SpriteRenderer>().sprite = this.Star2;
                }
                else if (ShareNetWork.getVip(ShareNetWork.player.table.Listlayer[i].vip) == 2)
                {
                    this.starother.GetComponent<SpriteRenderer>().sprite = this.Star3;
                }
                else if (ShareNetWork.getVip(ShareNetWork.player.table.Listlayer[i].vip) == 3)
                {
                    this.starother.GetComponent<SpriteRenderer>().sprite = this.Star4;
                }
                else if (ShareNetWork.getVip(ShareNetWork.player.table.Listlayer[i].vip) == 4)
                {
                    this.starother.GetComponent<SpriteRenderer>().sprite = this.Star5;
                }
                else if (ShareNetWork.getVip(ShareNetWork.player.table.Listlayer[i].vip) == 5)
                {
                    this.starother.GetComponent<SpriteRenderer>().sprite = this.Star6;
                }
                this.otherLevel.GetComponent<TextMesh>().text = string.Empty + ShareNetWork.player.table.Listlayer[i].getLevelOther();
                this.otherName.GetComponent<TextMesh>().text = ShareNetWork.thugonten(ShareNetWork.player.table.Listlayer[i].name);
                // Only players with login 0 get a downloaded or cached picture. All other players
                // show the sQuest placeholder.
                if (ShareNetWork.player.table.Listlayer[i].login == 0)
                {
                    if (ShareNative.textFbOther != null)
                    {
                        this.GetTexture(this.AvatarOther, ShareNative.textFbOther);
                    }
                    else
                    {
                        base.StartCoroutine(this.GetTextureOther(ShareNetWork.player.table.Listlayer[i].nick, this.AvatarOther));
                    }
                }
                else
                {
                    this.AvatarOther.GetComponent<SpriteRenderer>().sprite = this.sQuest;
                }
                break;
            }
        }
        this.Win.SetActive(true);
        this.control.SetActive(true);
        // iwin equal to 0 means the local player won. The flag picks both the banner position and
        // whether CallWin sends the pot to AvatarYou or to AvatarOther.
        if (ShareNetWork.player.table.iwin == 0)
        {
            this.Win.transform.position = this.pivot01.transform.position;
            base.StartCoroutine(this.CallWin(true));
        }
        else
        {
            this.Win.transform.position = this.pivot02.transform.position;
            base.StartCoroutine(this.CallWin(false));
        }
        // Builds the share caption and description with the winner's name first. For example, if
        // the local player is Listlayer[1] and iwin is not 0, the winner is Listlayer[0].
        if (ShareNetWork.player.table.iwin == 0)
        {
            if (ShareNetWork.player.table.Listlayer[0].nick.Equals(ShareNetWork.player.nick))
            {
                this.cap = ShareNetWork.player.table.Listlayer[0].name + VN.thang2daucach + ShareNetWork.player.table.Listlayer[1].name;
                this.des = VN.trandaudienraratcangthang + ShareNetWork.player.table.Listlayer[0].name + VN.dathangduoc + ShareNetWork.player.table.money + " Gold";
            }
            else
            {
                this.cap = ShareNetWork.player.table.Listlayer[1].name + VN.thang2daucach + ShareNetWork.player.table.Listlayer[0].name;
                this.des = VN.trandaudienraratcangthang + ShareNetWork.player.table.Listlayer[1].name + VN.dathangduoc + ShareNetWork.player.table.money + " Gold";
            }
        }
        else
        {
            if (ShareNetWork.player.table.Listlayer[0].nick.Equals(ShareNetWork.player.nick))
            {
                this.cap = ShareNetWork.player.table.Listlayer[1].name + VN.thang2daucach + ShareNetWork.player.table.Listlayer[0].name;
                this.des = VN.trandaudienraratcangthang + ShareNetWork.player.table.Listlayer[1].name + VN.dathangduoc + ShareNetWork.player.table.money + " Gold";
            }
            else
            {
                this.cap = ShareNetWork.player.table.Listlayer[0].name + VN.thang2daucach + ShareNetWork.player.table.Listlayer[1].name;
                this.des = VN.trandaudienraratcangthang + ShareNetWork.player.table.Listlayer[0].name + VN.dathangduoc + ShareNetWork.player.table.money + " Gold";
            }
        }
        // A pending reward message is shown through PublicControl and then cleared, so it appears
        // only once.
        if (ShareNetWork.player.messthongbaothuong != null && !ShareNetWork.player.messthongbaothuong.Equals(string.Empty))
        {
            PublicControl.tvmessage = ShareNetWork.player.messthongbaothuong;
            PublicControl.iscallmessage = true;
            this.iconMessage.GetComponent<UISprite>().spriteName = ShareNetWork.player.iconthongbaothuong;
            this.iconMessage.GetComponent<UISprite>().SetDimensions(36, 36);
            ShareNetWork.player.messthongbaothuong = string.Empty;
        }
        ShareNetWork.iApps = 10;
    }

    /// <summary>
    /// Downloads a 145x145 picture from the Graph endpoint for the given id and caches the texture
    /// in ShareNative.textFbOther, so later calls can use GetTexture instead.
    /// </summary>
    private IEnumerator GetTextureOther(string uid, GameObject avatar)
    {
        WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
        yield return url;
        ShareNative.textFbOther = new Texture2D(145, 145, TextureFormat.DXT1, false);
        url.LoadImageIntoTexture(ShareNative.textFbOther);
        SpriteRenderer sprite = avatar.GetComponent<SpriteRenderer>();
        // The new sprite reuses the rect of the sprite already on the renderer, so the avatar must
        // already hold a sprite.
        sprite.sprite = Sprite.Create(ShareNative.textFbOther, sprite.sprite.rect, new Vector2(0.5f, 0.5f));
        yield break;
    }

    /// <summary>
    /// Same as GetTextureOther, but the texture is cached in ShareNative.textFb2, which OnEnable
    /// and the profile view reuse for the local player.
    /// </summary>
    private IEnumerator GetTextureYou(string uid, GameObject avatar)
    {
        WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
        yield return url;
        ShareNative.textFb2 = new Texture2D(145, 145, TextureFormat.DXT1, false);
        url.LoadImageIntoTexture(ShareNative.textFb2);
        SpriteRenderer sprite = avatar.GetComponent<SpriteRenderer>();
        sprite.sprite = Sprite.Create(ShareNative.textFb2, sprite.sprite.rect, new Vector2(0.5f, 0.5f));
        yield break;
    }

    /// <summary>
    /// Sets the current-scene index and turns off both cameras. It also restores the notice icon to
    /// "s_tb" at 16x25, undoing the reward icon OnEnable may have set.
    /// </summary>
    private void OnDisable()
    {
        ShareNetWork.icurrscene = 19;
        // The null checks skip cameras that Unity has already destroyed, for example during a
        // scene change.
        if (this.camGameover != null)
        {
            this.camGameover.SetActive(false);
        }
        if (this.camGameoverInfo != null)
        {
            this.camGameoverInfo.SetActive(false);
        }
        this.iconMessage.GetComponent<UISprite>().spriteName = "s_tb";
        this.iconMessage.GetComponent<UISprite>().SetDimensions(16, 25);
    }

    /// <summary>
    /// Runs once in the component's lifetime, after the first OnEnable. It settles the match
    /// result, plans a virtual opponent's reaction and registers most listeners.
    /// </summary>
    private void Start()
    {
        ListAudio.numsound.Add("10");
        ListAudio.volumebackground = .1f;
        ShareNetWork.iscothemoidau = true;
        this.ismayaoxinchoilai = false;
        this.ismayaokhongchoitiep = false;
        this.numsendmayaoxinchoilai = -1;
        this.last_timexinchoilaimayao = -1f;
        // On a win, virratio1 is incremented and the pot (table.money) is added to the local
        // balance. On a loss, virratio2 is incremented. Both paths flip virfirstturn.
        if (ShareNetWork.player.table.iwin == 0)
        {
            ShareNetWork.virratio1++;
            ShareNetWork.virfirstturn = !ShareNetWork.virfirstturn;
            ShareNetWork.player.moneys += ShareNetWork.player.table.money;
        }
        else
        {
            ShareNetWork.virfirstturn = !ShareNetWork.virfirstturn;
            ShareNetWork.virratio2++;
        }
        // System.Random.Next(1, 10) returns 1 to 9. A roll of 1 or 2 (2 chances in 9) schedules
        // the decline bubble, and any other roll schedules sending message 121.
        if (ShareNetWork.isplaywithvirtual)
        {
            System.Random r = new System.Random();
            int ran = r.Next(1, 10);
            if (ran != 1 && ran != 2)
            {
                this.ismayaoxinchoilai = true;
                // Next(1, 8) gives a delay of 1 to 7 seconds. For example, with a delay of 4 set
                // at time 3.0, Update acts on the first frame after 7.0.
                this.numsendmayaoxinchoilai = r.Next(1, 8);
                this.last_timexinchoilaimayao = Time.time;
            }
            else
            {
                this.ismayaokhongchoitiep = true;
                this.numsendmayaoxinchoilai = r.Next(1, 8);
                this.last_timexinchoilaimayao = Time.time;
            }
        }
        ShareNetWork.session.itsMessenger.setLevelUpListener(this);
        ShareNetWork.session.itsMessenger.setChoiLaiVirtualListener(this);
        ShareNetWork.session.itsMessenger.setChoilaiListener(this);
        ShareNetWork.session.itsMessenger.setStartGameListener(this);
        ShareNetWork.session.itsMessenger.setNoreplayListener(this);
        ShareNetWork.session.itsMessenger.setThongBaoThuongListener(this);
        ShareNetWork.session.itsMessenger.setChatListener(this);
        // Maps tourid 0 to 7 to a logo sprite. Any other value leaves sLogo unchanged.
        if (ShareNetWork.player.table.tourid == 0)
        {
            this.sLogo.GetComponent<UISprite>().spriteName = "1_toronto";
        }
        else
        {
            if (ShareNetWork.player.table.tourid == 1)
            {
                this.sLogo.GetComponent<UISprite>().spriteName = "2_jakar";
            }
            else
            {
                if (ShareNetWork.player.table.tourid == 2)
                {
                    this.sLogo.GetComponent<UISprite>().spriteName = "5_mosc";
                }
                else
                {
                    if (ShareNetWork.player.table.tourid == 3)
                    {
                        this.sLogo.GetComponent<UISprite>().spriteName = "3_las";
                    }
                    else
                    {
                        if (ShareNetWork.player.table.tourid == 4)
                        {
                            this.sLogo.GetComponent<UISprite>().spriteName = "4_tokyo";
                        }
                        else
                        {
                            if (ShareNetWork.player.table.tourid == 5)
                            {
                                this.sLogo.GetComponent<UISprite>().spriteName = "6_lond";
                            }
                            else
                            {
                                if (ShareNetWork.player.table.tourid == 6)
                                {
                                    this.sLogo.GetComponent<UISprite>().spriteName = "8_mona";
                                }
                                else
                                {
                                    if (ShareNetWork.player.table.tourid == 7)
                                    {
                                        this.sLogo.GetComponent<UISprite>().spriteName = "9_hochiminh";
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts the VAT flash and tweens the six stake chips to offsets around sTotal over 2 seconds.
    /// All six take the same time, so the callback on the last chip marks the end of the whole
    /// move.
    /// </summary>
    private void MoveChip()
    {
        // CallVAT runs alongside the tweens. It shows sVAT 1.5 seconds in and hides it 1 second
        // later.
        base.StartCoroutine(this.CallVAT());
        iTween.MoveTo(this.youchip01, new Vector3(this.sTotal.transform.position.x - .5f, this.sTotal.transform.position.y + .1f, this.sTotal.transform.position.z), 2f);
        iTween.MoveTo(this.youchip02, new Vector3(this.sTotal.transform.position.x - .3f, this.sTotal.transform.position.y + .21f, this.sTotal.transform.position.z), 2f);
        iTween.MoveTo(this.youchip03, new Vector3(this.sTotal.transform.position.x, this.sTotal.transform.position.y + .1f, this.sTotal.transform.position.z), 2f);
        iTween.MoveTo(this.otherchip01, new Vector3(this.sTotal.transform.position.x + .2f, this.sTotal.transform.position.y + .18f, this.sTotal.transform.position.z), 2f);
        iTween.MoveTo(this.otherchip02, new Vector3(this.sTotal.transform.position.x + .25f, this.sTotal.transform.position.y + .15f, this.sTotal.transform.position.z), 2f);
        // iTween calls completeChip by name on this GameObject, so renaming that private method
        // would silently stop the scene change.
        iTween.MoveTo(this.otherchip03, iTween.Hash(new object[]
		{
			"x",
			this.sTotal.transform.position.x + .3f,
			"y",
			this.sTotal.transform.position.y + .21f,
			"time",
			2f,
			"oncomplete",
			"completeChip",
			"onCompleteTarget",
			base.gameObject
		}));
    }

    private IEnumerator CallVAT()
    {
        yield return new WaitForSeconds(1.5f);
        this.sVAT.SetActive(true);
        yield return new WaitForSeconds(1f);
        this.sVAT.SetActive(false);
        yield break;
    }

    /// <summary>
    /// Runs when the last stake chip lands. It swaps the individual stake labels for the pot total
    /// and then starts the scene load.
    /// </summary>
    private void completeChip()
    {
        this.sMoneyYou.SetActive(false);
        this.sMoneyOther.SetActive(false);
        this.tvtotalchip.SetActive(true);
        this.tvtotalchip.GetComponent<TextMesh>().text = string.Empty + ShareNetWork.player.table.money;
        // Started by name, like the other coroutines that are later stopped or started through
        // strings.
        base.StartCoroutine("StartGame");
    }

    /// <summary>
    /// After 0.5 seconds it loads the virtual-opponent gameplay scene if donechoilaivirtual set
    /// isvaoscenevirtualdi, and the normal gameplay scene otherwise.
    /// </summary>
    private IEnumerator StartGame()
    {
        yield return new WaitForSeconds(.5f);
        if (this.isvaoscenevirtualdi)
        {
            this.isvaoscenevirtualdi = false;
            PlayerPrefs.SetInt("loadvirdata", 0);
            OfflineVirUserLoadingControl.vaoscene = true;
            OfflineVirUserLoadingControl.vaosceneluon = false;
            AutoFade.LoadLevel("GamePlayVirUserComputerScene", .5f, .2f, Color.clear);
        }
        else
        {
            LoadingControl.vaoscene = true;
            LoadingControl.vaosceneluon = false;
            AutoFade.LoadLevel("GamePlayScene", .5f, .2f, Color.clear);
        }
        yield break;
    }

    /// <summary>
    /// Replaces the renderer's sprite with one cut from t, using the old sprite's rect with a
    /// centered pivot. The renderer must already have a sprite.
    /// </summary>
    private void GetTexture(GameObject a, Texture2D t)
    {
        SpriteRenderer sprite = a.GetComponent<SpriteRenderer>();
        sprite.sprite = Sprite.Create(t, sprite.sprite.rect, new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Shows the local bubble for 4 seconds and then clears it. Update stops any running copy by
    /// name first, so a new message restarts the 4 seconds.
    /// </summary>
    private IEnumerator CallMessageYou()
    {
        this.MessYou.SetActive(true);
        this.tvMessYou.GetComponent<UILabel>().text = this.messyou;
        yield return new WaitForSeconds(4f);
        this.MessYou.SetActive(false);
        this.tvMessYou.GetComponent<UILabel>().text = string.Empty;
        yield break;
    }

    private IEnumerator CallMessageOther()
    {
        this.MessOther.SetActive(true);
        this.tvMessOther.GetComponent<UILabel>().text = this.messother;
        yield return new WaitForSeconds(4f);
        this.MessOther.SetActive(false);
        this.tvMessOther.GetComponent<UILabel>().text = string.Empty;
        yield break;
    }

    /// <summary>
    /// Sends message 90 with the local id, a flag byte, and the opponent's nick and id. The byte is
    /// 0 when the opponent is already in vFriends and 1 otherwise.
    /// </summary>
    public void Calladdfriend()
    {
        ListAudio.numsound.Add("3");
        bool isfriend = false;
        for (int d = 0; d < ShareNetWork.player.vFriends.Count; d++)
        {
            if (ShareNetWork.player.vFriends[d].nick.Equals(ShareNetWork.player.table.sale.nick))
            {
                isfriend = true;
                break;
            }
        }
        if (isfriend)
        {
            Message r = new Message(90);
            myIO.writeInt(ShareNetWork.player.userid, r);
            myIO.writeByte(0, r);
            myIO.writeString(ShareNetWork.player.table.sale.nick, r);
            myIO.writeInt(ShareNetWork.player.table.sale.userid, r);
            // The listener is registered before sending, so the reply reaches doneaddfriend.
            ShareNetWork.session.itsMessenger.setAddFriendListener(this);
            ShareNetWork.session.sendMessageUDP(r, 1);
        }
        else
        {
            Message r = new Message(90);
            myIO.writeInt(ShareNetWork.player.userid, r);
            myIO.writeByte(1, r);
            myIO.writeString(ShareNetWork.player.table.sale.nick, r);
            myIO.writeInt(ShareNetWork.player.table.sale.userid, r);
            ShareNetWork.session.itsMessenger.setAddFriendListener(this);
            ShareNetWork.session.sendMessageUDP(r, 1);
        }
    }

    /// <summary>
    /// Opens the profile panel for the opponent. It resets every field to placeholders, then
    /// requests the data with message 94 (local id, then target id). doneprofile and Update fill
    /// the panel in.
    /// </summary>
    public void CallInfoOther()
    {
        ListAudio.numsound.Add("3");
        this.camGameoverInfo.SetActive(true);
        this.isshowdialogprofile = true;
        this.camGameover.SetActive(false);
        this.sProAvatar.GetComponent<UI2DSprite>().sprite2D = this.sQuest;
        this.tvname.GetComponent<UILabel>().text = string.Empty;
        this.tvlevel.GetComponent<UILabel>().text = "1";
        this.tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(0L);
        this.sproStick.GetComponent<UISprite>().spriteName = "1";
        this.totalball.GetComponent<UILabel>().text = string.Empty;
        this.tilethang.GetComponent<UILabel>().text = string.Empty;
        this.win.GetComponent<UILabel>().text = string.Empty;
        this.wintour.GetComponent<UILabel>().text = string.Empty;
        this.winconsec.GetComponent<UILabel>().text = string.Empty;
        this.moneyearn.GetComponent<TextMesh>().text = "0";
        // Each chip icon is placed to the right of its amount text, at the rendered width plus
        // 0.4. Update uses 0.2 once the real numbers arrive.
        this.chipmoneyearn.transform.position = new Vector3(this.moneyearn.transform.position.x + this.moneyearn.GetComponent<Renderer>().bounds.size.x + 0.4f, this.chipmoneyearn.transform.position.y, this.chipmoneyearn.transform.position.z);
        this.moneymax.GetComponent<TextMesh>().text = "0";
        this.chipmoneymax.transform.position = new Vector3(this.moneymax.transform.position.x + this.moneymax.GetComponent<Renderer>().bounds.size.x + 0.4f, this.chipmoneymax.transform.position.y, this.chipmoneymax.transform.position.z);
        this.moneywin.GetComponent<TextMesh>().text = "0";
        this.chipmoneywin.transform.position = new Vector3(this.moneywin.transform.position.x + this.moneywin.GetComponent<Renderer>().bounds.size.x + 0.4f, this.chipmoneywin.transform.position.y, this.chipmoneywin.transform.position.z);
        this.sstarinfo.GetComponent<UISprite>().spriteName = "star";
        this.shuyhieuvietnam.GetComponent<UISprite>().spriteName = "thanhtich_vietnam_no";
        this.tvnumhuyhieuvietnam.GetComponent<UILabel>().text = string.Empty;
        this.shuyhieuchina.GetComponent<UISprite>().spriteName = "thanhtich_china_no";
        this.tvnumhuyhieuchina.GetComponent<UILabel>().text = string.Empty;
        this.shuyhieuindia.GetComponent<UISprite>().spriteName = "thanhtich_india_no";
        this.tvnumhuyhieuindia.GetComponent<UILabel>().text = string.Empty;
        this.shuyhieugerman.GetComponent<UISprite>().spriteName = "thanhtich_german_no";
        this.tvnumhuyhieugerman.GetComponent<UILabel>().text = string.Empty;
        this.shuyhieuamerica.GetComponent<UISprite>().spriteName = "thanhtich_america_no";
        this.tvnumhuyhieuamerica.GetComponent<UILabel>().text = string.Empty;
        Message mm = new Message(94);
        myIO.writeInt(ShareNetWork.player.userid, mm);
        myIO.writeInt(ShareNetWork.player.table.sale.userid, mm);
        ShareNetWork.session.itsMessenger.setGetProfileGamePlayListener(this);
        ShareNetWork.session.sendMessageUDP(mm, 1);
        this.FrameInfo.SetActive(true);
        this.saddfriend.SetActive(false);
        // The in-panel add-friend button stays hidden for the local player and for anyone already
        // in vFriends. The early return leaves it hidden when a match is found.
        if (ShareNetWork.player.vFriends != null && !ShareNetWork.player.nick.Equals(ShareNetWork.player.table.sale.nick))
        {
            for (int i = 0; i < ShareNetWork.player.vFriends.Count; i++)
            {
                if (ShareNetWork.player.vFriends[i].nick.Equals(ShareNetWork.player.table.sale.nick))
                {
                    return;
                }
            }
            this.saddfriend.SetActive(true);
        }
    }

    /// <summary>
    /// Closes the profile panel, swaps the cameras back and clears isshowdialogprofile, which
    /// unblocks the other buttons.
    /// </summary>
    public void CallCloseDialogViewPlayer()
    {
        ListAudio.numsound.Add("3");
        this.isshowdialogprofile = false;
        this.camGameoverInfo.SetActive(false);
        this.FrameInfo.SetActive(false);
        this.camGameover.SetActive(true);
    }

    /// <summary>
    /// Same as CallInfoOther, but for the local player. Message 94 carries the local id twice, and
    /// the add-friend button is never shown.
    /// </summary>
    public void CallInfoYou()
    {
        ListAudio.numsound.Add("3");
        this.isshowdialogprofile = true;
        this.camGameoverInfo.SetActive(true);
        this.camGameover.SetActive(false);
        this.sProAvatar.GetComponent<UI2DSprite>().sprite2D = this.sQuest;
        this.tvname.GetComponent<UILabel>().text = string.Empty;
        this.tvlevel.GetComponent<UILabel>().text = "1";
        this.tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(0L);
        this.sproStick.GetComponent<UISprite>().spriteName = "1";
        this.totalball.GetComponent<UILabel>().text = string.Empty;
        this.tilethang.GetComponent<UILabel>().text = string.Empty;
        this.win.GetComponent<UILabel>().text = string.Empty;
        this.wintour.GetComponent<UILabel>().text = string.Empty;
        this.winconsec.GetComponent<UILabel>().text = string.Empty;
        this.moneyearn.GetComponent<TextMesh>().text = "0";
        this.chipmoneyearn.transform.position = new Vector3(this.moneyearn.transform.position.x + this.moneyearn.GetComponent<Renderer>().bounds.size.x + 0.4f, this.chipmoneyearn.transform.position.y, this.chipmoneyearn.transform.position.z);
        this.moneymax.GetComponent<TextMesh>().text = "0";
        this.chipmoneymax.transform.position = new Vector3(this.moneymax.transform.position.x + this.moneymax.GetComponent<Renderer>().bounds.size.x + 0.4f, this.chipmoneymax.transform.position.y, this.chipmoneymax.transform.position.z);
        this.moneywin.GetComponent<TextMesh>().text = "0";
        this.chipmoneywin.transform.position = new Vector3(this.moneywin.transform.position.x + this.moneywin.GetComponent<Renderer>().bounds.size.x + 0.4f, this.chipmoneywin.transform.position.y, this.chipmoneywin.transform.position.z);
        this.sstarinfo.GetComponent<UISprite>().spriteName = "star";
        this.shuyhieuvietnam.GetComponent<UISprite>().spriteName = "thanhtich_vietnam_no";
        this.tvnumhuyhieuvietnam.GetComponent<UILabel>().text = string.Empty;
        this.shuyhieuchina.GetComponent<UISprite>().spriteName = "thanhtich_china_no";
        this.tvnumhuyhieuchina.GetComponent<UILabel>().text = string.Empty;
        this.shuyhieuindia.GetComponent<UISprite>().spriteName = "thanhtich_india_no";
        this.tvnumhuyhieuindia.GetComponent<UILabel>().text = string.Empty;
        this.shuyhieugerman.GetComponent<UISprite>().spriteName = "thanhtich_german_no";
        this.tvnumhuyhieugerman.GetComponent<UILabel>().text = string.Empty;
        this.shuyhieuamerica.GetComponent<UISprite>().spriteName = "thanhtich_america_no";
        this.tvnumhuyhieuamerica.GetComponent<UILabel>().text = string.Empty;
        Message mm = new Message(94);
        myIO.writeInt(ShareNetWork.player.userid, mm);
        myIO.writeInt(ShareNetWork.player.userid, mm);
        ShareNetWork.session.itsMessenger.setGetProfileGamePlayListener(this);
        ShareNetWork.session.sendMessageUDP(mm, 1);
        this.FrameInfo.SetActive(true);
        this.saddfriend.SetActive(false);
    }

    /// <summary>
    /// Finds the image name of the stick with the given id by linear search. It returns "1" when no
    /// entry matches.
    /// </summary>
    private string getStickId(int idstick)
    {
        string image = "1";
        for (int i = 0; i < ShareNetWork.arrStick.Count; i++)
        {
            if (idstick == ShareNetWork.arrStick[i].id)
            {
                image = ShareNetWork.arrStick[i].image;
                break;
            }
        }
        return image;
    }

    /// <summary>
    /// Handles add-friend results first, on their own. Then a single else-if chain picks one action
    /// per frame, and the final block returns after most of its actions, so later flags wait for
    /// the next frame.
    /// </summary>
    private void Update()
    {
        // Shows the add-friend result through PublicControl and hides both add-friend buttons.
        if (this.isaddfriend)
        {
            this.isaddfriend = false;
            this.saddfriend.SetActive(false);
            this.saddfriendbottom.SetActive(false);
            PublicControl.tvmessage = this.messaddfriend;
            this.iconMessage.GetComponent<UISprite>().spriteName = "s_tb";
            this.iconMessage.GetComponent<UISprite>().SetDimensions(16, 26);
            PublicControl.iscallmessage = true;
        }
        // Repaints the profile panel from doneprofile's numbers. The avatar, name, level and stick
        // come from table.you when useridview is the local id, and from table.sale otherwise.
        if (this.isviewprofile)
        {
            this.isviewprofile = false;
            if (this.useridview == ShareNetWork.player.userid)
            {
                if (ShareNetWork.player.table.you.login == 0)
                {
                    if (ShareNative.textFb2 != null)
                    {
                        this.GetTexture(this.sProAvatar, ShareNative.textFb2);
                    }
                    else
                    {
                        base.StartCoroutine(this.GetTextureYou(ShareNetWork.player.table.you.nick, this.sProAvatar));
                    }
                }
                this.tvname.GetComponent<UILabel>().text = ShareNetWork.player.name;
                this.tvlevel.GetComponent<UILabel>().text = string.Empty + ShareNetWork.player.getLevel();
                this.tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(this.numachievement);
                this.sproStick.GetComponent<UISprite>().spriteName = this.getStickId(ShareNetWork.player.table.you.idstick);
            }
            else
            {
                if (ShareNetWork.player.table.sale.login == 0)
                {
                    if (ShareNative.textFbOther != null)
                    {
                        this.GetTexture(this.sProAvatar, ShareNative.textFbOther);
                    }
                    else
                    {
                        base.StartCoroutine(this.GetTextureOther(ShareNetWork.player.table.sale.nick, this.sProAvatar));
                    }
                }
                this.tvname.GetComponent<UILabel>().text = ShareNetWork.player.table.sale.name;
                this.tvlevel.GetComponent<UILabel>().text = string.Empty + ShareNetWork.player.table.sale.getLevelOther();
                this.tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(this.numachievement);
                this.sproStick.GetComponent<UISprite>().spriteName = this.getStickId(ShareNetWork.player.table.sale.idstick);
            }
            // The vip tier selects the star sprite, from "star" for 0 to "star_5Platinum" for 5.
            if (ShareNetWork.getVip(this.vip) == 0)
            {
                this.sstarinfo.GetComponent<UISprite>().spriteName = "star";
            }
            else if (ShareNetWork.getVip(this.vip) == 1)
            {
                this.sstarinfo.GetComponent<UISprite>().spriteName = "star_1bronze";
            }
            else if (ShareNetWork.getVip(this.vip) == 2)
            {
                this.sstarinfo.GetComponent<UISprite>().spriteName = "star_2silver";
            }
            else if (ShareNetWork.getVip(this.vip) == 3)
            {
                this.sstarinfo.GetComponent<UISprite>().spriteName = "star_3Gold";
            }
            else if (ShareNetWork.getVip(this.vip) == 4)
            {
                this.sstarinfo.GetComponent<UISprite>().spriteName = "star_4Diamond";
            }
            else if (ShareNetWork.getVip(this.vip) == 5)
            {
                this.sstarinfo.GetComponent<UISprite>().spriteName = "star_5Platinum";
            }
            this.totalball.GetComponent<UILabel>().text = string.Empty + this.numtotalball;
            // Integer percent, with 0 when numtotal is 0. For example, 7 wins over a numtotal of 9
            // gives 700 / 9 = 77, so "77%".
            this.tilethang.GetComponent<UILabel>().text = ((this.numtotal != 0) ? (this.numwin * 100 / this.numtotal) : 0) + "%";
            this.win.GetComponent<UILabel>().text = string.Empty + this.numwin;
            this.wintour.GetComponent<UILabel>().text = string.Concat(new object[]
			{
				string.Empty,
				this.numwintour,
				"/",
				this.numtotaltour
			});
            this.winconsec.GetComponent<UILabel>().text = string.Empty + this.numwinconsec;
            // Amounts of one billion or more are cut to ">" plus their first digit. For example,
            // 2345678901 becomes ">2", while 999999999 is shown in full.
            if (this.nummoneyearn >= 1000000000L)
            {
                string digittang = string.Empty + this.nummoneyearn;
                this.moneyearn.GetComponent<TextMesh>().text = ">" + digittang.Substring(0, 1);
            }
            else
            {
                this.moneyearn.GetComponent<TextMesh>().text = string.Empty + this.nummoneyearn;
            }
            // The chip icon is repositioned after the text changes, because the rendered width
            // depends on the new text.
            this.chipmoneyearn.transform.position = new Vector3(this.moneyearn.transform.position.x + this.moneyearn.GetComponent<Renderer>().bounds.size.x + 0.2f, this.chipmoneyearn.transform.position.y, this.chipmoneyearn.transform.position.z);
            if (this.nummoneymax >= 1000000000L)
            {
                string digitmax = string.Empty + this.nummoneymax;
                this.moneymax.GetComponent<TextMesh>().text = ">" + digitmax.Substring(0, 1);
            }
            else
            {
                this.moneymax.GetComponent<TextMesh>().text = string.Empty + this.nummoneymax;
            }
            this.chipmoneymax.transform.position = new Vector3(this.moneymax.transform.position.x + this.moneymax.GetComponent<Renderer>().bounds.size.x + 0.2f, this.chipmoneymax.transform.position.y, this.chipmoneymax.transform.position.z);
            this.moneywin.GetComponent<TextMesh>().text = string.Empty + this.numbestmoney;
            this.chipmoneywin.transform.position = new Vector3(this.moneywin.transform.position.x + this.moneywin.GetComponent<Renderer>().bounds.size.x + 0.2f, this.chipmoneywin.transform.position.y, this.chipmoneywin.transform.position.z);
            // A badge lights up and shows its count only when its count is positive. Otherwise it
            // keeps the "_no" sprite set when the panel opened.
            if (this.numdanhhieuvietnam > 0)
            {
                this.shuyhieuvietnam.GetComponent<UISprite>().spriteName = "thanhtich_vietnam";
                this.tvnumhuyhieuvietnam.GetComponent<UILabel>().text = string.Empty + this.numdanhhieuvietnam;
            }
            if (this.numdanhhieuchina > 0)
            {
                this.shuyhieuchina.GetComponent<UISprite>().spriteName = "thanhtich_china";
                this.tvnumhuyhieuchina.GetComponent<UILabel>().text = string.Empty + this.numdanhhieuchina;
            }
            if (this.numdanhhieuindia > 0)
            {
                this.shuyhieuindia.GetComponent<UISprite>().spriteName = "thanhtich_india";
                this.tvnumhuyhieuindia.GetComponent<UILabel>().text = string.Empty + this.numdanhhieuindia;
            }
            if (this.numdanhhieugerman > 0)
            {
                this.shuyhieugerman.GetComponent<UISprite>().spriteName = "thanhtich_german";
                this.tvnumhuyhieugerman.GetComponent<UILabel>().text = string.Empty + this.numdanhhieugerman;
            }
            if (this.numdanhhieuamerica > 0)
            {
                this.shuyhieuamerica.GetComponent<UISprite>().spriteName = "thanhtich_america";
                this.tvnumhuyhieuamerica.GetComponent<UILabel>().text = string.Empty + this.numdanhhieuamerica;
            }
        }
        else if (this.ischeckrankpoin)
        {
            this.ischeckrankpoin = false;
            this.tvCheckRankPoin.SetActive(true);
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape acts like the leave button, but only on frames where no earlier branch of the
            // chain ran.
            this.CallBack();
        }
        else if (this.ischoilaivoivirtual)
        {
            // The virtual-opponent replay was accepted. It shows both bubbles, marks the replay as
            // agreed (which blocks CallBack and the auto-leave) and starts CallGame.
            this.ischoilaivoivirtual = false;
            PlayerPrefs.SetInt("loadvirdata", 0);
            this.ReplayYou.SetActive(true);
            this.tvReplayYou.GetComponent<TextMesh>().text = VN.toimuonchoilai;
            this.ReplayOther.SetActive(true);
            this.tvReplayOther.GetComponent<TextMesh>().text = VN.toimuonchoilai;
            ShareNetWork.ischoilairoi = true;
            base.StartCoroutine("CallGame");
        }
        else if (this.ismayaokhongchoitiep && Time.time - this.last_timexinchoilaimayao > (float)this.numsendmayaoxinchoilai)
        {
            // The scheduled decline for a virtual opponent. It only shows the decline bubble over
            // the opponent.
            this.ismayaokhongchoitiep = false;
            this.ReplayOther.SetActive(true);
            this.tvReplayOther.GetComponent<TextMesh>().text = VN.toikhongchoitiep;
        }
        else if (this.ismayaoxinchoilai && Time.time - this.last_timexinchoilaimayao > (float)this.numsendmayaoxinchoilai)
        {
            // The scheduled replay request for a virtual opponent. It sends message 121 with the
            // local id, the opponent's nick and the table id, once.
            this.ismayaoxinchoilai = false;
            Message mm = new Message(121);
            myIO.writeInt(ShareNetWork.player.userid, mm);
            // Takes the seat whose nick is not the local one. For example, if Listlayer[0] is the
            // local player, Listlayer[1]'s nick is sent.
            string namemayao = (!ShareNetWork.player.table.Listlayer[0].nick.Equals(ShareNetWork.player.nick)) ? ShareNetWork.player.table.Listlayer[0].nick : ShareNetWork.player.table.Listlayer[1].nick;
            myIO.writeString(namemayao, mm);
            myIO.writeInt(ShareNetWork.player.table.tableId, mm);
            ShareNetWork.session.sendMessageUDP(mm, 1);
        }
        else
        {
            // Chat bubbles are handled before anything else in this block and return at once, so
            // other flags wait one frame.
            if (this.ismessyou)
            {
                this.ismessyou = false;
                // Stopping by name works because the coroutine was started with the same string,
                // so only the newest message's 4-second timer runs.
                base.StopCoroutine("CallMessageYou");
                base.StartCoroutine("CallMessageYou");
                return;
            }
            if (this.ismessother)
            {
                this.ismessother = false;
                base.StopCoroutine("CallMessageOther");
                base.StartCoroutine("CallMessageOther");
                return;
            }
            // Either this instance's flag or the shared static opens the level-up dialog. The
            // dialog replaces FrameGameOver and sets isshowdialoglevelup, which blocks leaving.
            if (this.islencaproikia || ShareNetWork.islencaproikia)
            {
                this.islencaproikia = false;
                this.isshowdialoglevelup = true;
                ShareNetWork.islencaproikia = false;
                this.FrameGameOver.SetActive(false);
                this.tvtitledialoglevelup.GetComponent<UILabel>().text = VN.capdo + ShareNetWork.player.getLevel();
                this.sDialogLevelup.SetActive(true);
                return;
            }
            // When a level-up fails, a result sound plays instead: "1" when iwin is 0 and "5"
            // otherwise. This branch does not return, so the checks below still run this frame.
            if (this.iskhonglencapdau || ShareNetWork.iskhonglencapdau)
            {
                this.iskhonglencapdau = false;
                ShareNetWork.iskhonglencapdau = false;
                if (ShareNetWork.player.table.iwin == 0)
                {
                    ListAudio.numsound.Add("1");
                }
                else
                {
                    ListAudio.numsound.Add("5");
                }
            }
            // Five seconds after the first CallBack, if the screen is still up, it sets dstr3 to
            // "con30" and drops the UDP session.
            if (this.isreconnectdi && Time.time - this.last_timebackgame > 5f)
            {
                this.isreconnectdi = false;
                ShareNetWork.dstr3 = "con30";
                ShareNetWork.session.setnullUDP();
            }
            else
            {
                // After 20 seconds with no agreed replay and no level-up dialog, the screen leaves
                // on its own through CallBack.
                if (Time.time - this.last_overtime > 20f && !this.issendroiban && !ShareNetWork.ischoilairoi && !this.isshowdialoglevelup)
                {
                    this.issendroiban = true;
                    this.CallBack();
                    return;
                }
                // Plays sound "6", shows the reward message and sets the notice icon to the one
                // the server sent.
                if (this.ismessthuong)
                {
                    this.ismessthuong = false;
                    ListAudio.numsound.Add("6");
                    PublicControl.tvmessage = this.messthuong;
                    PublicControl.iscallmessage = true;
                    this.iconMessage.GetComponent<UISprite>().spriteName = this.iconthuong;
                    return;
                }
                // A replay request from the listener. The bubble goes over the local player if the
                // nick matches and over the opponent otherwise.
                if (this.ischoilai)
                {
                    this.ischoilai = false;
                    if (this.nickchoilai.Equals(ShareNetWork.player.nick))
                    {
                        this.ReplayYou.SetActive(true);
                        this.tvReplayYou.GetComponent<TextMesh>().text = VN.toimuonchoilai;
                    }
                    else
                    {
                        this.ReplayOther.SetActive(true);
                        this.tvReplayOther.GetComponent<TextMesh>().text = VN.toimuonchoilai;
                    }
                    return;
                }
                // The same as above, but the request was recorded in the shared static fields
                // rather than in this instance.
                if (ShareNetWork.ischoilai)
                {
                    ShareNetWork.ischoilai = false;
                    if (ShareNetWork.nickchoilai.Equals(ShareNetWork.player.nick))
                    {
                        this.ReplayYou.SetActive(true);
                        this.tvReplayYou.GetComponent<TextMesh>().text = VN.toimuonchoilai;
                    }
                    else
                    {
                        this.ReplayOther.SetActive(true);
                        this.tvReplayOther.GetComponent<TextMesh>().text = VN.toimuonchoilai;
                    }
                    return;
                }
                // A replay was refused with a message. Only the local player also sees
                // messnotgold, and both cases show VN.toikhongchoitiep.
                if (this.isnotgold)
                {
                    this.isnotgold = false;
                    if (this.nicknotgold.Equals(ShareNetWork.player.nick))
                    {
                        this.ReplayYou.SetActive(true);
                        this.tvReplayYou.GetComponent<TextMesh>().text = VN.toikhongchoitiep;
                        PublicControl.tvmessage = this.messnotgold;
                        PublicControl.iscallmessage = true;
                        
                    }
                    else
                    {
                        this.ReplayOther.SetActive(true);
                        this.tvReplayOther.GetComponent<TextMesh>().text = VN.toikhongchoitiep;
                    }
                    return;
                }
                // When the local player declined, this switches the UI from the game-over frame to
                // the menu and sets iGameOver to 2. When the opponent declined, only their bubble
                // is shown.
                if (this.isnoreplay)
                {
                    this.isnoreplay = false;
                    if (this.nicknoreplay.Equals(ShareNetWork.player.nick))
                    {
                        ShareNetWork.iGameOver = 2;
                        this.FrameGameOver.SetActive(false);
                        this.TopLogoGameOver.SetActive(false);
                        this.TopMenuLogo.SetActive(true);
                        this.FrameMenu.SetActive(true);
                        this.sDialogLevelup.SetActive(false);
                        this.ScrollMenu.SetActive(true);
                        this.TopTotalMoney.SetActive(true);
                        this.Bottom.SetActive(true);
                    }
                    else
                    {
                        this.ReplayOther.SetActive(true);
                        this.tvReplayOther.GetComponent<TextMesh>().text = VN.toikhongchoitiep;
                    }
                    return;
                }
                // The shared start flag begins the new game: both bubbles show, the replay is
                // marked agreed, and CallGame runs. There is no return here, so the XP label may
                // also start this frame.
                if (ShareNetWork.isstartgame)
                {
                    ShareNetWork.isstartgame = false;
                    this.ReplayYou.SetActive(true);
                    this.tvReplayYou.GetComponent<TextMesh>().text = VN.toimuonchoilai;
                    this.ReplayOther.SetActive(true);
                    this.tvReplayOther.GetComponent<TextMesh>().text = VN.toimuonchoilai;
                    ShareNetWork.ischoilairoi = true;
                    base.StartCoroutine("CallGame");
                }
                // Shows "+N" plus VN.cachkinhnghiem and resets addxp to 0 so it shows only once.
                // The label rises to pivotaddxp over 2.5 seconds, then completeAddXp hides it.
                if (ShareNetWork.addxp > 0L)
                {
                    this.sAddXp.SetActive(true);
                    this.sAddXp.GetComponent<UILabel>().text = string.Concat(new object[]
					{
						"+",
						ShareNetWork.addxp,
						VN.cachkinhnghiem
					});
                    ShareNetWork.addxp = 0L;
                    iTween.MoveTo(this.sAddXp, iTween.Hash(new object[]
					{
						"x",
						this.sAddXp.transform.position.x,
						"y",
						this.pivotaddxp.transform.position.y,
						"time",
						2.5f,
						"oncomplete",
						"completeAddXp",
						"onCompleteTarget",
						base.gameObject
					}));
                }
            }
        }
    }

    /// <summary>
    /// The iTween callback for the XP label. It is named in a string inside Update.
    /// </summary>
    private void completeAddXp()
    {
        this.sAddXp.SetActive(false);
    }

    /// <summary>
    /// Waits 2.5 seconds, hides the pot label, then tweens the six pot chips to offsets around the
    /// winner's avatar: AvatarYou when p is true, AvatarOther otherwise.
    /// </summary>
    private IEnumerator CallWin(bool p)
    {
        yield return new WaitForSeconds(2.5f);
        this.tvtotalchip.GetComponent<TextMesh>().text = "0";
        this.tvtotalchip.SetActive(false);
        if (p)
        {
            iTween.MoveTo(this.totalchip1, new Vector3(this.AvatarYou.transform.position.x - 0.2f, this.AvatarYou.transform.position.y - 0.5f, this.AvatarYou.transform.position.z), 2f);
            iTween.MoveTo(this.totalchip2, new Vector3(this.AvatarYou.transform.position.x - 0.15f, this.AvatarYou.transform.position.y - 0.21f, this.AvatarYou.transform.position.z), 2f);
            iTween.MoveTo(this.totalchip3, new Vector3(this.AvatarYou.transform.position.x - 0f, this.AvatarYou.transform.position.y - 0.1f, this.AvatarYou.transform.position.z), 2f);
            iTween.MoveTo(this.totalchip4, new Vector3(this.AvatarYou.transform.position.x + 0.2f, this.AvatarYou.transform.position.y - 0.38f, this.AvatarYou.transform.position.z), 2f);
            iTween.MoveTo(this.totalchip5, new Vector3(this.AvatarYou.transform.position.x + 0.25f, this.AvatarYou.transform.position.y - .15f, this.AvatarYou.transform.position.z), 2f);
            // Only the last chip carries the completeWinChip callback. All six take 2 seconds, so
            // it fires when the whole pot arrives.
            iTween.MoveTo(this.totalchip6, iTween.Hash(new object[]
			{
				"x",
				this.AvatarYou.transform.position.x + 0.3f,
				"y",
				this.AvatarYou.transform.position.y - .21f,
				"time",
				2f,
				"oncomplete",
				"completeWinChip",
				"onCompleteTarget",
				base.gameObject
			}));
        }
        else
        {
            iTween.MoveTo(this.totalchip1, new Vector3(this.AvatarOther.transform.position.x - 0.2f, this.AvatarOther.transform.position.y - .5f, this.AvatarOther.transform.position.z), 2f);
            iTween.MoveTo(this.totalchip2, new Vector3(this.AvatarOther.transform.position.x - 0.15f, this.AvatarOther.transform.position.y - .21f, this.AvatarOther.transform.position.z), 2f);
            iTween.MoveTo(this.totalchip3, new Vector3(this.AvatarOther.transform.position.x - 0f, this.AvatarOther.transform.position.y - .1f, this.AvatarOther.transform.position.z), 2f);
            iTween.MoveTo(this.totalchip4, new Vector3(this.AvatarOther.transform.position.x + 0.2f, this.AvatarOther.transform.position.y - .38f, this.AvatarOther.transform.position.z), 2f);
            iTween.MoveTo(this.totalchip5, new Vector3(this.AvatarOther.transform.position.x + 0.25f, this.AvatarOther.transform.position.y - .15f, this.AvatarOther.transform.position.z), 2f);
            iTween.MoveTo(this.totalchip6, iTween.Hash(new object[]
			{
				"x",
				this.AvatarOther.transform.position.x + 0.3f,
				"y",
				this.AvatarOther.transform.position.y - .21f,
				"time",
				2f,
				"oncomplete",
				"completeWinChip",
				"onCompleteTarget",
				base.gameObject
			}));
        }
        yield break;
    }

    /// <summary>
    /// Hides the pot chips and refreshes the balance on a win, picking up the winnings Start added.
    /// It then starts the delayed reveal of the bottom buttons.
    /// </summary>
    private void completeWinChip()
    {
        this.totalchip1.SetActive(false);
        this.totalchip2.SetActive(false);
        this.totalchip3.SetActive(false);
        this.totalchip4.SetActive(false);
        this.totalchip5.SetActive(false);
        this.totalchip6.SetActive(false);
        if (ShareNetWork.player.table.iwin == 0)
        {
            this.tvmyMoney.GetComponent<UILabel>().text = string.Empty + ShareNetWork.player.moneys;
        }
        // Setting iwin to -1 marks the result as already paid out on the shared table object.
        ShareNetWork.player.table.iwin = -1;
        base.StartCoroutine(this.setFalseTotal());
    }

    private IEnumerator setFalseTotal()
    {
        yield return new WaitForSeconds(.2f);
        // After 0.2 seconds the pot is hidden, unless CallGame has already set
        // isnosetfalsetotalmoney for a new game. The bottom buttons appear 0.25 seconds after
        // that.
        if (!this.isnosetfalsetotalmoney)
        {
            this.sTotal.SetActive(false);
        }
        yield return new WaitForSeconds(.25f);
        this.sButtomGameOver.SetActive(true);
        yield break;
    }

    /// <summary>
    /// Fetches the server settings with a POST. It parses them when the reply is non-empty, then
    /// always clears baotri, sets dstr3 to "con31" and drops the TCP session.
    /// </summary>
    private IEnumerator doWWW()
    {
        // The port saved in PlayerPrefs, with 1919 as the default, stays in effect when the reply
        // is empty.
        ShareNetWork.port = PlayerPrefs.GetInt("_port", 1919);
        string url = "http://203.0.113.10:8082/WSMobile/webresources/ranking/readContent2";
        WWWForm post = new WWWForm();
        // The assignment increments ShareNative.cacheid and posts the new value, so each request
        // carries a different id.
        post.AddField("id", ShareNative.cacheid = ShareNative.cacheid + 1);
        WWW www = new WWW(url, post);
        yield return www;
        if (www != null && www.text != null && !www.text.Equals(string.Empty))
        {
            string data = www.text;
            // The reply is split into sections by '|' and each section into fields by ':'. Section
            // 0 is host:port. For example, "host:2000|5:10|..." gives host and 2000, and the port
            // is saved again.
            ShareNetWork.defIP = data.Split(new char[]
			{
				'|'
			})[0].Split(new char[]
			{
				':'
			})[0].Trim();
            ShareNetWork.port = int.Parse(data.Split(new char[]
			{
				'|'
			})[0].Split(new char[]
			{
				':'
			})[1]);
            PlayerPrefs.SetInt("_port", ShareNetWork.port);
            for (int i = 0; i < data.Split(new char[]
			{
				'|'
			})[1].Split(new char[]
			{
				':'
			}).Length; i++)
            {
                // Sections 1 to 3 fill moneysimple, moneytour and moneyresultchungkettour, each
                // value multiplied by 1000. For example, "5:10" gives 5000 and 10000. Each list
                // must fit its target array.
                ShareNetWork.moneysimple[i] = int.Parse(data.Split(new char[]
				{
					'|'
				})[1].Split(new char[]
				{
					':'
				})[i]) * 1000;
            }
            for (int i = 0; i < data.Split(new char[]
			{
				'|'
			})[2].Split(new char[]
			{
				':'
			}).Length; i++)
            {
                ShareNetWork.moneytour[i] = int.Parse(data.Split(new char[]
				{
					'|'
				})[2].Split(new char[]
				{
					':'
				})[i]) * 1000;
            }
            for (int i = 0; i < data.Split(new char[]
			{
				'|'
			})[3].Split(new char[]
			{
				':'
			}).Length; i++)
            {
                ShareNetWork.moneyresultchungkettour[i] = int.Parse(data.Split(new char[]
				{
					'|'
				})[3].Split(new char[]
				{
					':'
				})[i]) * 1000;
            }
            for (int i = 0; i < data.Split(new char[]
			{
				'|'
			})[4].Split(new char[]
			{
				':'
			}).Length; i++)
            {
                // Section 4 fills numgetluckybox with the values as sent, without the factor of
                // 1000.
                ShareNative.numgetluckybox[i] = int.Parse(data.Split(new char[]
				{
					'|'
				})[4].Split(new char[]
				{
					':'
				})[i]);
            }
        }
        ShareNetWork.baotri = 0;
        ShareNetWork.dstr3 = "con31";
        ShareNetWork.session.setnullTCP();
        yield break;
    }

    /// <summary>
    /// Ignored while the profile panel is open. If baotri is not 0 it refreshes the server settings
    /// instead. Otherwise it sends message 53 (local id, table id) once per enable, guarded by
    /// isguichoilai.
    /// </summary>
    public void CallReplay()
    {
        ListAudio.numsound.Add("3");
        if (this.isshowdialogprofile)
        {
            return;
        }
        if (ShareNetWork.baotri != 0)
        {
            base.StartCoroutine(this.doWWW());
        }
        else
        {
            if (!this.isguichoilai)
            {
                this.isguichoilai = true;
                Messenger.resetvalue();
                Message mm = new Message(53);
                myIO.writeInt(ShareNetWork.player.userid, mm);
                myIO.writeInt(ShareNetWork.player.table.tableId, mm);
                ShareNetWork.session.sendMessageUDP(mm, 1);
            }
        }
    }

    /// <summary>
    /// Ignored while the profile panel is open. Otherwise it shares the caption and description
    /// that OnEnable built.
    /// </summary>
    public void CallShareTwitter()
    {
        ListAudio.numsound.Add("3");
        if (this.isshowdialogprofile)
        {
            return;
        }
        ShareNative.ShareTwitter(this.cap, "http://studio.example", this.des, "en");
    }

    /// <summary>
    /// Reuses an existing Face instance to post the feed. Otherwise it creates one with the caption
    /// and description and starts its initialisation.
    /// </summary>
    public void CallShareFaceBook()
    {
        ListAudio.numsound.Add("3");
        if (this.isshowdialogprofile)
        {
            return;
        }
        if (ShareNative.face != null)
        {
            ShareNative.face.CallFBFeed(this.cap, this.des);
        }
        else
        {
            ShareNative.face = new Face(this, this.cap, this.des);
            ShareNative.face.CallFBInit();
        }
    }

    /// <summary>
    /// Toggles the chat frame, but not while the profile panel is open.
    /// </summary>
    public void CallChat()
    {
        if (this.isshowdialogprofile)
        {
            return;
        }
        if (!GameOver.isshowchat)
        {
            GameOver.isshowchat = true;
            this.sFrameChat.SetActive(true);
        }
        else
        {
            GameOver.isshowchat = false;
            this.CallCloseMessageChat();
        }
    }

    public void CallCloseMessageChat()
    {
        GameOver.isshowchat = false;
        this.sFrameChat.SetActive(false);
    }

    /// <summary>
    /// Sends the leave message 54 (local id, table id) and arms the 5-second UDP drop in Update. It
    /// is blocked by the level-up dialog, by an agreed replay and by the open profile panel.
    /// </summary>
    public void CallBack()
    {
        ListAudio.numsound.Add("3");
        if (this.isshowdialoglevelup || ShareNetWork.ischoilairoi)
        {
            return;
        }
        if (this.isshowdialogprofile)
        {
            return;
        }
        this.isreconnectdi = true;
        // Only the first call records the time, so repeated presses do not push the 5-second
        // deadline back.
        if (this.last_timebackgame == -1f)
        {
            this.last_timebackgame = Time.time;
        }
        Message mm = new Message(54);
        myIO.writeInt(ShareNetWork.player.userid, mm);
        myIO.writeInt(ShareNetWork.player.table.tableId, mm);
        ShareNetWork.session.sendMessageUDP(mm, 1);
    }

    /// <summary>
    /// Stores who asked for a replay. Update shows the matching bubble.
    /// </summary>
    public virtual void donechoilai(string nick)
    {
        this.nickchoilai = nick;
        this.ischoilai = true;
    }

    /// <summary>
    /// Stores the refusing nick and the server message for the isnotgold branch in Update.
    /// </summary>
    public virtual void exceptionchoilai(string nick, string mess)
    {
        this.nicknotgold = nick;
        this.messnotgold = mess;
        this.isnotgold = true;
    }

    /// <summary>
    /// Stores who declined. Update either returns the local player to the menu or shows the
    /// opponent's bubble.
    /// </summary>
    public virtual void donenoreplay(string nick)
    {
        this.nicknoreplay = nick;
        this.isnoreplay = true;
    }

    /// <summary>
    /// Copies the new game's setup into ShareNetWork for the next gameplay scene. It does not start
    /// the transition itself.
    /// </summary>
    public virtual void donestartgame(string nameplayer, bool sh, int[] newposin, double[] newarcin, string ratio)
    {
        ShareNetWork.shoot = sh;
        ShareNetWork.newpos = newposin;
        ShareNetWork.newarc = newarcin;
        ShareNetWork.ratio = ratio;
    }

    /// <summary>
    /// After 1.5 seconds it hides the banner and bubbles, shows the stakes and deducts the table's
    /// stake from the local balance. After another 0.3 seconds it starts MoveChip.
    /// </summary>
    private IEnumerator CallGame()
    {
        yield return new WaitForSeconds(1.5f);
        this.Win.SetActive(false);
        this.ReplayYou.SetActive(false);
        this.ReplayOther.SetActive(false);
        this.sMoneyYou.SetActive(true);
        this.sMoneyOther.SetActive(true);
        // This is set before sTotal is shown, so a pending setFalseTotal does not hide the pot
        // again.
        this.isnosetfalsetotalmoney = true;
        this.sTotal.SetActive(true);
        this.youchip01.SetActive(true);
        this.youchip02.SetActive(true);
        this.youchip03.SetActive(true);
        this.otherchip01.SetActive(true);
        this.otherchip02.SetActive(true);
        this.otherchip03.SetActive(true);
        // The stake is moneysimple at index tourid, and both sides show the same amount. For
        // example, tourid 1 with moneysimple[1] equal to 10000 takes 10000 from the balance.
        ShareNetWork.player.moneys -= ShareNetWork.moneysimple[ShareNetWork.player.table.tourid];
        this.tvmyMoney.GetComponent<UILabel>().text = string.Empty + ShareNetWork.player.moneys;
        this.tvChipYou.GetComponent<TextMesh>().text = string.Empty + ShareNetWork.moneysimple[ShareNetWork.player.table.tourid];
        this.tvChipOther.GetComponent<TextMesh>().text = string.Empty + ShareNetWork.moneysimple[ShareNetWork.player.table.tourid];
        yield return new WaitForSeconds(.3f);
        this.MoveChip();
        this.tvChipYou.SetActive(false);
        this.tvChipOther.SetActive(false);
        yield break;
    }

    /// <summary>
    /// When the app is paused, it sets dstr3 to "con32" and drops the UDP session. Resuming does
    /// nothing here.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            ShareNetWork.dstr3 = "con32";
            ShareNetWork.session.setnullUDP();
        }
    }

    /// <summary>
    /// Errors from the start-game request change nothing on this screen.
    /// </summary>
    public virtual void exceptionstartgame(string strmes)
    {
    }

    /// <summary>
    /// Stores the reward text and icon name. Update shows them once and plays sound "6".
    /// </summary>
    public virtual void donethongbaothuong(string mess, string icon)
    {
        this.ismessthuong = true;
        this.messthuong = mess;
        this.iconthuong = icon;
    }

    /// <summary>
    /// Update opens the level-up dialog on a later frame.
    /// </summary>
    public virtual void donelevelup()
    {
        this.islencaproikia = true;
    }

    /// <summary>
    /// Update plays the result sound on a later frame.
    /// </summary>
    public virtual void exceptionlevelup()
    {
        this.iskhonglencapdau = true;
    }

    /// <summary>
    /// The replay against the virtual opponent was accepted. StartGame will load the virtual scene,
    /// and the agreed-replay flag blocks leaving from now on.
    /// </summary>
    public virtual void donechoilaivirtual(string nick)
    {
        this.isvaoscenevirtualdi = true;
        this.ischoilaivoivirtual = true;
        ShareNetWork.ischoilairoi = true;
    }

    /// <summary>
    /// Routes the text to the local or the opponent bubble by comparing the sender's nick with the
    /// local nick.
    /// </summary>
    public virtual void donechatintable(string nick, string mess, short sr)
    {
        if (nick.Equals(ShareNetWork.player.nick))
        {
            this.messyou = mess;
            this.ismessyou = true;
        }
        else
        {
            this.messother = mess;
            this.ismessother = true;
        }
    }

    /// <summary>
    /// Update shows tvCheckRankPoin on a later frame.
    /// </summary>
    public virtual void donecheckpoinrank()
    {
        this.ischeckrankpoin = true;
    }

    /// <summary>
    /// Copies the profile reply into fields and raises isviewprofile, so Update paints the panel.
    /// </summary>
    public virtual void doneprofile(int userid, long moneymax, long moneyearn, long bestmoney, long totalball, long achi, int win, int total, int winconsec, int wtour, int ttour, long vip, int numwinvietnam, int numwinchina, int numwinindia, int numwingerman, int numwinamerica)
    {
        this.useridview = userid;
        this.nummoneymax = moneymax;
        this.nummoneyearn = moneyearn;
        this.numbestmoney = bestmoney;
        this.numtotalball = totalball;
        this.numachievement = achi;
        this.numwin = win;
        // The stored total is one less than the reported one. For example, 5 wins with a total of
        // 11 gives numtotal 10 and a win rate of 50%.
        this.numtotal = total - 1;
        this.numwinconsec = winconsec;
        this.numwintour = wtour;
        this.numtotaltour = ttour;
        this.vip = vip;
        // Each country's win count is passed to ShareNetWork.getsohuyhieumodeplayer with indices 0
        // to 4. A positive result lights that badge in Update.
        this.numdanhhieuvietnam = ShareNetWork.getsohuyhieumodeplayer(0, numwinvietnam);
        this.numdanhhieuchina = ShareNetWork.getsohuyhieumodeplayer(1, numwinchina);
        this.numdanhhieuindia = ShareNetWork.getsohuyhieumodeplayer(2, numwinindia);
        this.numdanhhieugerman = ShareNetWork.getsohuyhieumodeplayer(3, numwingerman);
        this.numdanhhieuamerica = ShareNetWork.getsohuyhieumodeplayer(4, numwinamerica);
        this.isviewprofile = true;
    }

    /// <summary>
    /// Stores the server's add-friend reply. Update shows it and hides both add-friend buttons.
    /// </summary>
    public virtual void doneaddfriend(string mess)
    {
        this.isaddfriend = true;
        this.messaddfriend = mess;
    }
}
