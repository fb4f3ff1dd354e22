/*
 * Finds the index of the stick whose buy name matches this object and stops at the first match,
 * setting nothing else.
 */
using UnityEngine;

public class clickbuystickwithper : MonoBehaviour {
	
	void OnClick()
    {
		for (int i = 0; i < UnityPluginForWindowsPhone.ShareNetWork.arrStick.Count; i++)
        {
            if (gameObject.name.Equals("buy" + i))
            {
                break;
            }
        }
	}
}
