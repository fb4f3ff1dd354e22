/*
 * Runs the matchmaking screen for an eight-seat tournament. On enable it resets the shared
 * tournament flags in ShareNetWork, spawns a fresh bracket panel and sends a find request over
 * UDP, with the messenger pointed at this object. The public callbacks store what arrives and, all
 * but getinfotablejoin, raise a flag. Update handles one flag per frame by showing a message,
 * redrawing the eight seat sprites or switching to the bracket. ShareNetWork and TourPublic static
 * fields carry state to and from other screens.
 */
using System;
using UnityEngine;
using UnityPluginForWindowsPhone;

public class FindTour : MonoBehaviour, findtour8bongListener
{
    public GameObject lbmoneytotal;
    public GameObject lbjeweltotal;

    public GameObject saddgold;
    public GameObject saddjewel;
    public AudioSource audiofind;
    public GameObject sP1;
    public GameObject sP2;
    public GameObject sP3;
    public GameObject sP4;
    public GameObject sP5;
    public GameObject sP6;
    public GameObject sP7;
    public GameObject sP8;
    public GameObject sTime;
    public Sprite sActive;
    public Sprite sWait;
    public GameObject PanelStartTour;
    public GameObject PanelFindTour;
    public GameObject PanelTour;
    public GameObject sBack;
    public GameObject CameraViewTour;
    private GameObject prefabPanelTour;

    /// <summary>
    /// Set by the callbacks below and cleared by Update once handled, so each event is acted on a
    /// single time.
    /// </summary>
    private bool isexceptionfind;
    private bool isdonewaitfind;
    private bool isdonefind;

    private bool isgetsizewaitplayer;

    /// <summary>
    /// Seat count last drawn; a new count is compared to it to choose the join or leave sound.
    /// </summary>
    private int sizeplayer;

    private String messexceptionfind;
    private String messwaitfind;
    private int sizewait;

    void Start()
    {
    }
    void OnEnable()
    {
        ShareNetWork.isclickfindtour = true;
        // A value of -1 is Unity's never-sleep setting, which keeps the screen on while waiting
        // for opponents.
        Screen.sleepTimeout = -1;
        // These are hidden only while this screen is active; OnDisable turns them back on.
        saddgold.SetActive(false);
        saddjewel.SetActive(false);
        // Destroying the previous instance keeps repeated enables from stacking bracket panels
        // under the camera.
        if (prefabPanelTour != null)
            Destroy(prefabPanelTour);
        prefabPanelTour = (GameObject)Instantiate(PanelTour);
        prefabPanelTour.transform.parent = CameraViewTour.transform;
        // Setting transform.parent keeps the world transform, so local scale and position are
        // reset to fit under CameraViewTour.
        prefabPanelTour.transform.localScale = new Vector3(1f, 1f, 1f);
        prefabPanelTour.transform.localPosition = new Vector3(360, -61, 0);

        ShareNetWork.guigoitin5roi = false;
        ShareNetWork.startgamenum = -1;
        ShareNetWork.laydulieubandau = false;

        sizeplayer = 0;
        if (ShareNetWork.isMusic)
            audiofind.Play();
        // A positive clickxinchoivodichgiaidau selects the jewel total; otherwise the money total
        // is shown.
        if (ShareNetWork.clickxinchoivodichgiaidau > 0)
            lbjeweltotal.GetComponent<UILabel>().text = "" + ShareNetWork.player.jewel;
        else
            lbmoneytotal.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
        ShareNetWork.stagetournament = 0;
        ShareNetWork.gameovertour = false;
        ShareNetWork.dangdautranfinaltour = false;
        ShareNetWork.isnextmatch = false;
        ShareNetWork.drawtournament = false;
        ShareNetWork.guigoitin5roi = false;
        ShareNetWork.startgamenum = -1;
        ShareNetWork.isstartgame = false;
        ShareNetWork.ischoilairoi = false;
        // Clearing these drops any result left over from an earlier search, so it is not replayed.
        isexceptionfind = false;
        isdonewaitfind = false;
        isdonefind = false;
        isgetsizewaitplayer = false;
        sizewait = 0;
        // Payload, in order: userid as int, a zero byte, a flag byte, then tourId as int.
        Message mess = new Message((byte)87);
        myIO.writeInt(ShareNetWork.player.userid, mess);
        myIO.writeByte(0, mess);
        // The flag byte is 1 when the isdcchoichungkettour entry for the current tourId is set or
        // clickxinchoivodichgiaidau is positive.
        if (ShareNetWork.player.isdcchoichungkettour[ShareNetWork.player.tourId] || ShareNetWork.clickxinchoivodichgiaidau > 0)
            myIO.writeByte(1, mess);
        else
            myIO.writeByte(0, mess);
        myIO.writeInt(ShareNetWork.player.tourId, mess);
        // The listener is registered before the send, so a reply to this request is routed to this
        // instance.
        ShareNetWork.session.itsMessenger.setFindTour(this);
        ShareNetWork.session.sendMessageUDP(mess, 1);
    }
    void OnDisable()
    {
        ShareNetWork.isclickfindtour = false;
        saddgold.SetActive(true);
        saddjewel.SetActive(true);
    }
    void Update()
    {
        // The else-if chain handles at most one event per frame, errors first. Other flags stay
        // set and are handled on later frames.
        if (isexceptionfind)
        {
            isexceptionfind = false;
            TourPublic.tvmessage = messexceptionfind;
            TourPublic.iscallmessage = true;
        }
        else if (isdonewaitfind)
        {
            isdonewaitfind = false;
            TourPublic.tvmessage = messwaitfind;
            TourPublic.iscallmessage = true;
            // A wait reply both shows its text and redraws the seats with its count.
            usersizeactive(sizewait);
        }
        else if (ShareNetWork.sizewaittour > 0)
        {
            usersizeactive(ShareNetWork.sizewaittour);
            ShareNetWork.sizewaittour = 0;
        }
        else if (ShareNetWork.sizeplayerwait > 0)
        {
            // Example: sizeplayer 3 and an incoming 5 queues sound "1" and stores 5. A later 4
            // queues "2" and stores 4. An equal count plays no sound.
            if (ShareNetWork.sizeplayerwait > sizeplayer)
            {
                sizeplayer = ShareNetWork.sizeplayerwait;
                AudioTour.numsound.Add("1");
            }
            else if (ShareNetWork.sizeplayerwait < sizeplayer)
            {
                AudioTour.numsound.Add("2");
                sizeplayer = ShareNetWork.sizeplayerwait;
            }
            usersizeactive(ShareNetWork.sizeplayerwait);
            ShareNetWork.sizeplayerwait = 0;
        }
        else if (isgetsizewaitplayer)
        {
            // Same join or leave logic as above, using the count delivered by getsizeplayerwait.
            if (sizewait > sizeplayer)
            {
                sizeplayer = sizewait;
                AudioTour.numsound.Add("1");
            }
            else if (sizewait < sizeplayer)
            {
                AudioTour.numsound.Add("2");
                sizeplayer = sizewait;
            }
            isgetsizewaitplayer = false;
            usersizeactive(sizewait);
        }
        else if (isdonefind)
        {
            isdonefind = false;
            // Both the local flag from donefindtour and the shared ShareNetWork flag lead to the
            // same switch to the bracket.
            calldrawtour();
        }
        else if (ShareNetWork.isdonefind)
        {
            ShareNetWork.isdonefind = false;
            calldrawtour();
        }
    }
    void calldrawtour()
    {
        // The tournament step is reset to 0, pending messages are stopped, the search panels and
        // back button are hidden, and the bracket instance from OnEnable is shown.
        ShareNetWork.steptournament = 0;
        TourPublic.iscallstopmessage = true;
        sBack.SetActive(false);
        PanelStartTour.SetActive(false);
        PanelFindTour.SetActive(false);
        prefabPanelTour.SetActive(true);
    }
    /// <summary>
    /// Every seat is first reset to the wait sprite. The first size seats are then marked active
    /// and sTime moves onto the next empty seat. Example: size 3 activates sP1 to sP3 and puts
    /// sTime on sP4. At 8 sTime is hidden. For 0 or above 8, all seats wait and sTime stays where
    /// it was.
    /// </summary>
    void usersizeactive(int size)
    {
        sP1.GetComponent<UI2DSprite>().sprite2D = sWait;
        sP2.GetComponent<UI2DSprite>().sprite2D = sWait;
        sP3.GetComponent<UI2DSprite>().sprite2D = sWait;
        sP4.GetComponent<UI2DSprite>().sprite2D = sWait;
        sP5.GetComponent<UI2DSprite>().sprite2D = sWait;
        sP6.GetComponent<UI2DSprite>().sprite2D = sWait;
        sP7.GetComponent<UI2DSprite>().sprite2D = sWait;
        sP8.GetComponent<UI2DSprite>().sprite2D = sWait;
        sTime.SetActive(true);
        if (size == 1)
        {
            sP1.GetComponent<UI2DSprite>().sprite2D = sActive;
            sTime.transform.position = sP2.transform.position;
        }
        else if (size == 2)
        {
            sP1.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP2.GetComponent<UI2DSprite>().sprite2D = sActive;
            sTime.transform.position = sP3.transform.position;
        }
        else if (size == 3)
        {
            sP1.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP2.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP3.GetComponent<UI2DSprite>().sprite2D = sActive;
            sTime.transform.position = sP4.transform.position;
        }
        else if (size == 4)
        {
            sP1.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP2.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP3.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP4.GetComponent<UI2DSprite>().sprite2D = sActive;
            sTime.transform.position = sP5.transform.position;
        }
        else if (size == 5)
        {
            sP1.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP2.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP3.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP4.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP5.GetComponent<UI2DSprite>().sprite2D = sActive;
            sTime.transform.position = sP6.transform.position;
        }
        else if (size == 6)
        {
            sP1.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP2.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP3.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP4.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP5.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP6.GetComponent<UI2DSprite>().sprite2D = sActive;
            sTime.transform.position = sP7.transform.position;
        }
        else if (size == 7)
        {
            sP1.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP2.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP3.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP4.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP5.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP6.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP7.GetComponent<UI2DSprite>().sprite2D = sActive;

            sTime.transform.position = sP8.transform.position;
        }
        else if (size == 8)
        {
            sP1.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP2.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP3.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP4.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP5.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP6.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP7.GetComponent<UI2DSprite>().sprite2D = sActive;
            sP8.GetComponent<UI2DSprite>().sprite2D = sActive;
            sTime.SetActive(false);
        }
    }

    /// <summary>
    /// getArrPlayer() must hold at least eight entries; they are paired 0-1, 2-3, 4-5 and 6-7 into
    /// the four quarterfinals. Screen changes are left to Update through isdonefind.
    /// </summary>
    public void donefindtour(Tournament tour)
    {
        ShareNetWork.player.tournament = tour;
        ShareNetWork.player.tournament.quarterfinal01 = new MatchTour(ShareNetWork.player.tournament.getArrPlayer()[0], ShareNetWork.player.tournament.getArrPlayer()[1], string.Empty, -1);
        ShareNetWork.player.tournament.quarterfinal02 = new MatchTour(ShareNetWork.player.tournament.getArrPlayer()[2], ShareNetWork.player.tournament.getArrPlayer()[3], string.Empty, -1);
        ShareNetWork.player.tournament.quarterfinal03 = new MatchTour(ShareNetWork.player.tournament.getArrPlayer()[4], ShareNetWork.player.tournament.getArrPlayer()[5], string.Empty, -1);
        ShareNetWork.player.tournament.quarterfinal04 = new MatchTour(ShareNetWork.player.tournament.getArrPlayer()[6], ShareNetWork.player.tournament.getArrPlayer()[7], string.Empty, -1);

        isdonefind = true;
    }
    /// <summary>
    /// Stores the count and text for Update, which shows the text and redraws the seats.
    /// </summary>
    public void findwaittour(int size, string mess)
    {
        sizewait = size;
        messwaitfind = mess;
        isdonewaitfind = true;
    }
    /// <summary>
    /// Unlike the other callbacks, this writes straight to the player's table and tourId and raises
    /// no flag. The table is marked non-simple.
    /// </summary>
    public void getinfotablejoin(int tableid, int tourid)
    {
        ShareNetWork.player.table.tableId = tableid;
        ShareNetWork.player.table.tourid = tourid;
        ShareNetWork.player.table.simple = false;
        ShareNetWork.player.tourId = tourid;
    }
    /// <summary>
    /// Only records the count; Update plays the join or leave sound and redraws the seats.
    /// </summary>
    public void getsizeplayerwait(int size)
    {
        sizewait = size;
        isgetsizewaitplayer = true;
    }
    /// <summary>
    /// Update passes this text to TourPublic as a message on its next frame, ahead of any other
    /// pending event.
    /// </summary>
    public void exceptionfindtour(String mess)
    {
        messexceptionfind = mess;
        isexceptionfind = true;
    }
}
