/*
 * Runs the tournament bracket screen. It paints four quarterfinals, two semifinals and a final
 * from ShareNetWork.player.tournament, runs a six-second countdown before each round, and then
 * loads a game scene for the local player's match. The listener callbacks at the end only store
 * data, queue items or raise flags. Update picks these up one step per frame and changes the UI;
 * some of its branches return early, so later steps wait a frame. A profile dialog (request
 * message 94) and a chat strip share the screen with the bracket.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityPluginForWindowsPhone;

/// <summary>
/// Implements four listener interfaces. OnEnable registers this object for view-tour and chat
/// events. The add-friend and profile listeners are set just before each request is sent, so
/// replies come back to doneaddfriend and doneprofile here.
/// </summary>
public class ViewTour : MonoBehaviour , addfriendListener , chatListener , profilegameplayListener , viewtourListner
{
    /// <summary>
    /// Camera for the player-info dialog. viewprofileplayer switches it on;
    /// CallCloseDialogViewPlayer and OnDisable switch it off.
    /// </summary>
    public GameObject camviewtourrinfo;
    public GameObject sLogo;
    /// <summary>
    /// Back control. OnEnable shows it, and each countdown coroutine hides it when that countdown
    /// starts.
    /// </summary>
    public GameObject sBack;
    public GameObject slogocup;
    public GameObject sTotaMoney;
    /// <summary>
    /// Marker that drawtour moves onto the local player's avatar slot. Rounds are drawn
    /// quarterfinals, then semifinals, then final, and each match that holds the player moves it
    /// again, so it ends on the latest round drawn that contains the player.
    /// </summary>
    public GameObject sMe;
    /// <summary>
    /// Prize label. OnEnable fills it from one of two ShareNetWork money tables, indexed by
    /// player.tourId.
    /// </summary>
    public GameObject totalmoneytour;
    /// <summary>
    /// Loss overlays, one per match. drawtour moves each one onto the losing player's avatar and
    /// activates it once the match's iwin is 1 or 2.
    /// </summary>
    public GameObject sbglosequaterfinal01;
    public GameObject sbglosequaterfinal02;
    public GameObject sbglosequaterfinal03;
    public GameObject sbglosequaterfinal04;
    public GameObject sbglosesemifinal01;
    public GameObject sbglosesemifinal02;
    public GameObject sbglosefinal;

    /// <summary>
    /// Win markers for player 2 of each match. drawtour activates them when that match's iwin is 2.
    /// </summary>
    public GameObject swonp2quaterfinal01;
    public GameObject swonp2quaterfinal02;
    public GameObject swonp2quaterfinal03;
    public GameObject swonp2quaterfinal04;
    public GameObject swonp2semifinal01;
    public GameObject swonp2semifinal02;
    public GameObject swonp2final;

    /// <summary>
    /// Win markers for player 1 of each match. drawtour activates them when iwin is 1.
    /// </summary>
    public GameObject swonp1quaterfinal01;
    public GameObject swonp1quaterfinal02;
    public GameObject swonp1quaterfinal03;
    public GameObject swonp1quaterfinal04;
    public GameObject swonp1semifinal01;
    public GameObject swonp1semifinal02;
    public GameObject swonp1final;

    /// <summary>
    /// Countdown label written by the three join coroutines and CallStartTable. Update also writes
    /// VN.ketthucthoigiantong here when ShareNetWork.thuadohetthoigiantong is raised.
    /// </summary>
    public GameObject lbWait;

    /// <summary>
    /// Quarterfinal status labels. They are written by drawtour, by CallStartTable (all four at
    /// once) and by the StatusMatch queue for idmatch 1 to 4.
    /// </summary>
    public GameObject statusQuarterfinals01;
    public GameObject statusQuarterfinals02;
    public GameObject statusQuarterfinals03;
    public GameObject statusQuarterfinals04;

    /// <summary>
    /// Despite the star name, drawtour fills these labels with the number from
    /// ShareNetWork.getLevel(xp).
    /// </summary>
    public GameObject starP1Quarterfinals01;
    public GameObject starP2Quarterfinals01;
    public GameObject starP1Quarterfinals02;
    public GameObject starP2Quarterfinals02;
    public GameObject starP1Quarterfinals03;
    public GameObject starP2Quarterfinals03;
    public GameObject starP1Quarterfinals04;
    public GameObject starP2Quarterfinals04;

    /// <summary>
    /// Quarterfinal avatar slots. GetTexture replaces their sprite when the player's login is 0;
    /// otherwise they keep the sprite they already have.
    /// </summary>
    public GameObject avatarP1Quarterfinals01;
    public GameObject avatarP2Quarterfinals01;
    public GameObject avatarP1Quarterfinals02;
    public GameObject avatarP2Quarterfinals02;
    public GameObject avatarP1Quarterfinals03;
    public GameObject avatarP2Quarterfinals03;
    public GameObject avatarP1Quarterfinals04;
    public GameObject avatarP2Quarterfinals04;

    public GameObject nameP1Quarterfinals01;
    public GameObject nameP2Quarterfinals01;
    public GameObject nameP1Quarterfinals02;
    public GameObject nameP2Quarterfinals02;
    public GameObject nameP1Quarterfinals03;
    public GameObject nameP2Quarterfinals03;
    public GameObject nameP1Quarterfinals04;
    public GameObject nameP2Quarterfinals04;

    /// <summary>
    /// VIP star sprites for quarterfinal players, set through drawstar from each player's vip
    /// value.
    /// </summary>
    public GameObject sstarP1Quarterfinal01;
    public GameObject sstarP1Quarterfinal02;
    public GameObject sstarP1Quarterfinal03;
    public GameObject sstarP1Quarterfinal04;
    public GameObject sstarP2Quarterfinal01;
    public GameObject sstarP2Quarterfinal02;
    public GameObject sstarP2Quarterfinal03;
    public GameObject sstarP2Quarterfinal04;

    /// <summary>
    /// Semifinal status labels, addressed as idmatch 5 and 6 by the status queue.
    /// </summary>
    public GameObject statusSemifinal01;
    public GameObject statusSemifinal02;

    public GameObject starP1Semifinal01;
    public GameObject starP2Semifinal01;
    public GameObject starP1Semifinal02;
    public GameObject starP2Semifinal02;

    public GameObject avatarP1Semifinal01;
    public GameObject avatarP2Semifinal01;
    public GameObject avatarP1Semifinal02;
    public GameObject avatarP2Semifinal02;

    public GameObject nameP1Semifinal01;
    public GameObject nameP2Semifinal01;
    public GameObject nameP1Semifinal02;
    public GameObject nameP2Semifinal02;

    public GameObject sstarP1Semifinal01;
    public GameObject sstarP1Semifinal02;
    public GameObject sstarP2Semifinal01;
    public GameObject sstarP2Semifinal02;

    /// <summary>
    /// Final status label, addressed as idmatch 7 by the status queue.
    /// </summary>
    public GameObject statusFinal;

    public GameObject starP1Final;
    public GameObject starP2Final;

    public GameObject avatarP1Final;
    /// <summary>
    /// Spelled avataarP2Final; every reference to player 2's final avatar in this class uses this
    /// field.
    /// </summary>
    public GameObject avataarP2Final;

    public GameObject nameP1Final;
    public GameObject nameP2Final;

    public GameObject sstarP1Final;
    public GameObject sstarP2Final;

    /// <summary>
    /// Fallback avatar for semifinal and final slots whose player has a non-zero login.
    /// Quarterfinal slots have no such fallback.
    /// </summary>
    public Sprite sAvatarSprite;

    /// <summary>
    /// Root of the player-profile dialog. The fields that follow, down to winconsec, are its labels
    /// and icons; viewprofileplayer resets them and Update fills them.
    /// </summary>
    public GameObject FrameInfo;
    public GameObject saddfriend;
    public GameObject sstarinfo;
    public GameObject sStatusOnline;
    public GameObject sProAvatar;
    public GameObject tvname;
    public GameObject tvlevel;
    public GameObject tvachi;
    public GameObject sproStick;
    /// <summary>
    /// TextMesh money values, each paired with a chip icon. The icon is moved so it sits just right
    /// of the rendered text width.
    /// </summary>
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
    /// Badge sprites, one per national mode. viewprofileplayer sets each to its "_no" sprite, and
    /// Update switches it to the plain sprite when the matching count is above zero.
    /// </summary>
    public GameObject shuyhieuvietnam;
    public GameObject shuyhieuchina;
    public GameObject shuyhieuindia;
    public GameObject shuyhieugerman;
    public GameObject shuyhieuamerica;

    /// <summary>
    /// Count labels for the badges. They are cleared on open and filled only for counts above zero.
    /// </summary>
    public GameObject tvnumhuyhieuvietnam;
    public GameObject tvnumhuyhieuchina;
    public GameObject tvnumhuyhieuindia;
    public GameObject tvnumhuyhieugerman;
    public GameObject tvnumhuyhieuamerica;


    /// <summary>
    /// Placeholder avatar shown in the profile dialog until GetTextureOther replaces it.
    /// </summary>
    public Sprite spritedefalut;
    public AudioSource audioview;

    /// <summary>
    /// Raised only by doneviewtour. Update then calls drawtour(true) and returns for that frame.
    /// </summary>
    bool isdrawtour;
    /// <summary>
    /// Set when the opponent is a hero just before the virtual-opponent scene loads.
    /// OnApplicationPause uses it and clears it.
    /// </summary>
    bool isdangchoivoivirtual;
    /// <summary>
    /// While true, Update hides the chat frame once the final has a winner. OnEnable sets it; each
    /// countdown clears it and hides the frame itself.
    /// </summary>
    bool isdangshowdialogchat = false;
    /// <summary>
    /// Blocks a second profile request while the dialog is open. viewprofileplayer sets it;
    /// OnEnable and CallCloseDialogViewPlayer clear it.
    /// </summary>
    bool callviewpfofile;
    public static bool isdialogviewplayer;
    /// <summary>
    /// FIFO queue of StatusMatch items filled by viewstatusmatch. Update takes one item per frame.
    /// OnEnable replaces it, which drops entries left from before.
    /// </summary>
    System.Collections.ArrayList stautsmatch;

    /// <summary>
    /// Set true only in Update's goi87id0type4 branch, after the table ids arrive. jointable and
    /// the three join coroutines check it when their countdown ends and clear it before building
    /// the table.
    /// </summary>
    bool taobanthanhcong = false;

    /// <summary>
    /// Raised by doneaddfriend together with messaddfriend. Update then hides the add-friend button
    /// and shows the message through MessagePublic.
    /// </summary>
    bool isaddfriend = false;
    string messaddfriend;


    //chat
    public  GameObject sFrameChat;
    /// <summary>
    /// Open state of the chat frame, toggled by CallChat. It is static, so it is shared by every
    /// instance.
    /// </summary>
    public static bool isshowchat;
    /// <summary>
    /// Static request flag so other code can toggle the chat frame. Update clears it and calls
    /// CallChat.
    /// </summary>
    public static bool iscallchat;
    public GameObject sshow;
    public GameObject sframeshowchat;
    public GameObject pivotshowchat;
    public GameObject pivotoffchat;
    public Sprite len;
    public Sprite xuong;
    /// <summary>
    /// Position of the chat strip. True means it is at pivotoffchat (OnEnable starts it that way);
    /// CallShowChat flips it and animates the strip to the other pivot.
    /// </summary>
    bool isxuongchat;

    public GameObject itemchat;
    /// <summary>
    /// Chat item clones for both grids. Update calls callshowchattext once per grid for each
    /// message, so the size cap in that method counts items from both grids together.
    /// </summary>
    System.Collections.ArrayList arrItemChat = new System.Collections.ArrayList();

    public GameObject BoxShowChat;

    public GameObject BoxOffChat;

    public GameObject GridShowChatOn;
    public GameObject ScrollBarChatOn;
    public GameObject ScrollViewChatOn;

    public GameObject GridShowChatOff;
    public GameObject ScrollBarChatOff;
    public GameObject ScrollViewChatOff;

    
    /// <summary>
    /// Profile statistics stored by doneprofile. Update reads them in its isviewprofile branch to
    /// fill the dialog.
    /// </summary>
    private int useridview;
    private long nummoneymax;
    private long nummoneyearn;
    private long numbestmoney;
    private long numtotalball;
    private long numachievement;
    private long vip;
    private int numwin;
    /// <summary>
    /// Holds the reported total minus one (see doneprofile). It is the divisor for the win-rate
    /// label.
    /// </summary>
    private int numtotal;
    private int numwinconsec;
    private int numwintour;
    private int numtotaltour;

    /// <summary>
    /// Badge counts per mode, each computed by ShareNetWork.getsohuyhieumodeplayer from that mode's
    /// win count.
    /// </summary>
    private int numdanhhieuvietnam;
    private int numdanhhieuchina;
    private int numdanhhieuindia;
    private int numdanhhieugerman;
    private int numdanhhieuamerica;


    /// <summary>
    /// Raised by doneprofile. Update paints the stored stats once and clears it.
    /// </summary>
    private bool isviewprofile = false;
    /// <summary>
    /// Pending chat lines that donechatintable has already formatted. Update shows one per frame
    /// from the front of the list.
    /// </summary>
    List<string> messchat = new List<string>();
    bool ismesschat = false;


    /// <summary>
    /// Static flag. CallChat sets it when opening the chat, and Update then closes the profile
    /// dialog, so the dialog and the chat are not open together. OnEnable clears it.
    /// </summary>
    public static bool iscallchattatdialogthongtin = false;

    /// <summary>
    /// When the app pauses during a match against a virtual opponent, clears that state and stores
    /// 1 under "loadvirdatafirsttime" in PlayerPrefs.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus && isdangchoivoivirtual)
        {
            isdangchoivoivirtual = false;
            PlayerPrefs.SetInt("loadvirdatafirsttime", 1);
        }
    }

    void OnEnable()
    {

        // Registers this object with the messenger so tournament and chat callbacks come here
        // while the screen is enabled.
        ShareNetWork.session.itsMessenger.setViewTour(this);
        ShareNetWork.session.itsMessenger.setChatListener(this);
        sTotaMoney.SetActive(false);

        // Starts each visit with the chat frame shown, no profile request pending and no
        // chat-driven close queued.
        isdangshowdialogchat = true;
        callviewpfofile = false;
        iscallchattatdialogthongtin = false;
        sframeshowchat.SetActive(true);
        // With a table left from an earlier match, clears its id and the stored table and tour
        // prefs to -1. The tournament id is kept when they are saved again.
        if (ShareNetWork.player.table != null)
        {
            ShareNetWork.player.table.tableId = -1;
            ShareNetWork.player.tableidpref = -1;

            ShareNetWork.player.touridpref = -1;
            ShareNetWork.player.simplepref = false;

            ShareNative.SaveInformationToPref(-1, -1, ShareNetWork.player.idtournamentpref, false);
        }
        
        
        // Drops any earlier table-ready signal, so a new goi87id0type4 is needed before a table
        // can be joined.
        taobanthanhcong = false;

        ismesschat = false;

        isdangchoivoivirtual = false;
        // Resets the shared per-match flags in ShareNetWork so the next game scene starts from a
        // clean state.
        PlayerPrefs.SetInt("loadvirdata", 0);
        ShareNetWork.guigoitin5roi = false;
        ShareNetWork.startgamenum = -1;
        ShareNetWork.laydulieubandau = false;
        ShareNetWork.isstartgame = false;
        ShareNetWork.ischoilairoi = false;
        isdialogviewplayer = false;
        isxuongchat = true;
        isviewprofile = false;


        if (ShareNetWork.isMusic)
        {
            audioview.Play();
        }

        // Starting point for the 40-second check in Update. This class resets it here and after
        // each check there.
        ShareNetWork.last_time_revdata_tour = System.DateTime.Now;
        sBack.SetActive(true);

        // The ischungket flag or tourId 0 selects moneyresultchungkettour and the "cup" sprite;
        // otherwise moneytour and "vodichvongloai" are used. For example, tourId 2 outside a final
        // shows moneytour[2].
        if ((ShareNetWork.player.tournament != null && ShareNetWork.player.tournament.ischungket) || ShareNetWork.player.tourId == 0)
        {
            totalmoneytour.GetComponent<UILabel>().text = "" + ShareNetWork.moneyresultchungkettour[ShareNetWork.player.tourId];
            slogocup.GetComponent<UISprite>().spriteName = "cup";

        }
        else
        {
            totalmoneytour.GetComponent<UILabel>().text = "" + ShareNetWork.moneytour[ShareNetWork.player.tourId];
            slogocup.GetComponent<UISprite>().spriteName = "vodichvongloai";

        }

        AudioTour.volumebackground = 1;

        // Created on first use. Each visit then appends "100" to it.
        if (AudioTour.numsound == null)
        {
            AudioTour.numsound = new System.Collections.ArrayList();
        }
        AudioTour.numsound.Add("100");
        // Fetches the friend list when none is held or the loaded flag is off. The add-friend
        // checks in viewprofileplayer and Calladdfriend read this list.
        if(ShareNetWork.player.vFriends == null || !ShareNetWork.isloadfriend)
        {
            StartCoroutine(readfrienddatahtml("http://203.0.113.10:8080/WSMobile/webresources/generic/GetListFriendsOldVer"));
        }
        



        stautsmatch = new System.Collections.ArrayList();

        isdrawtour = false;
        // Without tournament data there is nothing to draw. dstr3 is set to "con5", setnullUDP is
        // called, and the method returns before drawing or starting a countdown.
        if (ShareNetWork.player.tournament == null)
        {
            ShareNetWork.dstr3 = "con5";
            ShareNetWork.session.setnullUDP();
            return;
        }
        // Draws with start false, so matches with no winner show VN.trandaudangdienra and not the
        // start text.
        drawtour(false);



        // steptournament 0 starts the quarterfinal countdown. Later rounds begin through
        // ShareNetWork.isnextmatch in Update.
        if (ShareNetWork.steptournament == 0)
        {
            StartCoroutine(CallStartTable());
        }

    }

    /// <summary>
    /// Turns off the profile-dialog camera so it does not stay active after the screen is disabled.
    /// </summary>
    void OnDisable()
    {
        camviewtourrinfo.SetActive(false);
    }


    /// <summary>
    /// Posts the player's nick and expects a JSON array of friends. vFriends is replaced with an
    /// empty list before the request, so it stays empty until the reply is parsed. Each element
    /// needs userId, nick, xp, achievement, iLogin and vip; a null name becomes VN.khach followed
    /// by the userId. isloadfriend turns true only after every element is added. On a network error
    /// it is only logged and the list stays empty. A non-numeric field makes Convert throw and ends
    /// the coroutine partway.
    /// </summary>
    IEnumerator readfrienddatahtml(string url)
    {
        ShareNetWork.player.vFriends = new System.Collections.Generic.List<friends>();
        WWWForm post = new WWWForm();

        post.AddField("nick", ShareNetWork.player.nick);
        WWW www = new WWW(url, post);
        yield return www;
        if (www.error == null)
        {
            LitJson.JsonData jsonMaps = LitJson.JsonMapper.ToObject(www.text);


            for (int i = 0; i < jsonMaps.Count; i++)
            {
                int userid = Convert.ToInt32(jsonMaps[i]["userId"].ToString());
                ShareNetWork.player.vFriends.Add(new friends(userid, jsonMaps[i]["nick"].ToString(), jsonMaps[i]["name"] != null ? jsonMaps[i]["name"].ToString() : VN.khach + userid, Convert.ToInt64(jsonMaps[i]["xp"].ToString()), Convert.ToInt64(jsonMaps[i]["achievement"].ToString()), Convert.ToInt32(jsonMaps[i]["iLogin"].ToString()), Convert.ToInt64(jsonMaps[i]["vip"].ToString())));
            }

            ShareNetWork.isloadfriend = true;
        }
        else
        {

            Debug.Log("ERROR: " + www.error);
        }
    }


    /// <summary>
    /// Toggles the chat frame. Opening it also raises iscallchattatdialogthongtin, so Update closes
    /// any open profile dialog on the next frame.
    /// </summary>
    public void CallChat()
    {
        if (isshowchat)
        {
            isshowchat = false;
            sFrameChat.SetActive(false);
        }
        else
        {
            isshowchat = true;
            iscallchattatdialogthongtin = true;
            sFrameChat.SetActive(true);
        }
    }

    /// <summary>
    /// Sends message 90 about the player being viewed. It has the own userid, then a byte that is 0
    /// when that nick is already in vFriends and 1 when it is not, then the viewed nick and userid.
    /// vFriends must be non-null here; viewprofileplayer shows the button only in that case.
    /// </summary>
    public void Calladdfriend()
    {
        bool isk = false;
        for (int i = 0; i < ShareNetWork.player.vFriends.Count; i++)
        {
            if (ShareNetWork.player.vFriends[i].nick.Equals(ShareNetWork.nickviewthongtinfriend))
            {
                isk = true;
                break;
            }
        }


        if (isk)
        {
            Message messsend = new Message(90);
            myIO.writeInt(ShareNetWork.player.userid, messsend);
            myIO.writeByte(0, messsend);
            myIO.writeString(ShareNetWork.nickviewthongtinfriend, messsend);
            myIO.writeInt(ShareNetWork.useridviewplayer, messsend);
            ShareNetWork.session.itsMessenger.setAddFriendListener(this);
            ShareNetWork.session.sendMessageUDP(messsend, 1);

        }
        else
        {
            Message messsend = new Message(90);
            myIO.writeInt(ShareNetWork.player.userid, messsend);
            myIO.writeByte(1, messsend);
            myIO.writeString(ShareNetWork.nickviewthongtinfriend, messsend);
            myIO.writeInt(ShareNetWork.useridviewplayer, messsend);
            ShareNetWork.session.itsMessenger.setAddFriendListener(this);
            ShareNetWork.session.sendMessageUDP(messsend, 1);

        }
    }


    /// <summary>
    /// Click handlers for bracket avatars. The quarterfinal handlers read both players directly.
    /// The semifinal and final handlers first check that the match and player exist, because those
    /// slots fill in as rounds finish. Every handler does nothing while a profile request is open.
    /// </summary>
    public void CallViewplayer1Tuket1()
    {
        if (callviewpfofile)
            return;
        viewprofileplayer(ShareNetWork.player.tournament.quarterfinal01.player1.userid, ShareNetWork.player.tournament.quarterfinal01.player1.ilogin, ShareNetWork.player.tournament.quarterfinal01.player1.nick, ShareNetWork.player.tournament.quarterfinal01.player1.name, ShareNetWork.player.tournament.quarterfinal01.player1.xp, ShareNetWork.player.tournament.quarterfinal01.player1.idstick);

    }
    public void CallViewplayer2Tuket1()
    {
        if (callviewpfofile)
            return;
        viewprofileplayer(ShareNetWork.player.tournament.quarterfinal01.player2.userid, ShareNetWork.player.tournament.quarterfinal01.player2.ilogin, ShareNetWork.player.tournament.quarterfinal01.player2.nick, ShareNetWork.player.tournament.quarterfinal01.player2.name, ShareNetWork.player.tournament.quarterfinal01.player2.xp, ShareNetWork.player.tournament.quarterfinal01.player2.idstick);

    }
    public void CallViewplayer1Tuket2()
    {
        if (callviewpfofile)
            return;
        viewprofileplayer(ShareNetWork.player.tournament.quarterfinal02.player1.userid, ShareNetWork.player.tournament.quarterfinal02.player1.ilogin, ShareNetWork.player.tournament.quarterfinal02.player1.nick, ShareNetWork.player.tournament.quarterfinal02.player1.name, ShareNetWork.player.tournament.quarterfinal02.player1.xp, ShareNetWork.player.tournament.quarterfinal02.player1.idstick);

    }
    public void CallViewplayer2Tuket2()
    {
        if (callviewpfofile)
            return;
        viewprofileplayer(ShareNetWork.player.tournament.quarterfinal02.player2.userid, ShareNetWork.player.tournament.quarterfinal02.player2.ilogin, ShareNetWork.player.tournament.quarterfinal02.player2.nick, ShareNetWork.player.tournament.quarterfinal02.player2.name, ShareNetWork.player.tournament.quarterfinal02.player2.xp, ShareNetWork.player.tournament.quarterfinal02.player2.idstick);

    }
    public void CallViewplayer1Tuket3()
    {
        if (callviewpfofile)
            return;
        viewprofileplayer(ShareNetWork.player.tournament.quarterfinal03.player1.userid, ShareNetWork.player.tournament.quarterfinal03.player1.ilogin, ShareNetWork.player.tournament.quarterfinal03.player1.nick, ShareNetWork.player.tournament.quarterfinal03.player1.name, ShareNetWork.player.tournament.quarterfinal03.player1.xp, ShareNetWork.player.tournament.quarterfinal03.player1.idstick);

    }
    public void CallViewplayer2Tuket3()
    {
        if (callviewpfofile)
            return;
        viewprofileplayer(ShareNetWork.player.tournament.quarterfinal03.player2.userid, ShareNetWork.player.tournament.quarterfinal03.player2.ilogin, ShareNetWork.player.tournament.quarterfinal03.player2.nick, ShareNetWork.player.tournament.quarterfinal03.player2.name, ShareNetWork.player.tournament.quarterfinal03.player2.xp, ShareNetWork.player.tournament.quarterfinal03.player2.idstick);

    }
    public void CallViewplayer1Tuket4()
    {
        if (callviewpfofile)
            return;
        viewprofileplayer(ShareNetWork.player.tournament.quarterfinal04.player1.userid, ShareNetWork.player.tournament.quarterfinal04.player1.ilogin, ShareNetWork.player.tournament.quarterfinal04.player1.nick, ShareNetWork.player.tournament.quarterfinal04.player1.name, ShareNetWork.player.tournament.quarterfinal04.player1.xp, ShareNetWork.player.tournament.quarterfinal04.player1.idstick);

    }
    public void CallViewplayer2Tuket4()
    {
        if (callviewpfofile)
            return;
        viewprofileplayer(ShareNetWork.player.tournament.quarterfinal04.player2.userid, ShareNetWork.player.tournament.quarterfinal04.player2.ilogin, ShareNetWork.player.tournament.quarterfinal04.player2.nick, ShareNetWork.player.tournament.quarterfinal04.player2.name, ShareNetWork.player.tournament.quarterfinal04.player2.xp, ShareNetWork.player.tournament.quarterfinal04.player2.idstick);

    }

    //=====ban===
    public void CallViewplayer1Banket1()
    {
        if (callviewpfofile)
            return;
        // Opens the profile only when semifinal01 and its player 1 have been filled.
        if (ShareNetWork.player.tournament.semifinal01 != null && ShareNetWork.player.tournament.semifinal01.player1 != null)
            viewprofileplayer(ShareNetWork.player.tournament.semifinal01.player1.userid, ShareNetWork.player.tournament.semifinal01.player1.ilogin, ShareNetWork.player.tournament.semifinal01.player1.nick, ShareNetWork.player.tournament.semifinal01.player1.name, ShareNetWork.player.tournament.semifinal01.player1.xp, ShareNetWork.player.tournament.semifinal01.player1.idstick);

    }
    public void CallViewplayer2Banket1()
    {
        if (callviewpfofile)
            return;
        if (ShareNetWork.player.tournament.semifinal01 != null && ShareNetWork.player.tournament.semifinal01.player2 != null)
            viewprofileplayer(ShareNetWork.player.tournament.semifinal01.player2.userid, ShareNetWork.player.tournament.semifinal01.player2.ilogin, ShareNetWork.player.tournament.semifinal01.player2.nick, ShareNetWork.player.tournament.semifinal01.player2.name, ShareNetWork.player.tournament.semifinal01.player2.xp, ShareNetWork.player.tournament.semifinal01.player2.idstick);

    }
    public void CallViewplayer1Banket2()
    {
        if (callviewpfofile)
            return;
        if (ShareNetWork.player.tournament.semifinal02 != null && ShareNetWork.player.tournament.semifinal02.player1 != null)
            viewprofileplayer(ShareNetWork.player.tournament.semifinal02.player1.userid, ShareNetWork.player.tournament.semifinal02.player1.ilogin, ShareNetWork.player.tournament.semifinal02.player1.nick, ShareNetWork.player.tournament.semifinal02.player1.name, ShareNetWork.player.tournament.semifinal02.player1.xp, ShareNetWork.player.tournament.semifinal02.player1.idstick);

    }
    public void CallViewplayer2Banket2()
    {
        if (callviewpfofile)
            return;
        if (ShareNetWork.player.tournament.semifinal02 != null && ShareNetWork.player.tournament.semifinal02.player2 != null)
            viewprofileplayer(ShareNetWork.player.tournament.semifinal02.player2.userid, ShareNetWork.player.tournament.semifinal02.player2.ilogin, ShareNetWork.player.tournament.semifinal02.player2.nick, ShareNetWork.player.tournament.semifinal02.player2.name, ShareNetWork.player.tournament.semifinal02.player2.xp, ShareNetWork.player.tournament.semifinal02.player2.idstick);

    }

    public void CallViewplayer1trungket()
    {
        if (callviewpfofile)
            return;
        if (ShareNetWork.player.tournament.finalmatch != null && ShareNetWork.player.tournament.finalmatch.player1 != null)
            viewprofileplayer(ShareNetWork.player.tournament.finalmatch.player1.userid, ShareNetWork.player.tournament.finalmatch.player1.ilogin, ShareNetWork.player.tournament.finalmatch.player1.nick, ShareNetWork.player.tournament.finalmatch.player1.name, ShareNetWork.player.tournament.finalmatch.player1.xp, ShareNetWork.player.tournament.finalmatch.player1.idstick);

    }
    public void CallViewplayer2trungket()
    {
        if (callviewpfofile)
            return;
        if (ShareNetWork.player.tournament.finalmatch != null && ShareNetWork.player.tournament.finalmatch.player2 != null)
            viewprofileplayer(ShareNetWork.player.tournament.finalmatch.player2.userid, ShareNetWork.player.tournament.finalmatch.player2.ilogin, ShareNetWork.player.tournament.finalmatch.player2.nick, ShareNetWork.player.tournament.finalmatch.player2.name, ShareNetWork.player.tournament.finalmatch.player2.xp, ShareNetWork.player.tournament.finalmatch.player2.idstick);
    }

    /// <summary>
    /// Opens the profile dialog for one bracket player. It stores the player's identity in
    /// ShareNetWork, resets every field to a placeholder, sends message 94 (own userid, then target
    /// userid) and shows the dialog. The reply comes through doneprofile, and Update then fills the
    /// real values.
    /// </summary>
    private void viewprofileplayer(int userid, int ilogin, string nick, string name, long xp, int idstick)
    {
        isdialogviewplayer = true;
        callviewpfofile = true;
        PublicTour.isviewprofiletatchat = true;
        ShareNetWork.idstickviewplayer = idstick;
        ShareNetWork.iloginviewthongtinfriend = ilogin;
        ShareNetWork.useridviewplayer = userid;
        ShareNetWork.nickviewthongtinfriend = nick;
        // The name is shortened through ShareNetWork.thugonten here, and Update passes it through
        // thugonten again when it paints.
        ShareNetWork.nameviewthongtinfriend = ShareNetWork.thugonten(name);
        ShareNetWork.levelviewthongtinfriend = ShareNetWork.getLevel(xp);

        // Placeholders stay visible until the profile reply arrives, so the dialog never shows the
        // previous player's data.
        sProAvatar.GetComponent<UI2DSprite>().sprite2D = spritedefalut;
        sStatusOnline.GetComponent<UISprite>().spriteName = "offline-status";

        tvname.GetComponent<UILabel>().text = "";
        tvlevel.GetComponent<UILabel>().text = "1";
        tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(0);
        sproStick.GetComponent<UISprite>().spriteName = "1";
        totalball.GetComponent<UILabel>().text = "";
        tilethang.GetComponent<UILabel>().text = "";
        win.GetComponent<UILabel>().text = "";
        wintour.GetComponent<UILabel>().text = "";
        winconsec.GetComponent<UILabel>().text = "";
        moneyearn.GetComponent<TextMesh>().text = "0";
        // Puts the chip icon 0.4 units right of the text's rendered width. Update later uses 0.2
        // once the real values are in.
        chipmoneyearn.transform.position = new Vector3(moneyearn.transform.position.x + moneyearn.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneyearn.transform.position.y, chipmoneyearn.transform.position.z);
        moneymax.GetComponent<TextMesh>().text = "0";
        chipmoneymax.transform.position = new Vector3(moneymax.transform.position.x + moneymax.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneymax.transform.position.y, chipmoneymax.transform.position.z);
        moneywin.GetComponent<TextMesh>().text = "0";
        chipmoneywin.transform.position = new Vector3(moneywin.transform.position.x + moneywin.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneywin.transform.position.y, chipmoneywin.transform.position.z);


        sstarinfo.GetComponent<UISprite>().spriteName = "star";
       

        // Each badge starts in its "_no" state with an empty count. Update upgrades only badges
        // with a count above zero.
        shuyhieuvietnam.GetComponent<UISprite>().spriteName = "thanhtich_vietnam_no";
        tvnumhuyhieuvietnam.GetComponent<UILabel>().text = "";

        shuyhieuchina.GetComponent<UISprite>().spriteName = "thanhtich_china_no";
        tvnumhuyhieuchina.GetComponent<UILabel>().text = "";

        shuyhieuindia.GetComponent<UISprite>().spriteName = "thanhtich_india_no";
        tvnumhuyhieuindia.GetComponent<UILabel>().text = "";

        shuyhieugerman.GetComponent<UISprite>().spriteName = "thanhtich_german_no";
        tvnumhuyhieugerman.GetComponent<UILabel>().text = "";

        shuyhieuamerica.GetComponent<UISprite>().spriteName = "thanhtich_america_no";
        tvnumhuyhieuamerica.GetComponent<UILabel>().text = "";


        Message m = new Message(94);
        myIO.writeInt(ShareNetWork.player.userid, m);

        myIO.writeInt(userid, m);


        // The listener is set before sending, so the reply goes to this object's doneprofile.
        ShareNetWork.session.itsMessenger.setGetProfileGamePlayListener(this);
        ShareNetWork.session.sendMessageUDP(m, 1);
        camviewtourrinfo.SetActive (true);
		FrameInfo.SetActive(true);
        saddfriend.SetActive(false);
        // The add-friend button stays hidden for the player's own nick, when no friend list is
        // loaded, and when the nick is already a friend. The early return leaves it hidden in that
        // last case.
        if(ShareNetWork.player.vFriends != null && !ShareNetWork.player.nick.Equals(nick))
        {
            for(int i = 0; i<ShareNetWork.player.vFriends.Count; i++)
            {
                if(ShareNetWork.player.vFriends[i].nick.Equals(nick))
                {
                    return;
                }
            }
            saddfriend.SetActive(true);
        }
    }


    /// <summary>
    /// Maps ShareNetWork.getVip(vip) levels 0 to 5 to star sprites. Any other level leaves the
    /// sprite as it was.
    /// </summary>
    void drawstar(GameObject star, long vip)
    {
        if (ShareNetWork.getVip(vip) == 0)
        {
            star.GetComponent<UISprite>().spriteName = "star";
        }
        else if (ShareNetWork.getVip(vip) == 1)
        {
            star.GetComponent<UISprite>().spriteName = "star_1bronze";
        }
        else if (ShareNetWork.getVip(vip) == 2)
        {
            star.GetComponent<UISprite>().spriteName = "star_2silver";
        }
        else if (ShareNetWork.getVip(vip) == 3)
        {
            star.GetComponent<UISprite>().spriteName = "star_3Gold";
        }
        else if (ShareNetWork.getVip(vip) == 4)
        {
            star.GetComponent<UISprite>().spriteName = "star_4Diamond";
        }
        else if (ShareNetWork.getVip(vip) == 5)
        {
            star.GetComponent<UISprite>().spriteName = "star_5Platinum";
        }
    }
    /// <summary>
    /// Repaints the whole bracket from tournament data. Each of the seven matches is handled the
    /// same way: level, name and VIP star for each player, a green name and the sMe marker for the
    /// local player, an avatar fetch, then the status text or winner display. When start is true,
    /// the start text is written only into status labels that are still empty.
    /// </summary>
    private void drawtour(bool start)
    {
        // Quarterfinals are drawn only when the match object exists. Its two players are read here
        // without a null check.
        if (ShareNetWork.player.tournament.quarterfinal01 != null)
        {

            drawstar(sstarP1Quarterfinal01, ShareNetWork.player.tournament.quarterfinal01.player1.vip);
            starP1Quarterfinals01.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.quarterfinal01.player1.xp);
            nameP1Quarterfinals01.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.quarterfinal01.player1.name);
            starP2Quarterfinals01.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.quarterfinal01.player2.xp);
            nameP2Quarterfinals01.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.quarterfinal01.player2.name);
            drawstar(sstarP2Quarterfinal01, ShareNetWork.player.tournament.quarterfinal01.player2.vip);
            // Matches by nick, so only a slot whose nick equals the own nick is highlighted and
            // gets the sMe marker.
            if (ShareNetWork.player.tournament.quarterfinal01.player1.nick.Equals(ShareNetWork.player.nick))
            {
                nameP1Quarterfinals01.GetComponent<UILabel>().color = Color.green;
                sMe.transform.position = avatarP1Quarterfinals01.transform.position;
            }
            else if (ShareNetWork.player.tournament.quarterfinal01.player2.nick.Equals(ShareNetWork.player.nick))
            {
                nameP2Quarterfinals01.GetComponent<UILabel>().color = Color.green;
                sMe.transform.position = avatarP2Quarterfinals01.transform.position;
            }

            // A login value of 0 makes the player's nick the id for the Facebook Graph picture
            // request in GetTexture.
            if (ShareNetWork.player.tournament.quarterfinal01.player1.login == 0)
            {
                StartCoroutine(GetTexture(ShareNetWork.player.tournament.quarterfinal01.player1.nick, avatarP1Quarterfinals01));

            }

            if (ShareNetWork.player.tournament.quarterfinal01.player2.login == 0)
            {
                StartCoroutine(GetTexture(ShareNetWork.player.tournament.quarterfinal01.player2.nick, avatarP2Quarterfinals01));
            }

            // A missing player shows VN.dangchodoithu. With both players present and iwin 0, an
            // empty label gets VN.trandaubatdau on a start draw; any other label gets
            // VN.trandaudangdienra. For example, the VN.trandaubatdau that CallStartTable writes
            // is not empty, so a later start draw replaces it with VN.trandaudangdienra.
            if (ShareNetWork.player.tournament.quarterfinal01.player1 == null || ShareNetWork.player.tournament.quarterfinal01.player2 == null)
            {
                statusQuarterfinals01.GetComponent<UILabel>().text = VN.dangchodoithu;
            }
            else if (ShareNetWork.player.tournament.quarterfinal01.iwin == 0)
            {
                if (start && statusQuarterfinals01.GetComponent<UILabel>().text.Equals(""))
                {
                    statusQuarterfinals01.GetComponent<UILabel>().text = VN.trandaubatdau;
                }
                else
                {
                    statusQuarterfinals01.GetComponent<UILabel>().text = VN.trandaudangdienra;
                }
            }

            // iwin 1 means player 1 won: its win marker appears, the loss overlay moves onto
            // player 2's avatar, and the status turns yellow with the winner's shortened name.
            // iwin 2 mirrors this.
            if (ShareNetWork.player.tournament.quarterfinal01.iwin == 1)
            {
                swonp1quaterfinal01.SetActive(true);
                sbglosequaterfinal01.transform.position = avatarP2Quarterfinals01.transform.position;
                sbglosequaterfinal01.SetActive(true);
                statusQuarterfinals01.GetComponent<UILabel>().color = Color.yellow;
                statusQuarterfinals01.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.quarterfinal01.player1.name) + " thắng";

            }
            else if (ShareNetWork.player.tournament.quarterfinal01.iwin == 2)
            {
                swonp2quaterfinal01.SetActive(true);
                sbglosequaterfinal01.transform.position = avatarP1Quarterfinals01.transform.position;
                sbglosequaterfinal01.SetActive(true);
                statusQuarterfinals01.GetComponent<UILabel>().color = Color.yellow;
                statusQuarterfinals01.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.quarterfinal01.player2.name) + " thắng";
            }
        }

        // Same steps as the first quarterfinal, for match 2.
        if (ShareNetWork.player.tournament.quarterfinal02 != null)
        {

            drawstar(sstarP1Quarterfinal02, ShareNetWork.player.tournament.quarterfinal02.player1.vip);
            starP1Quarterfinals02.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.quarterfinal02.player1.xp);
            nameP1Quarterfinals02.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.quarterfinal02.player1.name);
            starP2Quarterfinals02.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.quarterfinal02.player2.xp);
            nameP2Quarterfinals02.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.quarterfinal02.player2.name);
            drawstar(sstarP2Quarterfinal02, ShareNetWork.player.tournament.quarterfinal02.player2.vip);

            if (ShareNetWork.player.tournament.quarterfinal02.player1.nick.Equals(ShareNetWork.player.nick))
            {
                nameP1Quarterfinals02.GetComponent<UILabel>().color = Color.green;
                sMe.transform.position = avatarP1Quarterfinals02.transform.position;
            }
            else if (ShareNetWork.player.tournament.quarterfinal02.player2.nick.Equals(ShareNetWork.player.nick))
            {
                nameP2Quarterfinals02.GetComponent<UILabel>().color = Color.green;
                sMe.transform.position = avatarP2Quarterfinals02.transform.position;
            }
            if (ShareNetWork.player.tournament.quarterfinal02.player1.login == 0)
            {
                StartCoroutine(GetTexture(ShareNetWork.player.tournament.quarterfinal02.player1.nick, avatarP1Quarterfinals02));

            }

            if (ShareNetWork.player.tournament.quarterfinal02.player2.login == 0)
            {
                StartCoroutine(GetTexture(ShareNetWork.player.tournament.quarterfinal02.player2.nick, avatarP2Quarterfinals02));

            }
            if (ShareNetWork.player.tournament.quarterfinal02.player1 == null || ShareNetWork.player.tournament.quarterfinal02.player2 == null)
            {
                statusQuarterfinals02.GetComponent<UILabel>().text = VN.dangchodoithu;
            }
            else if (ShareNetWork.player.tournament.quarterfinal02.iwin == 0)
            {
                if (start && statusQuarterfinals02.GetComponent<UILabel>().text.Equals(""))
                {
                    statusQuarterfinals02.GetComponent<UILabel>().text = VN.trandaubatdau;
                }
                else
                {
                    statusQuarterfinals02.GetComponent<UILabel>().text = VN.trandaudangdienra;
                }
            }

            if (ShareNetWork.player.tournament.quarterfinal02.iwin == 1)
            {
                swonp1quaterfinal02.SetActive(true);
                sbglosequaterfinal02.transform.position = avatarP2Quarterfinals02.transform.position;
                sbglosequaterfinal02.SetActive(true);
                statusQuarterfinals02.GetComponent<UILabel>().color = Color.yellow;
                statusQuarterfinals02.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.quarterfinal02.player1.name) + " thắng";
            }
            else if (ShareNetWork.player.tournament.quarterfinal02.iwin == 2)
            {
                swonp2quaterfinal02.SetActive(true);
                sbglosequaterfinal02.transform.position = avatarP1Quarterfinals02.transform.position;
                sbglosequaterfinal02.SetActive(true);
                statusQuarterfinals02.GetComponent<UILabel>().color = Color.yellow;
                statusQuarterfinals02.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.quarterfinal02.player2.name) + " thắng";
            }
        }

        // Same steps for quarterfinal 3.
        if (ShareNetWork.player.tournament.quarterfinal03 != null)
        {

            drawstar(sstarP1Quarterfinal03, ShareNetWork.player.tournament.quarterfinal03.player1.vip);
            starP1Quarterfinals03.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.quarterfinal03.player1.xp);
            nameP1Quarterfinals03.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.quarterfinal03.player1.name);
            starP2Quarterfinals03.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.quarterfinal03.player2.xp);
            nameP2Quarterfinals03.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.quarterfinal03.player2.name);
            drawstar(sstarP2Quarterfinal03, ShareNetWork.player.tournament.quarterfinal03.player2.vip);
            if (ShareNetWork.player.tournament.quarterfinal03.player1.nick.Equals(ShareNetWork.player.nick))
            {
                nameP1Quarterfinals03.GetComponent<UILabel>().color = Color.green;
                sMe.transform.position = avatarP1Quarterfinals03.transform.position;
            }
            else if (ShareNetWork.player.tournament.quarterfinal03.player2.nick.Equals(ShareNetWork.player.nick))
            {
                nameP2Quarterfinals03.GetComponent<UILabel>().color = Color.green;
                sMe.transform.position = avatarP2Quarterfinals03.transform.position;
            }
            if (ShareNetWork.player.tournament.quarterfinal03.player1.login == 0)
            {
                StartCoroutine(GetTexture(ShareNetWork.player.tournament.quarterfinal03.player1.nick, avatarP1Quarterfinals03));
            }

            if (ShareNetWork.player.tournament.quarterfinal03.player2.login == 0)
            {

                StartCoroutine(GetTexture(ShareNetWork.player.tournament.quarterfinal03.player2.nick, avatarP2Quarterfinals03));

            }

            if (ShareNetWork.player.tournament.quarterfinal03.player1 == null || ShareNetWork.player.tournament.quarterfinal03.player2 == null)
            {
                statusQuarterfinals03.GetComponent<UILabel>().text = VN.dangchodoithu;
            }
            else if (ShareNetWork.player.tournament.quarterfinal03.iwin == 0)
            {
                if (start && statusQuarterfinals03.GetComponent<UILabel>().text.Equals(""))
                {
                    statusQuarterfinals03.GetComponent<UILabel>().text = VN.trandaubatdau;
                }
                else
                {
                    statusQuarterfinals03.GetComponent<UILabel>().text = VN.trandaudangdienra;
                }
            }
            if (ShareNetWork.player.tournament.quarterfinal03.iwin == 1)
            {
                swonp1quaterfinal03.SetActive(true);
                sbglosequaterfinal03.transform.position = avatarP2Quarterfinals03.transform.position;
                sbglosequaterfinal03.SetActive(true);
                statusQuarterfinals03.GetComponent<UILabel>().color = Color.yellow;
                statusQuarterfinals03.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.quarterfinal03.player1.name) + " thắng";
            }
            else if (ShareNetWork.player.tournament.quarterfinal03.iwin == 2)
            {
                swonp2quaterfinal03.SetActive(true);
                sbglosequaterfinal03.transform.position = avatarP1Quarterfinals03.transform.position;
                sbglosequaterfinal03.SetActive(true);
                statusQuarterfinals03.GetComponent<UILabel>().color = Color.yellow;
                statusQuarterfinals03.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.quarterfinal03.player2.name) + " thắng";
            }
        }

        // Same steps for quarterfinal 4.
        if (ShareNetWork.player.tournament.quarterfinal04 != null)
        {

            drawstar(sstarP1Quarterfinal04, ShareNetWork.player.tournament.quarterfinal04.player1.vip);
            starP1Quarterfinals04.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.quarterfinal04.player1.xp);
            nameP1Quarterfinals04.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.quarterfinal04.player1.name);
            starP2Quarterfinals04.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.quarterfinal04.player2.xp);
            nameP2Quarterfinals04.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.quarterfinal04.player2.name);
            drawstar(sstarP2Quarterfinal04, ShareNetWork.player.tournament.quarterfinal04.player2.vip);
            if (ShareNetWork.player.tournament.quarterfinal04.player1.nick.Equals(ShareNetWork.player.nick))
            {
                nameP1Quarterfinals04.GetComponent<UILabel>().color = Color.green;
                sMe.transform.position = avatarP1Quarterfinals04.transform.position;
            }
            else if (ShareNetWork.player.tournament.quarterfinal04.player2.nick.Equals(ShareNetWork.player.nick))
            {
                nameP2Quarterfinals04.GetComponent<UILabel>().color = Color.green;
                sMe.transform.position = avatarP2Quarterfinals04.transform.position;
            }
            if (ShareNetWork.player.tournament.quarterfinal04.player1.login == 0)
            {
                StartCoroutine(GetTexture(ShareNetWork.player.tournament.quarterfinal04.player1.nick, avatarP1Quarterfinals04));

            }

            if (ShareNetWork.player.tournament.quarterfinal04.player2.login == 0)
            {
                StartCoroutine(GetTexture(ShareNetWork.player.tournament.quarterfinal04.player2.nick, avatarP2Quarterfinals04));

            }
            if (ShareNetWork.player.tournament.quarterfinal04.player1 == null || ShareNetWork.player.tournament.quarterfinal04.player2 == null)
            {
                statusQuarterfinals04.GetComponent<UILabel>().text = VN.dangchodoithu;
            }
            else if (ShareNetWork.player.tournament.quarterfinal04.iwin == 0)
            {
                if (start && statusQuarterfinals04.GetComponent<UILabel>().text.Equals(""))
                {
                    statusQuarterfinals04.GetComponent<UILabel>().text = VN.trandaubatdau;
                }
                else
                {
                    statusQuarterfinals04.GetComponent<UILabel>().text = VN.trandaudangdienra;
                }
            }
            if (ShareNetWork.player.tournament.quarterfinal04.iwin == 1)
            {
                swonp1quaterfinal04.SetActive(true);
                sbglosequaterfinal04.transform.position = avatarP2Quarterfinals04.transform.position;
                sbglosequaterfinal04.SetActive(true);
                statusQuarterfinals04.GetComponent<UILabel>().color = Color.yellow;
                statusQuarterfinals04.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.quarterfinal04.player1.name) + " thắng";
            }
            else if (ShareNetWork.player.tournament.quarterfinal04.iwin == 2)
            {
                swonp2quaterfinal04.SetActive(true);
                sbglosequaterfinal04.transform.position = avatarP1Quarterfinals04.transform.position;
                sbglosequaterfinal04.SetActive(true);
                statusQuarterfinals04.GetComponent<UILabel>().color = Color.yellow;
                statusQuarterfinals04.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.quarterfinal04.player2.name) + " thắng";
            }
        }

        // In semifinals each player may still be null while the other is known, so each side is
        // drawn separately. A non-zero login shows sAvatarSprite instead of a fetched picture.
        if (ShareNetWork.player.tournament.semifinal01 != null)
        {
            if (ShareNetWork.player.tournament.semifinal01.player1 != null)
            {
                drawstar(sstarP1Semifinal01, ShareNetWork.player.tournament.semifinal01.player1.vip);
                starP1Semifinal01.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.semifinal01.player1.xp);
                nameP1Semifinal01.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.semifinal01.player1.name);
                if (ShareNetWork.player.tournament.semifinal01.player1.nick.Equals(ShareNetWork.player.nick))
                {
                    nameP1Semifinal01.GetComponent<UILabel>().color = Color.green;
                    sMe.transform.position = avatarP1Semifinal01.transform.position;
                }
                if (ShareNetWork.player.tournament.semifinal01.player1.login == 0)
                {
                    StartCoroutine(GetTexture(ShareNetWork.player.tournament.semifinal01.player1.nick, avatarP1Semifinal01));
                }
                else
                {
                    avatarP1Semifinal01.GetComponent<UI2DSprite>().sprite2D = sAvatarSprite;
                }
            }
            if (ShareNetWork.player.tournament.semifinal01.player2 != null)
            {
                drawstar(sstarP2Semifinal01, ShareNetWork.player.tournament.semifinal01.player2.vip);
                starP2Semifinal01.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.semifinal01.player2.xp);
                nameP2Semifinal01.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.semifinal01.player2.name);
                if (ShareNetWork.player.tournament.semifinal01.player2.nick.Equals(ShareNetWork.player.nick))
                {
                    nameP2Semifinal01.GetComponent<UILabel>().color = Color.green;
                    sMe.transform.position = avatarP2Semifinal01.transform.position;
                }
                if (ShareNetWork.player.tournament.semifinal01.player2.login == 0)
                {
                    StartCoroutine(GetTexture(ShareNetWork.player.tournament.semifinal01.player2.nick, avatarP2Semifinal01));
                }
                else
                {
                    avatarP2Semifinal01.GetComponent<UI2DSprite>().sprite2D = sAvatarSprite;
                }
            }
            if (ShareNetWork.player.tournament.semifinal01.player1 == null || ShareNetWork.player.tournament.semifinal01.player2 == null)
            {
                statusSemifinal01.GetComponent<UILabel>().text = VN.dangchodoithu;
            }
            else if (ShareNetWork.player.tournament.semifinal01.iwin == 0)
            {
                if (start && statusSemifinal01.GetComponent<UILabel>().text.Equals(""))
                {
                    statusSemifinal01.GetComponent<UILabel>().text = VN.trandaubatdau;
                }
                else
                {
                    statusSemifinal01.GetComponent<UILabel>().text = VN.trandaudangdienra;
                }
            }
            // Winner display for semifinal 1. It uses the same iwin values as the quarterfinals.
            if (ShareNetWork.player.tournament.semifinal01.iwin == 1)
            {
                swonp1semifinal01.SetActive(true);
                sbglosesemifinal01.transform.position = avatarP2Semifinal01.transform.position;
                sbglosesemifinal01.SetActive(true);
                statusSemifinal01.GetComponent<UILabel>().color = Color.yellow;
                statusSemifinal01.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.semifinal01.player1.name) + " thắng";
            }
            else if (ShareNetWork.player.tournament.semifinal01.iwin == 2)
            {
                swonp2semifinal01.SetActive(true);
                sbglosesemifinal01.transform.position = avatarP1Semifinal01.transform.position;
                sbglosesemifinal01.SetActive(true);
                statusSemifinal01.GetComponent<UILabel>().color = Color.yellow;
                statusSemifinal01.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.semifinal01.player2.name) + " thắng";
            }
        }

        // Same steps as semifinal 1, for semifinal 2.
        if (ShareNetWork.player.tournament.semifinal02 != null)
        {
            if (ShareNetWork.player.tournament.semifinal02.player1 != null)
            {
                drawstar(sstarP1Semifinal02, ShareNetWork.player.tournament.semifinal02.player1.vip);
                starP1Semifinal02.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.semifinal02.player1.xp);
                nameP1Semifinal02.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.semifinal02.player1.name);
                if (ShareNetWork.player.tournament.semifinal02.player1.nick.Equals(ShareNetWork.player.nick))
                {
                    nameP1Semifinal02.GetComponent<UILabel>().color = Color.green;
                    sMe.transform.position = avatarP1Semifinal02.transform.position;
                }
                if (ShareNetWork.player.tournament.semifinal02.player1.login == 0)
                {
                    StartCoroutine(GetTexture(ShareNetWork.player.tournament.semifinal02.player1.nick, avatarP1Semifinal02));
                }
                else
                {
                    avatarP1Semifinal02.GetComponent<UI2DSprite>().sprite2D = sAvatarSprite;
                }
            }
            if (ShareNetWork.player.tournament.semifinal02.player2 != null)
            {
                drawstar(sstarP2Semifinal02, ShareNetWork.player.tournament.semifinal02.player2.vip);
                starP2Semifinal02.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.semifinal02.player2.xp);
                nameP2Semifinal02.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.semifinal02.player2.name);
                if (ShareNetWork.player.tournament.semifinal02.player2.nick.Equals(ShareNetWork.player.nick))
                {
                    nameP2Semifinal02.GetComponent<UILabel>().color = Color.green;
                    sMe.transform.position = avatarP2Semifinal02.transform.position;
                }
                if (ShareNetWork.player.tournament.semifinal02.player2.login == 0)
                {
                    StartCoroutine(GetTexture(ShareNetWork.player.tournament.semifinal02.player2.nick, avatarP2Semifinal02));
                }
                else
                {
                    avatarP2Semifinal02.GetComponent<UI2DSprite>().sprite2D = sAvatarSprite;
                }
            }
            if (ShareNetWork.player.tournament.semifinal02.player1 == null || ShareNetWork.player.tournament.semifinal02.player2 == null)
            {
                statusSemifinal02.GetComponent<UILabel>().text = VN.dangchodoithu;
            }
            else if (ShareNetWork.player.tournament.semifinal02.iwin == 0)
            {
                if (start && statusSemifinal02.GetComponent<UILabel>().text.Equals(""))
                {

                    statusSemifinal02.GetComponent<UILabel>().text = VN.trandaubatdau;
                }
                else
                {
                    statusSemifinal02.GetComponent<UILabel>().text = VN.trandaudangdienra;
                }
            }
            if (ShareNetWork.player.tournament.semifinal02.iwin == 1)
            {
                swonp1semifinal02.SetActive(true);
                sbglosesemifinal02.transform.position = avatarP2Semifinal02.transform.position;
                sbglosesemifinal02.SetActive(true);
                statusSemifinal02.GetComponent<UILabel>().color = Color.yellow;
                statusSemifinal02.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.semifinal02.player1.name) + " thắng";
            }
            else if (ShareNetWork.player.tournament.semifinal02.iwin == 2)
            {
                swonp2semifinal02.SetActive(true);
                sbglosesemifinal02.transform.position = avatarP1Semifinal02.transform.position;
                sbglosesemifinal02.SetActive(true);
                statusSemifinal02.GetComponent<UILabel>().color = Color.yellow;
                statusSemifinal02.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.semifinal02.player2.name) + " thắng";
            }
        }

        // The final uses avataarP2Final for player 2's avatar, loss overlay and marker position.
        if (ShareNetWork.player.tournament.finalmatch != null)
        {
            if (ShareNetWork.player.tournament.finalmatch.player1 != null)
            {
                drawstar(sstarP1Final, ShareNetWork.player.tournament.finalmatch.player1.vip);
                starP1Final.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.finalmatch.player1.xp);
                nameP1Final.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.finalmatch.player1.name);
                if (ShareNetWork.player.tournament.finalmatch.player1.nick.Equals(ShareNetWork.player.nick))
                {
                    nameP1Final.GetComponent<UILabel>().color = Color.green;
                    sMe.transform.position = avatarP1Final.transform.position;
                }
                if (ShareNetWork.player.tournament.finalmatch.player1.login == 0)
                {
                    StartCoroutine(GetTexture(ShareNetWork.player.tournament.finalmatch.player1.nick, avatarP1Final));
                }
                else
                {
                    avatarP1Final.GetComponent<UI2DSprite>().sprite2D = sAvatarSprite;
                }
            }
            if (ShareNetWork.player.tournament.finalmatch.player2 != null)
            {
                drawstar(sstarP2Final, ShareNetWork.player.tournament.finalmatch.player2.vip);
                starP2Final.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.finalmatch.player2.xp);
                nameP2Final.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.finalmatch.player2.name);
                if (ShareNetWork.player.tournament.finalmatch.player2.nick.Equals(ShareNetWork.player.nick))
                {
                    nameP2Final.GetComponent<UILabel>().color = Color.green;
                    sMe.transform.position = avataarP2Final.transform.position;
                }
                if (ShareNetWork.player.tournament.finalmatch.player2.login == 0)
                {
                    StartCoroutine(GetTexture(ShareNetWork.player.tournament.finalmatch.player2.nick, avataarP2Final));
                }
                else
                {
                    avataarP2Final.GetComponent<UI2DSprite>().sprite2D = sAvatarSprite;
                }
            }
            if (ShareNetWork.player.tournament.finalmatch.player1 == null || ShareNetWork.player.tournament.finalmatch.player2 == null)
            {
                statusFinal.GetComponent<UILabel>().text = VN.dangchodoithu;
            }
            else if (ShareNetWork.player.tournament.finalmatch.iwin == 0)
            {
                if (start && statusFinal.GetComponent<UILabel>().text.Equals(""))
                {
                    statusFinal.GetComponent<UILabel>().text = VN.trandaubatdau;
                }
                else
                {
                    statusFinal.GetComponent<UILabel>().text = VN.trandaudangdienra;
                }
            }
            if (ShareNetWork.player.tournament.finalmatch.iwin == 1)
            {
                swonp1final.SetActive(true);
                sbglosefinal.transform.position = avataarP2Final.transform.position;
                sbglosefinal.SetActive(true);
                statusFinal.GetComponent<UILabel>().color = Color.yellow;
                statusFinal.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.finalmatch.player1.name) + " thắng";
            }
            else if (ShareNetWork.player.tournament.finalmatch.iwin == 2)
            {
                swonp2final.SetActive(true);
                sbglosefinal.transform.position = avatarP1Final.transform.position;
                sbglosefinal.SetActive(true);
                statusFinal.GetComponent<UILabel>().color = Color.yellow;
                statusFinal.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.player.tournament.finalmatch.player2.name) + " thắng";
            }
        }

    }

    /// <summary>
    /// Builds the two-player table for the local player's quarterfinal and loads the game scene. It
    /// needs taobanthanhcong from Update's goi87id0type4 branch. Without it, dstr3 is set to
    /// "con6", setnullUDP is called and nothing loads.
    /// </summary>
    private void jointable()
    {
        if (!taobanthanhcong)
        {
            ShareNetWork.dstr3 = "con6";
            ShareNetWork.session.setnullUDP();
            return;
        }

        // Any missing player, tournament, player array or table stops the join with dstr3 "con7".
        if (ShareNetWork.player == null || ShareNetWork.player.tournament == null || ShareNetWork.player.tournament.getArrPlayer() == null || ShareNetWork.player.table == null)
        {
            ShareNetWork.dstr3 = "con7";
            ShareNetWork.session.setnullUDP();
            return;
        }

        // Clears the signal so a later table needs a new goi87id0type4.
        taobanthanhcong = false;
        // Index of the local player in the tournament array. It stays 0 when the nick is not
        // found.
        int layer = 0;
        for (int i = 0; i < ShareNetWork.player.tournament.getArrPlayer().Length; i++)
        {
            if (ShareNetWork.player.tournament.getArrPlayer()[i].nick.Equals(ShareNetWork.player.nick))
            {
                layer = i;
                break;
            }
        }
        // Players are paired by adjacent indices. An even index pairs with the next one and makes
        // tourmaster 1; an odd index pairs with the previous one and makes tourmaster 2. For
        // example, index 5 gives players 4 and 5 with tourmaster 2, and index 2 gives players 2
        // and 3 with tourmaster 1.
        if (layer % 2 == 0)
        {
            ShareNetWork.player.table.Listlayer.Add(ShareNetWork.player.tournament.getArrPlayer()[layer]);
            ShareNetWork.player.table.Listlayer.Add(ShareNetWork.player.tournament.getArrPlayer()[layer + 1]);
            ShareNetWork.tourmaster = 1;
        }
        else
        {
            ShareNetWork.player.table.Listlayer.Add(ShareNetWork.player.tournament.getArrPlayer()[layer - 1]);
            ShareNetWork.player.table.Listlayer.Add(ShareNetWork.player.tournament.getArrPlayer()[layer]);
            ShareNetWork.tourmaster = 2;
        }


        // Of the two entries, the one with the own nick becomes table.you and the other becomes
        // table.sale.
        for (int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++)
        {
            if (ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick))
            {
                ShareNetWork.player.table.you = ShareNetWork.player.table.Listlayer[i];
            }
            else
            {
                ShareNetWork.player.table.sale = ShareNetWork.player.table.Listlayer[i];
            }
        }

        // A hero opponent loads the virtual-opponent scene and marks isdangchoivoivirtual for
        // OnApplicationPause. Any other opponent loads GamePlayScene through LoadingControl.
        if (ShareNetWork.player.table.sale.ishero)
        {
            OfflineVirUserLoadingControl.vaoscene = true;
            OfflineVirUserLoadingControl.vaosceneluon = false;
            isdangchoivoivirtual = true;
            ShareNetWork.virfirstturn = true;
            PlayerPrefs.SetInt("loadvirdata", 0);
            AutoFade.LoadLevel("GamePlayVirUserComputerScene", 0.5f, 0.2f, Color.clear);
        }
        else
        {
            LoadingControl.vaoscene = true;
            LoadingControl.vaosceneluon = false;
            AutoFade.LoadLevel("GamePlayScene", 0.5f, 0.2f, Color.clear);
        }
    }

    /// <summary>
    /// Slides the chat strip between its two pivots. Both chat boxes are hidden during the move.
    /// The arrow sprite is swapped at once, and the box for the new position is shown by the iTween
    /// completion callback.
    /// </summary>
    public void CallShowChat()
    {
        if (isxuongchat)
        {
            isxuongchat = false;
            BoxShowChat.SetActive(false);
            BoxOffChat.SetActive(false);
            sshow.GetComponent<UI2DSprite>().sprite2D = len;
            // The move takes 1.2 s, then iTween calls completemovechaton on this gameObject. The
            // move back takes 1.0 s and calls completemovechatoff.
            iTween.MoveTo(sframeshowchat, iTween.Hash("x", pivotshowchat.transform.position.x, "y", pivotshowchat.transform.position.y, "time", 1.2f, "oncomplete", "completemovechaton", "onCompleteTarget", gameObject));
        }
        else
        {
            isxuongchat = true;
            BoxOffChat.SetActive(false);
            BoxShowChat.SetActive(false);
            sshow.GetComponent<UI2DSprite>().sprite2D = xuong;
            iTween.MoveTo(sframeshowchat, iTween.Hash("x", pivotoffchat.transform.position.x, "y", pivotoffchat.transform.position.y, "time", 1.0f, "oncomplete", "completemovechatoff", "onCompleteTarget", gameObject));
        }
    }

    /// <summary>
    /// Shows the expanded chat box and scrolls it to the bottom. Its grid is repositioned so lines
    /// added during the move are laid out.
    /// </summary>
    void completemovechaton()
    {
        BoxOffChat.SetActive(false);
        BoxShowChat.SetActive(true);
        ScrollBarChatOn.GetComponent<UIScrollBar>().value = 1f;
        GridShowChatOn.GetComponent<UIGrid>().Reposition();
        ScrollViewChatOn.GetComponent<UIScrollView>().UpdatePosition();
    }

    /// <summary>
    /// Shows the collapsed chat box, scrolled to the bottom and repositioned.
    /// </summary>
    void completemovechatoff()
    {
        BoxOffChat.SetActive(true);
        BoxShowChat.SetActive(false);
        ScrollBarChatOff.GetComponent<UIScrollBar>().value = 1f;
        GridShowChatOff.GetComponent<UIGrid>().Reposition();
        ScrollViewChatOff.GetComponent<UIScrollView>().UpdatePosition();
    }

    /// <summary>
    /// Quarterfinal countdown. It sets stage 0, hides the back control and chat frame, and writes
    /// the start text into all four quarterfinal labels. It then counts down from 6 to 1, one
    /// second per step, and calls jointable after about six seconds. Background volume drops to
    /// 0.25 at the start (with "100" appended to numsound) and returns to 1 after the first second
    /// (with "0" appended).
    /// </summary>
    private IEnumerator CallStartTable()
    {
        AudioTour.volumebackground = 0.25f;
        AudioTour.numsound.Add("100");

        ShareNetWork.stagetournament = 0;

        ShareNative.textFbOther = null;
        sBack.SetActive(false);
        statusQuarterfinals01.GetComponent<UILabel>().text = VN.trandaubatdau;
        statusQuarterfinals02.GetComponent<UILabel>().text = VN.trandaubatdau;
        statusQuarterfinals03.GetComponent<UILabel>().text = VN.trandaubatdau;
        statusQuarterfinals04.GetComponent<UILabel>().text = VN.trandaubatdau;

        isdangshowdialogchat = false;
        sframeshowchat.SetActive(false);

        // The label shows the remaining seconds. Each step waits one second of scaled time, so a
        // zero timeScale would stall the countdown.
        lbWait.GetComponent<UILabel>().text = VN.giaidaubatdausau + "6s...";
        yield return new WaitForSeconds(1f);
        AudioTour.volumebackground = 1;
        AudioTour.numsound.Add("0");
        lbWait.GetComponent<UILabel>().text = VN.giaidaubatdausau + "5s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = VN.giaidaubatdausau + "4s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = VN.giaidaubatdausau + "3s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = VN.giaidaubatdausau + "2s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = VN.giaidaubatdausau + "1s...";
        yield return new WaitForSeconds(1f);
        jointable();


    }


    /// <summary>
    /// Downloads a 145×145 Facebook Graph picture for the given id and puts it on a bracket avatar.
    /// The new sprite takes the rect of the avatar's current sprite2D, so the avatar must already
    /// hold a sprite. A failed download is not checked before the texture is loaded.
    /// </summary>
    IEnumerator GetTexture(string uid, GameObject avatar)
    {
        WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");

        yield return url;
        Texture2D textFb2 = new Texture2D(145, 145, TextureFormat.DXT1, false);
        url.LoadImageIntoTexture(textFb2);
        UI2DSprite spriteRenderer = avatar.GetComponent<UI2DSprite>();
        spriteRenderer.sprite2D = Sprite.Create(textFb2, spriteRenderer.sprite2D.rect, new Vector2(0.5f, 0.5f));
    }


    /// <summary>
    /// Same download as GetTexture, used for the profile dialog's avatar when the viewed player's
    /// ilogin is 1.
    /// </summary>
    IEnumerator GetTextureOther(string uid, GameObject avatar)
    {
        WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");


        yield return url;
        Texture2D textFbOther = new Texture2D(145, 145, TextureFormat.DXT1, false);
        url.LoadImageIntoTexture(textFbOther);
        UI2DSprite spriteRenderer = avatar.GetComponent<UI2DSprite>();
        spriteRenderer.sprite2D = Sprite.Create(textFbOther, spriteRenderer.sprite2D.rect, new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Returns the image name of the entry in ShareNetWork.arrStick whose id matches, or "1" when
    /// none does. Example: idstick 7 with no entry 7 gives "1".
    /// </summary>
    string getStickId(int idstick)
    {
        string res = "1";
        for (int i = 0; i < ShareNetWork.arrStick.Count; i++)
        {
            if (idstick == ShareNetWork.arrStick[i].id)
            {
                res = ShareNetWork.arrStick[i].image;
                break;
            }
        }
        return res;
    }


    /// <summary>
    /// Closes the profile dialog and its camera and clears both view flags, so another bracket
    /// avatar can be opened.
    /// </summary>
    public void CallCloseDialogViewPlayer()
    {
        isdialogviewplayer = false;
        callviewpfofile = false;
        camviewtourrinfo.SetActive(false);
        FrameInfo.SetActive(false);
    }



    /// <summary>
    /// Applies, in a fixed order, the state that callbacks and other classes left since the last
    /// frame. Chat toggles, profile close, add-friend result, chat hide after the final, and one
    /// chat line come first. A pending profile paint returns early. Then come the 40-second check
    /// and the table-ready signal (which also returns). After that come redraws (the isdrawtour one
    /// returns), one queued status, and next-round countdowns.
    /// </summary>
    void Update()
    {

        if(iscallchat)
        {
            iscallchat = false;
            CallChat();
        }
       
        // Opening the chat closes the profile dialog. CallChat sets this flag only when opening,
        // so closing the chat leaves the dialog alone.
        if (iscallchattatdialogthongtin)
        {
            iscallchattatdialogthongtin = false;
            CallCloseDialogViewPlayer();
        }

        // The add-friend reply hides the button and passes the server's text to MessagePublic for
        // display.
        if (isaddfriend)
        {
            isaddfriend = false;
            saddfriend.SetActive(false);
            MessagePublic.tvmessage = messaddfriend;
            MessagePublic.iscallmessage = true;
        }
        

        // After the final has a winner, the chat frame is hidden once and the flag is cleared, so
        // this runs only once per visit.
        if (isdangshowdialogchat)
        {
            if (ShareNetWork.player.tournament != null && ShareNetWork.player.tournament.finalmatch != null)
            {
                if (ShareNetWork.player.tournament.finalmatch.iwin == 1 || ShareNetWork.player.tournament.finalmatch.iwin == 2)
                {
                    isdangshowdialogchat = false;
                    sframeshowchat.SetActive(false);
                }
            }

        }





        // Shows one queued line per frame in both grids. The flag is recomputed before removal:
        // with 3 lines queued, frames one and two leave it true (3>1, 2>1) and frame three sets it
        // false (1>1 fails) as the last line is removed.
        if (ismesschat)
        {
            ismesschat = messchat.Count > 1;
            callshowchattext(GridShowChatOff, ScrollBarChatOff, ScrollViewChatOff, itemchat, messchat[0]);
            callshowchattext(GridShowChatOn, ScrollBarChatOn, ScrollViewChatOn, itemchat, messchat[0]);
            messchat.RemoveAt(0);
        }


        // Fills the profile dialog from the values doneprofile stored, then returns. Everything
        // after this branch waits until the next frame.
        if (isviewprofile)
        {
            isviewprofile = false;

            if (ShareNetWork.iloginviewthongtinfriend == 1)
            {
                StartCoroutine(GetTextureOther(ShareNetWork.nickviewthongtinfriend, sProAvatar));
            }

            tvname.GetComponent<UILabel>().text = ShareNetWork.thugonten(ShareNetWork.nameviewthongtinfriend);
            tvlevel.GetComponent<UILabel>().text = "" + ShareNetWork.levelviewthongtinfriend;
            tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(numachievement);


            // A positive ShareNetWork.idstickviewfriend shows that stick's image and the online
            // icon. Zero or less shows the offline icon and keeps the placeholder stick.
            if (ShareNetWork.idstickviewfriend > 0)
            {
                sproStick.GetComponent<UISprite>().spriteName = getStickId(ShareNetWork.idstickviewfriend);
                sStatusOnline.GetComponent<UISprite>().spriteName = "online-status";
            }
            else
            {
                sStatusOnline.GetComponent<UISprite>().spriteName = "offline-status";
            }

            // Same VIP-to-sprite mapping as drawstar, applied to the dialog's star. Levels outside
            // 0 to 5 keep the "star" placeholder.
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

            if(numdanhhieuvietnam > 0)
            {
                shuyhieuvietnam.GetComponent<UISprite>().spriteName = "thanhtich_vietnam";
                tvnumhuyhieuvietnam.GetComponent<UILabel>().text = "" + numdanhhieuvietnam;
            }

            if (numdanhhieuchina > 0)
            {
                shuyhieuchina.GetComponent<UISprite>().spriteName = "thanhtich_china";
                tvnumhuyhieuchina.GetComponent<UILabel>().text = "" + numdanhhieuchina;
            }

            if (numdanhhieuindia > 0)
            {
                shuyhieuindia.GetComponent<UISprite>().spriteName = "thanhtich_india";
                tvnumhuyhieuindia.GetComponent<UILabel>().text = "" + numdanhhieuindia;
            }

            if (numdanhhieugerman > 0)
            {
                shuyhieugerman.GetComponent<UISprite>().spriteName = "thanhtich_german";
                tvnumhuyhieugerman.GetComponent<UILabel>().text = "" + numdanhhieugerman;
            }

            if (numdanhhieuamerica > 0)
            {
                shuyhieuamerica.GetComponent<UISprite>().spriteName = "thanhtich_america";
                tvnumhuyhieuamerica.GetComponent<UILabel>().text = "" + numdanhhieuamerica;
            }

            totalball.GetComponent<UILabel>().text = "" + numtotalball;
            // Integer percent of numwin over numtotal, with 0 when numtotal is 0. For example, 7
            // wins over 20 gives 700/20 = 35%.
            tilethang.GetComponent<UILabel>().text = (numtotal == 0 ? 0 : numwin * 100 / numtotal) + "%";
            win.GetComponent<UILabel>().text = "" + numwin + "";
            wintour.GetComponent<UILabel>().text = "" + numwintour + "/" + numtotaltour;
            winconsec.GetComponent<UILabel>().text = "" + numwinconsec;


            // Values of one billion or more show ">" and their first digit. For example,
            // 2,345,678,901 shows ">2". The chip icon is then placed 0.2 units right of the text's
            // width.
            if (nummoneyearn >= 1000000000)
            {
                string sstart = "" + nummoneyearn;
                moneyearn.GetComponent<TextMesh>().text = ">" + sstart.Substring(0, 1);
            }
            else
            {
                moneyearn.GetComponent<TextMesh>().text = "" + nummoneyearn;
            }
            chipmoneyearn.transform.position = new Vector3(moneyearn.transform.position.x + moneyearn.GetComponent<Renderer>().bounds.size.x + 0.2f, chipmoneyearn.transform.position.y, chipmoneyearn.transform.position.z);


            if (nummoneymax >= 1000000000)
            {
                string sstart = "" + nummoneymax;
                moneymax.GetComponent<TextMesh>().text = ">" + sstart.Substring(0, 1);
            }
            else
            {
                moneymax.GetComponent<TextMesh>().text = "" + nummoneymax;
            }
            chipmoneymax.transform.position = new Vector3(moneymax.transform.position.x + moneymax.GetComponent<Renderer>().bounds.size.x + 0.2f, chipmoneymax.transform.position.y, chipmoneymax.transform.position.z);

            // The best-win amount is shown in full, without the abbreviation used for the two
            // values above.
            moneywin.GetComponent<TextMesh>().text = "" + numbestmoney;
            chipmoneywin.transform.position = new Vector3(moneywin.transform.position.x + moneywin.GetComponent<Renderer>().bounds.size.x + 0.2f, chipmoneywin.transform.position.y, chipmoneywin.transform.position.z);

            return;
        }

        if (ShareNetWork.thuadohetthoigiantong)
        {
            ShareNetWork.thuadohetthoigiantong = false;
            lbWait.GetComponent<UILabel>().text = VN.ketthucthoigiantong;
        }

        // When more than 40 seconds pass since last_time_revdata_tour and the final has a winner,
        // PublicTour.isbackgame is raised. Otherwise, with a tournament present, dstr3 is set to
        // "con8" and setnullUDP is called. The timestamp is reset either way, so the check repeats
        // every 40 seconds.
        if ((System.DateTime.Now - ShareNetWork.last_time_revdata_tour).TotalSeconds > 40)
        {
            if (ShareNetWork.player.tournament != null && ShareNetWork.player.tournament.finalmatch != null)
            {
                if (ShareNetWork.player.tournament.finalmatch.iwin == 1 || ShareNetWork.player.tournament.finalmatch.iwin == 2)
                {
                    PublicTour.isbackgame = true;
                }
                else
                {
                    if (ShareNetWork.player.tournament != null)
                    {
                        ShareNetWork.dstr3 = "con8";
                        ShareNetWork.session.setnullUDP();
                    }
                }
            }
            else
            {
                if (ShareNetWork.player.tournament != null)
                {
                    ShareNetWork.dstr3 = "con8";
                    ShareNetWork.session.setnullUDP();
                }
            }


            ShareNetWork.last_time_revdata_tour = System.DateTime.Now;
        }

        // Table-ready signal from the network side. It creates a new Table, copies the table id,
        // tour id and tournament id from ShareNetWork, stores them as prefs, and sets
        // taobanthanhcong for the join step at the end of the countdown.
        if (ShareNetWork.goi87id0type4)
        {
            ShareNetWork.goi87id0type4 = false;
            ShareNetWork.player.table = new Table();
            ShareNetWork.player.tournament.tableid = ShareNetWork.goi87id0type4tableid;
            ShareNetWork.player.tourId = ShareNetWork.goi87id0type4tourId;
            ShareNetWork.player.tournament.idtournament = ShareNetWork.goi87id0type4idtournamentpref;
            ShareNetWork.player.tableidpref = ShareNetWork.player.tournament.tableid;
            ShareNetWork.player.touridpref = ShareNetWork.player.tourId;
            ShareNetWork.player.table.tableId = ShareNetWork.player.tournament.tableid;
            ShareNetWork.player.idtournamentpref = ShareNetWork.player.tournament.idtournament;
            // Prefs are saved only for a tourId of 0 or more; a negative id leaves the stored
            // prefs as they were.
            if (ShareNetWork.player.tourId >= 0)
            {
                ShareNetWork.player.simplepref = false;
                ShareNative.SaveInformationToPref(ShareNetWork.player.tourId, ShareNetWork.player.tournament.tableid, ShareNetWork.player.idtournamentpref, false);
            }

            taobanthanhcong = true;
            return;
        }

        // An external redraw request redraws the bracket with start false, so status labels
        // without a winner show the in-progress text.
        if (ShareNetWork.drawtournament)
        {
            ShareNetWork.drawtournament = false;
            drawtour(false);
        }

        // Redraw requested by doneviewtour, with start true. Returning here delays the status
        // queue and next-round checks by one frame.
        if (isdrawtour)
        {
            isdrawtour = false;
            drawtour(true);
            return;
        }

        // Applies one queued status per frame. idmatch 1 to 4 are the quarterfinals, 5 and 6 the
        // semifinals, and 7 the final. Other ids are dropped.
        if (stautsmatch.Count > 0)
        {
            StatusMatch sm = (StatusMatch)stautsmatch[0];
            int idmatch = sm.idmatch;
            string statusmess = sm.status;
            stautsmatch.RemoveAt(0);
            if (idmatch == 1)
            {
                statusQuarterfinals01.GetComponent<UILabel>().text = statusmess;
            }
            else if (idmatch == 2)
            {
                statusQuarterfinals02.GetComponent<UILabel>().text = statusmess;
            }
            else if (idmatch == 3)
            {
                statusQuarterfinals03.GetComponent<UILabel>().text = statusmess;
            }
            else if (idmatch == 4)
            {
                statusQuarterfinals04.GetComponent<UILabel>().text = statusmess;
            }
            else if (idmatch == 5)
            {
                statusSemifinal01.GetComponent<UILabel>().text = statusmess;
            }
            else if (idmatch == 6)
            {
                statusSemifinal02.GetComponent<UILabel>().text = statusmess;
            }
            else if (idmatch == 7)
            {
                statusFinal.GetComponent<UILabel>().text = statusmess;
            }
        }

        // Starts the countdown for the next round. Step 5 is semifinal 1, step 6 is semifinal 2
        // and step 7 is the final, the same numbering as the status queue. Other steps are
        // ignored.
        if (ShareNetWork.isnextmatch)
        {
            ShareNetWork.isnextmatch = false;
            if (ShareNetWork.istepnextmatch == 5)
            {
                StartCoroutine(joinsemifinal01());
            }
            else if (ShareNetWork.istepnextmatch == 6)
            {
                StartCoroutine(joinsemifinal02());
            }
            else if (ShareNetWork.istepnextmatch == 7)
            {
                StartCoroutine(joinfinal());
            }
        }
    }

    /// <summary>
    /// Final countdown. It works like CallStartTable with stage 2 and the final's label. After six
    /// one-second steps it builds the table directly from finalmatch's two players, without the
    /// index pairing that jointable uses.
    /// </summary>
    IEnumerator joinfinal()
    {
        AudioTour.volumebackground = 0.25f;
        AudioTour.numsound.Add("100");

        ShareNetWork.stagetournament = 2;

        sBack.SetActive(false);
        ShareNative.textFbOther = null;
        statusFinal.GetComponent<UILabel>().text = VN.trandaubatdau;

        isdangshowdialogchat = false;
        sframeshowchat.SetActive(false);

        lbWait.GetComponent<UILabel>().text = VN.chungketbatdausau + "6s...";
        yield return new WaitForSeconds(1f);
        AudioTour.volumebackground = 1;
        AudioTour.numsound.Add("0");
        lbWait.GetComponent<UILabel>().text = VN.chungketbatdausau + "5s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = VN.chungketbatdausau + "4s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = VN.chungketbatdausau + "3s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = VN.chungketbatdausau + "2s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = VN.chungketbatdausau + "1s...";
        yield return new WaitForSeconds(1f);
        // Set before the table check, so it is already true when the game scene loads.
        ShareNetWork.dangdautranfinaltour = true;
        // Without a table-ready signal, dstr3 is set to "con9" and setnullUDP is called. The table
        // steps below follow it in the same coroutine.
        if (!taobanthanhcong)
        {
            ShareNetWork.dstr3 = "con9";
            ShareNetWork.session.setnullUDP();
        }
        taobanthanhcong = false;

        // Players are added in bracket order, player 1 then player 2. The loop below then picks
        // you and sale by nick, as in jointable.
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.player.tournament.finalmatch.player1);
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.player.tournament.finalmatch.player2);

        for (int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++)
        {
            if (ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick))
            {
                ShareNetWork.player.table.you = ShareNetWork.player.table.Listlayer[i];
            }
            else
            {
                ShareNetWork.player.table.sale = ShareNetWork.player.table.Listlayer[i];
            }
        }
        // A hero opponent marks the virtual-opponent state for OnApplicationPause and loads
        // GamePlayVirUserComputerScene; otherwise GamePlayScene loads.
        if (ShareNetWork.player.table.sale.ishero)
        {
            isdangchoivoivirtual = true;
            ShareNetWork.virfirstturn = true;
            PlayerPrefs.SetInt("loadvirdata", 0);
        }

        if (ShareNetWork.player.table.sale.ishero)
        {
            OfflineVirUserLoadingControl.vaoscene = true;
            OfflineVirUserLoadingControl.vaosceneluon = false;
            AutoFade.LoadLevel("GamePlayVirUserComputerScene", 0.5f, 0.2f, Color.clear);
        }
        else
        {
            LoadingControl.vaoscene = true;
            LoadingControl.vaosceneluon = false;
            AutoFade.LoadLevel("GamePlayScene", 0.5f, 0.2f, Color.clear);
        }
    }

    /// <summary>
    /// Semifinal 2 countdown. It uses stage 1, VN.banke2tbatdausau, semifinal02's players and
    /// "con10" when no table-ready signal has arrived. Its first label uses a different suffix from
    /// the other steps.
    /// </summary>
    IEnumerator joinsemifinal02()
    {
        AudioTour.volumebackground = 0.25f;
        AudioTour.numsound.Add("100");

        ShareNetWork.stagetournament = 1;

        sBack.SetActive(false);
        ShareNative.textFbOther = null;
        statusSemifinal02.GetComponent<UILabel>().text = VN.trandaubatdau;

        isdangshowdialogchat = false;
        sframeshowchat.SetActive(false);

        lbWait.GetComponent<UILabel>().text = VN.banke2tbatdausau + "6s nữa...";
        yield return new WaitForSeconds(1f);
        AudioTour.volumebackground = 1;
        AudioTour.numsound.Add("0");
        lbWait.GetComponent<UILabel>().text = VN.banke2tbatdausau + "5s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = VN.banke2tbatdausau + "4s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = VN.banke2tbatdausau + "3s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = VN.banke2tbatdausau + "2s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = VN.banke2tbatdausau + "1s...";
        yield return new WaitForSeconds(1f);


        if (!taobanthanhcong)
        {
            ShareNetWork.dstr3 = "con10";
            ShareNetWork.session.setnullUDP();
        }

        taobanthanhcong = false;
        // Unlike jointable, the pair is taken directly from the semifinal's two players.
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.player.tournament.semifinal02.player1);
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.player.tournament.semifinal02.player2);

        for (int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++)
        {
            if (ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick))
            {
                ShareNetWork.player.table.you = ShareNetWork.player.table.Listlayer[i];
            }
            else
            {
                ShareNetWork.player.table.sale = ShareNetWork.player.table.Listlayer[i];
            }
        }

        if (ShareNetWork.player.table.sale.ishero)
        {
            isdangchoivoivirtual = true;
            ShareNetWork.virfirstturn = true;
            PlayerPrefs.SetInt("loadvirdata", 0);
        }

        if (ShareNetWork.player.table.sale.ishero)
        {
            OfflineVirUserLoadingControl.vaoscene = true;
            OfflineVirUserLoadingControl.vaosceneluon = false;
            AutoFade.LoadLevel("GamePlayVirUserComputerScene", 0.5f, 0.2f, Color.clear);
        }
        else
        {
            LoadingControl.vaoscene = true;
            LoadingControl.vaosceneluon = false;
            AutoFade.LoadLevel("GamePlayScene", 0.5f, 0.2f, Color.clear);
        }
    }

    /// <summary>
    /// Semifinal 1 countdown. It has the same steps as semifinal 2, with VN.banke1tbatdausau,
    /// semifinal01's players and "con11".
    /// </summary>
    IEnumerator joinsemifinal01()
    {
        AudioTour.volumebackground = 0.25f;
        AudioTour.numsound.Add("100");

        ShareNetWork.stagetournament = 1;
        sBack.SetActive(false);
        ShareNative.textFbOther = null;
        statusSemifinal01.GetComponent<UILabel>().text = VN.trandaubatdau;

        isdangshowdialogchat = false;
        sframeshowchat.SetActive(false);

        lbWait.GetComponent<UILabel>().text = VN.banke1tbatdausau + "6s...";
        yield return new WaitForSeconds(1f);
        AudioTour.volumebackground = 1;
        AudioTour.numsound.Add("0");
        lbWait.GetComponent<UILabel>().text = VN.banke1tbatdausau + "5s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = VN.banke1tbatdausau + "4s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = VN.banke1tbatdausau + "3s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = VN.banke1tbatdausau + "2s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = VN.banke1tbatdausau + "1s...";
        yield return new WaitForSeconds(1f);

        if (!taobanthanhcong)
        {
            ShareNetWork.dstr3 = "con11";
            ShareNetWork.session.setnullUDP();
        }
        taobanthanhcong = false;
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.player.tournament.semifinal01.player1);
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.player.tournament.semifinal01.player2);

        for (int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++)
        {
            if (ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick))
            {
                ShareNetWork.player.table.you = ShareNetWork.player.table.Listlayer[i];
            }
            else
            {
                ShareNetWork.player.table.sale = ShareNetWork.player.table.Listlayer[i];
            }
        }
        if (ShareNetWork.player.table.sale.ishero)
        {
            isdangchoivoivirtual = true;
            ShareNetWork.virfirstturn = true;
            PlayerPrefs.SetInt("loadvirdata", 0);
        }

        if (ShareNetWork.player.table.sale.ishero)
        {
            OfflineVirUserLoadingControl.vaoscene = true;
            OfflineVirUserLoadingControl.vaosceneluon = false;
            AutoFade.LoadLevel("GamePlayVirUserComputerScene", 0.5f, 0.2f, Color.clear);
        }
        else
        {
            LoadingControl.vaoscene = true;
            LoadingControl.vaosceneluon = false;
            AutoFade.LoadLevel("GamePlayScene", 0.5f, 0.2f, Color.clear);
        }
    }

    /// <summary>
    /// Adds one chat line to a grid. When more than 10 clones are tracked, the oldest is destroyed
    /// first, so at most 11 remain across both grids. The clone is placed 45 units below the
    /// previous count, so a list holding 3 places it at y = -135. The grid is then repositioned and
    /// scrolled to the bottom.
    /// </summary>
    private void callshowchattext(GameObject GridShowChat, GameObject ScrollBarChat, GameObject ScrollViewChat, GameObject itemchat, string mess)
    {
        if (arrItemChat.Count > 10)
        {
            UnityEngine.Object.Destroy(arrItemChat[0] as GameObject);
            arrItemChat.RemoveAt(0);
        }
        GameObject itemchatclone = UnityEngine.Object.Instantiate(itemchat) as GameObject;
        itemchatclone.transform.parent = GridShowChat.transform;
        itemchatclone.transform.localScale = new Vector3(1, 1, 1);
        itemchatclone.transform.localPosition = new Vector3(0, -arrItemChat.Count * 45f, 0);
        arrItemChat.Add(itemchatclone);

        (itemchatclone.transform.Find("tvmess")).gameObject.GetComponent<UILabel>().text = mess;

        // Own messages start with "Tôi" (donechatintable adds that prefix) and get
        // FontStyle.Normal. Other lines keep the prefab's style. The three-character Substring
        // needs the message to have at least three characters.
        if (mess.Substring(0, 3).Equals("Tôi"))
        {
            (itemchatclone.transform.Find("tvmess")).gameObject.GetComponent<UILabel>().fontStyle = FontStyle.Normal;
        }


        // Sets the scrollbar to 1 and repositions the grid, so the newest line is in view.
        ScrollBarChat.GetComponent<UIScrollBar>().value = 1f;
        GridShowChat.GetComponent<UIGrid>().Reposition();
        ScrollViewChat.GetComponent<UIScrollView>().UpdatePosition();
    }





    /// <summary>
    /// Server callback after tournament data arrives. It only raises isdrawtour; Update does the
    /// drawing.
    /// </summary>
    public virtual void doneviewtour()
    {
        isdrawtour = true;
    }

    /// <summary>
    /// Queues a status text for one match id. Update shows it on a later frame in arrival order.
    /// </summary>
    public virtual void viewstatusmatch(int idmatch, string mess)
    {
        stautsmatch.Add(new StatusMatch(idmatch, mess));
    }

    /// <summary>
    /// Profile reply for message 94. It stores every value and raises isviewprofile. Update paints
    /// the dialog from these fields on the next frame. The useridview value is stored but not read
    /// by any code in this class.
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
        // Stores one less than the reported total. For example, total 21 with 7 wins becomes 20,
        // which gives 35% in Update.
        this.numtotal = total - 1;
        this.numwinconsec = winconsec;
        this.numwintour = wtour;
        this.numtotaltour = ttour;
        this.vip = vip;

        // Mode indexes 0 to 4 match the badge order used in Update: vietnam, china, india, german,
        // america.
        this.numdanhhieuvietnam = ShareNetWork.getsohuyhieumodeplayer(0, numwinvietnam);
        this.numdanhhieuchina = ShareNetWork.getsohuyhieumodeplayer(1, numwinchina);
        this.numdanhhieuindia = ShareNetWork.getsohuyhieumodeplayer(2, numwinindia);
        this.numdanhhieugerman = ShareNetWork.getsohuyhieumodeplayer(3, numwingerman);
        this.numdanhhieuamerica = ShareNetWork.getsohuyhieumodeplayer(4, numwinamerica);
        this.isviewprofile = true;

    }

    /// <summary>
    /// Formats an incoming chat line. The own nick gets the "Tôi: " prefix. Any other nick is
    /// looked up among the tournament players and prefixed with that player's shortened name; a
    /// nick not found there is dropped. Update shows the queued line.
    /// </summary>
    public virtual void donechatintable(string nick, string mess, short sr)
    {

        if (nick.Equals(ShareNetWork.player.nick))
        {
            messchat.Add("Tôi: " + mess);
            ismesschat = true;
            return;

        }

        for (int i = 0; i < ShareNetWork.player.tournament.getArrPlayer().Length; i++)
        {

            if (ShareNetWork.player.tournament.getArrPlayer()[i].nick.Equals(nick))
            {
                messchat.Add(ShareNetWork.thugonten(ShareNetWork.player.tournament.getArrPlayer()[i].name) + ": " + mess);
                ismesschat = true;
                break;
            }
        }
    }

    /// <summary>
    /// Add-friend reply. It keeps the server text and raises isaddfriend for Update to show.
    /// </summary>
    public virtual void doneaddfriend(string mess)
    {
        isaddfriend = true;
        messaddfriend = mess;
    }
}
