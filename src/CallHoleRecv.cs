/*
 * Applies a pocket call received from the other player. Each frame it checks a flag set by the
 * network layer and a local static flag, and when either is set it marks the chosen pocket (1 to
 * 6) on the table. callholenow stores the pocket in CallHole's static state, blocks touch and hole
 * selection, hides poker, clears all six markers through tat, then shows the chosen marker in red.
 * Nothing happens while the local player is allowed to shoot.
 */
using UnityEngine;

public class CallHoleRecv : MonoBehaviour
{
    public static  bool isrecv;

	public GameObject callp1;
	public GameObject callp2;
	public GameObject callp3;
	public GameObject callp4;
	public GameObject callp5;
	public GameObject callp6;
	public GameObject poker;

    public static int holewillbecall;

    public bool shootball;
	// Use this for initialization
	void OnEnable () 
    {
        // Clears both flags on enable so a request left over from earlier is not applied.
        isrecv =  shootball = false;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (UnityPluginForWindowsPhone.ShareNetWork.shootball)
        {
            UnityPluginForWindowsPhone.ShareNetWork.shootball = false;
            // -1 means no pocket was sent. A pocket equal to the one already selected is skipped.
            if (UnityPluginForWindowsPhone.ShareNetWork.holewillbecall != -1 && UnityPluginForWindowsPhone.ShareNetWork.holewillbecall != CallHole.hasselectedhole && EightBallClientGamePlay.isshootable == false)
            {
                holewillbecall = UnityPluginForWindowsPhone.ShareNetWork.holewillbecall;
                callholenow(holewillbecall);
            }
            // Acknowledges the message even when the pocket was ignored.
            UnityPluginForWindowsPhone.Messenger.isrecvforshootball = true;
        }

       // Other code can set isrecv to replay the stored holewillbecall on the next frame.
       if (isrecv == true)
        {
            isrecv = false;
            callholenow(holewillbecall);
        } 
		
	}
	
	public void tat()
	{
		callp1.SetActive(false);
		callp2.SetActive(false);
		callp3.SetActive(false);
		callp4.SetActive(false);
		callp5.SetActive(false);
		callp6.SetActive(false);
	}
	
	public void callholenow(int chi)
	{

        if (EightBallClientGamePlay.isshootable)
        {
            return;
        }
		// Only 1 to 6 have a branch, so chi = 0 or 7 leaves all state unchanged.
		if(chi == 1)
		{
			CallHole.hasselectedhole = 1;
			CallHole.cantouch = false;
			EightBallClientGamePlay.isselecthole = false;
			
			poker.SetActive(false);
			// tat must run before the chosen marker is enabled, or it would be hidden again.
			tat();
			
			callp1.SetActive(true);
			callp1.GetComponent<SpriteRenderer>().color = Color.red;
		}
		
		if(chi == 2)
		{
			CallHole.hasselectedhole = 2;
			CallHole.cantouch = false;
			EightBallClientGamePlay.isselecthole = false;
			
			poker.SetActive(false);
			tat();
			
			callp2.SetActive(true);
			callp2.GetComponent<SpriteRenderer>().color = Color.red;
		}
		
		if(chi == 3)
		{
			CallHole.hasselectedhole = 3;
			CallHole.cantouch = false;
			EightBallClientGamePlay.isselecthole = false;
			
			poker.SetActive(false);
			tat();
			
			callp3.SetActive(true);
			callp3.GetComponent<SpriteRenderer>().color = Color.red;
		}
		
		if(chi == 4)
		{
			CallHole.hasselectedhole = 4;
			CallHole.cantouch = false;
			EightBallClientGamePlay.isselecthole = false;
			
			poker.SetActive(false);
			tat();
			
			callp4.SetActive(true);
			callp4.GetComponent<SpriteRenderer>().color = Color.red;
		}
		
		if(chi == 5)
		{
			CallHole.hasselectedhole = 5;
			CallHole.cantouch = false;
			EightBallClientGamePlay.isselecthole = false;
			
			poker.SetActive(false);
			tat();
			
			callp5.SetActive(true);
			callp5.GetComponent<SpriteRenderer>().color = Color.red;
		}
		
		if(chi == 6)
		{
			CallHole.hasselectedhole = 6;
			CallHole.cantouch = false;
			EightBallClientGamePlay.isselecthole = false;
			
			poker.SetActive(false);
			tat();
			
			callp6.SetActive(true);
			callp6.GetComponent<SpriteRenderer>().color = Color.red;
		}
	}
}
