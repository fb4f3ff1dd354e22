using UnityEngine;

/// <summary>
/// The main menu of the Game scene (FrameMenu). numinbox picks the Inbox tab to open;
/// goiluckyboxomenucontrol is set while the menu has the lucky box open.
/// </summary>
public class MenuControl : MonoBehaviour
{
	public static int numinbox = 0;
	public static bool goiluckyboxomenucontrol = false;
}
