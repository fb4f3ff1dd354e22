/*
 * Click handler for stick buttons named buy plus an index, writing to BuyStickOnline. When the
 * player's level is high enough, it stores the index and parses player.shopstick (colon-separated
 * id&flag entries). It sets isdasudung for flag 1, issudung for any other flag, or ismua when the
 * id is absent. An under-level click sets no flag.
 */
using UnityEngine;

public class clickbuystickgameplay : MonoBehaviour {

	void OnClick() {
        for (int i = 0; i < UnityPluginForWindowsPhone.ShareNetWork.arrStick.Count; i++)
        {
            if (gameObject.name.Equals("buy" + i))
            {
                if (UnityPluginForWindowsPhone.ShareNetWork.player.getLevel() >= UnityPluginForWindowsPhone.ShareNetWork.arrStick[i].level)
                {
                    bool tontai = false;
                    BuyStickOnline.numstick = i;
                    // A parse failure, such as an empty or malformed shopstick, ends the scan
                    // through the empty catch, so ismua is set unless a match came earlier.
                    try
                    {
                        for (int j = 0; j < UnityPluginForWindowsPhone.ShareNetWork.player.shopstick.Split(new char[] { ':' }).Length; j++)
                        {
                            if (System.Convert.ToInt16(UnityPluginForWindowsPhone.ShareNetWork.player.shopstick.Split(new char[] { ':' })[j].Split(new char[] { '&' })[0])
                                == UnityPluginForWindowsPhone.ShareNetWork.arrStick[i].id)
                            {
                                if (System.Convert.ToInt16(UnityPluginForWindowsPhone.ShareNetWork.player.shopstick.Split(new char[] { ':' })[j].Split(new char[] { '&' })[1])
                                == 1)
                                {
                                    BuyStickOnline.isdasudung = true;
                                    tontai = true;
                                }
                                else
                                {
                                    BuyStickOnline.issudung = true;
                                    tontai = true;
                                }
                            }
                        }
                    }
                    catch (System.Exception e)
                    { }
                    if (tontai == false)
                        BuyStickOnline.ismua = true;
                }
                break;
            }
        }
	}
}
