using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// The cue's power slider in a match against the virtual user. On the player's turn a pull down
/// the slider shoots along the aim OfflineVirUserClientClickManager keeps; the virtual user's
/// shots come through shootAI. Either way the shot is handed to OfflineVirUserClientMoveBall (dx
/// .. cuey, then stickshot). The slider slides away on the virtual user's turn (movedownstick) and
/// back on the player's (moveupstick).
/// </summary>
public class OfflineVirUserStick : MonoBehaviour
{
	// Power caps by the cue's sucmanh 0..8, as in the other modes; power 1 sends the cue ball at 5 m/s.
	private static readonly float[] MAX_POWER = { 0.8f, 0.85f, 0.9f, 0.95f, 1f, 1.05f, 1.1f, 1.15f, 1.2f };

	// The slider, in the scene units vmath.get3Dposfrom2D gives: x 5.3..8.3, y -10..-1.
	private const float MAX_LEFT_Y = -10f;
	private const float MAX_RIGHT_Y = -1f;
	private const float MAX_UP_X = 5.3f;
	private const float MAX_DOWN_X = 8.3f;
	// A pull counts up to 6 units; the first 0.7 shoot nothing.
	private const float FIX_SIZE = 6f;
	private const float DEAD_PULL = 0.7f;
	private const float SLIDE_TIME = 0.5f;

	public static GameObject StickBg;
	/// <summary>A pull on the slider is going on.</summary>
	public static bool flag;
	/// <summary>A shot waits for OfflineVirUserClientMoveBall, which clears it as it plays it.</summary>
	public static bool stickshot;
	/// <summary>A shot is being taken and not yet handed over.</summary>
	public static bool sticksend;
	public static bool ismovedown, ismoveup, isindown, isinup;
	private static float slidestart;
	private float firsty, lasty;

	void Start()
	{
		StickBg = GameObject.Find("/Total/ForStick/StickBg");
		resetstick();
		stickshot = false;
	}

	/// <summary>
	/// Drops a pull under way and puts the slider back at rest, in view.
	/// </summary>
	public static void resetstick()
	{
		flag = false;
		sticksend = false;
		ismovedown = ismoveup = false;
		isinup = true;
		isindown = false;
		if (StickBg != null) {
			StickBg.SetActive(true);
		}
	}

	public static void movedownstick()
	{
		ismoveup = false;
		ismovedown = true;
		slidestart = Time.time;
	}

	public static void moveupstick()
	{
		ismovedown = false;
		ismoveup = true;
		slidestart = Time.time;
	}

	void Update()
	{
		if (ismovedown && Time.time - slidestart >= SLIDE_TIME) {
			ismovedown = false;
			isindown = true;
			isinup = false;
			StickBg.SetActive(false);
		}
		if (ismoveup && Time.time - slidestart >= SLIDE_TIME) {
			ismoveup = false;
			isinup = true;
			isindown = false;
			StickBg.SetActive(true);
		}
		if (!OfflineVirUserEightBallClientGamePlay.initflag || !OfflineVirUserEightBallTimeLine.initflag || OfflineVirUserClientMoveBall.shoted) {
			return;
		}
		if (!OfflineVirUserEightBallClientGamePlay.batmes || !OfflineVirUserEightBallClientGamePlay.player1 || !OfflineVirUserEightBallClientGamePlay.isnewshot) {
			flag = false;
			return;
		}
		// No pull while the slider is away, a pocket must be called, the cue ball is being moved
		// or the spin point is being set.
		if (isindown || ismovedown || OfflineVirUserEightBallClientGamePlay.isselecthole || OfflineVirUserHitPoint.sethitpoint != 0) {
			return;
		}
		int firstmove = OfflineVirUserEightBallMoveCueBall.firstmove;
		if (Input.GetMouseButtonDown(0) && !flag && firstmove != 2 && firstmove != 3 && firstmove != 6 && firstmove != 7) {
			Vector3 p = OfflineVirUserAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
			if (p.y >= MAX_LEFT_Y && p.y <= MAX_RIGHT_Y && p.x >= MAX_UP_X && p.x <= MAX_DOWN_X) {
				flag = true;
				firsty = lasty = p.y;
			}
			return;
		}
		if (!flag) {
			return;
		}
		if (Input.GetMouseButton(0)) {
			Vector3 p = OfflineVirUserAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
			// Sliding off the slider sideways drops the pull.
			if (p.x < MAX_UP_X || p.x > MAX_DOWN_X) {
				resetstick();
				return;
			}
			if (p.y <= firsty && firsty - p.y <= FIX_SIZE) {
				lasty = p.y;
			}
			return;
		}
		// Released: the pull beyond the dead zone, over the slider's width, times the cue's cap.
		flag = false;
		float pull = firsty - lasty;
		if (pull <= DEAD_PULL) {
			return;
		}
		float maxpower = loadMaxPower(ShareNetWork.player.table.you.idstick);
		float power = System.Math.Min((pull - DEAD_PULL) / MAX_UP_X * maxpower, maxpower);
		Shoot(OfflineVirUserClientClickManager.alpha, power, OfflineVirUserHitPoint.hitpoint_x, OfflineVirUserHitPoint.hitpoint_y);
	}

	/// <summary>
	/// The virtual user's shot along alpha with the given power (capped by its cue), struck at the
	/// centre of the cue ball.
	/// </summary>
	public static void shootAI(float alpha, float power)
	{
		float maxpower = loadMaxPower(ShareNetWork.player.table.sale.idstick);
		Shoot(alpha, System.Math.Min(power, maxpower), 0, 0);
	}

	/// <summary>
	/// Dropped once the turn's shot is gone, a second or less is left, the match is over or a
	/// pocket is still to be called. The cue ball leaves along (-sin alpha, cos alpha).
	/// </summary>
	static void Shoot(float alpha, float power, float hitx, float hity)
	{
		if (!OfflineVirUserEightBallClientGamePlay.isnewshot || OfflineVirUserEightBallTimeLine.timeRemaining <= 1 || OfflineVirUserEightBallClientGamePlay.isfinished || OfflineVirUserEightBallClientGamePlay.isselecthole || power <= 0.01f) {
			resetstick();
			return;
		}
		sticksend = true;
		OfflineVirUserEightBallClientGamePlay.setparabeforeshot();
		if (isinup || ismoveup) {
			movedownstick();
		}
		OfflineVirUserAssemblyCSharp.myVec cue = OfflineVirUserAssemblyCSharp.vmath.getCoreCorFromGame(OfflineVirUserEightBallClientGamePlay.cueballpos);
		OfflineVirUserClientMoveBall.dx = System.Math.Sin(alpha);
		OfflineVirUserClientMoveBall.dy = -System.Math.Cos(alpha);
		OfflineVirUserClientMoveBall.dz = 0;
		OfflineVirUserClientMoveBall.pw = power;
		OfflineVirUserClientMoveBall.hitx = hitx;
		OfflineVirUserClientMoveBall.hity = hity;
		OfflineVirUserClientMoveBall.cuex = cue.x;
		OfflineVirUserClientMoveBall.cuey = cue.y;
		OfflineVirUserListAudio.volume = System.Math.Min(1f, power);
		OfflineVirUserListAudio.numsound = 1;
		stickshot = true;
		sticksend = false;
	}

	static float loadMaxPower(int idstick)
	{
		if (ShareNetWork.arrStick != null) {
			for (int i = 0; i < ShareNetWork.arrStick.Count; i++) {
				if (ShareNetWork.arrStick[i].id == idstick) {
					return MAX_POWER[System.Math.Max(0, System.Math.Min(ShareNetWork.arrStick[i].sucmanh, MAX_POWER.Length - 1))];
				}
			}
		}
		return MAX_POWER[0];
	}
}
