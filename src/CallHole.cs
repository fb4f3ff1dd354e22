/*
 * Lets the player call a pocket before a shot. Each of the six buttons works only when the shot is
 * allowed, selection is open and at least two seconds remain. It then hides poker, tints that
 * pocket's marker green, sends the choice to the server and records it. It clears cantouch and
 * isselecthole, so only one pocket is picked until cantouch is raised again. OnEnable resets the
 * shared static state.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;


public class CallHole : MonoBehaviour
{
	public GameObject callp1;

	public GameObject callp2;

	public GameObject callp3;

	public GameObject callp4;

	public GameObject callp5;

	public GameObject callp6;

	/// <summary>
	/// A static lock, so sends from any CallHole instance do not interleave.
	/// </summary>
	public static object locksend = new object();

	/// <summary>
	/// Pocket number 1 to 6 last called, or -1 when none has been.
	/// </summary>
	public static int hasselectedhole = -1;

	public GameObject poker;

	public static bool pokerneedactive;

	public static bool needinvisibleall;

	public static bool cantouch;

	private void OnEnable()
	{
		resetstaticvar();
	}
	
	private void resetstaticvar()
	{
		// Resets all three flags to false and marks no pocket as called.
		bool flag = false;
		cantouch = flag;
		needinvisibleall = flag;
		pokerneedactive = flag;
		hasselectedhole = -1;
	}
	
	public void CallPocker01()
	{
		// With less than two seconds left on EightBallTimeLine, no pocket can be called.
		if (EightBallClientGamePlay.isshootable && cantouch && EightBallTimeLine.timeRemaining >= 2f)
		{
			poker.SetActive(false);
			callp1.GetComponent<SpriteRenderer>().color = Color.green;
			callp1.SetActive(true);
			syncallhole(1);
			hasselectedhole = 1;
			EightBallClientGamePlay.isselecthole = false;
			cantouch = false;
		}
	}
	
	public void CallPocker02()
	{
		if (EightBallClientGamePlay.isshootable && cantouch && EightBallTimeLine.timeRemaining >= 2f)
		{
			poker.SetActive(false);
			callp2.GetComponent<SpriteRenderer>().color = Color.green;
			callp2.SetActive(true);
			syncallhole(2);
			hasselectedhole = 2;
			EightBallClientGamePlay.isselecthole = false;
			cantouch = false;
		}
	}
	
	public void CallPocker03()
	{
		if (EightBallClientGamePlay.isshootable && cantouch && EightBallTimeLine.timeRemaining >= 2f)
		{
			poker.SetActive(false);
			callp3.GetComponent<SpriteRenderer>().color = Color.green;
			callp3.SetActive(true);
			syncallhole(3);
			hasselectedhole = 3;
			EightBallClientGamePlay.isselecthole = false;
			cantouch = false;
		}
	}
	
	public void CallPocker04()
	{
		if (EightBallClientGamePlay.isshootable && cantouch && EightBallTimeLine.timeRemaining >= 2f)
		{
			poker.SetActive(false);
			callp4.GetComponent<SpriteRenderer>().color = Color.green;
			callp4.SetActive(true);
			syncallhole(4);
			hasselectedhole = 4;
			EightBallClientGamePlay.isselecthole = false;
			cantouch = false;
		}
	}
	
	public void CallPocker05()
	{
		if (EightBallClientGamePlay.isshootable && cantouch && EightBallTimeLine.timeRemaining >= 2f)
		{
			poker.SetActive(false);
			callp5.GetComponent<SpriteRenderer>().color = Color.green;
			callp5.SetActive(true);
			syncallhole(5);
			hasselectedhole = 5;
			EightBallClientGamePlay.isselecthole = false;
			cantouch = false;
		}
	}
	
	public void CallPocker06()
	{
		if (EightBallClientGamePlay.isshootable && cantouch && EightBallTimeLine.timeRemaining >= 2f)
		{
			poker.SetActive(false);
			callp6.GetComponent<SpriteRenderer>().color = Color.green;
			callp6.SetActive(true);
			syncallhole(6);
			hasselectedhole = 6;
			EightBallClientGamePlay.isselecthole = false;
			cantouch = false;
		}
	}
	
	private void syncallhole(int i)
	{
		lock (locksend)
		{
			// Message 21 holds the user id, the current turn number and the pocket number 1 to 6.
			Message msg021 = new Message(21);
			myIO.writeInt(ShareNetWork.player.userid, msg021);
			myIO.writeInt(EightBallClientGamePlay.turnnum, msg021);
			myIO.writeInt(i, msg021);
			ShareNetWork.session.sendMessageUDP(msg021, 1);
			myDebug.mDebug(1, "************************************************************** chon lo udp " + i);
		}
	}
}
