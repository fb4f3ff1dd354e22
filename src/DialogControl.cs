/*
 * Sets ShareNetWork.isshowdialogpublic true while this object is enabled and false once it is
 * disabled.
 */
using UnityEngine;

public class DialogControl : MonoBehaviour
{

    void OnEnable()
    {
        UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic = true;
    }

    void OnDisable()
    {
        UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic = false;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
