using System;
using UnityEngine;
using OfflineHelpAssemblyCSharp;
using UnityPluginForWindowsPhone;

/// <summary>
/// Aiming in the tutorial, and the tutorial's steps that answer the player's touches. Once the cue
/// ball is shown (OfflineHelpControl.numhelp 0), a finger held anywhere but on the cue-power strip
/// turns the shot line about the cue ball to point at the finger. At step 2 ("the farther from the
/// cue ball, the slower the line turns") a finger far from the cue ball opens step 3, the target
/// ball. From then on the hint follows the aim: on the 8 it asks for the cue-power strip, off it
/// it asks to turn the line onto the 8. After a missed shot the table is set again and the next
/// try opens.
/// </summary>
public class OfflineHelpClientClickManager : MonoBehaviour {
	public const int MAX_ANGLE_DIVIDE = 1800;
	// Radius of the aiming circle round the cue ball (vmath.initPointInCircle); a finger beyond
	// twice this is far from the cue ball.
	public static float CUR_MAGNITUDE = 2f;
	// Shot angle in radians: 0 sends the cue ball up the table (+y), larger turns anticlockwise
	// (vmath.dirShot). The cue is drawn at alphaforcuestick.
	public static float alpha;
	public static float alphaforcuestick;
	public static GameObject cuestick;
	public static Vector3 fixpointforcuestick;
	// Set when a shot starts: the next try opens once the table is set again.
	public static bool firstendshot;
	public static bool isneedhientextdadanhbong;
	// 0 no stroke, 1 the cue is striking, 2 the stroke is over.
	public static int ismovebeforehit;

	private const float CUE_REST = 7.2f;
	private const float CUE_HIT = 6.6f;
	private const float STROKE_TIME = 0.3f;
	private const float MIN_AIM = 0.5f;
	// Two ball radii in table units: the line passes this near the 8's centre when it hits it.
	private const float HIT_WIDTH = 0.6858f;
	private static float stroketime;
	private bool aiming;
	private bool aimon8;
	private GameObject tvhelp;

	void Start () {
		// The tutorial's cue and hint label (OfflineHelpControl shows them at step 0).
		cuestick = GameObject.Find ("stick");
		tvhelp = GameObject.Find ("tvhelp");
		resetstaticvar ();
		aiming = aimon8 = false;
	}

	public static void resetstaticvar () {
		alpha = alphaforcuestick = 0;
		ismovebeforehit = 0;
		firstendshot = false;
		isneedhientextdadanhbong = false;
	}

	public static void resetposforguideline () {
		alpha = alphaforcuestick = 0;
		vmath.initPointInCircle (MAX_ANGLE_DIVIDE, CUR_MAGNITUDE, OfflineHelpEightBallClientGamePlay.cueballpos.x,
		                         OfflineHelpEightBallClientGamePlay.cueballpos.y, alpha);
	}

	public static void MoveBeforeHit (float alphain) {
		alpha = alphaforcuestick = alphain;
		stroketime = Time.time;
		ismovebeforehit = 1;
	}

	void Update () {
		if (ismovebeforehit == 1) {
			float t = (Time.time - stroketime) / STROKE_TIME;
			if (t >= 1f) {
				t = 1f;
				ismovebeforehit = 2;
			}
			placecuestick (CUE_REST + (CUE_HIT - CUE_REST) * t);
		}
		if (!OfflineHelpEightBallClientGamePlay.initflag) {
			return;
		}
		if (isneedhientextdadanhbong) {
			isneedhientextdadanhbong = false;
			aimon8 = false;
			tvhelp.GetComponent<UILabel> ().text = VN.banvuathuchiendanh;
		}
		// OfflineHelpClientMoveBall has put the cue ball and the 8 back after a miss.
		if (firstendshot && !OfflineHelpEightBallClientGamePlay.iswaitingaftershot && !OfflineHelpClientMoveBall.shoted) {
			firstendshot = false;
			OfflineHelpEightBallClientGamePlay.cueballpos = OfflineHelpClientMoveBall.Ball[0].transform.position;
			fixpointforcuestick = OfflineHelpEightBallClientGamePlay.cueballpos;
			cuestick.SetActive (true);
			placecuestick (CUE_REST);
			checkaimon8 ();
			if (!aimon8) {
				tvhelp.GetComponent<UILabel> ().text = VN.dichuyenduongdan;
			}
			OfflineHelpEightBallClientGamePlay.isnewshot = true;
		}
		if (OfflineHelpControl.numhelp < 0 || !OfflineHelpEightBallClientGamePlay.isnewshot || OfflineHelpEightBallClientGamePlay.isfinished
		    || OfflineHelpStick.flag) {
			aiming = false;
			return;
		}
		if (Input.GetMouseButtonDown (0)) {
			aiming = true;
			if (!OfflineHelpControl.isfirsthelp) {
				OfflineHelpControl.isneeddisablehand = true;
			}
		}
		if (!Input.GetMouseButton (0)) {
			aiming = false;
			return;
		}
		if (aiming) {
			Vector3 finger = vmath.get3Dposfrom2D (Input.mousePosition);
			Vector3 c = OfflineHelpEightBallClientGamePlay.cueballpos;
			float ax = finger.x - c.x, ay = finger.y - c.y;
			float far = (float)Math.Sqrt (ax * ax + ay * ay);
			if (far > MIN_AIM) {
				alpha = alphaforcuestick = (float)Math.Atan2 (-ax, ay);
				vmath.initPointInCircle (MAX_ANGLE_DIVIDE, CUR_MAGNITUDE, c.x, c.y, alpha);
				fixpointforcuestick = c;
				placecuestick (CUE_REST);
				if (OfflineHelpControl.numhelp == 2 && far > 2 * CUR_MAGNITUDE) {
					OfflineHelpControl.ishelpguidelinelong = true;
				}
				checkaimon8 ();
			}
		}
	}

	// Once the 8 is on the table, the hint follows whether the shot line runs into it.
	private void checkaimon8 () {
		if (!OfflineHelpControl.isduocdanhbong8) {
			return;
		}
		Vector3 c = OfflineHelpEightBallClientGamePlay.cueballpos;
		Vector3 b = OfflineHelpClientMoveBall.Ball[8].transform.position;
		float dx = -(float)Math.Sin (alpha), dy = (float)Math.Cos (alpha);
		float along = (b.x - c.x) * dx + (b.y - c.y) * dy;
		float across = Math.Abs ((b.x - c.x) * dy - (b.y - c.y) * dx);
		bool on8 = along > 0 && across < HIT_WIDTH;
		if (on8 && !aimon8) {
			OfflineHelpControl.isneedenabletroll = true;
			tvhelp.GetComponent<UILabel> ().text = VN.keogayduluc;
		} else if (!on8 && aimon8) {
			OfflineHelpControl.isneeddisabletroll = true;
			tvhelp.GetComponent<UILabel> ().text = VN.dichuyenduongdan;
		}
		aimon8 = on8;
	}

	// The same placement OfflineHelpStick uses: radius behind fixpointforcuestick, opposite the shot.
	private static void placecuestick (float radius) {
		if (cuestick == null) {
			return;
		}
		cuestick.transform.position = new Vector3 (fixpointforcuestick.x + radius * (float)Math.Sin (alphaforcuestick),
		                                           fixpointforcuestick.y - radius * (float)Math.Cos (alphaforcuestick), -1);
		cuestick.transform.localEulerAngles = new Vector3 (0, 0, alphaforcuestick * 180f / (float)Math.PI);
	}
}
