using System;
using System.Collections.Generic;
using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// Aiming in a match against the virtual user. On the player's turn a touch on the table turns the
/// aim (alpha, as vmath measures it: 0 up the table, growing towards -x) to the touched point. On
/// the virtual user's turn this is the computer player: it puts the cue ball where it has a shot
/// when it has it in hand, has its pocket called for the 8 (OfflineVirUserCallHoleAI), picks the
/// shot with OfflineVirUserEightBall.findgoodball, turns the aim there a step a frame (listaialpha)
/// and shoots through OfflineVirUserStick (AIwillshoot: a shot is planned, chodanh: it is aimed,
/// distance: its power).
/// </summary>
public class OfflineVirUserClientClickManager : MonoBehaviour
{
	private const int MAX_ANGLE_DIVIDE = 1800;
	/// <summary>Radius of the aiming circle round the cue ball, in scene units.</summary>
	public const float CUR_MAGNITUDE = 3f;
	private const float DBALL = 0.6858f;
	private const int AIM_STEPS = 15;

	public static float alpha;
	public static Vector3 corcueball3d;
	/// <summary>Set when the cue ball is back on the table after a shot; the aim is redrawn round it.</summary>
	public static bool firstendshot;
	/// <summary>The virtual user has the turn; its pocket is called at once (OfflineVirUserCallHoleAI).</summary>
	public static bool useraovuasangturn;
	public static bool AIwillshoot;
	public static bool chodanh;
	public static float distance = -1f;
	public static List<float> listaialpha = new List<float>();
	/// <summary>Turns the virtual user let run out; it then thinks no longer than half a second.</summary>
	public static int timmaycham;
	/// <summary>Where the virtual user tries the cue ball when it has it in hand (scene units).</summary>
	public static Vector3[] vitrichonlaidatbongcai = {
		new Vector3(1.25f, -7f, 0), new Vector3(-2f, -7f, 0), new Vector3(4.5f, -7f, 0),
		new Vector3(1.25f, -1f, 0), new Vector3(-2f, -1f, 0), new Vector3(4.5f, -1f, 0),
		new Vector3(1.25f, 5f, 0), new Vector3(-2f, 5f, 0), new Vector3(4.5f, 5f, 0),
	};

	private bool aiming;
	private bool aiturn, placed, called;
	private float turnstart, thinktime, aimdone;

	void OnEnable()
	{
		alpha = 0;
		firstendshot = useraovuasangturn = AIwillshoot = chodanh = false;
		distance = -1f;
		listaialpha.Clear();
		timmaycham = 0;
		aiming = aiturn = false;
	}

	/// <summary>
	/// Hides the aiming aids: the hand and the area for the cue ball.
	/// </summary>
	public static void setInvisibleAll()
	{
		OfflineVirUserEightBallMoveCueBall.setInvisibleAll();
	}

	void Update()
	{
		if (!OfflineVirUserEightBallClientGamePlay.initflag || !OfflineVirUserEightBallTimeLine.initflag || OfflineVirUserClientMoveBall.shoted) {
			return;
		}
		if (firstendshot) {
			firstendshot = false;
			OfflineVirUserAssemblyCSharp.vmath.setDirCue(alpha);
		}
		bool botturn = OfflineVirUserEightBallClientGamePlay.player2 && OfflineVirUserEightBallClientGamePlay.isnewshot && !OfflineVirUserEightBallClientGamePlay.isfinished;
		if (botturn && !aiturn) {
			beginAIturn();
		}
		aiturn = botturn;
		if (botturn) {
			playAI();
			return;
		}
		aim();
	}

	/// <summary>
	/// The player's touch on the table, but not on the cue's slider, on the cue ball they may move
	/// or while the cue ball is being moved or the spin point set.
	/// </summary>
	void aim()
	{
		int firstmove = OfflineVirUserEightBallMoveCueBall.firstmove;
		if (!OfflineVirUserEightBallClientGamePlay.player1 || !OfflineVirUserEightBallClientGamePlay.isnewshot || !OfflineVirUserEightBallClientGamePlay.batmes
			|| OfflineVirUserStick.flag || OfflineVirUserHitPoint.sethitpoint != 0 || firstmove == 2 || firstmove == 6) {
			aiming = false;
			return;
		}
		if (!Input.GetMouseButton(0)) {
			aiming = false;
			return;
		}
		Vector3 p = OfflineVirUserAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
		Vector3 cue = OfflineVirUserEightBallClientGamePlay.cueballpos;
		if (Input.GetMouseButtonDown(0)) {
			bool onslider = p.x >= 5.3f && p.x <= 8.3f && p.y >= -10f && p.y <= -1f;
			bool inhand = firstmove == 1 || firstmove == 4 || firstmove == 5 || firstmove == 8;
			bool oncue = inhand && Math.Sqrt((p.x - cue.x) * (p.x - cue.x) + (p.y - cue.y) * (p.y - cue.y)) <= 2 * DBALL;
			aiming = !onslider && !oncue;
		}
		if (aiming && (p.x != cue.x || p.y != cue.y)) {
			setalpha((float)Math.Atan2(-(p.x - cue.x), p.y - cue.y));
		}
	}

	static void setalpha(float a)
	{
		float twopi = 2 * (float)Math.PI;
		alpha = ((a % twopi) + twopi) % twopi;
		OfflineVirUserAssemblyCSharp.vmath.setDirCue(alpha);
	}

	void beginAIturn()
	{
		AIwillshoot = chodanh = false;
		distance = -1f;
		listaialpha.Clear();
		placed = called = false;
		turnstart = Time.time;
		thinktime = timmaycham > 0 ? 0.5f : UnityEngine.Random.Range(15, 31) / 10f;
	}

	void playAI()
	{
		if (!OfflineVirUserEightBallClientGamePlay.batmes || OfflineVirUserStick.sticksend || OfflineVirUserStick.stickshot) {
			return;
		}
		if (OfflineVirUserEightBallMoveCueBall.listmoveball.Count > 0 || Time.time - turnstart < thinktime) {
			return;
		}
		if (OfflineVirUserEightBallClientGamePlay.penalty && OfflineVirUserEightBallMoveCueBall.firstmove == 5 && !placed) {
			placed = true;
			placecueball();
			return;
		}
		// The 8 needs its pocket called before the shot.
		if (OfflineVirUserEightBallClientGamePlay.isselecthole) {
			if (!called) {
				called = true;
				OfflineVirUserCallHoleAI.AISelectHoleTime = Time.time;
			}
			return;
		}
		if (!AIwillshoot) {
			planshot();
			return;
		}
		if (listaialpha.Count > 0) {
			setalpha(listaialpha[0]);
			listaialpha.RemoveAt(0);
			if (listaialpha.Count == 0) {
				chodanh = true;
				aimdone = Time.time;
			}
			return;
		}
		if (chodanh && Time.time - aimdone > 0.4f) {
			float power = distance;
			chodanh = AIwillshoot = false;
			distance = -1f;
			OfflineVirUserStick.shootAI(alpha, power);
		}
	}

	/// <summary>
	/// With the cue ball in hand and no shot from where it lies, it is rolled to the first free spot
	/// of vitrichonlaidatbongcai that has one.
	/// </summary>
	void placecueball()
	{
		int col = OfflineVirUserEightBallClientGamePlay.getballcollection();
		Vector3 from = OfflineVirUserEightBallClientGamePlay.cueballpos;
		Vector3 dest;
		int aimindex, ball;
		if (OfflineVirUserEightBall.findgoodball(col, from, out dest, out aimindex, out ball) != -1) {
			return;
		}
		for (int i = 0; i < vitrichonlaidatbongcai.Length; i++) {
			Vector3 spot = vitrichonlaidatbongcai[i];
			if (!OfflineVirUserAssemblyCSharp.vmath.checkingametable(spot, OfflineVirUserClientMoveBall.Ball) || !freespot(spot)) {
				continue;
			}
			if (OfflineVirUserEightBall.findgoodball(col, spot, out dest, out aimindex, out ball) != -1) {
				for (int s = 1; s <= 10; s++) {
					OfflineVirUserEightBallMoveCueBall.listmoveball.Add(new Point2D(from.x + (spot.x - from.x) * s / 10f, from.y + (spot.y - from.y) * s / 10f));
				}
				return;
			}
		}
	}

	static bool freespot(Vector3 spot)
	{
		for (int i = 1; i < 16; i++) {
			if (OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].in_game != 0
				&& OfflineVirUserAssemblyCSharp.vmath.magnitude(OfflineVirUserAssemblyCSharp.vmath.getTableCorFromCore(OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].r), spot) < DBALL) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// The break goes hard into the rack. Otherwise the shot findgoodball finds, with the power to
	/// bring the ball to its pocket; with none, a firm full hit on the nearest ball it may play.
	/// A little error is added to the aim.
	/// </summary>
	void planshot()
	{
		Vector3 cue = OfflineVirUserEightBallClientGamePlay.cueballpos;
		cue.z = 0;
		int col = OfflineVirUserEightBallClientGamePlay.getballcollection();
		float target;
		float power;
		if (OfflineVirUserEightBallClientGamePlay.checkcophabong()) {
			int b = OfflineVirUserEightBall.findallballtobroke(-1);
			if (b == -1) {
				b = nearestball(cue, -1);
			}
			target = OfflineVirUserEightBall.getAnglefromcueballtodestball(cue, ballpos(b));
			power = 0.9f;
		} else {
			Vector3 dest;
			int aimindex, ball;
			target = OfflineVirUserEightBall.findgoodball(col, cue, out dest, out aimindex, out ball);
			if (target != -1) {
				Vector3 hole = OfflineVirUserEightBall.getaipos(aimindex);
				float tohole = OfflineVirUserEightBall.getanglefromballtohole(ballpos(ball), hole);
				power = potpower(Vector3.Distance(cue, dest) / 10f, Vector3.Distance(ballpos(ball), hole) / 10f, target - tohole);
			} else {
				int b = nearestball(cue, col);
				target = b == -1 ? alpha : OfflineVirUserEightBall.getAnglefromcueballtodestball(cue, ballpos(b));
				power = 0.6f;
			}
		}
		target += UnityEngine.Random.Range(-10, 11) / 1000f;
		float turn = target - alpha;
		while (turn > Math.PI) {
			turn -= 2 * (float)Math.PI;
		}
		while (turn < -Math.PI) {
			turn += 2 * (float)Math.PI;
		}
		listaialpha.Clear();
		for (int s = 1; s <= AIM_STEPS; s++) {
			listaialpha.Add(alpha + turn * s / AIM_STEPS);
		}
		distance = power;
		AIwillshoot = true;
	}

	static Vector3 ballpos(int i)
	{
		Vector3 p = OfflineVirUserAssemblyCSharp.vmath.getTableCorFromCore(OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].r);
		p.z = 0;
		return p;
	}

	/// <summary>
	/// The nearest ball on the table of collection col (numbered as findgoodball takes it) that the
	/// cue ball reaches straight without touching another, else the nearest one; -1 if none.
	/// </summary>
	static int nearestball(Vector3 cue, int col)
	{
		int best = -1;
		float bestd = float.MaxValue;
		for (int i = 1; i < 16; i++) {
			bool mine = col == -1 ? i != 8 : col == 0 ? i < 8 : col == 1 ? i > 8 : i == 8;
			if (!mine || OfflineVirUserAssemblyCSharp.myProgram.balls.ball[i].in_game == 0) {
				continue;
			}
			float d = Vector3.Distance(cue, ballpos(i));
			float a = OfflineVirUserEightBall.getAnglefromcueballtodestball(cue, ballpos(i));
			Vector3 contact = OfflineVirUserEightBall.getpointfromcueballtodestball(ballpos(i), a);
			if (!OfflineVirUserEightBall.checkcueballtodestballcollision(cue, OfflineVirUserEightBall.getphaptuyencueball(cue, a), contact, OfflineVirUserEightBall.getphaptuyendestball(contact, a), i)) {
				d += 1000f;
			}
			if (d < bestd) {
				bestd = d;
				best = i;
			}
		}
		return best;
	}

	/// <summary>
	/// Power (1 = 5 m/s) that brings the object ball to its pocket with a little speed left. A
	/// struck ball first slides, slowing by 1.962 m/s^2 until it rolls at 5/7 of its speed; rolling
	/// it slows by 0.15 m/s^2 plus 0.3 per second of its speed. The cue ball gives the object ball
	/// about cos(cut) of its speed.
	/// </summary>
	static float potpower(float cuetoball, float balltohole, float cut)
	{
		double transfer = 0.975 * Math.Max(Math.Cos(cut), 0.3);
		double lo = 0, hi = 6;
		for (int i = 0; i < 40; i++) {
			double v0 = (lo + hi) / 2;
			if (speedafter(transfer * speedafter(v0, cuetoball), balltohole + 0.05) < 0.35) {
				lo = v0;
			} else {
				hi = v0;
			}
		}
		return (float)Math.Max(0.15, Math.Min(1.0, hi / 5));
	}

	/// <summary>
	/// Speed of a ball struck at v0 (m/s) once it has run the given metres; 0 if it stops before.
	/// </summary>
	static double speedafter(double v0, double metres)
	{
		double slide = (v0 * v0 - 25.0 / 49 * v0 * v0) / (2 * 1.962);
		if (metres <= slide) {
			return Math.Sqrt(v0 * v0 - 2 * 1.962 * metres);
		}
		double left = rolldistance(5.0 / 7 * v0) - (metres - slide);
		if (left <= 0) {
			return 0;
		}
		double lo = 0, hi = 5.0 / 7 * v0;
		for (int i = 0; i < 40; i++) {
			double mid = (lo + hi) / 2;
			if (rolldistance(mid) < left) {
				lo = mid;
			} else {
				hi = mid;
			}
		}
		return hi;
	}

	/// <summary>
	/// How far a rolling ball runs from speed v: v/0.3 - (5/3) ln(1 + 2v) metres.
	/// </summary>
	static double rolldistance(double v)
	{
		return v / 0.3 - 5.0 / 3 * Math.Log(1 + 2 * v);
	}
}
