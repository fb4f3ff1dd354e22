using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// The main menu of the Game scene (FrameMenu). numinbox picks the Inbox tab to open;
/// goiluckyboxomenucontrol is set while the menu has the lucky box open. The buttons open the
/// venue list, the tournament list and the lucky box of this scene the way Control.Start shows
/// them when the game comes back to them, or load the Setting and Friends scenes.
/// </summary>
public class MenuControl : MonoBehaviour
{
	public static int numinbox = 0;
	public static bool goiluckyboxomenucontrol = false;

	public GameObject FrameMenu;
	public GameObject ScrollMenu;
	public GameObject Bottom;
	public GameObject TopTotalMoney;
	public GameObject sPublicLogo;
	public GameObject FrameSimple;
	public GameObject ScrollSimple;
	public GameObject scrollsimple;
	public GameObject FrameTour;
	public GameObject ScrollTour;
	public GameObject scrolltour;
	public GameObject FrameLuckyBox;

	void OnEnable()
	{
		// The popups of PublicControl (match, all-in, tournament and friend invitations) listen
		// while the menu is up (iApps 1 is the menu for PublicControl).
		ShareNetWork.iApps = 1;
		ShareNetWork.iscothemoidau = true;
		ShareNetWork.isshowdialogpublic = false;
		goiluckyboxomenucontrol = false;
	}

	void OnDisable()
	{
		// Screen id 5 is the menu: the Friends screen goes back to the Game scene from it.
		ShareNetWork.icurrscene = 5;
	}

	void closemenu()
	{
		FrameMenu.SetActive(false);
		ScrollMenu.SetActive(false);
	}

	/// <summary>
	/// The single-match venue list (SelectSimpleTour), as for iGameOver 3.
	/// </summary>
	public void CallSimple()
	{
		ListAudio.numsound.Add("3");
		if (ShareNetWork.isshowdialogpublic || ShareNative.isshowdialogoffline)
			return;
		closemenu();
		FrameSimple.SetActive(true);
		ScrollSimple.SetActive(true);
		iTween.MoveTo(scrollsimple, new Vector3(0, 0, 0), 0.75f);
		Bottom.SetActive(true);
		TopTotalMoney.SetActive(true);
	}

	/// <summary>
	/// The tournament list (SelectTour), as for iGameOver 4.
	/// </summary>
	public void CallTour()
	{
		ListAudio.numsound.Add("3");
		if (ShareNetWork.isshowdialogpublic || ShareNative.isshowdialogoffline)
			return;
		closemenu();
		FrameTour.SetActive(true);
		ScrollTour.SetActive(true);
		iTween.MoveTo(scrolltour, new Vector3(0, 0, 0), 0.75f);
		Bottom.SetActive(true);
		TopTotalMoney.SetActive(true);
	}

	/// <summary>
	/// The lucky box (Luckybox), as for iGameOver 13. Invitations are not shown over it.
	/// </summary>
	public void CallLuckyBox()
	{
		ListAudio.numsound.Add("3");
		if (ShareNetWork.isshowdialogpublic || ShareNative.isshowdialogoffline)
			return;
		goiluckyboxomenucontrol = true;
		closemenu();
		sPublicLogo.SetActive(false);
		TopTotalMoney.SetActive(false);
		FrameLuckyBox.SetActive(true);
	}

	public void CallSetting()
	{
		ListAudio.numsound.Add("3");
		if (ShareNetWork.isshowdialogpublic || ShareNative.isshowdialogoffline)
			return;
		ShareNetWork.isshowdialogpublic = true;
		AutoFade.LoadLevel("Setting", 0.5f, 0.2f, Color.clear);
	}

	/// <summary>
	/// The friends list; its back button returns to this menu (screen id 5).
	/// </summary>
	public void CallFriends()
	{
		ListAudio.numsound.Add("3");
		if (ShareNetWork.isshowdialogpublic || ShareNative.isshowdialogoffline)
			return;
		ShareNetWork.isshowdialogpublic = true;
		AutoFade.LoadLevel("Friends", 0.5f, 0.2f, Color.clear);
	}
}
