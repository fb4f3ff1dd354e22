/*
 * Steps an online shot with AssemblyCSharp.myProgram, one fixed step of 0.013 s per FixedUpdate,
 * and logs every ball's place, spin and in-game state for ClientMoveBall to draw. ClientMoveBall
 * starts a run (count = t = 0, runflag, balls_moving = 1) right after PlayShot. count is the next
 * free log entry; t, the number of entries ClientMoveBall may draw, follows it after each step.
 * When a step reports no motion the run stops (runflag false, t == count): the shot is over and
 * ClientMoveBall reads the results. Both players step the same shot the same way, so they end
 * with the same table.
 */
using UnityEngine;
using AssemblyCSharp;

public class PhysicCore : MonoBehaviour
{
	public const double deltat = 0.013;

	public static int balls_moving;
	public static BallStatLog[] balllog = new BallStatLog[1000];
	public static bool runflag;
	public static int count;
	public static int t;

	void OnEnable ()
	{
		Time.fixedDeltaTime = 0.019f;
		runflag = false;
		count = 0;
		t = 0;
		balls_moving = 1;
		for (int i = 0; i < balllog.Length; i++) {
			balllog[i] = new BallStatLog ();
		}
	}

	void FixedUpdate ()
	{
		if (!runflag || balls_moving != 1 || myProgram.balls == null) {
			return;
		}
		balls_moving = myProgram.proceed_dt (myProgram.balls, myProgram.walls, myProgram.outwalls, deltat);
		// The last step is logged too (the balls at rest), so a shot always has a frame to draw.
		// The engine stops a shot within 990 steps, so the 1000 entries always suffice.
		if (count < balllog.Length) {
			for (int i = 0; i < 16; i++) {
				balllog[count].registerPosLog (i, myProgram.balls.ball[i].r, myProgram.balls.ball[i].outwallfirstcollision);
				balllog[count].registerRotateLog (i, myProgram.balls.ball[i].w);
				balllog[count].registerIngame (i, myProgram.balls.ball[i].in_game);
			}
			count++;
		}
		if (balls_moving != 1) {
			runflag = false;
		}
		t = count;
	}
}
