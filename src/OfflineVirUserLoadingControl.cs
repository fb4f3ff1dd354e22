using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// The pre-match panel of a match against the virtual opponent: both players' names and levels
/// and the stake, shown for a moment before the table starts (OfflineVirUserControl.initcontrol).
/// vaoscene is set by whoever loads the scene; vaosceneluon asks to go straight into the match.
/// </summary>
public class OfflineVirUserLoadingControl : MonoBehaviour
{
	public static bool vaoscene = false;
	public static bool vaosceneluon = false;
	private const float SHOW_TIME = 2f;

	public GameObject manhinhden;
	public GameObject tvNameMaster;
	public GameObject tvNameOther;
	public GameObject tvLevelMaster;
	public GameObject tvLevelOther;
	public GameObject tvTiencuoc;
	private float shown;

	void OnEnable()
	{
		// Nobody asked for this match (it was already entered once): back to the Game scene.
		if (!vaoscene) {
			Application.LoadLevel("Game");
			return;
		}
		shown = Time.time;
		Table table = ShareNetWork.player.table;
		manhinhden.SetActive(true);
		tvNameMaster.GetComponent<UILabel>().text = table.you.name;
		tvLevelMaster.GetComponent<UILabel>().text = string.Empty + ShareNetWork.player.getLevel();
		tvNameOther.GetComponent<UILabel>().text = table.sale.name;
		tvLevelOther.GetComponent<UILabel>().text = string.Empty + table.sale.getLevelOther();
		tvTiencuoc.GetComponent<UILabel>().text = string.Empty + table.money;
	}

	void Update()
	{
		if (vaoscene && (vaosceneluon || Time.time - shown > SHOW_TIME)) {
			vaoscene = vaosceneluon = false;
			manhinhden.SetActive(false);
			OfflineVirUserControl.initcontrol = true;
		}
	}
}
