/*
 * Runs two per-player countdown clocks, only in tournament play when tourId is 0 or above. Update
 * ends the game once totaltime1 reaches 0. Under EightBallTimeLine's lock it waits for both other
 * initflags, draws the labels once, and then carries out one request per frame: cancel first, then
 * start clock 1, then start clock 2.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class TotalTimer : MonoBehaviour
{
	public GameObject totaltimeobj1;
	public GameObject totaltimeobj2;
	public const float BEGIN_TIME = 1;
	public static int totaltime1, totaltime2;
	public static bool starttotaltime1, starttotaltime2;
	public static bool canceltime = false, endgame = false;
	public static bool initflag = false;
	
	void OnEnable ()
	{
		endgame = canceltime = starttotaltime2 = starttotaltime1 = false;
		// Both clocks start from BEGIN_TIME, 1 second.
		totaltime1 = totaltime2 = (int)BEGIN_TIME;
		initflag = false;
	}
	
	public void inittimer ()
	{
		if (ShareNetWork.player.tourId >= 0) {
			// 180 is shown as "3:00". Other values show as minutes and two-digit seconds, so 125
			// gives "2:05" and 120 gives "2:00".
			if (totaltime1 == 180) {
				totaltimeobj1.GetComponent<UILabel> ().text = "3:00";
			} else {
				if (totaltime1 < 0) {
					totaltime1 = 0;
				}
				int t1 = layphut (totaltime1);
				int t2 = laygiay (totaltime1);
				if (t2 >= 10) {
					totaltimeobj1.GetComponent<UILabel> ().text = t1 + ":" + t2;
				} else if (t2 > 0) {
					totaltimeobj1.GetComponent<UILabel> ().text = t1 + ":0" + t2;
				} else {
					totaltimeobj1.GetComponent<UILabel> ().text = t1 + ":00";
				}
			}
			
			if (totaltime2 == 180) {
				totaltimeobj2.GetComponent<UILabel> ().text = "3:00";
			} else {
				if (totaltime2 < 0) {
					totaltime2 = 0;
				}
				int t1 = layphut (totaltime2);
				int t2 = laygiay (totaltime2);
				if (t2 >= 10) {
					totaltimeobj2.GetComponent<UILabel> ().text = t1 + ":" + t2;
				} else if (t2 > 0) {
					totaltimeobj2.GetComponent<UILabel> ().text = t1 + ":0" + t2;
				} else {
					totaltimeobj2.GetComponent<UILabel> ().text = t1 + ":00";
				}
			}
		}
	}

	public static void resetstaticvar(){
		endgame = canceltime = starttotaltime2 = starttotaltime1 = false;
	}
	void Update ()
	{

		if (ShareNetWork.player.tourId < 0) {
			return;
		}
		
		if (endgame) {
			return;
		}
		// When clock 1 reaches 0, every repeating call stops and BuyStickOnline.nickxinthua gets
		// the local player's nick.
		if (totaltime1 == 0) {

			endgame = true;
			canceltime = false;
			CancelAlltimer();
			
			BuyStickOnline.nickxinthua = ShareNetWork.player.nick;
		}
		lock(EightBallTimeLine._lock){
			if(!initflag){
				if(!EightBallClientGamePlay.initflag || !EightBallTimeLine.initflag){
					return;
				}
				inittimer();
				initflag = true;
			}
			if (canceltime) {
				canceltime = false;
				CancelAlltimer ();
			} else if (starttotaltime1) {
				starttotaltime1 = false;
				settotaltime1 ();
			} else if (starttotaltime2) {
				starttotaltime2 = false;
				settotaltime2();
			}
		}
	}
	
	private void settotaltime1(){
		// The first decrease comes after 1 s and then once per second until CancelInvoke.
		InvokeRepeating ("decreasetotaltime1", 1, 1);
	}
	
	private void settotaltime2(){
		InvokeRepeating ("decreasetotaltime2", 1, 1);
	}
	private void decreasetotaltime1 ()
	{
		// Clamped at 0 so the label never shows a negative time.
		totaltime1--;
		if (totaltime1 < 0) {
			totaltime1 = 0;
		}
		int t1 = layphut (totaltime1);
		int t2 = laygiay (totaltime1);
		if (t2 >= 10) {
			totaltimeobj1.GetComponent<UILabel> ().text = t1 + ":" + t2;
		} else if (t2 > 0) {
			totaltimeobj1.GetComponent<UILabel> ().text = t1 + ":0" + t2;
		} else {
			totaltimeobj1.GetComponent<UILabel> ().text = t1 + ":00";
		}

	}
	private void decreasetotaltime2 ()
	{
		totaltime2--;
		if (totaltime2 < 0) {
			totaltime2 = 0;
		}
		int t1 = layphut (totaltime2);
		int t2 = laygiay (totaltime2);
		if (t2 >= 10) {
			totaltimeobj2.GetComponent<UILabel> ().text = t1 + ":" + t2;
		} else if (t2 > 0) {
			totaltimeobj2.GetComponent<UILabel> ().text = t1 + ":0" + t2;
		} else {
			totaltimeobj2.GetComponent<UILabel> ().text = t1 + ":00";
		}
	}
	
	private void CancelAlltimer ()
	{
		// Stops the repeating calls for both clocks at once.
		CancelInvoke ();
	}
	
	private int layphut (int tt)
	{
		return (int)(tt / 60);
	}
	
	private int laygiay (int tt)
	{
		return tt % 60;
	}
}
