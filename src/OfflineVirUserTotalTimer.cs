using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// Match clocks of a tournament game against the virtual user, in whole seconds for the player
/// (totaltime1) and the virtual user (totaltime2), shown as m:ss. The turn timeline starts the
/// clock of the side to play and cancels it when the turn ends. The player's clock reaching 0 loses
/// the match on time (BuyStickOffline.XinThua), the virtual user's wins it (XinThang).
/// </summary>
public class OfflineVirUserTotalTimer : MonoBehaviour
{
	public GameObject totaltimeobj1;
	public GameObject totaltimeobj2;
	public const int TOTAL_TIME = 180;
	public static int totaltime1, totaltime2;
	public static bool starttotaltime1, starttotaltime2;
	public static bool canceltime;
	private bool endgame, initflag;

	void OnEnable()
	{
		totaltime1 = totaltime2 = TOTAL_TIME;
		starttotaltime1 = starttotaltime2 = canceltime = false;
		endgame = initflag = false;
	}

	void Update()
	{
		// Single matches have no total time.
		if (ShareNetWork.player.tourId < 0 || endgame) {
			return;
		}
		if (!initflag) {
			if (!OfflineVirUserEightBallClientGamePlay.initflag || !OfflineVirUserEightBallTimeLine.initflag) {
				return;
			}
			show(totaltimeobj1, totaltime1);
			show(totaltimeobj2, totaltime2);
			initflag = true;
		}
		if (totaltime1 == 0 || totaltime2 == 0) {
			endgame = true;
			CancelInvoke();
			if (totaltime1 == 0) {
				BuyStickOffline.isxinthua = true;
			} else {
				BuyStickOffline.isxinthang = true;
			}
			return;
		}
		// One request a frame, the cancel first.
		if (canceltime) {
			canceltime = false;
			CancelInvoke();
		} else if (starttotaltime1) {
			starttotaltime1 = false;
			CancelInvoke();
			InvokeRepeating("decreasetotaltime1", 1, 1);
		} else if (starttotaltime2) {
			starttotaltime2 = false;
			CancelInvoke();
			InvokeRepeating("decreasetotaltime2", 1, 1);
		}
	}

	private void decreasetotaltime1()
	{
		if (totaltime1 > 0) {
			totaltime1--;
		}
		show(totaltimeobj1, totaltime1);
	}

	private void decreasetotaltime2()
	{
		if (totaltime2 > 0) {
			totaltime2--;
		}
		show(totaltimeobj2, totaltime2);
	}

	/// <summary>
	/// 65 s shows as 1:05.
	/// </summary>
	private void show(GameObject label, int seconds)
	{
		label.GetComponent<UILabel>().text = seconds / 60 + ":" + (seconds % 60).ToString("00");
	}
}
