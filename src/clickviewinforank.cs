/*
 * Handles a click on a ranking row named itemrank followed by an index. ShareNetWork.viewrank
 * picks the daily, weekly or monthly list. The chosen entry's userid, nick and name, plus a level
 * computed from its xp with ShareNetWork.getLevel, are copied into the ShareNetWork
 * viewthongtinfriend fields, and iscallviewthongtinfriend is then set to true. Clicks are ignored
 * while isshowdialogprofile is set.
 */
using UnityEngine;

public class clickviewinforank : MonoBehaviour {

	void Start () {
	}
	void OnClick() {
		
		
		// Returns before touching any shared field while the profile dialog is shown.
		if(UnityPluginForWindowsPhone.ShareNetWork.isshowdialogprofile == true)
			return;
		
		
	    // viewrank 0 selects the daily list, 1 the weekly list, and any other value falls through
	    // to the monthly list.
	    if(UnityPluginForWindowsPhone.ShareNetWork.viewrank == 0)
		{
	        // The index in the row name is the list index, so a row named itemrank2 reads
	        // vrankday[2]. A name beyond the list's end matches nothing and changes no field.
	        for(int i=0; i< UnityPluginForWindowsPhone.ShareNetWork.player.vrankday.Count;i++)
	        {
	            if(gameObject.name.Equals("itemrank"+i))
	            {
					
					 UnityPluginForWindowsPhone.ShareNetWork.useridviewthongtinfriend = UnityPluginForWindowsPhone.ShareNetWork.player.vrankday[i].getUserid();
					 UnityPluginForWindowsPhone.ShareNetWork.nickviewthongtinfriend = UnityPluginForWindowsPhone.ShareNetWork.player.vrankday[i].getNick();
					UnityPluginForWindowsPhone.ShareNetWork.nameviewthongtinfriend = UnityPluginForWindowsPhone.ShareNetWork.player.vrankday[i].getName();
						UnityPluginForWindowsPhone.ShareNetWork.levelviewthongtinfriend = UnityPluginForWindowsPhone.ShareNetWork.getLevel(
						UnityPluginForWindowsPhone.ShareNetWork.player.vrankday[i].getXp());
					// The flag is raised only after all four fields are filled, and the loop stops
					// at the first matching row.
					UnityPluginForWindowsPhone.ShareNetWork.iscallviewthongtinfriend = true;
	                break;
	            }
	        }
	    }
	    else if(UnityPluginForWindowsPhone.ShareNetWork.viewrank == 1) // tuan
		{
			for(int i=0; i< UnityPluginForWindowsPhone.ShareNetWork.player.vrankweek.Count;i++)
			{
				if(gameObject.name.Equals("itemrank"+i))
				{
				
					UnityPluginForWindowsPhone.ShareNetWork.useridviewthongtinfriend = UnityPluginForWindowsPhone.ShareNetWork.player.vrankweek[i].getUserid();
					UnityPluginForWindowsPhone.ShareNetWork.nickviewthongtinfriend = UnityPluginForWindowsPhone.ShareNetWork.player.vrankweek[i].getNick();
					UnityPluginForWindowsPhone.ShareNetWork.nameviewthongtinfriend = UnityPluginForWindowsPhone.ShareNetWork.player.vrankweek[i].getName();
					UnityPluginForWindowsPhone.ShareNetWork.levelviewthongtinfriend = UnityPluginForWindowsPhone.ShareNetWork.getLevel(
						UnityPluginForWindowsPhone.ShareNetWork.player.vrankweek[i].getXp());
					UnityPluginForWindowsPhone.ShareNetWork.iscallviewthongtinfriend = true;
					break;
				}
			}
		}
		else // thang
		{
			for(int i=0; i< UnityPluginForWindowsPhone.ShareNetWork.player.vrankmonth.Count;i++)
			{
				if(gameObject.name.Equals("itemrank"+i))
				{
					
					UnityPluginForWindowsPhone.ShareNetWork.useridviewthongtinfriend = UnityPluginForWindowsPhone.ShareNetWork.player.vrankmonth[i].getUserid();
					UnityPluginForWindowsPhone.ShareNetWork.nickviewthongtinfriend = UnityPluginForWindowsPhone.ShareNetWork.player.vrankmonth[i].getNick();
					UnityPluginForWindowsPhone.ShareNetWork.nameviewthongtinfriend = UnityPluginForWindowsPhone.ShareNetWork.player.vrankmonth[i].getName();
					UnityPluginForWindowsPhone.ShareNetWork.levelviewthongtinfriend = UnityPluginForWindowsPhone.ShareNetWork.getLevel(
						UnityPluginForWindowsPhone.ShareNetWork.player.vrankmonth[i].getXp());
					UnityPluginForWindowsPhone.ShareNetWork.iscallviewthongtinfriend = true;
					break;
				}
			}
			
		}
	   
	}
}
