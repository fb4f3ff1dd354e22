/*
 * Steps the ball physics of a shot against the virtual user (the one engine under this mode's
 * name), one step of 0.013 per fixed update while runflag is set, and logs every ball's place, spin
 * and in-game state after each step, the last one included. t counts the logged steps that may be
 * drawn; OfflineVirUserClientMoveBall draws up to t and ends the shot once runflag is off and
 * every step is drawn.
 */
using UnityEngine;
using AssemblyCSharp;

public class OfflineVirUserPhysicCore : MonoBehaviour
{
	public static int balls_moving;
	public static bool runflag;
	public static BallStatLog[] balllog = new BallStatLog[1000];
	public static int count;
	public static int t;

	void OnEnable()
	{
		runflag = false;
		count = 0;
		t = 0;
		balls_moving = 1;
		for (int i = 0; i < balllog.Length; i++)
		{
			balllog[i] = new BallStatLog();
		}
	}

	void FixedUpdate()
	{
		if (!runflag || balls_moving != 1 || count < 0)
		{
			return;
		}
		balls_moving = OfflineVirUserAssemblyCSharp.myProgram.proceed_dt(myProgram.balls, myProgram.walls, myProgram.outwalls, 0.013);
		for (int i = 0; i < 16; i++)
		{
			balllog[count].registerPosLog(i, myProgram.balls.ball[i].r, myProgram.balls.ball[i].outwallfirstcollision);
			balllog[count].registerRotateLog(i, myProgram.balls.ball[i].w);
			balllog[count].registerIngame(i, myProgram.balls.ball[i].in_game);
		}
		count++;
		t = count;
		// The engine stops a shot by its 990th step, so the log never runs out.
		if (balls_moving != 1 || count >= balllog.Length)
		{
			runflag = false;
		}
	}
}
