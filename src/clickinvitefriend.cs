/*
 * On click, finds the friend whose index matches this object's name, copies that friend's userid
 * and xp into ShareNetWork, and sets its invite flag.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class clickinvitefriend : MonoBehaviour {

    // Use this for initialization
    void Start () {
    }
    void OnClick()
    {
        // Only a name exactly "sinviteplay" plus the index matches, e.g. "sinviteplay2" picks
        // vFriends[2]; with no match nothing changes.
        for (int i = 0; i < ShareNetWork.player.vFriends.Count; i++)
            if (gameObject.name.Equals("sinviteplay" + i))
            {
                ShareNetWork.useridfriendinvite = ShareNetWork.player.vFriends[i].userid;
                ShareNetWork.xpfriendinvite = ShareNetWork.player.vFriends[i].xp;
                ShareNetWork.iscallsendinvite = true;
                break;
            }
    }
}
