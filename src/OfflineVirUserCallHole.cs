/*
 * Turns a pocket request into a called pocket. A caller such as OfflineVirUserCallHoleAI sets one
 * of the static selecthole flags. Update handles at most one flag per frame, checking them in
 * order 1 to 6, opens the cantouch gate and runs the matching CallPocker method. That method acts
 * only while OfflineVirUserEightBallTimeLine.timeRemaining is at least 2. It hides poker, shows
 * and tints the pocket marker, and records the pocket number here, in
 * OfflineVirUserEightBallClientGamePlay and in PlayerPrefs. It then closes cantouch again.
 */
using UnityEngine;

public class OfflineVirUserCallHole : MonoBehaviour {

    /// <summary>
    /// One marker per pocket number 1 to 6. The matching CallPocker shows and tints it, and this
    /// class never hides it.
    /// </summary>
    public GameObject callp1;
    public GameObject callp2;
    public GameObject callp3;
    public GameObject callp4;
    public GameObject callp5;
    public GameObject callp6;
    /// <summary>
    /// Number of the last called pocket, 1 to 6, or -1 if none has been called since OnEnable.
    /// </summary>
    public static int hasselectedhole = -1;

    /// <summary>
    /// Hidden whenever a pocket is called; nothing in this class shows it again.
    /// </summary>
    public GameObject poker;

    public static bool pokerneedactive;
    public static bool needinvisibleall;

    /// <summary>
    /// Gate for the CallPocker methods. Update sets it true just before each call, and a call that
    /// passes the timer check sets it false.
    /// </summary>
    public static bool cantouch;
    /// <summary>
    /// One-shot requests, static so that any class can set them. If several are set together, the
    /// lowest number is handled first and the others wait for later frames.
    /// </summary>
    public static bool selecthole1;
    public static bool selecthole2;
    public static bool selecthole3;
    public static bool selecthole4;
    public static bool selecthole5;
    public static bool selecthole6;

    /// <summary>
    /// Drops any pending requests and forgets the called pocket. cantouch and the markers are left
    /// as they were.
    /// </summary>
    void OnEnable() {
        selecthole1 = selecthole2 = selecthole3 = selecthole4 = selecthole5 = selecthole6 = false;
        hasselectedhole = -1;
    }

    void Update() {
        // Each flag is cleared before its CallPocker runs. A request is therefore used once even
        // when the timer check fails and no pocket is called.
        if (selecthole1) {
            cantouch = true;
            selecthole1 = false;
            CallPocker01();
        } else if (selecthole2) {
            cantouch = true;
            selecthole2 = false;
            CallPocker02();
        } else if (selecthole3) {
            cantouch = true;
            selecthole3 = false;
            CallPocker03();
        } else if (selecthole4) {
            cantouch = true;
            selecthole4 = false;
            CallPocker04();
        } else if (selecthole5) {
            cantouch = true;
            selecthole5 = false;
            CallPocker05();
        } else if (selecthole6) {
            cantouch = true;
            selecthole6 = false;
            CallPocker06();
        }
    }

    /// <summary>
    /// Every CallPocker method runs these same steps with its own marker and number. Below 2 on the
    /// timer nothing happens, and cantouch stays true.
    /// </summary>
    public void CallPocker01() {
        if (cantouch && OfflineVirUserEightBallTimeLine.timeRemaining >= 2.0F) {
            poker.SetActive(false);
            // Green when player1 is set, red otherwise, so the marker shows which side made the
            // call.
            if (OfflineVirUserEightBallClientGamePlay.player1)
                callp1.GetComponent<SpriteRenderer>().color = Color.green;
            else
                callp1.GetComponent<SpriteRenderer>().color = Color.red;

            callp1.SetActive(true);
            syncallhole(1);
            // The chained assignment gives both statics the same number, so this class and the
            // game play agree on the called pocket.
            OfflineVirUserEightBallClientGamePlay.hasselecthole = hasselectedhole = 1;
            // PlayerPrefs stores the number as text, here "1".
            PlayerPrefs.SetString("hasselecthole", "" + hasselectedhole);
            OfflineVirUserEightBallClientGamePlay.isselecthole = false;
            // If the stick is down or moving down during player1's turn, its downward move is
            // stopped and moveupstick raises it. On the other side's turn the stick is left alone.
            if (OfflineVirUserStick.isindown || OfflineVirUserStick.ismovedown) {
                if (OfflineVirUserEightBallClientGamePlay.player1) {
                    OfflineVirUserStick.ismovedown = false;
                    OfflineVirUserStick.moveupstick();
                }
            }

            // With the gate closed, a direct call does nothing until Update opens it for the next
            // request.
            cantouch = false;
        }
    }

    /// <summary>
    /// Same steps as CallPocker01, for pocket 2 with callp2.
    /// </summary>
    public void CallPocker02() {
        if (cantouch && OfflineVirUserEightBallTimeLine.timeRemaining >= 2.0F) {
            poker.SetActive(false);
            if (OfflineVirUserEightBallClientGamePlay.player1)
                callp2.GetComponent<SpriteRenderer>().color = Color.green;
            else
                callp2.GetComponent<SpriteRenderer>().color = Color.red;

            callp2.SetActive(true);
            syncallhole(2);
            OfflineVirUserEightBallClientGamePlay.hasselecthole = hasselectedhole = 2;
            PlayerPrefs.SetString("hasselecthole", "" + hasselectedhole);
            OfflineVirUserEightBallClientGamePlay.isselecthole = false;
            if (OfflineVirUserStick.isindown || OfflineVirUserStick.ismovedown) {
                if (OfflineVirUserEightBallClientGamePlay.player1) {
                    OfflineVirUserStick.ismovedown = false;
                    OfflineVirUserStick.moveupstick();
                }
            }
            cantouch = false;
        }
    }

    /// <summary>
    /// Same steps as CallPocker01, for pocket 3 with callp3.
    /// </summary>
    public void CallPocker03() {
        if (cantouch && OfflineVirUserEightBallTimeLine.timeRemaining >= 2.0F) {
            poker.SetActive(false);
            if (OfflineVirUserEightBallClientGamePlay.player1)
                callp3.GetComponent<SpriteRenderer>().color = Color.green;
            else
                callp3.GetComponent<SpriteRenderer>().color = Color.red;

            callp3.SetActive(true);
            syncallhole(3);
            OfflineVirUserEightBallClientGamePlay.hasselecthole = hasselectedhole = 3;
            PlayerPrefs.SetString("hasselecthole", "" + hasselectedhole);
            OfflineVirUserEightBallClientGamePlay.isselecthole = false;
            if (OfflineVirUserStick.isindown || OfflineVirUserStick.ismovedown) {
                if (OfflineVirUserEightBallClientGamePlay.player1) {
                    OfflineVirUserStick.ismovedown = false;
                    OfflineVirUserStick.moveupstick();
                }
            }
            cantouch = false;
        }

    }

    /// <summary>
    /// Same steps as CallPocker01, for pocket 4 with callp4.
    /// </summary>
    public void CallPocker04() {
        if (cantouch && OfflineVirUserEightBallTimeLine.timeRemaining >= 2.0F) {
            poker.SetActive(false);
            if (OfflineVirUserEightBallClientGamePlay.player1)
                callp4.GetComponent<SpriteRenderer>().color = Color.green;
            else
                callp4.GetComponent<SpriteRenderer>().color = Color.red;

            callp4.SetActive(true);
            syncallhole(4);
            OfflineVirUserEightBallClientGamePlay.hasselecthole = hasselectedhole = 4;
            PlayerPrefs.SetString("hasselecthole", "" + hasselectedhole);
            OfflineVirUserEightBallClientGamePlay.isselecthole = false;
            if (OfflineVirUserStick.isindown || OfflineVirUserStick.ismovedown) {
                if (OfflineVirUserEightBallClientGamePlay.player1) {
                    OfflineVirUserStick.ismovedown = false;
                    OfflineVirUserStick.moveupstick();
                }
            }
            cantouch = false;
        }
    }

    /// <summary>
    /// Same steps as CallPocker01, for pocket 5 with callp5.
    /// </summary>
    public void CallPocker05() {
        if (cantouch && OfflineVirUserEightBallTimeLine.timeRemaining >= 2.0F) {
            poker.SetActive(false);
            if (OfflineVirUserEightBallClientGamePlay.player1)
                callp5.GetComponent<SpriteRenderer>().color = Color.green;
            else
                callp5.GetComponent<SpriteRenderer>().color = Color.red;

            callp5.SetActive(true);
            syncallhole(5);
            OfflineVirUserEightBallClientGamePlay.hasselecthole = hasselectedhole = 5;
            PlayerPrefs.SetString("hasselecthole", "" + hasselectedhole);
            OfflineVirUserEightBallClientGamePlay.isselecthole = false;
            if (OfflineVirUserStick.isindown || OfflineVirUserStick.ismovedown) {
                if (OfflineVirUserEightBallClientGamePlay.player1) {
                    OfflineVirUserStick.ismovedown = false;
                    OfflineVirUserStick.moveupstick();
                }
            }
            cantouch = false;
        }

    }

    /// <summary>
    /// Same steps as CallPocker01, for pocket 6 with callp6.
    /// </summary>
    public void CallPocker06() {
        if (cantouch && OfflineVirUserEightBallTimeLine.timeRemaining >= 2.0F) {
            poker.SetActive(false);
            if (OfflineVirUserEightBallClientGamePlay.player1)
                callp6.GetComponent<SpriteRenderer>().color = Color.green;
            else
                callp6.GetComponent<SpriteRenderer>().color = Color.red;

            callp6.SetActive(true);
            syncallhole(6);
            OfflineVirUserEightBallClientGamePlay.hasselecthole = hasselectedhole = 6;
            PlayerPrefs.SetString("hasselecthole", "" + hasselectedhole);
            OfflineVirUserEightBallClientGamePlay.isselecthole = false;
            if (OfflineVirUserStick.isindown || OfflineVirUserStick.ismovedown) {
                if (OfflineVirUserEightBallClientGamePlay.player1) {
                    OfflineVirUserStick.ismovedown = false;
                    OfflineVirUserStick.moveupstick();
                }
            }
            cantouch = false;
        }
    }
    void syncallhole(int i) {
        
    }

}
