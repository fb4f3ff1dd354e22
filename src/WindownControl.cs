/// <summary>
/// Keeps static state for the game's dialogs: one close flag per dialog and the id of the window
/// that is open. setwinclose raises the close flag of every dialog except the one given.
/// setonwinflag records an open window and sets batmes false on both gameplay classes, and
/// setoffwinflag reverses that and also clears the chat-shown flag on the three game-over screens.
/// </summary>
public class WindownControl : UnityEngine.MonoBehaviour {
    public static bool isclosemenu, isclosestick, isclosedialogquit, iscloseinfo, isclosechat;
    public static int windownid;
    // Start is called before the first frame update
    void Start() {
        // These fields are static, so every instance's Start resets the same shared state.
        isclosemenu = isclosestick = isclosedialogquit = iscloseinfo = isclosechat = false;
        windownid = 0;
    }
    /// <summary>
    /// Values 1 to 4 keep the matching dialog's flag unchanged.
    /// </summary>
    public static void setwinclose(int win) {
        if (win == 1) {//dialog menu
            isclosestick = isclosedialogquit = iscloseinfo = isclosechat = true;
        } else if (win == 2) {//dialog stick
            isclosemenu = isclosedialogquit = iscloseinfo = isclosechat = true;
        } else if (win == 3) {//dialog quit
            isclosemenu = isclosestick = iscloseinfo = isclosechat = true;
        } else if (win == 4) {//dialog info
            isclosemenu = isclosestick = isclosedialogquit = isclosechat = true;
        } else {
            // Any other value, such as 0 or 5, keeps the chat flag and leaves it as it was.
            isclosemenu = isclosestick = isclosedialogquit = iscloseinfo = true;
        }
    }
    public static void setonwinflag(int winid) {
        windownid = winid;
        EightBallClientGamePlay.batmes = false;
        OfflineVirUserEightBallClientGamePlay.batmes = false;
    }
    public static void setoffwinflag() {
        windownid = 0;
        EightBallClientGamePlay.batmes = true;
        OfflineVirUserEightBallClientGamePlay.batmes = true;
        GameOver.isshowchat = false;
        GameOverTatTay.isshowchat = false;
        GameOverTour.isshowchat = false;
    }
}
