/*
 * Shows which numbered balls each side still has to pot. The solids 1 to 7 or the stripes 9 to 15
 * are placed on one of two mirrored rows of anchor objects, and an 8 icon can appear at the first
 * slot of either row. setrightpos must run before setballpos: it moves the icons and also stores
 * in player1ball or player2ball the group that setballpos later reads. Any code can call the
 * static setrestart, and the next Update then hides every icon.
 */
using UnityEngine;

public class OfflineVirUserBallMenuManager : MonoBehaviour {

    /// <summary>
    /// Anchor positions only. Slots 1 to 7 form the row that setrightpos fills for pl 1, and slots
    /// 15 down to 9 form the row it fills for pl 2. This class never uses slot 8.
    /// </summary>
    public GameObject BallMenuShadow1;
    public GameObject BallMenuShadow2;
    public GameObject BallMenuShadow3;
    public GameObject BallMenuShadow4;
    public GameObject BallMenuShadow5;
    public GameObject BallMenuShadow6;
    public GameObject BallMenuShadow7;
    public GameObject BallMenuShadow8;
    public GameObject BallMenuShadow9;
    public GameObject BallMenuShadow10;
    public GameObject BallMenuShadow11;
    public GameObject BallMenuShadow12;
    public GameObject BallMenuShadow13;
    public GameObject BallMenuShadow14;
    public GameObject BallMenuShadow15;

    /// <summary>
    /// Icons for balls 1 to 15. Ball 8 has two copies, BallMenu81 and BallMenu82, which are shown
    /// and placed independently.
    /// </summary>
    public GameObject BallMenu1;
    public GameObject BallMenu2;
    public GameObject BallMenu3;
    public GameObject BallMenu4;
    public GameObject BallMenu5;
    public GameObject BallMenu6;
    public GameObject BallMenu7;
    public GameObject BallMenu81;
    public GameObject BallMenu82;
    public Vector3 hidepos = new Vector3(10f,10f,10f);
    public GameObject BallMenu9;
    public GameObject BallMenu10;
    public GameObject BallMenu11;
    public GameObject BallMenu12;
    public GameObject BallMenu13;
    public GameObject BallMenu14;
    public GameObject BallMenu15;
    /// <summary>
    /// Static so that code holding no reference to this component can request a reset. Update polls
    /// it every frame, and reStart clears it, so each request resets only once.
    /// </summary>
    public static bool isrestart;

    /// <summary>
    /// Group that setballpos uses for pl 1: true means solids and false means stripes. Within this
    /// class only setrightpos with pl 2 writes it.
    /// </summary>
    public bool player1ball = false;
    /// <summary>
    /// Group that setballpos uses for every pl other than 1. Within this class only setrightpos
    /// with pl 1 writes it.
    /// </summary>
    public bool player2ball = false;

    /// <summary>
    /// Each enable starts with no icons shown and no pending restart. Balls other than 8 are hidden
    /// one by one, and both 8 copies are hidden by setInvisibleBallMenu8.
    /// </summary>
    void OnEnable() {
        isrestart = false;
        for (var i = 1; i < 16; i++) {
            if (i != 8) {
                setInvisibleBallMenu(i);
            }
        }
        setInvisibleBallMenu8();
    }

    public static void setrestart() {
        isrestart = true;
    }

    /// <summary>
    /// Repeats the OnEnable steps. Clearing isrestart stops Update from running the reset again on
    /// the next frame.
    /// </summary>
    public void reStart() {
        isrestart = false;
        for (var i = 1; i < 16; i++) {
            if (i != 8) {
                setInvisibleBallMenu(i);
            }
        }
        setInvisibleBallMenu8();
    }

    void Update() {
        if (isrestart) {
            reStart();
        }
    }

    /// <summary>
    /// Places the first 8 copy on slot 1 when bl is true and on slot 15 otherwise, which are the
    /// first slots of the pl 1 row and the pl 2 row.
    /// </summary>
    public void setVisibleFirstBallMenu8(bool bl) {
        BallMenu81.SetActive(true);
        if (bl) {
            BallMenu81.transform.position = BallMenuShadow1.transform.position;
        } else {
            BallMenu81.transform.position = BallMenuShadow15.transform.position;
        }
    }
    public void setVisibleSecondBallMenu8(bool bl) {
        BallMenu82.SetActive(true);
        if (bl) {
            BallMenu82.transform.position = BallMenuShadow1.transform.position;
        } else {
            BallMenu82.transform.position = BallMenuShadow15.transform.position;
        }
    }
    public void setInvisibleBallMenu8() {
        BallMenu81.SetActive(false);
        BallMenu82.SetActive(false);
    }

    /// <summary>
    /// Hides one icon by ball number. 8 and any number outside 1 to 15 match no branch, so nothing
    /// happens.
    /// </summary>
    public void setInvisibleBallMenu(int i) {
        if (i == 1) { BallMenu1.SetActive(false); }
        if (i == 2) { BallMenu2.SetActive(false); }
        if (i == 3) { BallMenu3.SetActive(false); }
        if (i == 4) { BallMenu4.SetActive(false); }
        if (i == 5) { BallMenu5.SetActive(false); }
        if (i == 6) { BallMenu6.SetActive(false); }
        if (i == 7) { BallMenu7.SetActive(false); }
        if (i == 9) { BallMenu9.SetActive(false); }
        if (i == 10) { BallMenu10.SetActive(false); }
        if (i == 11) { BallMenu11.SetActive(false); }
        if (i == 12) { BallMenu12.SetActive(false); }
        if (i == 13) { BallMenu13.SetActive(false); }
        if (i == 14) { BallMenu14.SetActive(false); }
        if (i == 15) { BallMenu15.SetActive(false); }
    }

    public void setVisibleBallMenu(int i) {
        if (i == 1) { BallMenu1.SetActive(true); }
        if (i == 2) { BallMenu2.SetActive(true); }
        if (i == 3) { BallMenu3.SetActive(true); }
        if (i == 4) { BallMenu4.SetActive(true); }
        if (i == 5) { BallMenu5.SetActive(true); }
        if (i == 6) { BallMenu6.SetActive(true); }
        if (i == 7) { BallMenu7.SetActive(true); }
        if (i == 9) { BallMenu9.SetActive(true); }
        if (i == 10) { BallMenu10.SetActive(true); }
        if (i == 11) { BallMenu11.SetActive(true); }
        if (i == 12) { BallMenu12.SetActive(true); }
        if (i == 13) { BallMenu13.SetActive(true); }
        if (i == 14) { BallMenu14.SetActive(true); }
        if (i == 15) { BallMenu15.SetActive(true); }
    }

    /// <summary>
    /// Shows the fourteen numbered icons but neither 8 copy, and leaves their positions unchanged.
    /// </summary>
    public void setVisiblaAll() {
        for (var i = 1; i < 16; i++) {
            if (i != 8) {
                setVisibleBallMenu(i);
            }
        }
    }

    //setrightpos(bl,pl) pl =1:user bl = true is take solid
    //setrightpos(bl,pl) pl =2:AI bl = true is take solid
    public void setrightpos(bool bl, int pl) {
        // pl 1 lays its group out in ball order, with ball 1 or 9 on slot 1 through ball 7 or 15
        // on slot 7, and stores bl in player2ball. A pl other than 1 or 2 changes nothing.
        if (pl == 1 && bl) {
            player2ball = true;
            BallMenu1.transform.position = BallMenuShadow1.transform.position;
            BallMenu2.transform.position = BallMenuShadow2.transform.position;
            BallMenu3.transform.position = BallMenuShadow3.transform.position;
            BallMenu4.transform.position = BallMenuShadow4.transform.position;
            BallMenu5.transform.position = BallMenuShadow5.transform.position;
            BallMenu6.transform.position = BallMenuShadow6.transform.position;
            BallMenu7.transform.position = BallMenuShadow7.transform.position;
        }
        if (pl == 1 && !bl) {
            player2ball = false;
            BallMenu9.transform.position = BallMenuShadow1.transform.position;
            BallMenu10.transform.position = BallMenuShadow2.transform.position;
            BallMenu11.transform.position = BallMenuShadow3.transform.position;
            BallMenu12.transform.position = BallMenuShadow4.transform.position;
            BallMenu13.transform.position = BallMenuShadow5.transform.position;
            BallMenu14.transform.position = BallMenuShadow6.transform.position;
            BallMenu15.transform.position = BallMenuShadow7.transform.position;
        }

        // pl 2 fills the other row in reverse, so ball 1 or 9 lands on slot 15 and ball 7 or 15 on
        // slot 9. bl is stored in player1ball.
        if (pl == 2 && bl) {
            player1ball = true;
            BallMenu1.transform.position = BallMenuShadow15.transform.position;
            BallMenu2.transform.position = BallMenuShadow14.transform.position;
            BallMenu3.transform.position = BallMenuShadow13.transform.position;
            BallMenu4.transform.position = BallMenuShadow12.transform.position;
            BallMenu5.transform.position = BallMenuShadow11.transform.position;
            BallMenu6.transform.position = BallMenuShadow10.transform.position;
            BallMenu7.transform.position = BallMenuShadow9.transform.position;
        }
        if (pl == 2 && !bl) {
            player1ball = false;
            BallMenu9.transform.position = BallMenuShadow15.transform.position;
            BallMenu10.transform.position = BallMenuShadow14.transform.position;
            BallMenu11.transform.position = BallMenuShadow13.transform.position;
            BallMenu12.transform.position = BallMenuShadow12.transform.position;
            BallMenu13.transform.position = BallMenuShadow11.transform.position;
            BallMenu14.transform.position = BallMenuShadow10.transform.position;
            BallMenu15.transform.position = BallMenuShadow9.transform.position;
        }
    }

    /// <summary>
    /// Only ever hides icons. When ballcol[i] is false, it hides ball i+1 if the chosen flag is
    /// true, otherwise ball i+9. For example, ballcol[2] false hides icon 3 for solids or icon 11
    /// for stripes. ballcol needs at least seven entries.
    /// </summary>
    public void setballpos(bool[] ballcol,int pl) {
        if (pl == 1) {
            if (player1ball) {
                for(var i = 0; i < 7; i++) {
                    if (!ballcol[i]) {
                        setInvisibleBallMenu(i+1);
                    }
                }
            }
            else {
                for (var i = 0; i < 7; i++) {
                    if (!ballcol[i]) {
                        setInvisibleBallMenu(i + 9);
                    }
                }
            }
        } else {
            // Every pl other than 1 reaches this branch.
            if (player2ball) {
                for (var i = 0; i < 7; i++) {
                    if (!ballcol[i]) {
                        setInvisibleBallMenu(i + 1);
                    }
                }
            } else {
                for (var i = 0; i < 7; i++) {
                    if (!ballcol[i]) {
                        setInvisibleBallMenu(i + 9);
                    }
                }
            }
        }
    }
}
