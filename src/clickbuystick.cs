/*
 * Handles a click on a stick shop button named buy followed by an index. It finds the matching
 * entry in ShareNetWork.arrStick and raises exactly one BuyStickControl flag. For sticks the
 * player's level allows, it first stores the index in numstick. Ownership is read by parsing
 * player.shopstick as colon-separated entries of the form id&flag.
 */
using UnityEngine;

public class clickbuystick : MonoBehaviour {

	void OnClick() {
        for (int i = 0; i < UnityPluginForWindowsPhone.ShareNetWork.arrStick.Count; i++)
        {
            if (gameObject.name.Equals("buy" + i))
            {
                // An under-level stick only sets iskhongdulevel and leaves numstick unchanged.
                if (UnityPluginForWindowsPhone.ShareNetWork.player.getLevel() < UnityPluginForWindowsPhone.ShareNetWork.arrStick[i].level)
                {
                    BuyStickControl.iskhongdulevel = true;
                }
                else
                {
                    bool tontai = false;
                    BuyStickControl.numstick = i;
                    // Example: with shopstick "3&1:5&0" and stick id 5, the second entry matches
                    // with flag 0, so issudung is set; id 7 matches nothing, so ismua is set. An
                    // entry that fails to parse, including an empty shopstick, throws into the
                    // empty catch and ends the scan. If no match came before the failure, ismua is
                    // set.
                    try {
                    for (int j = 0; j < UnityPluginForWindowsPhone.ShareNetWork.player.shopstick.Split(new char[] { ':' }).Length; j++)
                    {
                        if (System.Convert.ToInt16(UnityPluginForWindowsPhone.ShareNetWork.player.shopstick.Split(new char[] { ':' })[j].Split(new char[] { '&' })[0])
                            == UnityPluginForWindowsPhone.ShareNetWork.arrStick[i].id)
                        {
                            if (System.Convert.ToInt16(UnityPluginForWindowsPhone.ShareNetWork.player.shopstick.Split(new char[] { ':' })[j].Split(new char[] { '&' })[1])
                            == 1)
                            {
                                BuyStickControl.isdasudung = true;
                                tontai = true;
                            }
                            else
                            {
                                BuyStickControl.issudung = true;
                                tontai = true;
                            }
                        }
                    }
                    }
                    catch (System.Exception e)
                    { }
                    if (tontai == false)
                        BuyStickControl.ismua = true;
                }
                break;
            }
        }
	}
}
