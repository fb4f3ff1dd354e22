/*
 * Runs an offline tutorial in a Unity scene: Start resets shared static state, fits camera sizes
 * to the screen aspect and hides the tutorial objects. Update then moves the first-help sequence
 * forward one stage at a time, each stage a coroutine that waits a few seconds, sets numhelp and
 * shows the next hint. After that sequence ends, Update serves one-shot request flags and blinks
 * the hand hint. Throughout, it sends a sync message over the TCP session at most every five
 * seconds.
 */
using UnityEngine;
using System.Collections;
using OfflineHelpAssemblyCSharp;
using UnityPluginForWindowsPhone;


public class OfflineHelpControl : MonoBehaviour {
	
	/// <summary>
	/// Static, so it outlives scene loads; Start sets it to true on every load.
	/// </summary>
	public static bool initcontrol;
	
	public GameObject handhelp;
	public GameObject trollhelp;
	public GameObject sticklight;
	public GameObject trollball;
	
	public GameObject tvhelp;
	public GameObject handsort;
	public GameObject handlong;
	public GameObject trollbongmuctieu;
	public GameObject handstick;
	
	public GameObject cueball;
	public GameObject shadowcueball;
	public GameObject stick;
	public GameObject guideline;
	
	/// <summary>
	/// Time of the last blink toggle of handhelp; Update compares it against 1.5 seconds.
	/// </summary>
	private float handshowtime;
	/// <summary>
	/// Time the scene started or the final stage ran; -1 means the two-second delay before the
	/// first stage has already fired.
	/// </summary>
	private float starttime;
	private bool isshowhand;
	private bool handshow;
	private bool trollshow;
	
	/// <summary>
	/// One-shot requests that Update handles in the post-tutorial branch and clears at once, so
	/// each acts on a single frame.
	/// </summary>
	public static bool isneeddisablehand;
	public static bool isreset;
	public static bool isneedenabletroll;
	public static bool isneeddisabletroll;
	
	/// <summary>
	/// While true, Update runs the staged tutorial instead of the request and blink handling;
	/// CallHelpBongMucTieu clears it.
	/// </summary>
	public static bool isfirsthelp;
	
	public static bool ishelpcueball;
	
	public static bool isgoihelpguideshort;
	public static bool ishelpguidelinesort;
	
	public static bool ishelpguidelinelong;
	
	/// <summary>
	/// Stage index of the tutorial: -1 before any stage, then 0 to 3 as each coroutine finishes its
	/// wait.
	/// </summary>
	public static int numhelp;
	public static bool isduocdanhbong8;
	
	private bool isgoihelpguidelong;
	private bool isgoihelpbongmuctieu;
	
	/// <summary>
	/// Time of the last sync send; -1 makes Update send on its first frame with a live session.
	/// </summary>
	private float lasttimetcpsyn;
	
	/// <summary>
	/// Starts at 7.6; checkaspectratio sets it to 8.2 on narrow screens or back to 7.6 otherwise.
	/// </summary>
	public static float dichgay = 7.6f;
	public GameObject line1;
	public GameObject line2;
	public GameObject line3;
	public GameObject line4;
	public GameObject size1_camera1;
	public GameObject size1_camera2;
	public GameObject size1_camera3;
	public GameObject size1_camera4;
	public GameObject size8_camera1;
	public GameObject size8_camera2;
	public GameObject size8_camera3;
	public static bool lowaspectratio;
	/// <summary>
	/// Statics are reset here because static fields keep their values across scene loads and would
	/// otherwise carry the last run's stage and flags.
	/// </summary>
	void Start ()
	{
		// Runs first so the camera sizes and dichgay are set before anything else in the scene
		// uses them.
		checkaspectratio();
		
		isduocdanhbong8 = false;
		ShareNetWork.iscalldrawiconpublicinvite = true;
		numhelp = -1;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		trollhelp.SetActive(false);
		
		sticklight.SetActive(false);
		
		handshowtime = Time.time;
		
		isfirsthelp = true;
		
		isshowhand = true;
		handshow = true;
		trollshow = false;
		
		isgoihelpbongmuctieu = false;
		
		isgoihelpguidelong = false;
		
		ishelpcueball = false;
		ishelpguidelinesort = false;
		isgoihelpguideshort = false;
		ishelpguidelinelong = false;
		
		isneeddisablehand = false;
		isneedenabletroll = false;
		isneeddisabletroll = false;
		
		initcontrol = true;
		isreset = false;
		lasttimetcpsyn = -1;
		
		trollball.SetActive(false);
		tvhelp.SetActive(false);
		cueball.SetActive(false);
		shadowcueball.SetActive(false);
		stick.SetActive(false);
		guideline.SetActive(false);
		// Arms the two-second delay in Update that sets ishelpcueball and opens the first stage.
		starttime = Time.time;
	}
	
	/// <summary>
	/// Stage 0: three seconds after Update starts it, shows the cue ball, shadow, stick, guideline
	/// and hint label, then sets numhelp to 0 so Update can start the next stage.
	/// </summary>
	IEnumerator CallHelpCueBall()
	{
		yield return new WaitForSeconds(3.0f);
		trollball.SetActive(true);
		numhelp = 0;
		
		tvhelp.SetActive(true);
		
		cueball.SetActive(true);
		shadowcueball.SetActive(true);
		stick.SetActive(true);
		guideline.SetActive(true);
	}
	
	/// <summary>
	/// Stage 1: after three seconds, hides the ball hint, sets the label text and shows the
	/// short-drag hand.
	/// </summary>
	IEnumerator CallHelpGuidelineSort()
	{
		yield return new WaitForSeconds(3.0f);
		trollball.SetActive(false);
		numhelp = 1;
		tvhelp.GetComponent<UILabel>().text = VN.chamvaokeotay;
		handsort.SetActive(true);
	}
	/// <summary>
	/// Stage 2: after four seconds, swaps the short-drag hand for the long-drag one.
	/// </summary>
	IEnumerator CallHelpGuidelineLong()
	{
		yield return new WaitForSeconds(4.0f);
		numhelp = 2;
		tvhelp.GetComponent<UILabel>().text = VN.keocangxa;
		handsort.SetActive(false);
		handlong.SetActive(true);
	}
	/// <summary>
	/// Final stage: puts ball 8 back in play in both the ball data and the scene objects, then ends
	/// the first-help phase and shows the hand hint.
	/// </summary>
	IEnumerator CallHelpBongMucTieu()
	{
		yield return new WaitForSeconds(4.0f);
		numhelp = 3;
		tvhelp.GetComponent<UILabel>().text = VN.daylabimuctieu;
		
		// Ball state and the rendered ball are reset together, so the ball's data and what is
		// drawn agree on position and visibility.
		myProgram.balls.ball[8].in_game = 1;
		myProgram.balls.ball[8].in_hole = 0;
		myProgram.balls.ball[8].r.x = -0.52f;
		myProgram.balls.ball[8].r.y = 1.055f;
		OfflineHelpClientMoveBall.flag[8] = false;
		OfflineHelpClientMoveBall.Ball[8].GetComponent<Renderer>().enabled = true;
		isduocdanhbong8 = true;
		OfflineHelpClientMoveBall.BallShadow[8].SetActive(true);
		OfflineHelpClientMoveBall.Ball[8].transform.position = OfflineHelpClientMoveBall.startpos[8];
		OfflineHelpClientMoveBall.setShadowInitPos(8);
		
		handlong.SetActive(false);
		trollbongmuctieu.SetActive(true);
		isfirsthelp = false;
		handhelp.SetActive(true);
		
		// Setting starttime here has no effect on the stages, because isfirsthelp is now false and
		// Update no longer reads it.
		starttime = Time.time;
	}
	
	/// <summary>
	/// Sets ShareNetWork.iGameOver to 2 before loading the "Game" scene through AutoFade.
	/// </summary>
	public void CallMenu()
	{
		ShareNetWork.iGameOver = 2;
		AutoFade.LoadLevel("Game",0.5f,0.2f,Color.clear);
	}
	
	/// <summary>
	/// Draws four outlines from table-space points that vmath.getTableCorFromCore converts to scene
	/// positions. Line1 and Line2 differ only in the sign of x, and Line3 and Line4 only in the
	/// sign of y. The objects are looked up by name, so the inspector values of line1 to line4 are
	/// replaced, and a missing name throws on the next GetComponent.
	/// </summary>
	void veline()
	{
		line1 = GameObject.Find("Line1");
		line1.GetComponent<LineRenderer>().SetVertexCount(8);
		line1.GetComponent<LineRenderer>().SetWidth(0.05f,0.05f);
		myVec vec1 = new myVec(0.61118174f,1.0668f,0);
		myVec vec2 = new myVec(0.5334f,0.98901826f,0);
		myVec vec3 = new myVec(0.5334f,0.07023895f,0);
		myVec vec4 = new myVec(1.5334f,-0.29373106f,0);
		myVec vec5 = new myVec(1.5334f,0.29373106f,0);
		myVec vec6 = new myVec(0.5334f,-0.07023895f,0);
		myVec vec7 = new myVec(0.5334f,-0.98901826f,0);
		myVec vec8 = new myVec(0.61118174f,-1.0668f,0);
		Vector3 tmpvec1 = vmath.getTableCorFromCore(vec1);
		Vector3 tmpvec2 = vmath.getTableCorFromCore(vec2);
		Vector3 tmpvec3 = vmath.getTableCorFromCore(vec3);
		Vector3 tmpvec4 = vmath.getTableCorFromCore(vec4);
		Vector3 tmpvec5 = vmath.getTableCorFromCore(vec5);
		Vector3 tmpvec6 = vmath.getTableCorFromCore(vec6);
		Vector3 tmpvec7 = vmath.getTableCorFromCore(vec7);
		Vector3 tmpvec8 = vmath.getTableCorFromCore(vec8);
		line1.GetComponent<Renderer>().enabled = true;
		line1.GetComponent<LineRenderer>().SetPosition(0, tmpvec1);
		line1.GetComponent<LineRenderer>().SetPosition(1, tmpvec2);
		line1.GetComponent<LineRenderer>().SetPosition(2, tmpvec3);
		line1.GetComponent<LineRenderer>().SetPosition(3, tmpvec4);
		line1.GetComponent<LineRenderer>().SetPosition(4, tmpvec5);
		line1.GetComponent<LineRenderer>().SetPosition(5, tmpvec6);
		line1.GetComponent<LineRenderer>().SetPosition(6, tmpvec7);
		line1.GetComponent<LineRenderer>().SetPosition(7, tmpvec8);
		
		line2 = GameObject.Find("Line2");
		line2.GetComponent<LineRenderer>().SetVertexCount(8);
		line2.GetComponent<LineRenderer>().SetWidth(0.05f,0.05f);
		vec1 = new myVec(-0.61118174f,1.0668f,0);
		vec2 = new myVec(-0.5334f,0.98901826f,0);
		vec3 = new myVec(-0.5334f,0.07023895f,0);
		vec4 = new myVec(-1.5334f,-0.29373106f,0);
		vec5 = new myVec(-1.5334f,0.29373106f,0);
		vec6 = new myVec(-0.5334f,-0.07023895f,0);
		vec7 = new myVec(-0.5334f,-0.98901826f,0);
		vec8 = new myVec(-0.61118174f,-1.0668f,0);
		tmpvec1 = vmath.getTableCorFromCore(vec1);
		tmpvec2 = vmath.getTableCorFromCore(vec2);
		tmpvec3 = vmath.getTableCorFromCore(vec3);
		tmpvec4 = vmath.getTableCorFromCore(vec4);
		tmpvec5 = vmath.getTableCorFromCore(vec5);
		tmpvec6 = vmath.getTableCorFromCore(vec6);
		tmpvec7 = vmath.getTableCorFromCore(vec7);
		tmpvec8 = vmath.getTableCorFromCore(vec8);
		line2.GetComponent<Renderer>().enabled = true;
		line2.GetComponent<LineRenderer>().SetPosition(0, tmpvec1);
		line2.GetComponent<LineRenderer>().SetPosition(1, tmpvec2);
		line2.GetComponent<LineRenderer>().SetPosition(2, tmpvec3);
		line2.GetComponent<LineRenderer>().SetPosition(3, tmpvec4);
		line2.GetComponent<LineRenderer>().SetPosition(4, tmpvec5);
		line2.GetComponent<LineRenderer>().SetPosition(5, tmpvec6);
		line2.GetComponent<LineRenderer>().SetPosition(6, tmpvec7);
		line2.GetComponent<LineRenderer>().SetPosition(7, tmpvec8);
		
		line3 = GameObject.Find("Line3");
		line3.GetComponent<LineRenderer>().SetVertexCount(4);
		line3.GetComponent<LineRenderer>().SetWidth(0.05f,0.05f);
		vec1 = new myVec(-0.5334f,1.1445818f,0);
		vec2 = new myVec(-0.45561826f,1.0668f,0);
		vec3 = new myVec(0.45561826f,1.0668f,0);
		vec4 = new myVec(0.5334f,1.1445818f,0);
		tmpvec1 = vmath.getTableCorFromCore(vec1);
		tmpvec2 = vmath.getTableCorFromCore(vec2);
		tmpvec3 = vmath.getTableCorFromCore(vec3);
		tmpvec4 = vmath.getTableCorFromCore(vec4);
		line3.GetComponent<Renderer>().enabled = true;
		line3.GetComponent<LineRenderer>().SetPosition(0, tmpvec1);
		line3.GetComponent<LineRenderer>().SetPosition(1, tmpvec2);
		line3.GetComponent<LineRenderer>().SetPosition(2, tmpvec3);
		line3.GetComponent<LineRenderer>().SetPosition(3, tmpvec4);
		
		line4 = GameObject.Find("Line4");
		line4.GetComponent<LineRenderer>().SetVertexCount(4);
		line4.GetComponent<LineRenderer>().SetWidth(0.05f,0.05f);
		vec1 = new myVec(-0.5334f,-1.1445818f,0);
		vec2 = new myVec(-0.45561826f,-1.0668f,0);
		vec3 = new myVec(0.45561826f,-1.0668f,0);
		vec4 = new myVec(0.5334f,-1.1445818f,0);
		tmpvec1 = vmath.getTableCorFromCore(vec1);
		tmpvec2 = vmath.getTableCorFromCore(vec2);
		tmpvec3 = vmath.getTableCorFromCore(vec3);
		tmpvec4 = vmath.getTableCorFromCore(vec4);
		line4.GetComponent<Renderer>().enabled = true;
		line4.GetComponent<LineRenderer>().SetPosition(0, tmpvec1);
		line4.GetComponent<LineRenderer>().SetPosition(1, tmpvec2);
		line4.GetComponent<LineRenderer>().SetPosition(2, tmpvec3);
		line4.GetComponent<LineRenderer>().SetPosition(3, tmpvec4);
	}
	
	/// <summary>
	/// Draws one closed outline of 27 points already in scene coordinates, with no conversion. The
	/// shape is mirrored about x = 1.25 (for example -3.7411 and 6.2411) and about y = 0.
	/// </summary>
	void veballline()
	{
		
		line1 = GameObject.Find("Line1");
		line1.GetComponent<LineRenderer>().SetVertexCount(27);
		line1.GetComponent<LineRenderer>().SetWidth(0.1f,0.1f);
		Vector3 tmpvec1 = new Vector3(-3.448219f,10.3251f,0);
		Vector3 tmpvec2 = new Vector3(5.948217f,10.3251f,0);
		Vector3 tmpvec3 = new Vector3(6.64112f,11.018f,0);
		Vector3 tmpvec4 = new Vector3(6.934001f,10.72512f,0);
		Vector3 tmpvec5 = new Vector3(6.2411f,10.03222f,0);
		Vector3 tmpvec6 = new Vector3(6.2411f,0.4622889f,0);
		// Points 7 and 8 repeat points 5 and 6, so that side is traced down, back up and down
		// again before the line continues.
		Vector3 tmpvec7 = new Vector3(6.2411f,10.03222f,0);
		Vector3 tmpvec8 = new Vector3(6.2411f,0.4622889f,0);
		Vector3 tmpvec9 = new Vector3(7.2769f,0.08528744f,0);
		Vector3 tmpvec10 = new Vector3(7.2769f,-0.08528744f,0);
		Vector3 tmpvec11 = new Vector3(6.2411f,-0.4622889f,0);
		Vector3 tmpvec12 = new Vector3(6.2411f,-10.03222f,0);
		Vector3 tmpvec13 = new Vector3(6.934001f,-10.72512f,0);
		Vector3 tmpvec14 = new Vector3(6.64112f,-11.018f,0);
		Vector3 tmpvec15 = new Vector3(5.948217f,-10.3251f,0);
		Vector3 tmpvec16 = new Vector3(-3.448219f,-10.3251f,0);
		Vector3 tmpvec17 = new Vector3(-4.141119f,-11.018f,0);
		Vector3 tmpvec18 = new Vector3(-4.434001f,-10.72512f,0);
		Vector3 tmpvec19 = new Vector3(-3.7411f,-10.03222f,0);
		Vector3 tmpvec20 = new Vector3(-3.7411f,-0.4622889f,0);
		Vector3 tmpvec21 = new Vector3(-4.7769f,-0.08528739f,0);
		Vector3 tmpvec22 = new Vector3(-4.7769f,0.08528739f,0);
		Vector3 tmpvec23 = new Vector3(-3.7411f,0.4622889f,0);
		Vector3 tmpvec24 = new Vector3(-3.7411f,10.03193f,0);
		Vector3 tmpvec25 = new Vector3(-4.433155f,10.72596f,0);
		Vector3 tmpvec26 = new Vector3(-4.141119f,11.018f,0);
		// Equal to the first point, which closes the loop.
		Vector3 tmpvec27 = new Vector3(-3.448219f,10.3251f,0);
		
		line1.GetComponent<Renderer>().enabled = true;
		line1.GetComponent<LineRenderer>().SetPosition(0, tmpvec1);
		line1.GetComponent<LineRenderer>().SetPosition(1, tmpvec2);
		line1.GetComponent<LineRenderer>().SetPosition(2, tmpvec3);
		line1.GetComponent<LineRenderer>().SetPosition(3, tmpvec4);
		line1.GetComponent<LineRenderer>().SetPosition(4, tmpvec5);
		line1.GetComponent<LineRenderer>().SetPosition(5, tmpvec6);
		line1.GetComponent<LineRenderer>().SetPosition(6, tmpvec7);
		line1.GetComponent<LineRenderer>().SetPosition(7, tmpvec8);
		line1.GetComponent<LineRenderer>().SetPosition(8, tmpvec9);
		line1.GetComponent<LineRenderer>().SetPosition(9, tmpvec10);
		line1.GetComponent<LineRenderer>().SetPosition(10, tmpvec11);
		line1.GetComponent<LineRenderer>().SetPosition(11, tmpvec12);
		line1.GetComponent<LineRenderer>().SetPosition(12, tmpvec13);
		line1.GetComponent<LineRenderer>().SetPosition(13, tmpvec14);
		line1.GetComponent<LineRenderer>().SetPosition(14, tmpvec15);
		line1.GetComponent<LineRenderer>().SetPosition(15, tmpvec16);
		line1.GetComponent<LineRenderer>().SetPosition(16, tmpvec17);
		line1.GetComponent<LineRenderer>().SetPosition(17, tmpvec18);
		line1.GetComponent<LineRenderer>().SetPosition(18, tmpvec19);
		line1.GetComponent<LineRenderer>().SetPosition(19, tmpvec20);
		line1.GetComponent<LineRenderer>().SetPosition(20, tmpvec21);
		line1.GetComponent<LineRenderer>().SetPosition(21, tmpvec22);
		line1.GetComponent<LineRenderer>().SetPosition(22, tmpvec23);
		line1.GetComponent<LineRenderer>().SetPosition(23, tmpvec24);
		line1.GetComponent<LineRenderer>().SetPosition(24, tmpvec25);
		line1.GetComponent<LineRenderer>().SetPosition(25, tmpvec26);
		line1.GetComponent<LineRenderer>().SetPosition(26, tmpvec27);
	}
	
	void Update ()
	{
		// Throttles the sync message: if it was sent at 12.0 s, the next one goes out on the first
		// frame after 17.0 s.
		if((ShareNetWork.session != null) && (ShareNetWork.disconnect == false) && ((lasttimetcpsyn < 0)||(Time.time - lasttimetcpsyn > 5)))
		{
			lasttimetcpsyn = Time.time;
			Message sendsyn = new Message((byte)(105));
			myIO.writeByte(01, sendsyn);
			ShareNetWork.session.sendMessageTCP(sendsyn);
		}
		
		if(isfirsthelp)
		{
			// Fires once, two seconds after Start, because starttime is then set to -1.
			if((starttime > 0)&&(Time.time - starttime > 2))
			{
				starttime = -1;
				ishelpcueball = true;
			}
			
			// Each stage needs the previous numhelp and sets its own latch flag before starting
			// its coroutine, so the coroutine starts once rather than on every frame of its wait.
			// ishelpguidelinesort is used here as the latch for the cue-ball stage.
			if((numhelp == -1)&&(ishelpcueball == true)&&(ishelpguidelinesort == false))
			{
				ishelpguidelinesort = true;
				StartCoroutine(CallHelpCueBall());
			}
			if((numhelp == 0)&&(ishelpguidelinesort == true)&&(isgoihelpguideshort == false))
			{
				isgoihelpguideshort = true;
				StartCoroutine(CallHelpGuidelineSort());
			}
			if((numhelp == 1)&&(isgoihelpguideshort == true)&&(isgoihelpguidelong == false))
			{
				isgoihelpguidelong = true;
				StartCoroutine(CallHelpGuidelineLong());
			}
			
			// Unlike the other stages, this one also waits for ishelpguidelinelong, which nothing
			// in this class sets to true.
			if((numhelp == 2)&&(ishelpguidelinelong == true)&&(isgoihelpbongmuctieu == false))
			{
				isgoihelpbongmuctieu = true;
				StartCoroutine(CallHelpBongMucTieu());
			}
		}
		else
		{
			if(isreset == true)
			{
				isreset = false;
				trollshow = false;
				trollhelp.SetActive(false);
				sticklight.SetActive(false);
			}
			
			if(isneedenabletroll == true)
			{
				isneedenabletroll = false;
				trollshow = true;
				// Enabling and disabling show and hide the same three objects together.
				handstick.SetActive(true);
				trollhelp.SetActive(true);
				sticklight.SetActive(true);
			}
			
			if(isneeddisabletroll == true)
			{
				isneeddisabletroll = false;
				trollshow = false;
				handstick.SetActive(false);
				trollhelp.SetActive(false);
				sticklight.SetActive(false);
			}
			
			if(isneeddisablehand == true)
			{
				// handshow is never set back to true here, so after this the blink below stops for
				// good.
				isneeddisablehand = false;
				handshow = false;
				handhelp.SetActive(false);
			}
			
			// The two checks make handhelp blink every 1.5 seconds. The first one resets
			// handshowtime, so the second can't pass in the same frame and undo the toggle.
			if((Time.time - handshowtime > 1.5f)&&(isshowhand == true)&&(handshow == true))
			{
				handshowtime = Time.time;
				isshowhand = false;
				handhelp.SetActive(false);
			}
			
			if((Time.time - handshowtime > 1.5f)&&(isshowhand == false)&&(handshow == true))
			{
				handshowtime = Time.time;
				isshowhand = true;
				handhelp.SetActive(true);
			}
		}
		
	}
	
	void checkaspectratio()
	{
		// Screens 3:2 and narrower take this branch: 4:3 (1.333) and 3:2 (1.5) do, while 16:9
		// (1.778) does not.
		if(Camera.main.aspect <= 1.51f)
		{
			lowaspectratio = true;
			dichgay = 8.2f;
			size1_camera1.GetComponent<Camera>().orthographicSize = 1.13f;
			size1_camera2.GetComponent<Camera>().orthographicSize = 1.13f;
			size1_camera3.GetComponent<Camera>().orthographicSize = 1.13f;
			size1_camera4.GetComponent<Camera>().orthographicSize = 1.13f;
			size8_camera1.GetComponent<Camera>().orthographicSize = 9.0f;
			size8_camera2.GetComponent<Camera>().orthographicSize = 9.0f;
			size8_camera3.GetComponent<Camera>().orthographicSize = 9.0f;
		}
		else
		{
			lowaspectratio = false;
			dichgay = 7.6f;
		}
		// Called after the sizes and dichgay are set, in both branches.
		OfflineHelpStick.xulycamera();
	}
}
