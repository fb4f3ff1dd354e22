/*
 * On click, copies the matching friend's userid, ilogin, nick, name and level into ShareNetWork,
 * then sets the iscallviewthongtinfriend flag.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class clicviewthongtinfriend : MonoBehaviour {

    // Use this for initialization
    void Start () {
    }
    void OnClick()
    {
        // An object named "itembanbe3" selects vFriends[3]; break stops at the first match, and
        // with no match nothing changes.
        for (int i = 0; i < ShareNetWork.player.vFriends.Count; i++)
            if (gameObject.name.Equals("itembanbe" + i))
            {
                ShareNetWork.useridviewthongtinfriend = ShareNetWork.player.vFriends[i].userid;
                ShareNetWork.iloginviewthongtinfriend = ShareNetWork.player.vFriends[i].ilogin;
                ShareNetWork.nickviewthongtinfriend = ShareNetWork.player.vFriends[i].nick;
                ShareNetWork.nameviewthongtinfriend = ShareNetWork.player.vFriends[i].name;
                // The level is not kept per friend; it is computed here from xp through getLevel.
                ShareNetWork.levelviewthongtinfriend = ShareNetWork.getLevel(ShareNetWork.player.vFriends[i].xp);
                // The flag is set only after every field above has been filled.
                ShareNetWork.iscallviewthongtinfriend = true;
                break;
            }
    }
}
