using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using UnityPluginForWindowsPhone;

/// <summary>
/// Aiming in an online match. On the local player's turn a touch on the table (outside the power
/// stick and away from the cue ball) turns the aim towards the touch: alpha is the shot angle
/// vmath.dirShot reads, 0 straight up the table, growing anticlockwise. The cue lies behind the cue
/// ball along the aim and the guide shows where the cue ball first meets an object ball
/// (ClientMoveBall.pointfound / ballfound) or, when it meets none, the end of the guide
/// (pointnotfound). Before a shot is played the cue strikes: ismovebeforehit 1 (the opponent's shot,
/// started by MoveBeforeHit) or 100 (our own, started by Stick), then 2 once the cue has reached
/// the ball, which lets Stick play the shot; 0 is idle.
/// </summary>
public class ClientClickManager : MonoBehaviour
{
	public const int MAX_ANGLE_DIVIDE = 1800;
	private const float DBALL = 0.6858f;
	// The power stick's area in world units, where a touch belongs to Stick.
	private const float STICK_LEFT_Y = -10f, STICK_RIGHT_Y = -1f, STICK_UP_X = 5.3f, STICK_DOWN_X = 8.3f;
	// How far the cue moves towards the ball per frame while striking.
	private const float STRIKE_STEP = 0.35f;

	public static GameObject cuestick;
	public static GameObject guideline;
	public static GameObject guideball;
	public static float alpha;
	public static double alphaforcuestick;
	/// <summary>Radius of the aiming circle around the cue ball (vmath.initPointInCircle).</summary>
	public static float CUR_MAGNITUDE = 2f;
	public static float posforcuestickmovebeforehit;
	public static int ismovebeforehit;
	public static bool veguideline;
	public static bool showguideline = true;
	public static Vector3 corcueball3d, downtouchstick, uptouchstick, fixpointforcuestick;
	public static List<double> listalphaprocess = new List<double> ();
	public static readonly Vector3 hidepos = new Vector3 (10f, 10f, 10f);

	public GameObject maincamera;
	public GameObject cuestickcamera;

	void OnEnable ()
	{
		resetstaticvar ();
		cuestick = GameObject.Find ("/Total/OnlyStick/CueStick");
		guideline = GameObject.Find ("/Total/PelroDexObjectsForPlay/Guide/GuideLine");
		guideball = GameObject.Find ("/Total/PelroDexObjectsForPlay/Guide/GuideBall");
		setInVisibleAll ();
	}

	public static void resetstaticvar ()
	{
		alpha = 0f;
		alphaforcuestick = 0;
		ismovebeforehit = 0;
		posforcuestickmovebeforehit = 0f;
		veguideline = false;
		showguideline = true;
		listalphaprocess.Clear ();
	}

	/// <summary>
	/// The opponent's shot came: the cue turns to its angle and strikes; Stick plays the shot when
	/// ismovebeforehit reaches 2.
	/// </summary>
	public static void MoveBeforeHit (float alphain)
	{
		alpha = alphain;
		alphaforcuestick = alphain;
		fixpointforcuestick = ClientMoveBall.Ball[0].transform.position;
		posforcuestickmovebeforehit = LoadingControl.dichgay + 1.4f;
		ismovebeforehit = 1;
		if (cuestick != null) {
			cuestick.SetActive (true);
		}
	}

	/// <summary>
	/// Puts the guide out of sight; the cue ball position it was drawn from is kept.
	/// </summary>
	public static void resetposforguideline ()
	{
		if (guideline != null) {
			guideline.transform.position = hidepos;
		}
		if (guideball != null) {
			guideball.transform.position = hidepos;
		}
	}

	public static void setInVisibleAll ()
	{
		resetposforguideline ();
		if (guideline != null) {
			guideline.SetActive (false);
		}
		if (guideball != null) {
			guideball.SetActive (false);
		}
		if (cuestick != null && ismovebeforehit == 0) {
			cuestick.SetActive (false);
		}
	}

	void Update ()
	{
		if (!EightBallClientGamePlay.initflag) {
			return;
		}
		if (ismovebeforehit == 1 || ismovebeforehit == 100) {
			strike ();
			return;
		}
		if (veguideline) {
			// A short tap on the power stick shows or hides the guide.
			veguideline = false;
			showguideline = !showguideline;
		}
		if (!canaim ()) {
			if (cuestick != null && cuestick.activeInHierarchy && ismovebeforehit == 0 && !Stick.flag) {
				setInVisibleAll ();
			}
			return;
		}
		if (Input.GetMouseButton (0)) {
			Vector3 p = vmath.get3Dposfrom2D (Input.mousePosition);
			Vector3 c = ClientMoveBall.Ball[0].transform.position;
			bool onstick = p.x >= STICK_UP_X && p.x <= STICK_DOWN_X && p.y >= STICK_LEFT_Y && p.y <= STICK_RIGHT_Y;
			bool oncueball = Math.Sqrt ((p.x - c.x) * (p.x - c.x) + (p.y - c.y) * (p.y - c.y)) <= 2 * DBALL;
			bool ballinhand = EightBallMoveCueBall.firstmove == 1 || EightBallMoveCueBall.firstmove == 4
				|| EightBallMoveCueBall.firstmove == 5 || EightBallMoveCueBall.firstmove == 8;
			if (!onstick && !(oncueball && ballinhand) && (p.x != c.x || p.y != c.y)) {
				alpha = (float)Math.Atan2 (-(p.x - c.x), p.y - c.y);
			}
		}
		drawaim ();
	}

	// Our turn, nothing else going on: no shot under way, no pocket to call, no cue ball or spin
	// being set, no dialog open.
	private static bool canaim ()
	{
		return EightBallClientGamePlay.isshootable && EightBallClientGamePlay.isnewshot && EightBallClientGamePlay.batmes
			&& !EightBallClientGamePlay.isselecthole && !EightBallClientGamePlay.isfinished
			&& !ClientMoveBall.shoted && !ClientMoveBall.shotdeal && !Stick.stickshot && !Stick.sticksend
			&& HitPoint.sethitpoint == 0 && EightBallMoveCueBall.firstmove != 2 && EightBallMoveCueBall.firstmove != 6;
	}

	// The cue behind the cue ball along the aim, and the guide.
	private void drawaim ()
	{
		Vector3 c = ClientMoveBall.Ball[0].transform.position;
		corcueball3d = c;
		fixpointforcuestick = c;
		alphaforcuestick = alpha;
		vmath.initPointInCircle (MAX_ANGLE_DIVIDE, CUR_MAGNITUDE, c.x, c.y, alpha);
		if (cuestick != null) {
			if (!cuestick.activeInHierarchy) {
				cuestick.SetActive (true);
			}
			if (!Stick.flag) {
				placecue (LoadingControl.dichgay);
			}
		}
		findguide (c, vmath.dirShot ());
		if (guideline == null || guideball == null) {
			return;
		}
		bool show = showguideline && guideallowed ();
		guideline.SetActive (show);
		guideball.SetActive (show && ClientMoveBall.ballfound.z >= 0);
		if (show) {
			guideline.transform.position = new Vector3 ((c.x + ClientMoveBall.pointdirdes.x) / 2, (c.y + ClientMoveBall.pointdirdes.y) / 2, -1f);
			guideline.transform.localEulerAngles = new Vector3 (0f, 0f, (float)(alpha * 180 / Math.PI));
			guideball.transform.position = new Vector3 (ClientMoveBall.pointfound.x, ClientMoveBall.pointfound.y, -1f);
		}
	}

	// Rooms 5 and 6 and tournaments 3 and 4 play without the guide.
	private static bool guideallowed ()
	{
		int tour = ShareNetWork.player.tourId;
		return tour < 0 ? EightBallClientGamePlay.tourid != 5 && EightBallClientGamePlay.tourid != 6 : tour < 3;
	}

	/// <summary>
	/// pointsource: the cue ball; ballfound: the first object ball on the way (its number in z, -1
	/// when none);
	/// pointfound: the cue ball's centre when it touches that ball; pointnotfound: where the guide
	/// ends when no ball is met (CUR_MAGNITUDE on); pointdirdes: the end the guide line is drawn to.
	/// </summary>
	public static void findguide (Vector3 c, Vector3 dir)
	{
		ClientMoveBall.pointsource = c;
		ClientMoveBall.pointnotfound = new Vector3 (c.x + CUR_MAGNITUDE * dir.x, c.y + CUR_MAGNITUDE * dir.y, 0f);
		ClientMoveBall.ballfound = new Vector3 (0f, 0f, -1f);
		ClientMoveBall.pointdirdes = ClientMoveBall.pointnotfound;
		double best = double.MaxValue;
		for (int i = 1; i < 16; i++) {
			if (myProgram.balls == null || myProgram.balls.ball[i].in_game == 0) {
				continue;
			}
			Vector3 b = ClientMoveBall.Ball[i].transform.position;
			double along = (b.x - c.x) * dir.x + (b.y - c.y) * dir.y;
			if (along <= 0) {
				continue;
			}
			double side2 = (b.x - c.x) * (b.x - c.x) + (b.y - c.y) * (b.y - c.y) - along * along;
			if (side2 >= DBALL * DBALL) {
				continue;
			}
			double d = along - Math.Sqrt (DBALL * DBALL - side2);
			if (d < best) {
				best = d;
				ClientMoveBall.ballfound = new Vector3 (b.x, b.y, i);
			}
		}
		if (best < double.MaxValue) {
			ClientMoveBall.pointfound = new Vector3 (c.x + (float)best * dir.x, c.y + (float)best * dir.y, 0f);
			ClientMoveBall.pointdirdes = ClientMoveBall.pointfound;
		}
	}

	// The cue moves towards the ball, then the shot may be played.
	private void strike ()
	{
		posforcuestickmovebeforehit -= STRIKE_STEP;
		if (cuestick != null) {
			placecue (Math.Max (posforcuestickmovebeforehit, LoadingControl.dichgay));
		}
		if (posforcuestickmovebeforehit <= LoadingControl.dichgay) {
			ismovebeforehit = 2;
			if (cuestick != null) {
				cuestick.SetActive (false);
			}
		}
	}

	// As Stick places it while the power is pulled: pextra back from the cue ball along the aim,
	// seen through the cue's own camera.
	private void placecue (float pextra)
	{
		Vector3 p = new Vector3 (fixpointforcuestick.x - pextra * (float)Math.Sin (alphaforcuestick + vmath.M_PI),
			fixpointforcuestick.y + pextra * (float)Math.Cos (alphaforcuestick + vmath.M_PI), -1f);
		Vector3 s = maincamera.GetComponent<Camera> ().WorldToScreenPoint (p);
		cuestick.transform.position = cuestickcamera.GetComponent<Camera> ().ScreenToWorldPoint (s);
		cuestick.transform.localEulerAngles = new Vector3 (0f, 0f, (float)(alphaforcuestick * 180 / Math.PI));
	}
}
