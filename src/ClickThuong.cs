/*
 * Records which reward button was clicked by matching this object's name to an index into the
 * player's vThuong list.
 */
using UnityEngine;

public class clickthuong : MonoBehaviour {
    // Use this for initialization
    void Start () {
	}
	private void OnClick()
    {
        for (int i = 0; i < UnityPluginForWindowsPhone.ShareNetWork.player.vThuong.Count; i++)
        {
            if (gameObject.name.Equals("btnnhan" + i))
            {
                // Only a negative value is replaced, so an earlier pending selection is kept; for
                // example -1 becomes i.
                if (Inbox.inhantthuong < 0)
                {
                    Inbox.inhantthuong = i;
                }
                break;
            }
        }
    }
}
