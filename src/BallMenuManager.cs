/*
 * Drives a tray of per-ball icons for a match: icons 1–7 and 9–15, plus two eight-ball icons, are
 * scene objects that get hidden, shown or snapped onto one of fifteen anchor objects. setrightpos
 * moves one group of seven onto a player's anchors and records which group that player holds.
 * setballpos then reads that record to turn a seven-entry flag array into ball numbers and hide
 * the icons flagged false. Enabling the component, or a static restart request picked up in
 * Update, hides every icon. Player 1 uses anchors 1–7 in order, and player 2 uses anchors 15 down
 * to 9.
 */
using UnityEngine;

public class BallMenuManager : MonoBehaviour {

	
	private void OnEnable()
	{
		// Clearing the flag here means a request made before enabling does not hide everything a
		// second time on the first frame.
		isrestart = false;
		// Eight is skipped because its two icons are separate objects handled by
		// setInvisibleBallMenu8.
		for (int i=1; i<16; i++){
			if (i!=8)
				setInvisibleBallMenu(i);
		}
		setInvisibleBallMenu8 ();
	}
	
	/// <summary>
	/// Static so it can be called without a reference to the instance; the hiding itself waits for
	/// the next Update.
	/// </summary>
	public static void setrestart(){
		isrestart=true;
	}
	
	
	public void reStart()
	{
		// Cleared first so Update runs the reset once per request rather than every frame.
		isrestart = false;
		for (int i=1; i<16; i++){
			if (i!=8)
				setInvisibleBallMenu(i);
		}
		setInvisibleBallMenu8 ();
	}
	
	// Update is called once per frame
	private void Update () {
		// Polls the shared static flag every frame; the first instance whose Update sees it clears
		// it.
		if (isrestart) reStart();
	}
	
	/// <summary>
	/// bl picks the anchor: true puts the icon on anchor 1, player 1's first slot, and false puts
	/// it on anchor 15, player 2's first slot. The icon is always made visible.
	/// </summary>
	public void setVisibleFirstBallMenu8(bool bl){
		BallMenu81.SetActive (true);
		if (bl) {
			BallMenu81.transform.position = BallMenuShadow1.transform.position;
		}
		else{
			BallMenu81.transform.position = BallMenuShadow15.transform.position;
		}
	}
	/// <summary>
	/// Same placement rule for the second eight-ball icon, so both can be shown at once on
	/// different sides.
	/// </summary>
	public void setVisibleSecondBallMenu8(bool bl){
		BallMenu82.SetActive (true);
		if (bl) {
			BallMenu82.transform.position = BallMenuShadow1.transform.position;
		}
		else{
			BallMenu82.transform.position = BallMenuShadow15.transform.position;
		}
	}
	public void setInvisibleBallMenu8()
	{
		BallMenu81.SetActive (false);
		BallMenu82.SetActive (false);
	}
	
	/// <summary>
	/// Any number outside 1–7 and 9–15, including 8, matches no branch and does nothing.
	/// </summary>
	public void setInvisibleBallMenu(int i)
	{
		if (i == 1)	BallMenu1.SetActive(false);
		if (i == 2)	BallMenu2.SetActive(false);
		if (i == 3)	BallMenu3.SetActive(false);
		if (i == 4)	BallMenu4.SetActive(false);
		if (i == 5)	BallMenu5.SetActive(false);
		if (i == 6)	BallMenu6.SetActive(false);
		if (i == 7)	BallMenu7.SetActive(false);
		if (i == 9)	BallMenu9.SetActive(false);
		if (i == 10)	BallMenu10.SetActive(false);
		if (i == 11)	BallMenu11.SetActive(false);
		if (i == 12)	BallMenu12.SetActive(false);
		if (i == 13)	BallMenu13.SetActive(false);
		if (i == 14)	BallMenu14.SetActive(false);
		if (i == 15)	BallMenu15.SetActive(false);
	}
	public void setVisibleBallMenu(int i)
	{
		if (i == 1)	BallMenu1.SetActive(true);
		if (i == 2)	BallMenu2.SetActive(true);
		if (i == 3)	BallMenu3.SetActive(true);
		if (i == 4)	BallMenu4.SetActive(true);
		if (i == 5)	BallMenu5.SetActive(true);
		if (i == 6)	BallMenu6.SetActive(true);
		if (i == 7)	BallMenu7.SetActive(true);
		if (i == 9)	BallMenu9.SetActive(true);
		if (i == 10)	BallMenu10.SetActive(true);
		if (i == 11)	BallMenu11.SetActive(true);
		if (i == 12)	BallMenu12.SetActive(true);
		if (i == 13)	BallMenu13.SetActive(true);
		if (i == 14)	BallMenu14.SetActive(true);
		if (i == 15)	BallMenu15.SetActive(true);
	}
	/// <summary>
	/// Shows the fourteen group icons but not the eight-ball icons, whose visibility is set
	/// separately.
	/// </summary>
	public void setVisiblaAll()
	{
		for (int i=1; i<16; i++){
			if (i!=8)	setVisibleBallMenu(i);
		}
	}
	
	/// <summary>
	/// Moves only the group chosen by bl; the other group's icons stay where they were. The stored
	/// flag decides how setballpos numbers that player's balls. A pl other than 1 or 2 changes
	/// nothing.
	/// </summary>
	public void setrightpos(bool bl,int pl){// bl=>isobject, pl-> player
		if(pl==1 && bl){
			player1ball=true;
			BallMenu1.transform.position=BallMenuShadow1.transform.position;
			BallMenu2.transform.position=BallMenuShadow2.transform.position;
			BallMenu3.transform.position=BallMenuShadow3.transform.position;
			BallMenu4.transform.position=BallMenuShadow4.transform.position;
			BallMenu5.transform.position=BallMenuShadow5.transform.position;
			BallMenu6.transform.position=BallMenuShadow6.transform.position;
			BallMenu7.transform.position=BallMenuShadow7.transform.position;
		}
		if(pl==1 && !bl){
			player1ball=false;
			BallMenu9.transform.position=BallMenuShadow1.transform.position;
			BallMenu10.transform.position=BallMenuShadow2.transform.position;
			BallMenu11.transform.position=BallMenuShadow3.transform.position;
			BallMenu12.transform.position=BallMenuShadow4.transform.position;
			BallMenu13.transform.position=BallMenuShadow5.transform.position;
			BallMenu14.transform.position=BallMenuShadow6.transform.position;
			BallMenu15.transform.position=BallMenuShadow7.transform.position;
		}
		// Player 2's anchors run backwards: ball 1 goes to anchor 15 and ball 7 to anchor 9, so
		// that side fills from anchor 15 inward.
		if(pl==2 && bl){
			player2ball=true;
			BallMenu1.transform.position=BallMenuShadow15.transform.position;
			BallMenu2.transform.position=BallMenuShadow14.transform.position;
			BallMenu3.transform.position=BallMenuShadow13.transform.position;
			BallMenu4.transform.position=BallMenuShadow12.transform.position;
			BallMenu5.transform.position=BallMenuShadow11.transform.position;
			BallMenu6.transform.position=BallMenuShadow10.transform.position;
			BallMenu7.transform.position=BallMenuShadow9.transform.position;
		}
		if(pl==2 && !bl){
			player2ball=false;
			BallMenu9.transform.position=BallMenuShadow15.transform.position;
			BallMenu10.transform.position=BallMenuShadow14.transform.position;
			BallMenu11.transform.position=BallMenuShadow13.transform.position;
			BallMenu12.transform.position=BallMenuShadow12.transform.position;
			BallMenu13.transform.position=BallMenuShadow11.transform.position;
			BallMenu14.transform.position=BallMenuShadow10.transform.position;
			BallMenu15.transform.position=BallMenuShadow9.transform.position;
		}
	}
	
	/// <summary>
	/// Only hides: false entries hide their icon and true entries leave it as it is. ballcol needs
	/// at least seven entries. Any pl other than 1 is treated as player 2.
	/// </summary>
	public void setballpos(bool[] ballcol, int pl)
	{
		if (pl == 1){
			// Without a prior setrightpos call the flag is false, so indices map to 9–15. Example:
			// with player1ball false, ballcol[2] false hides ball 11 (2+9); with it true, ball 3
			// is hidden.
			if (player1ball)
			{
				for (int j = 0; j < 7; j++)
				{
					if (ballcol[j] == false){
						setInvisibleBallMenu(j+1);
					}
				}
				
			}
			else{
				for (int j = 0; j < 7; j++)
				{
					if (ballcol[j] == false){
						setInvisibleBallMenu(j+9);
					}
				}
				
			}
		}
		else{
			if (player2ball)
			{
				for (int j = 0; j < 7; j++)
				{
					if (ballcol[j] == false){
						setInvisibleBallMenu(j+1);
					}
				}
				
			}
			else{
				for (int j = 0; j < 7; j++)
				{
					if (ballcol[j] == false){
						setInvisibleBallMenu(j+9);
					}
				}
				
			}
		}
	}
	
	/// <summary>
	/// Anchor objects whose positions the icons copy; 1–7 serve player 1 and 15–9 serve player 2.
	/// </summary>
	public GameObject BallMenuShadow1;
	public GameObject BallMenuShadow2;
	public GameObject BallMenuShadow3;
	public GameObject BallMenuShadow4;
	public GameObject BallMenuShadow5;
	public GameObject BallMenuShadow6;
	public GameObject BallMenuShadow7;
	public GameObject BallMenuShadow8;
	public GameObject BallMenuShadow9;
	public GameObject BallMenuShadow10;
	public GameObject BallMenuShadow11;
	public GameObject BallMenuShadow12;
	public GameObject BallMenuShadow13;
	public GameObject BallMenuShadow14;
	public GameObject BallMenuShadow15;
	
	
	/// <summary>
	/// Icon objects toggled and moved by the methods above; the eight ball has two icons, and each
	/// can be placed on either side.
	/// </summary>
	public GameObject BallMenu1;
	public GameObject BallMenu2;
	public GameObject BallMenu3;
	public GameObject BallMenu4;
	public GameObject BallMenu5;
	public GameObject BallMenu6;
	public GameObject BallMenu7;
	public GameObject BallMenu81;
	public GameObject BallMenu82;
	public GameObject BallMenu9;
	public GameObject BallMenu10;
	public GameObject BallMenu11;
	public GameObject BallMenu12;
	public GameObject BallMenu13;
	public GameObject BallMenu14;
	public GameObject BallMenu15;
	
	public static bool isrestart;
	public Vector3 hidepos = new Vector3(10f,10f,10f);
	/// <summary>
	/// Group held by each player, as recorded by setrightpos: true for balls 1–7, false for 9–15.
	/// </summary>
	public bool player1ball;
	public bool player2ball;
}
