/*
 * Marks one vThongtin entry for deletion when its button is clicked, using the index at the end of
 * this object's name and queuing that entry's id for Inbox.
 */
using UnityEngine;

public class deletethongtin : MonoBehaviour {
    // Use this for initialization
	void Start () {
	}
    private void OnClick()
    {
        for (int i = 0; i < UnityPluginForWindowsPhone.ShareNetWork.player.vThongtin.Count; i++)
        {
            if (gameObject.name.Equals("sdelete" + i))
            {
              // Ids are appended colon-separated and saved to PlayerPrefs, so an empty string with
              // id 7 becomes ":7".
              UnityPluginForWindowsPhone.ShareNetWork.oldthongtin = UnityPluginForWindowsPhone.ShareNetWork.oldthongtin + ":" + UnityPluginForWindowsPhone.ShareNetWork.player.vThongtin[i].id;
              PlayerPrefs.SetString("oldthongtin", UnityPluginForWindowsPhone.ShareNetWork.oldthongtin);
 
              Inbox.deletethongtin = Inbox.deletethongtin + ":" + UnityPluginForWindowsPhone.ShareNetWork.player.vThongtin[i].id;
              PlayerPrefs.SetString("deletethongtinsss", Inbox.deletethongtin);
              // Tells Inbox that deletethongtin holds newly added ids.
              Inbox.isdeletethongtin = true;
              break;
            }
        }
    }
    // Update is called once per frame
    void Update () {
	
	}
}
