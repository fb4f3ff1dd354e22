using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// The Info scene's controller (PublicControl.CallInfo opens it): the logged-in player's own
/// profile from ShareNetWork.player, in the labels of the other profile dialogs. Its buttons open
/// the friends list, whose back comes here, and go back to the menu, as the back key does.
/// </summary>
public class InfoControl : MonoBehaviour
{
	public GameObject tvname, tvlevel, tvachi, totalball, win, wintour, tilethang, winconsec;
	public GameObject moneymax, moneyearn, moneywin;

	void OnEnable()
	{
		Record record = ShareNetWork.player.record;
		tvname.GetComponent<UILabel>().text = ShareNetWork.player.name;
		tvlevel.GetComponent<UILabel>().text = string.Empty + ShareNetWork.player.getLevel();
		tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(record.getAchievement());
		totalball.GetComponent<UILabel>().text = string.Empty + record.getTotalball();
		win.GetComponent<UILabel>().text = string.Empty + record.getWin();
		wintour.GetComponent<UILabel>().text = record.getWintour() + "/" + record.getTotaltour();
		tilethang.GetComponent<UILabel>().text = ((record.getTotal() == 0) ? 0 : (record.getWin() * 100 / record.getTotal())) + "%";
		winconsec.GetComponent<UILabel>().text = string.Empty + record.getWinconsec();
		moneymax.GetComponent<TextMesh>().text = string.Empty + ShareNetWork.player.moneymax;
		moneyearn.GetComponent<TextMesh>().text = string.Empty + ShareNetWork.player.moneyearn;
		moneywin.GetComponent<TextMesh>().text = string.Empty + record.getBestmoney();
	}

	void OnDisable()
	{
		// Any screen id but the menu's (5) sends the friends list's back here; 13 is the one
		// FriendsControl keeps when it is left.
		ShareNetWork.icurrscene = 13;
	}

	public void CallFriends()
	{
		ListAudio.numsound.Add("3");
		AutoFade.LoadLevel("Friends", 0.5f, 0.2f, Color.clear);
	}

	public void CallBack()
	{
		ListAudio.numsound.Add("3");
		ShareNetWork.iGameOver = 2;
		AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			CallBack();
	}
}
