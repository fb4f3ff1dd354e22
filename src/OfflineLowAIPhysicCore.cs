/*
 * Steps the ball simulation by 0.013 per fixed step while runflag is set. For each step it logs
 * every ball's position, rotation and in-game state.
 */
using UnityEngine;
using OfflineLowAIAssemblyCSharp;

public class OfflineLowAIPhysicCore : MonoBehaviour
{
	public static int balls_moving;
	public static bool runflag;
	public static BallStatLog[] balllog = new BallStatLog[1000];
	/// <summary>
	/// Index of the next frame entry among the 1000 preallocated logs.
	/// </summary>
	public static int count;
	
	void OnEnable()
	{
		UnityEngine.Time.fixedDeltaTime = (float)0.019;
		runflag = false;
		count = 0;
		// Starts at 1 so the first step after runflag is set runs; any other result from
		// proceed_dt ends the run.
		balls_moving = 1;
		for (int i = 0; i < balllog.Length; i++)
		{
			balllog[i] = new BallStatLog();
		}
	}
	

	void FixedUpdate()
	{
		if (runflag && balls_moving == 1)
		{
  			balls_moving = myProgram.proceed_dt(myProgram.balls, myProgram.walls, myProgram.outwalls, 0.013);
			if (balls_moving == 1 && count < balllog.Length)
			{
				for( int i=0; i <16; i++)
				{
					balllog[count].registerPosLog(i,myProgram.balls.ball[i].r,myProgram.balls.ball[i].outwallfirstcollision);
					balllog[count].registerRotateLog(i,myProgram.balls.ball[i].w);	
					balllog[count].registerIngame(i, myProgram.balls.ball[i].in_game);
				}
				count++;
			}
			else if (balls_moving != 1)
			{
				runflag = false;
			}
		}
	}
}
