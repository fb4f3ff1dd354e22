using System;
using UnityEngine;
using OfflineAssemblyCSharp;

/// <summary>
/// Aiming on the two-player table. While a finger is held on the table (not on the cue-power
/// strip, the spin picker or the cue ball in hand), the shot line turns about the cue ball to point
/// at the finger, so the farther from the cue ball the finer the turn. The table cue lies on that
/// line behind the cue ball. MoveBeforeHit plays the cue's stroke; at stage 2 OfflineStick hands
/// the shot to the table.
/// </summary>
public class OfflineClientClickManager : MonoBehaviour {
	public const int MAX_ANGLE_DIVIDE = 1800;
	// Radius of the aiming circle round the cue ball (vmath.initPointInCircle).
	public static float CUR_MAGNITUDE = 2f;
	// Shot angle in radians: 0 sends the cue ball up the table (+y), larger turns anticlockwise
	// (vmath.dirShot). The cue is drawn at alphaforcuestick.
	public static float alpha;
	public static float alphaforcuestick;
	public static GameObject cuestick;
	public static Vector3 fixpointforcuestick;
	public static Vector3 corcueball3d;
	public static Vector3 downtouchstick;
	public static Vector3 uptouchstick;
	public static bool veguideline;
	// Set when the cue ball has a new place: the cue is laid beside it when the next shot opens.
	public static bool firstendshot;
	// 0 no stroke, 1 the cue is striking, 2 the stroke is over.
	public static int ismovebeforehit;

	private const float CUE_REST = 7.2f;
	private const float CUE_HIT = 6.6f;
	private const float STROKE_TIME = 0.3f;
	// A finger nearer the cue ball than this gives no direction.
	private const float MIN_AIM = 0.5f;
	private static float stroketime;
	private bool aiming;

	void Start () {
		cuestick = GameObject.Find ("/Total/PelroDexObjectsForPlay/CueStick");
		alpha = alphaforcuestick = 0;
		ismovebeforehit = 0;
		veguideline = false;
		firstendshot = true;
		aiming = false;
	}

	public static void MoveBeforeHit (float alphain) {
		alpha = alphaforcuestick = alphain;
		fixpointforcuestick = OfflineEightBallClientGamePlay.cueballpos;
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
		if (!OfflineEightBallClientGamePlay.initflag) {
			return;
		}
		if (firstendshot && OfflineEightBallClientGamePlay.isnewshot) {
			firstendshot = false;
			fixpointforcuestick = OfflineEightBallClientGamePlay.cueballpos;
			cuestick.SetActive (true);
			placecuestick (CUE_REST);
		}
		// Scripts earlier in the frame have already taken a press meant for them.
		if (!OfflineEightBallClientGamePlay.batmes || !OfflineEightBallClientGamePlay.isnewshot || OfflineEightBallClientGamePlay.isfinished
		    || OfflineStick.flag || OfflineHitPoint.sethitpoint != 0
		    || OfflineEightBallMoveCueBall.firstmove == 2 || OfflineEightBallMoveCueBall.firstmove == 6) {
			aiming = false;
			return;
		}
		if (Input.GetMouseButtonDown (0)) {
			aiming = true;
		}
		if (!Input.GetMouseButton (0)) {
			aiming = false;
			return;
		}
		if (aiming) {
			Vector3 finger = vmath.get3Dposfrom2D (Input.mousePosition);
			Vector3 c = OfflineEightBallClientGamePlay.cueballpos;
			float ax = finger.x - c.x, ay = finger.y - c.y;
			if (Math.Sqrt (ax * ax + ay * ay) > MIN_AIM) {
				alpha = alphaforcuestick = (float)Math.Atan2 (-ax, ay);
				vmath.initPointInCircle (MAX_ANGLE_DIVIDE, CUR_MAGNITUDE, c.x, c.y, alpha);
				fixpointforcuestick = c;
				placecuestick (CUE_REST);
			}
		}
	}

	// The same placement OfflineStick uses: radius behind fixpointforcuestick, opposite the shot.
	private static void placecuestick (float radius) {
		if (cuestick == null) {
			return;
		}
		cuestick.transform.position = new Vector3 (fixpointforcuestick.x + radius * (float)Math.Sin (alphaforcuestick),
		                                           fixpointforcuestick.y - radius * (float)Math.Cos (alphaforcuestick), -1);
		cuestick.transform.localEulerAngles = new Vector3 (0, 0, alphaforcuestick * 180f / (float)Math.PI);
	}
}
