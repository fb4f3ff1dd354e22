/*
 * Shows potted balls in six menu slots. Start records each slot's position, then hides all slots
 * and the icons for balls 1–15 except 8, which has no icon field. Callers place a ball's icon with
 * setBallPos(ball id, slot) and switch icons and slots with the visibility methods. setrestart
 * makes the next Update hide everything again.
 */
using UnityEngine;

public class OfflineLowAIMessageManager : MonoBehaviour {
	
	/// <summary>
	/// Menu slot objects 1–6; only their positions at Start and their active state are used.
	/// </summary>
	public GameObject ballmenumes1;
	public GameObject ballmenumes2;
	public GameObject ballmenumes3;
	public GameObject ballmenumes4;
	public GameObject ballmenumes5;
	public GameObject ballmenumes6;

	public UnityEngine.Vector3 hidepos = new UnityEngine.Vector3(10f,10f,10f);
	
	public GameObject ballmes1;
	public GameObject ballmes2;
	public GameObject ballmes3;
	public GameObject ballmes4;
	public GameObject ballmes5;
	public GameObject ballmes6;
	public GameObject ballmes7;
	public GameObject ballmes9;
	public GameObject ballmes10;
	public GameObject ballmes11;
	public GameObject ballmes12;
	public GameObject ballmes13;
	public GameObject ballmes14;
	public GameObject ballmes15;
	
	/// <summary>
	/// Slot positions captured in Start and used by setPos; later moves of the slot objects are not
	/// picked up.
	/// </summary>
	public UnityEngine.Vector3 posvec1;
	public UnityEngine.Vector3 posvec2;
	public UnityEngine.Vector3 posvec3;
	public UnityEngine.Vector3 posvec4;
	public UnityEngine.Vector3 posvec5;
	public UnityEngine.Vector3 posvec6;
	
	/// <summary>
	/// setoldball stores the caller's array reference as given, so later changes by the caller show
	/// here.
	/// </summary>
	public int[] pottedball = null;
	public int maxpottedball = 0;
	/// <summary>
	/// Static so other scripts can ask for a reset without a reference; reStart clears it.
	/// </summary>
	public static bool isrestart;
	
	void Start () {
		posvec1 = ballmenumes1.transform.position;
		posvec2 = ballmenumes2.transform.position;
		posvec3 = ballmenumes3.transform.position;
		posvec4 = ballmenumes4.transform.position;
		posvec5 = ballmenumes5.transform.position;
		posvec6 = ballmenumes6.transform.position;
		// Slots are numbered from 1, hence i+1.
		for (int i = 0; i < 6; i++)
		{
			setBallMenuInvisible(i+1);
		}
		// Ball 8 is skipped because no icon field exists for it.
		for (int i = 1; i < 16;i++)
		{
			if (i!= 8)
			setInvisible(i);
		}
		isrestart = false;
	}
	
	public static void setrestart()
	{
		isrestart = true;
	}
	
	void reStart()
	{
		for (int i = 0; i < 6; i++)
		{
			setBallMenuInvisible(i+1);
		}
		for (int i = 1; i < 16;i++)
		{
			if ( i != 8)
			setInvisible(i);
		}
		isrestart = false;
	}
	
	void Update () {
	
		if (isrestart)
		{
			reStart();
		}
	}
	
	public void setoldball(int[] ob, int mpb)
	{
		pottedball = ob;
		maxpottedball = mpb;
	}
	
	/// <summary>
	/// Slot numbers outside 1–6 leave the ball where it is.
	/// </summary>
	public void setPos(GameObject ball, int i)
	{
		if (i == 1)
			ball.transform.position = posvec1;
		if (i == 2)
			ball.transform.position = posvec2;
		if (i == 3)
			ball.transform.position = posvec3;
		if (i == 4)
			ball.transform.position = posvec4;
		if (i == 5)
			ball.transform.position = posvec5;
		if (i == 6)
			ball.transform.position = posvec6;
	}
	
	/// <summary>
	/// Each id moves only its own icon; 8, or any id below 1 or above 15, matches nothing.
	/// </summary>
	public void setBallPos(int ballid,int i)
	{
		if (ballid == 1)
		{
			setPos(ballmes1,i);
		}
		if (ballid == 2)
		{
			setPos(ballmes2,i);
		}
		if (ballid == 3)
		{
			setPos(ballmes3,i);
		}
		if (ballid == 4)
		{
			setPos(ballmes4,i);
		}
		if (ballid == 5)
		{
			setPos(ballmes5,i);
		}
		if (ballid == 6)
		{
			setPos(ballmes6,i);
		}
		
		if (ballid == 7)
		{
			setPos(ballmes7,i);
		}
		if (ballid == 9)
		{
			setPos(ballmes9,i);
		}
		if (ballid == 10)
		{
			setPos(ballmes10,i);
		}
		if (ballid == 11)
		{
			setPos(ballmes11,i);
		}
		if (ballid == 12)
		{
			setPos(ballmes12,i);
		}
		if (ballid == 13)
		{
			setPos(ballmes13,i);
		}
		if (ballid == 14)
		{
			setPos(ballmes14,i);
		}
		if (ballid == 15)
		{
			setPos(ballmes15,i);
		}
	}
	
	/// <summary>
	/// Uses the same 1–6 numbering as setPos; other values are ignored.
	/// </summary>
	public void setBallMenuVisible(int i)
	{
		if (i == 1)
			ballmenumes1.SetActive(true);
		if (i == 2)
			ballmenumes2.SetActive(true);
		if (i == 3)
			ballmenumes3.SetActive(true);
		if (i == 4)
			ballmenumes4.SetActive(true);
		if (i == 5)
			ballmenumes5.SetActive(true);
		if (i == 6)
			ballmenumes6.SetActive(true);		
	}
	
	public void setBallMenuInvisible( int i)
	{
		if (i == 1)
			ballmenumes1.SetActive(false);
		if (i == 2)
			ballmenumes2.SetActive(false);
		if (i == 3)
			ballmenumes3.SetActive(false);
		if (i == 4)
			ballmenumes4.SetActive(false);
		if (i == 5)
			ballmenumes5.SetActive(false);
		if (i == 6)
			ballmenumes6.SetActive(false);		
	}
	
	/// <summary>
	/// Ball ids work as in setBallPos; 8 and out-of-range ids are ignored.
	/// </summary>
	public void setVisible( int i)
	{
		if (i == 1)
		{
			ballmes1.SetActive(true);
		}
		if (i == 2)
		{
			ballmes2.SetActive(true);
		}
		if (i == 3)
		{
			ballmes3.SetActive(true);
		}
		if (i == 4)
		{
			ballmes4.SetActive(true);
		}
		if (i == 5)
		{
			ballmes5.SetActive(true);
		}
		if (i == 6)
		{
			ballmes6.SetActive(true);
		}
		
		if (i == 7)
		{
			ballmes7.SetActive(true);
		}
		if (i == 9)
		{
			ballmes9.SetActive(true);
		}
		if (i == 10)
		{
			ballmes10.SetActive(true);
		}
		if (i == 11)
		{
			ballmes11.SetActive(true);
		}
		if (i == 12)
		{
			ballmes12.SetActive(true);
		}
		if (i == 13)
		{
			ballmes13.SetActive(true);
		}
		if (i == 14)
		{
			ballmes14.SetActive(true);
		}
		if (i == 15)
		{
			ballmes15.SetActive(true);
		}
	}
	
	public void setInvisible(int i)
	{
		if (i == 1)
		{
			ballmes1.SetActive(false);
		}
		if (i == 2)
		{
			ballmes2.SetActive(false);
		}
		if (i == 3)
		{
			ballmes3.SetActive(false);
		}
		if (i == 4)
		{
			ballmes4.SetActive(false);
		}
		if (i == 5)
		{
			ballmes5.SetActive(false);
		}
		if (i == 6)
		{
			ballmes6.SetActive(false);
		}
		
		if (i == 7)
		{
			ballmes7.SetActive(false);
		}
		if (i == 9)
		{
			ballmes9.SetActive(false);
		}
		if (i == 10)
		{
			ballmes10.SetActive(false);
		}
		if (i == 11)
		{
			ballmes11.SetActive(false);
		}
		if (i == 12)
		{
			ballmes12.SetActive(false);
		}
		if (i == 13)
		{
			ballmes13.SetActive(false);
		}
		if (i == 14)
		{
			ballmes14.SetActive(false);
		}
		if (i == 15)
		{
			ballmes15.SetActive(false);
		}
	}
}
