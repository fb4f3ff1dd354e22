/*
 * Click handler for stick buttons named buy plus an index, writing to BuyStickOffline. It finds
 * the matching arrStick entry and, when the player's level is high enough, records the index. It
 * then looks the stick id up in player.shopstick (id&flag entries separated by colons) to set
 * isdasudung for flag 1, issudung for any other flag, or ismua when the id is absent.
 */
using UnityEngine;

public class clickbuystickgameplayvirtual : MonoBehaviour {
	
	void OnClick()
    {
		for (int i = 0; i < UnityPluginForWindowsPhone.ShareNetWork.arrStick.Count; i++)
        {
            if (gameObject.name.Equals("buy" + i))
            {
                if (UnityPluginForWindowsPhone.ShareNetWork.player.getLevel() >= UnityPluginForWindowsPhone.ShareNetWork.arrStick[i].level)
                {
                    bool tontai = false;
                    BuyStickOffline.numstick = i;
                    // A malformed or empty entry makes Convert.ToInt16 throw; the empty catch
                    // stops the scan, leaving ismua set unless a match was already found.
                    // Under-level clicks set no flag at all.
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
                                    BuyStickOffline.isdasudung = true;
                                    tontai = true;
                                }
                                else
                                {
                                    BuyStickOffline.issudung = true;
                                    tontai = true;
                                }
                            }
                        }
                    }
                    catch (System.Exception e)
                    { }
                    if (tontai == false)
                        BuyStickOffline.ismua = true;
                }
                break;
            }
        }
	}
}
