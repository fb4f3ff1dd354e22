/*
 * Drives the pre-match screen for a two-player table. On enable it resets the shared match flags
 * in ShareNetWork and fills in the local player's star, city logo, avatar, level and name. It then
 * registers itself as the messenger's start-game, rank-check and find-player listener. The
 * listener callbacks only store flags or values, and Update acts on them frame by frame; Update
 * also sends a UDP message every two seconds and drops the TCP session after 30 seconds without a
 * match. Once an opponent is found, Update shows them and counts both stakes up, then MoveChip
 * slides the chips to the pot. When the last tween ends, completeChip saves the table to
 * preferences and CallGame loads the game scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// Implements the three messenger listener interfaces so OnEnable can pass this instance to
/// setStartGameListener, setRankPoinListener and setFindPlayerListener.
/// </summary>
public class MatchInvite : MonoBehaviour, checkpoinrankListener, findplayerListener,startgameListener
{
    public GameObject camInvite;
    public GameObject sstaryou;
    public GameObject sstarother;
    public GameObject tvCheckRankPoin;
    //Invite
    public GameObject PanelInvite;
    public GameObject sLogo;
    public GameObject sTotalMoney;
    public GameObject otherLevel;
    public GameObject otherName;
    public GameObject otherStar;
    public GameObject tvChipYou;
    public GameObject tvChipOther;
    public GameObject tvMyMoney;
    public GameObject sTotal;
    public GameObject tvTotal;
    //player 1
    public GameObject youLevel;
    public GameObject youName;
    public GameObject AvatarYou;
    public GameObject youchip1;
    public GameObject youchip2;
    public GameObject youchip3;
    //player 2
    public GameObject otherchip1;
    public GameObject otherchip2;
    public GameObject otherchip3;
    public GameObject sFrameYou;
    public GameObject sFrameOther;

    public GameObject sVAT;
    public GameObject FrameReconnect;
    public GameObject FrameMatchInvite;

    /// <summary>
    /// Stake each side puts in. Both are read from ShareNetWork.moneysimple for the table's tourid
    /// once the opponent is known.
    /// </summary>
    private long moneyyou;
    private long moneyother;
    private long mymoney;

    /// <summary>
    /// Displayed stake values that Update raises toward moneyyou and moneyother; completeChip
    /// resets them to zero after the chips reach the pot.
    /// </summary>
    private long currmoneyyou;
    private long currmoneyother;

    /// <summary>
    /// isStartGame runs the stake count-up and ischeckrankpoin is raised by donecheckpoinrank. Once
    /// isstartmatch is true, it stops the 30-second timeout in Update.
    /// </summary>
    private bool isStartGame;
    private bool ischeckrankpoin;
    private bool isstartmatch;

    /// <summary>
    /// This class's own field, separate from the component's enabled property. Update clears it on
    /// the first frame the shared find-player flag is seen, and after that Update never returns to
    /// its idle branch.
    /// </summary>
    private bool enabled;
    /// <summary>
    /// Time OnEnable ran. Update drops the TCP session when more than 30 seconds pass from here
    /// without a match starting.
    /// </summary>
    private float last_timeout;

    /// <summary>
    /// Time the last UDP message 105 was sent; Update sends the next one once more than 2 seconds
    /// have passed.
    /// </summary>
    private float lasttimeudpsyn;

    /// <summary>
    /// Local found flag, set by donefindplayer or by Update when it consumes
    /// ShareNetWork.isdonefindplayer. The next frame that sees it shows the opponent and takes the
    /// stakes.
    /// </summary>
    private bool isdonefindplayer;
    /// <summary>
    /// Set together with messfindplayer by exceptionfindplayer, and cleared by Update after the
    /// message is handed to PublicControl.
    /// </summary>
    private bool isexceptionfindplayer;
    private string messfindplayer;

    void Start(){}
    /// <summary>
    /// Runs on each enable, so every per-match flag is reset here before the messenger listeners
    /// are registered at the end.
    /// </summary>
    void OnEnable()
    {
        camInvite.SetActive(true);
        ShareNetWork.isdangmanhinhdongbodoithu = true;
        ShareNetWork.isshowdialogpublic = false;
        ListAudio.volumebackground = 0.1f;

        // Picks the local star sprite from the VIP tier returned by getVip. A tier outside 0 to 5
        // leaves the sprite as it was; drawstar applies the same mapping to the opponent.
        if (ShareNetWork.getVip(ShareNetWork.player.vip) == 0)
        {
            sstaryou.GetComponent<UISprite>().spriteName = "star";
        }
        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 1)
        {
            sstaryou.GetComponent<UISprite>().spriteName = "star_1bronze";
        }
        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 2)
        {
            sstaryou.GetComponent<UISprite>().spriteName = "star_2silver";
        }
        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 3)
        {
            sstaryou.GetComponent<UISprite>().spriteName = "star_3Gold";
        }
        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 4)
        {
            sstaryou.GetComponent<UISprite>().spriteName = "star_4Diamond";
        }
        else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 5)
        {
            sstaryou.GetComponent<UISprite>().spriteName = "star_5Platinum";
        }

        ShareNative.textFbOther = null;

        enabled = false;

        // Starts the 30-second no-match timer checked in Update.
        last_timeout = Time.time;

        ShareNetWork.player.tourId = -1;

        ShareNetWork.isshowdialogpublic = false;

        isstartmatch = false;
        ischeckrankpoin = false;
        isStartGame = false;

        isdonefindplayer = false;
        isexceptionfindplayer = false;

        ShareNetWork.matchinvite = true;
        ShareNetWork.isdangogameovertattay = false;
        ShareNetWork.isplaywithvirtual = false;

        ShareNetWork.guigoitin5roi = false;
        ShareNetWork.islencaproikia = false;
        ShareNetWork.iskhonglencapdau = false;
        ShareNetWork.iGameOver = 5;

        ListAudio.numsound.Add("100");
        sTotalMoney.SetActive(true);

        // City logo for simpleplayId 0 to 7; any other value keeps the current sprite.
        if (ShareNetWork.player.simpleplayId == 0)
        {
            sLogo.GetComponent<UISprite>().spriteName = "1_toronto";
        }
        else if (ShareNetWork.player.simpleplayId == 1)
        {
            sLogo.GetComponent<UISprite>().spriteName = "2_jakar";
        }
        else if (ShareNetWork.player.simpleplayId == 2)
        {
            sLogo.GetComponent<UISprite>().spriteName = "5_mosc";
        }
        else if (ShareNetWork.player.simpleplayId == 3)
        {
            sLogo.GetComponent<UISprite>().spriteName = "3_las";
        }
        else if (ShareNetWork.player.simpleplayId == 4)
        {
            sLogo.GetComponent<UISprite>().spriteName = "4_tokyo";
        }
        else if (ShareNetWork.player.simpleplayId == 5)
        {
            sLogo.GetComponent<UISprite>().spriteName = "6_lond";
        }
        else if (ShareNetWork.player.simpleplayId == 6)
        {
            sLogo.GetComponent<UISprite>().spriteName = "8_mona";
        }
        else if (ShareNetWork.player.simpleplayId == 7)
        {
            sLogo.GetComponent<UISprite>().spriteName = "9_hochiminh";
        }


        // The avatar is replaced only when a texture is present; otherwise the scene's sprite
        // stays.
        if(ShareNative.textFb2!=null)
        {
            GetTexture(AvatarYou, ShareNative.textFb2);

        }

        youLevel.GetComponent<UILabel>().text = "" + ShareNetWork.player.getLevel();

        // Names up to 12 characters show whole. Longer names show the first word if it has at most
        // 12 characters, otherwise its first 9 characters plus "..". For example, a 14-letter
        // first word shows as 9 letters and "..".
        youName.GetComponent<UILabel>().text = ShareNetWork.player.name.Length <= 12 ? ShareNetWork.player.name : ((ShareNetWork.player.name.Split(' ')[0]).Length <= 12 ? ShareNetWork.player.name.Split(' ')[0] : (ShareNetWork.player.name.Split(' ')[0]).Substring(0, 9 ) + "..");
        // A guest name (first word equal to VN.khach) keeps the first 4 characters of its second
        // word, with "..", when that word is longer than 6.
        if (ShareNetWork.player.name.Split(' ')[0].Equals(VN.khach) && ShareNetWork.player.name.Split(' ').Length > 1 && ShareNetWork.player.name.Split(' ')[1].Length > 6)
        {
            youName.GetComponent<UILabel>().text = ShareNetWork.player.name.Split(' ')[0] + (ShareNetWork.player.name.Split(' ')[1]).Substring(0, 4)+"..";
        }

        // Routes the messenger's start-game, rank-check and find-player results to the listener
        // methods at the end of this class.
        ShareNetWork.session.itsMessenger.setStartGameListener(this);
        ShareNetWork.session.itsMessenger.setRankPoinListener(this);
        ShareNetWork.session.itsMessenger.setFindPlayerListener(this);

        lasttimeudpsyn = Time.time;

        enabled = true;
    }

    void OnDisable()
    {
        // Clears the shared sync-screen flag set in OnEnable. The null check skips the camera when
        // the reference is missing or already destroyed, which Unity's null comparison reports as
        // null.
        ShareNetWork.isdangmanhinhdongbodoithu = false;
        if (camInvite != null)
        {
            camInvite.SetActive(false);
        }
    }

    /// <summary>
    /// Builds a new sprite from texture t using the rect of the sprite already on a and a centred
    /// pivot. So a must already have a SpriteRenderer with a sprite, and that rect must lie inside
    /// t.
    /// </summary>
    void GetTexture(GameObject a,Texture2D t)
    {
        SpriteRenderer a1 = a.GetComponent<SpriteRenderer>();
        a1.sprite = Sprite.Create(t, a1.sprite.rect, new Vector2(0.5f, 0.5f));
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // When the app is paused, the TCP session is dropped under its own dstr3 code, distinct
        // from the timeout code used in Update.
        if (pauseStatus)
        {
            ShareNetWork.dstr3 = "con25";
            ShareNetWork.session.setnullTCP();
        }
    }

    /// <summary>
    /// Same VIP-tier-to-sprite mapping as the local star in OnEnable, applied here to the
    /// opponent's star.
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
    // Update is called once per frame
    void Update()
    {

        // Every 2 seconds gui105 and nhan105 are compared before sending. When gui105 is ahead by
        // exactly 2, 4 or 6, the UDP link is closed and reopened. For example, 10 against 8 gives
        // 2 and triggers a refresh, while a gap of 3 or 8 does not.
        if(Time.time - lasttimeudpsyn > 2.0f)
        {
            lasttimeudpsyn = Time.time;

            if (ShareNetWork.gui105 - ShareNetWork.nhan105 == 2 || ShareNetWork.gui105 - ShareNetWork.nhan105 == 4 || ShareNetWork.gui105 - ShareNetWork.nhan105 == 6)
            {
                ShareNetWork.session.RefreshCloseUDP();
                ShareNetWork.session.RefreshConnectUDP();
            }

            // Counted before sending, so the gap checked on the next tick includes this message.
            ShareNetWork.gui105++;

            // Message 105 carries the user id and a byte 1 and goes out over UDP with 0 as the
            // second argument.
            Message msgse = new Message(105);
            myIO.writeInt(ShareNetWork.player.userid, msgse);
            myIO.writeByte(1, msgse);
            ShareNetWork.session.sendMessageUDP(msgse, 0);
        }

        // Branches are checked in priority order each frame: timeout, disconnect, find error,
        // waiting, then progress. The timeout applies only until isstartmatch is set and while
        // ShareNetWork.disconnect is false.
        if (Time.time - last_timeout > 30 && !isstartmatch && !ShareNetWork.disconnect)
        {
            ShareNetWork.dstr3 = "con26";
            ShareNetWork.session.setnullTCP();
        }
        else if (ShareNetWork.disconnect)
        {
            // Swaps to the reconnect frame and sets iGameOver to 5, the same value OnEnable gives
            // it.
            ShareNetWork.iGameOver = 5;
            FrameMatchInvite.SetActive(false);
            FrameReconnect.SetActive(true);
        }
        else if (isexceptionfindplayer)
        {
            // Cleared before posting, so each exceptionfindplayer call raises the message once.
            isexceptionfindplayer = false;
            PublicControl.tvmessage = messfindplayer;
            PublicControl.iscallmessage = true;
        }
        else if (enabled && !ShareNetWork.isdonefindplayer)
        {
        }
        else
        {
            // Reached once the shared found flag is set or enabled is already false. Clearing
            // enabled here keeps later frames in this branch even after the shared flag is reset.
            if (enabled && ShareNetWork.isdonefindplayer)
            {
                enabled = false;
            }

            // At most one step runs per frame, in this order: a rank-check result, consuming the
            // shared found flag, drawing the opponent on a later frame, then the stake count-up on
            // the frames after that.
            if (ischeckrankpoin)
            {
                ischeckrankpoin = false;
                tvCheckRankPoin.SetActive(true);
            }
            else if (ShareNetWork.isdonefindplayer)
            {
                // Moves the shared flag into the local one and clears the shared flag, so the
                // opponent setup runs on a later frame. isstartmatch also stops the timeout.
                isdonefindplayer = true;

                isstartmatch = true;

                ShareNetWork.isdonefindplayer = false;
            }
            else if (isdonefindplayer)
            {
                isdonefindplayer = false;

                // Saves the table id and simpleplayId as the preferred simple-play table with no
                // tournament; completeChip saves the same values again.
                if (ShareNetWork.player.simpleplayId >= 0)
                {
                    ShareNetWork.player.tableidpref = ShareNetWork.player.table.tableId;
                    ShareNetWork.player.touridpref = ShareNetWork.player.simpleplayId;
                    ShareNetWork.player.simplepref = true;
                    ShareNetWork.player.idtournamentpref = -1;
                    ShareNative.SaveInformationToPref(ShareNetWork.player.simpleplayId, ShareNetWork.player.table.tableId, ShareNetWork.player.idtournamentpref, true);
                }

                // The table has two seats, and the first one whose nick differs from the local
                // player's is drawn as the opponent.
                for (int i = 0; i < 2; i++)
                {
                    if (ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick) == false)
                    {
                        drawstar(sstarother, ShareNetWork.player.table.Listlayer[i].vip);
                        otherLevel.GetComponent<UILabel>().text = "" + ShareNetWork.player.table.Listlayer[i].getLevelOther();
                        // Opponent names up to 13 characters show whole. Otherwise the first word
                        // shows if it has at most 13 characters, else its first 12 characters with
                        // no dots; for example, a 15-letter first word shows its first 12 letters.
                        otherName.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name.Length <= 13 ? ShareNetWork.player.table.Listlayer[i].name : ((ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0]).Length <= 13 ? ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0] : (ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0]).Substring(0, 12));
                        otherStar.SetActive(true);

                        break;
                    }
                }

                StartCoroutine(StartAudioDoneFind());
                // Both sides stake the table's simple-play amount, looked up by the table's
                // tourid. It is taken from the local balance at once, so tvMyMoney shows the
                // reduced value while the chips count up.
                moneyyou = moneyother = ShareNetWork.moneysimple[ShareNetWork.player.table.tourid];
                ShareNetWork.player.moneys -= moneyyou;
                isStartGame = true;
            }
            else if (isStartGame)
            {
                // Each frame adds 1% of the stake (0.02 halved), truncated to a whole number. A
                // stake of 1000 rises by 10 per frame and reaches 1000 after 100 frames. Any
                // overshoot is clamped to the exact stake by the else branch on the next frame.
                if (currmoneyyou < moneyyou)
                {
                    currmoneyyou += (long)(0.02 * moneyyou / 2);
                    mymoney -= (long)(0.02 * moneyyou / 2);
                }
                else
                {
                    currmoneyyou = moneyyou;
                    mymoney = ShareNetWork.player.moneys;
                }

                if (currmoneyother < moneyother)
                {
                    currmoneyother += (long)(0.02 * moneyother / 2);
                }
                else
                {
                    currmoneyother = moneyother;
                }

                // Both counters must equal their stakes before the chips move, and isStartGame is
                // cleared first so MoveChip starts only once.
                if (currmoneyyou == moneyyou && currmoneyother == moneyother)
                {
                    isStartGame = false;
                    MoveChip();
                }

                tvChipYou.GetComponent<UILabel>().text = "" + currmoneyyou;
                tvChipOther.GetComponent<UILabel>().text = "" + currmoneyother;
                tvMyMoney.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
            }
        }
    }
    /// <summary>
    /// Tweens the three local chips to the left of sTotal and the three opponent chips to its right
    /// over 2 seconds. Only the last tween names completeChip as its completion callback on this
    /// object, so the scene change waits for that chip.
    /// </summary>
    void MoveChip()
    {
        StartCoroutine(CallVAT());
        iTween.MoveTo(youchip1, new Vector3(sTotal.transform.position.x - 0.5f, sTotal.transform.position.y + 0.1f, sTotal.transform.position.z), 2f);
        iTween.MoveTo(youchip2, new Vector3(sTotal.transform.position.x - 0.3f, sTotal.transform.position.y + 0.21f, sTotal.transform.position.z), 2f);
        iTween.MoveTo(youchip3, new Vector3(sTotal.transform.position.x, sTotal.transform.position.y + 0.1f, sTotal.transform.position.z), 2f);

        iTween.MoveTo(otherchip1, new Vector3(sTotal.transform.position.x + 0.2f, sTotal.transform.position.y + 0.18f, sTotal.transform.position.z), 2f);
        iTween.MoveTo(otherchip2, new Vector3(sTotal.transform.position.x + 0.25f, sTotal.transform.position.y + 0.15f, sTotal.transform.position.z), 2f);
        iTween.MoveTo(otherchip3, iTween.Hash("x", sTotal.transform.position.x + 0.3f, "y", sTotal.transform.position.y + 0.21f, "time", 2f, "oncomplete", "completeChip", "onCompleteTarget", gameObject));
    }

    IEnumerator CallVAT()
    {
        // Shows sVAT from 1.5 to 2.5 seconds after the chips start moving, overlapping the end of
        // their 2-second tween.
        yield return new WaitForSeconds(1.5f);
        sVAT.SetActive(true);
        yield return new WaitForSeconds(1f);
        sVAT.SetActive(false);
    }
    /// <summary>
    /// Runs when the last opponent chip arrives. It clears the stake labels, shows the table's pot
    /// total and hides both player frames, then saves preferences and queues the scene load.
    /// </summary>
    void completeChip()
    {
        currmoneyyou = 0;
        currmoneyother = 0;
        tvTotal.SetActive(true);
        tvTotal.GetComponent<UILabel>().text = "" + ShareNetWork.player.table.money;
        tvChipYou.GetComponent<UILabel>().text = "" + currmoneyyou;
        tvChipOther.GetComponent<UILabel>().text = "" + currmoneyother;
        sFrameYou.SetActive(false);
        sFrameOther.SetActive(false);

        if (ShareNetWork.player.simpleplayId >= 0)
        {
            ShareNetWork.player.tableidpref = ShareNetWork.player.table.tableId;
            ShareNetWork.player.touridpref = ShareNetWork.player.simpleplayId;
            ShareNetWork.player.simplepref = true;
            ShareNetWork.player.idtournamentpref = -1;
            ShareNative.SaveInformationToPref(ShareNetWork.player.simpleplayId, ShareNetWork.player.table.tableId, ShareNetWork.player.idtournamentpref, true);
        }

        // Clears the match-invite flag OnEnable set, before the scene load starts.
        ShareNetWork.matchinvite = false;

        // Started by name, so renaming CallGame requires changing this string too.
        StartCoroutine("CallGame");
    }

    IEnumerator CallGame()
    {
        // Waits half a second, sets the loading flags and fades into GamePlayScene.
        yield return new WaitForSeconds(0.5f);
        LoadingControl.vaoscene = true;
        LoadingControl.vaosceneluon = false;
        AutoFade.LoadLevel("GamePlayScene", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Raises the invite panel's alpha from 0.6 to 1 in steps of 0.1 every 0.2 seconds, a
    /// one-second fade-in.
    /// </summary>
    IEnumerator CallAlpha()
    {
        yield return new WaitForSeconds(0.2f);
        PanelInvite.GetComponent<UIPanel>().alpha = 0.6f;
        yield return new WaitForSeconds(0.2f);
        PanelInvite.GetComponent<UIPanel>().alpha = 0.7f;
        yield return new WaitForSeconds(0.2f);
        PanelInvite.GetComponent<UIPanel>().alpha = 0.8f;
        yield return new WaitForSeconds(0.2f);
        PanelInvite.GetComponent<UIPanel>().alpha = 0.9f;
        yield return new WaitForSeconds(0.2f);
        PanelInvite.GetComponent<UIPanel>().alpha = 1f;

    }

    /// <summary>
    /// Queues sound ids "4" then "2" on ListAudio.numsound, 0.2 seconds apart, when the opponent is
    /// shown.
    /// </summary>
    IEnumerator StartAudioDoneFind()
    {
        ListAudio.numsound.Add("4");
        yield return new WaitForSeconds(0.2f);
        ListAudio.numsound.Add("2");
    }


    #region findplayerListener implementation

    /// <summary>
    /// Only sets the local flag, and Update does the screen work; isvirtual is not read.
    /// </summary>
    public void donefindplayer(bool isvirtual)
    {
        isdonefindplayer = true;
    }

    /// <summary>
    /// Stores the message for Update, which posts it to PublicControl on its next frame.
    /// </summary>
    public void exceptionfindplayer(string mess)
    {
        messfindplayer = mess;
        isexceptionfindplayer = true;
    }

    public void waitfindplayer(string mess)
    {

    }
    #endregion

    #region startgameListener implementation

    /// <summary>
    /// Stores the start-game values in ShareNetWork fields; nameplayer is not read here.
    /// </summary>
    public void donestartgame(string nameplayer, bool sh, int[] newposin, double[] newarcin,String ratio)
    {
        ShareNetWork.shoot = sh;
        ShareNetWork.newpos = newposin;
        ShareNetWork.newarc = newarcin;
        ShareNetWork.ratio = ratio;
    }

    public void exceptionstartgame(string strmes)
    {
		
    }
    #endregion
    #region checkpoinrankListener implementation

    /// <summary>
    /// Flags the rank-check result; Update shows tvCheckRankPoin on the next frame that reaches its
    /// progress steps.
    /// </summary>
    public void donecheckpoinrank()
    {
        ischeckrankpoin = true;
    }

    #endregion
}
