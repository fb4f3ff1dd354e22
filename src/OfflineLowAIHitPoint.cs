/*
 * Lets the player pick where the cue strikes the cue ball and turns that point into spin values
 * capped by the cue's level. A click on this object opens an enlarged picker (sethitpoint 0 to 1),
 * and a second click starts dragging (2). Releasing the button turns the red circle's offset into
 * hitpoint_x and hitpoint_y and shrinks everything back. Static fields share state with other
 * scripts, which ask for a restart, a reset or a received marker position through flags that
 * Update handles on its next frame.
 */
using System;
using UnityEngine;
using UnityPluginForWindowsPhone;
using OfflineLowAIAssemblyCSharp;

public class OfflineLowAIHitPoint : MonoBehaviour
{
	/// <summary>
	/// Radius of the small indicator around (XPOINT_RC, YPOINT_RC); a rate of 1 puts the red circle
	/// this far from its centre.
	/// </summary>
	const float HIT_RADIUS = 1.2f;
	/// <summary>
	/// Spin caps returned by loadMaxHP for each doxoay level, rising by 0.0025 per level from 0.02
	/// to 0.04.
	/// </summary>
	const float MAX_ROTATION_1 = 0.0200f;
	const float MAX_ROTATION_2 = 0.0225f;
	const float MAX_ROTATION_3 = 0.0250f;
	const float MAX_ROTATION_4 = 0.0275f;
	const float MAX_ROTATION_5 = 0.0300f;
	const float MAX_ROTATION_6 = 0.0325f;
	const float MAX_ROTATION_7 = 0.0350f;
	const float MAX_ROTATION_8 = 0.0375f;
	const float MAX_ROTATION_9 = 0.0400f;
	const float XPOINT = 357f;
	const float YPOINT = 205f;
	const float ZPOINT = -0.2f;
	/// <summary>
	/// World centre of the small indicator, where WB and the red circle rest while the picker is
	/// closed.
	/// </summary>
	const float XPOINT_RC = -6.6f;
	const float YPOINT_RC = 11.5f;
	const float ZPOINT_RC = -0.7f;
	
	public static GameObject RedCircle; 
	public static GameObject WhiteBall;
	public GameObject WB;
	
	public static UnityEngine.Vector3 initpoint = new UnityEngine.Vector3(1.3f,1.3f,1.3f);
	/// <summary>
	/// Red circle offset as a fraction of the picker radius, kept within -1..1 by the drag check in
	/// Update; reset to 1.
	/// </summary>
	public static float xrate;
	public static float yrate;
	
	public static  float hitpoint_x = 0.0f;
	public static float hitpoint_y = 0.0f;
	/// <summary>
	/// Picker state: 0 closed, 1 enlarged and waiting for a click on this object, 2 dragging the
	/// red circle.
	/// </summary>
	public static int sethitpoint = 0;
	public static float xraterecv;
	public static float yraterecv;
	/// <summary>
	/// Flags raised by other scripts; Update acts on each one, so the work happens on the next
	/// frame and not in the caller.
	/// </summary>
	public static bool isrestart;
	public static bool isrecv;
	public static bool needreset;
	
	void Start () 
	{
		RedCircle =  GameObject.Find("/Total/PelroDexObjectsForPlay/Hitpoint/redcirclesprite");
		WhiteBall =  GameObject.Find("/Total/PelroDexObjectsForPlay/RootBg/Camera/hitpointngui/whiteballngui");
		WhiteBall.transform.localScale = new UnityEngine.Vector3(0.78f,0.78f,0f);
		WB.transform.localScale = new UnityEngine.Vector3(1.0f,1.0f,0.0f);
		RedCircle.transform.localScale = new Vector3(3.0f,3.0f,0.0f);
		WhiteBall.transform.localPosition = new UnityEngine.Vector3(XPOINT,YPOINT,ZPOINT);
		WB.transform.position = new Vector3(XPOINT_RC,YPOINT_RC,ZPOINT_RC);
		RedCircle.transform.position = new Vector3(XPOINT_RC,YPOINT_RC,ZPOINT_RC);
		WB.SetActive(false);
		xrate = 1;
		yrate = 1;
		sethitpoint = 0;
		isrestart = false;
	}
	
	/// <summary>
	/// Only raises the flag, because the restore needs the instance field WB; reStart runs it on
	/// the next Update and clears the flag.
	/// </summary>
	public static  void setrestart()
	{
		isrestart = true;
	}
	
	void reStart()
	{
		WB.SetActive(false);
		WhiteBall.SetActive(true);
		WB.transform.localScale = new UnityEngine.Vector3(1.0f,1.0f,0.0f);
		WB.transform.position = new Vector3(XPOINT_RC,YPOINT_RC,ZPOINT_RC);;
		RedCircle.transform.position = new Vector3(XPOINT_RC,YPOINT_RC,ZPOINT_RC);
		RedCircle.transform.localScale = new Vector3(3.0f,3.0f,0.0f);
		hitpoint_x = 0.0f;
		hitpoint_y = 0.0f;		
		xrate = 1f;
		yrate = 1f;
		sethitpoint = 0 ;
		initpoint = new UnityEngine.Vector3(1.3f,1.3f,1.3f);
		isrestart = false;
	}
	
	public void reset()
	{
		WB.SetActive(false);
		WhiteBall.SetActive(true);
		WB.transform.localScale = new UnityEngine.Vector3(1.0f,1.0f,0.0f);
		WB.transform.position = new Vector3(XPOINT_RC,YPOINT_RC,ZPOINT_RC);
		RedCircle.transform.localScale = new Vector3(3.0f,3.0f,0.0f);
		RedCircle.transform.position = new Vector3(XPOINT_RC,YPOINT_RC,ZPOINT_RC);
		hitpoint_x = 0.0f;
		hitpoint_y = 0.0f;	
		xrate = 0f;
		yrate = 0f;
		initpoint = new UnityEngine.Vector3(1.3f,1.3f,1.3f);
		sethitpoint = 0 ;
	}
	
	/// <summary>
	/// Ignored unless batmes and isnewshot are true and isselecthole is false. The first click
	/// clears the spin and opens the picker centred at (1.25, 0); a click while it is open starts
	/// dragging.
	/// </summary>
	public void OnMouseDown()
	{
		if ( !OfflineLowAIEightBallClientGamePlay.batmes )
		{
			return;
		}
		if ( !OfflineLowAIEightBallClientGamePlay.isnewshot)
		{
			return;
		}
		if ( OfflineLowAIEightBallClientGamePlay.isselecthole)
		{
			return;
		}
		if (sethitpoint == 0 )
		{
			hitpoint_x = 0.0f;
			hitpoint_y = 0.0f;	
			sethitpoint = 1;
			WhiteBall.SetActive( false);
			WB.SetActive(true);
			WB.transform.localScale = new UnityEngine.Vector3(3.3333333f,3.3333333f,0);
			WB.transform.position = new UnityEngine.Vector3(1.25f,0f,-2);
			RedCircle.transform.localScale = new UnityEngine.Vector3(5.0f,5.0f,0.0f);
			RedCircle.transform.position = new UnityEngine.Vector3(1.25f,0f,-2.5f);
		}
		else if (sethitpoint == 1)
			sethitpoint = 2;
	}
	
	/// <summary>
	/// Only acts in state 2. It returns WB and the red circle to small scale and places the red
	/// circle from the chosen rates. Spin is then read back from that offset, so hitpoint_x follows
	/// yrate and hitpoint_y follows xrate.
	/// </summary>
	public void resethitpoint()
	{
		if (sethitpoint == 2)
		{
			float maxrotation = MAX_ROTATION_1;
			WhiteBall.SetActive(true);
			WB.SetActive(false);	
			WB.transform.localScale = new UnityEngine.Vector3(1.0f,1.0f,0.0f);
			WB.transform.position = new Vector3(XPOINT_RC,YPOINT_RC,ZPOINT_RC);
			RedCircle.transform.localScale = new Vector3(3.0f,3.0f,0.0f);
			RedCircle.transform.position = new Vector3(xrate*HIT_RADIUS+ XPOINT_RC,yrate*HIT_RADIUS+YPOINT_RC,ZPOINT_RC);
			// The human player's stick sets the cap; the other side, or a missing player record,
			// uses stick id 1.
			if (OfflineLowAIEightBallClientGamePlay.player1)
			{
				if (ShareNetWork.player != null)
				{
					maxrotation = loadMaxHP(ShareNetWork.player.idstick);
				}
				else
				{
					maxrotation = loadMaxHP(1);
				}
			}
			else maxrotation = loadMaxHP(1);
			// Example: with a cap of 0.025, xrate 0.5 and yrate -0.25, hitpoint_x = -0.25*0.025 =
			// -0.00625 and hitpoint_y = 0.5*0.025 = 0.0125. Values are capped only from above.
			hitpoint_x = ((RedCircle.transform.position.y - YPOINT_RC)/HIT_RADIUS)*maxrotation; 
			if (hitpoint_x > maxrotation)
				hitpoint_x = maxrotation;
			hitpoint_y = ((RedCircle.transform.position.x - XPOINT_RC)/ HIT_RADIUS )*maxrotation;
			
			if (hitpoint_y > maxrotation)
				hitpoint_y = maxrotation;
			OfflineLowAIEightBallClientGamePlay.arraymes.Add(UnityPluginForWindowsPhone.VN.danhxoaydebilechdich);
			initpoint = new UnityEngine.Vector3(1.3f,1.3f,1.3f);
			sethitpoint = 0;
		}
	}
	
	void Update()
	{
		if ( isrestart)
		{
			reStart();
		}
		
		if ( needreset)
		{
			needreset = false;
			reset();
		}
		
		if ( isrecv)
		{
			isrecv = false;
			setposforredcirle(xraterecv,yraterecv);
		}
		
		if (Input.GetMouseButtonUp(0)&& sethitpoint == 2) 
		{
			resethitpoint();
		}
		else
		if (Input.GetMouseButton(0) && sethitpoint == 2)
		{
			if (sethitpoint == 2)
			{
				initpoint = vmath.get3Dposfrom2D(Input.mousePosition);
				// Only points within 4.08 of (1.25, 0) move the marker. For example, (3.29, 2.04)
				// is 2.885 away and gives xrate = yrate = 0.5; points farther out keep the last
				// rates.
				if (Math.Sqrt((initpoint.x-1.25f)*(initpoint.x-1.25f) + initpoint.y*initpoint.y) <= 4.08f)
				{
					xrate = (initpoint.x - 1.25f)/(4.080000f);
					yrate = ( (initpoint.y)/4.08f);
					initpoint.z = -5;
					RedCircle.transform.position = initpoint;
				}
			}
		}
		else
		if (Input.GetMouseButtonDown(0) && sethitpoint == 1)
		{
			Vector3 c1;
			c1 = vmath.get3Dposfrom2D(Input.mousePosition);
			// A press outside both the enlarged picker and the small indicator cancels the pick.
			if (Math.Sqrt((c1.x - 1.25f)*(c1.x - 1.25f) + c1.y*c1.y)> 4.080000f && Math.Sqrt((c1.x - XPOINT_RC)*(c1.x -XPOINT_RC) + (c1.y -YPOINT_RC)*(c1.y -YPOINT_RC)) > HIT_RADIUS)
			{
				reset();
			}
		}
	}
	
	void setposforredcirle(float v1, float v2)
	{
		// Maps rates onto the small indicator; for example, (1, 0) gives (-5.4, 11.5, -0.7).
		RedCircle.transform.position = new Vector3 (v1 * HIT_RADIUS+XPOINT_RC, v2 * HIT_RADIUS + YPOINT_RC,ZPOINT_RC);
	}
	
	/// <summary>
	/// Finds the stick with this id in ShareNetWork.arrStick and maps doxoay 0..7 to the first
	/// eight caps, so doxoay 3 gives 0.0275. Any other doxoay gives MAX_ROTATION_9. With no player
	/// record or no matching id, the result is MAX_ROTATION_1.
	/// </summary>
	public static float loadMaxHP(int idstick)
	{
		if (ShareNetWork.player != null)
		{
			for (int i = 0; i < ShareNetWork.arrStick.Count; i++)
			{
				if (ShareNetWork.arrStick[i].id == idstick)
				{
					OStick OStick = ShareNetWork.arrStick[i];
					if (OStick.doxoay == 0)
						return MAX_ROTATION_1;
					else if (OStick.doxoay == 1)
						return MAX_ROTATION_2;
					else if (OStick.doxoay == 2)
						return MAX_ROTATION_3;
					else if (OStick.doxoay == 3)
						return MAX_ROTATION_4;
					else if (OStick.doxoay == 4)
						return MAX_ROTATION_5;
					else if (OStick.doxoay == 5)
						return MAX_ROTATION_6;
					else if (OStick.doxoay == 6)
						return MAX_ROTATION_7;
					else if (OStick.doxoay == 7)
						return MAX_ROTATION_8;
					else 
						return MAX_ROTATION_9;
				}
			}
		}
		
		return MAX_ROTATION_1;
	}
}
