/*
 * Handles a click on a tournament row named itemranktourdaily plus its index. It copies that
 * rankdaily entry's userid, nick, name and xp-based level into the shared view fields, then sets
 * iscallviewthongtinfriend. Nothing changes while isshowdialogprofile is set or when no index
 * matches.
 */
using UnityEngine;

public class clickviewinfotour : MonoBehaviour {

	void Start () {
	}
	void OnClick() {
		


		if(UnityPluginForWindowsPhone.ShareNetWork.isshowdialogprofile == true)
			return;
		
		for(int i=0; i< UnityPluginForWindowsPhone.ShareNetWork.rankdaily.Count;i++)
		{
			if(gameObject.name.Equals("itemranktourdaily"+i))
			{								
				UnityPluginForWindowsPhone.ShareNetWork.useridviewthongtinfriend = UnityPluginForWindowsPhone.ShareNetWork.rankdaily[i].userid;
				UnityPluginForWindowsPhone.ShareNetWork.nickviewthongtinfriend = UnityPluginForWindowsPhone.ShareNetWork.rankdaily[i].nick;
				UnityPluginForWindowsPhone.ShareNetWork.nameviewthongtinfriend = UnityPluginForWindowsPhone.ShareNetWork.rankdaily[i].name;
				UnityPluginForWindowsPhone.ShareNetWork.levelviewthongtinfriend = UnityPluginForWindowsPhone.ShareNetWork.getLevel(
					UnityPluginForWindowsPhone.ShareNetWork.rankdaily[i].xp);
				UnityPluginForWindowsPhone.ShareNetWork.iscallviewthongtinfriend = true;
				break;
			}
		}	
	}
}
