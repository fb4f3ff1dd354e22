/*
 * Steps the offline ball simulation in fixed ticks and records each step. While runflag is set and
 * the previous step reported motion, FixedUpdate advances myProgram's balls by deltat. If they are
 * still moving, it stores every ball's position, first outer-wall collision, spin and in-game
 * state into the next balllog entry. When a step reports no motion the run stops, leaving
 * balllog[0..count-1] as the recorded frames.
 */
using UnityEngine;
using OfflineAssemblyCSharp;

public class OfflinePhysicCore : MonoBehaviour
{

    public GameObject go;
    public float dtime;
    public bool cochay;

    public static int balls_moving;
    public static BallStatLog[] balllog = new BallStatLog[1000];
    public static bool runflag;
    public static int count;
    public static double max;
    public static double deltat;

    public static string str;

    /// <summary>
    /// Allocates a fresh set of 1000 log entries on every enable and resets count, so earlier
    /// recordings are discarded. balls_moving starts at 1 so the first run is allowed to step.
    /// </summary>
    void OnEnable()
    {
        str = string.Empty;
        
        Time.fixedDeltaTime = 0.019f;
        deltat = 0.013;
        runflag = false;
        count = 0;
        balls_moving = 1;
        for (int i = 0; i < balllog.Length; i++)
        {
            balllog[i] = new BallStatLog();
        }
    }

    // FixedUpdate is called at a fixed time interval
    void FixedUpdate()
    {
        
        
        if (runflag == true && balls_moving == 1)
        {
            // proceed_dt returns 1 while balls still move; any other value ends the run below, and
            // that last step is not logged.
            balls_moving = myProgram.proceed_dt(myProgram.balls, myProgram.walls, myProgram.outwalls, deltat);
            
            
            cochay = true;
            if (balls_moving == 1 && count < balllog.Length)
            {
                for (int i = 0; i < 16; i++)
                {
                    balllog[count].registerPosLog(i, myProgram.balls.ball[i].r, myProgram.balls.ball[i].outwallfirstcollision);
                    balllog[count].registerRotateLog(i, myProgram.balls.ball[i].w);
                    balllog[count].registerIngame(i, myProgram.balls.ball[i].in_game);
                }
                count = count + 1;
            }
            else if (balls_moving != 1)
            {
                runflag = false;
            }
        }
       
    }
}
