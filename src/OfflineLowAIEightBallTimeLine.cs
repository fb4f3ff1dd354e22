/*
 * Runs a per-turn countdown bar for whichever of player1 or player2 is set, driven by Unity
 * InvokeRepeating ticks. Update waits until OfflineLowAIControl and
 * OfflineLowAIEightBallClientGamePlay both report they are initialised, runs reStart once, and
 * then reacts to the shared resettimeline and setclienttimeline flags. Each tick lowers the shared
 * timeRemaining and redraws the active slider. Reaching 0 stops the ticks and lowers the stick,
 * and unless a shot is already under way it records a timed-out turn in
 * OfflineLowAIEightBallClientGamePlay.
 */
using UnityEngine;

public class OfflineLowAIEightBallTimeLine : MonoBehaviour 
{		
	/// <summary>
	/// Seconds per turn; at MAX_DRAW ticks per second a turn holds 30 * 5 = 150 ticks.
	/// </summary>
	public readonly float MAX_TIME = 30f;
	public readonly float MAX_DRAW = 5;
				
	/// <summary>
	/// Delay before the first tick, in seconds; the tick period is BEGIN_TIME / MAX_DRAW = 0.2 s.
	/// </summary>
	public const float BEGIN_TIME = 1f;
	public  static float timeRemaining = 0;

    public GameObject timelineslaveplayer;
    public GameObject timelinemasterplayer;

    public static bool resettimeline = false;
    public static bool setclienttimeline = false;
    public static bool newtimeline = false;
    public static bool newclienttimeline = false;

    public static int hostplayer = 0;
    public static bool init = false;
    public static bool initflag = false;
    public static bool hasendtimeline = false;

    /// <summary>
    /// 1 while the master countdown runs, 2 for the slave countdown, 0 when stopped.
    /// </summary>
    public static int invokenum = 0;
    float checklownetwork = 0;
    float checklownetwork2 = 0;

	// Use this for initialization
	void Start () 
	{
        initflag = false;        
	}

    private void reStart()
    {
        this.resetalltimeline();

        OfflineLowAIEightBallTimeLine.timeRemaining = MAX_DRAW * MAX_TIME;

        timelinemasterplayer.GetComponent<UISlider>().value = 0;
        timelineslaveplayer.GetComponent<UISlider>().value = 0;
        OfflineLowAIEightBallTimeLine.resettimeline = false;
        // Raising setclienttimeline makes the next Update start the countdown for the current
        // player.
        OfflineLowAIEightBallTimeLine.setclienttimeline = true;
        OfflineLowAIEightBallTimeLine.hasendtimeline = false;
        OfflineLowAIEightBallTimeLine.invokenum = 0;
        checklownetwork = -100f;
        OfflineLowAIEightBallTimeLine.init = true;
    }

    /// <summary>
    /// Clears the static state, including initflag, so that Update again waits for initialisation
    /// and then runs reStart.
    /// </summary>
    public static void resetstaticvar()
    {
        OfflineLowAIEightBallTimeLine.timeRemaining = -1;
        OfflineLowAIEightBallTimeLine.resettimeline = OfflineLowAIEightBallTimeLine.setclienttimeline = false;
        OfflineLowAIEightBallTimeLine.hostplayer = 0;
        OfflineLowAIEightBallTimeLine.init = OfflineLowAIEightBallTimeLine.initflag = false;
        OfflineLowAIEightBallTimeLine.hasendtimeline = false;
        OfflineLowAIEightBallTimeLine.invokenum = 0;
    }

	// Update is called once per frame
	void Update () 
	{
        if (!OfflineLowAIEightBallTimeLine.initflag)
        {
            if (OfflineLowAIControl.initcontrol && OfflineLowAIEightBallClientGamePlay.initflag)
            {
                reStart();
                OfflineLowAIEightBallTimeLine.initflag = true;
            }
            else
            {
                return;
            }
        }

        if (OfflineLowAIEightBallTimeLine.resettimeline)
        {
            this.resetalltimeline();
            OfflineLowAIEightBallTimeLine.resettimeline = false;
        }

        // Starting a countdown clears hasendtimeline. The flag is lowered here so InvokeRepeating
        // is registered only once per request.
        if (OfflineLowAIEightBallTimeLine.setclienttimeline)
        {
            OfflineLowAIEightBallTimeLine.hasendtimeline = false;
            this.settimelineforClientPlayer();
            OfflineLowAIEightBallTimeLine.setclienttimeline = false;
        }
	}

	void decreaseTimeRemainingforSlavePlayer() 
	{		
		OfflineLowAIEightBallTimeLine.timeRemaining--;
		// The slider fill is timeRemaining / 150; for example, 75 ticks left gives 0.5.
		timelineslaveplayer.GetComponent<UISlider> ().value =  1.0f/(MAX_DRAW * MAX_TIME) * timeRemaining;
		// At 25 ticks, 5 seconds before the end, a sound request is set through
		// OfflineLowAIListAudio.
		if (OfflineLowAIEightBallTimeLine.timeRemaining == 25)
		{
			OfflineLowAIListAudio.volume = 1.0f;
			OfflineLowAIListAudio.numsound = 3;
		}
		if (OfflineLowAIEightBallTimeLine.timeRemaining == 0)
		{
			this.timeElapsed ();
		}
	}

    /// <summary>
    /// Same as the slave handler, but drives the master slider.
    /// </summary>
    void decreaseTimeRemainingforMasterPlayer()
    {
        OfflineLowAIEightBallTimeLine.timeRemaining--;
        timelinemasterplayer.GetComponent<UISlider>().value = 1.0f / (MAX_DRAW * MAX_TIME) * timeRemaining;

        if (OfflineLowAIEightBallTimeLine.timeRemaining == 25)
        {
            OfflineLowAIListAudio.volume = 1.0f;
            OfflineLowAIListAudio.numsound = 3;
        }

        if (OfflineLowAIEightBallTimeLine.timeRemaining == 0)
		{
			this.timeElapsed ();
		} 
    }

	void resettimeRemaining()
	{
        OfflineLowAIEightBallTimeLine.timeRemaining = MAX_DRAW * MAX_TIME;
    }

    /// <summary>
    /// CancelInvoke stops the countdown so it cannot reach 0 again; the stick is reset, and lowered
    /// if it was raised or rising.
    /// </summary>
    void timeElapsed() 
    {
        OfflineLowAIStick.resetstick();

        if (OfflineLowAIStick.isinup || OfflineLowAIStick.ismoveup)
        {
            OfflineLowAIStick.ismoveup = false;
            OfflineLowAIStick.movedownstick();
        }

        OfflineLowAIEightBallTimeLine.hasendtimeline = true;
        OfflineLowAIEightBallTimeLine.invokenum = 0;
        CancelInvoke ();

        this.treatendtimeline(); 
    }

    /// <summary>
    /// Does nothing if the stick has already sent or made a shot. Otherwise it records a timed-out
    /// turn: actioncode 6 on the first shot and 7 after that, decision 7 to match the getDecision
    /// fallback, a timeline reset for the next Update, turnnum 1 and isrecv set.
    /// </summary>
    void treatendtimeline()
    {
        if (OfflineLowAIStick.sticksend || OfflineLowAIStick.stickshot)
        {
            return;
        }
        OfflineLowAIEightBallClientGamePlay.setparabeforeshot();
        OfflineLowAIEightBallTimeLine.resettimeline = true;

        OfflineLowAIEightBallClientGamePlay.actioncode = 6;

        if (OfflineLowAIEightBallClientGamePlay.gamerule.getshottype() != OfflineLowAIEightBallShotType.FIRST_SHOT)
        {
            OfflineLowAIEightBallClientGamePlay.actioncode = 7;
        }

        OfflineLowAIEightBallClientGamePlay.supactioncode = -1;
        OfflineLowAIEightBallClientGamePlay.decision = 7;
        OfflineLowAIEightBallClientGamePlay.oldshottype = -1;

        OfflineLowAIEightBallClientGamePlay.turnnum = 1;
        OfflineLowAIEightBallClientGamePlay.isrecv = true;
    }

    /// <summary>
    /// CancelInvoke stops any running countdown before the time is refilled; both sliders stay
    /// empty until settimelineforClientPlayer fills one.
    /// </summary>
    void resetalltimeline()
    {
        OfflineLowAIEightBallTimeLine.timeRemaining = MAX_DRAW * MAX_TIME;
        OfflineLowAIEightBallTimeLine.invokenum = 0;
        CancelInvoke();
        this.timelinemasterplayer.GetComponent<UISlider>().value = 0;
        this.timelineslaveplayer.GetComponent<UISlider>().value = 0;
    }

    /// <summary>
    /// Starts only one of the two countdowns. If neither player1 nor player2 is set, no countdown
    /// runs and invokenum keeps its value.
    /// </summary>
    void settimelineforClientPlayer() 
    {
        if (OfflineLowAIEightBallClientGamePlay.player1)
        {
            InvokeRepeating("decreaseTimeRemainingforMasterPlayer", BEGIN_TIME, BEGIN_TIME / MAX_DRAW);
            timelinemasterplayer.GetComponent<UISlider>().value = 1.0f / (MAX_DRAW * MAX_TIME) * timeRemaining;
            timelineslaveplayer.GetComponent<UISlider>().value = 0;
            OfflineLowAIEightBallTimeLine.invokenum = 1;
        }
        else if (OfflineLowAIEightBallClientGamePlay.player2)
        {
            InvokeRepeating("decreaseTimeRemainingforSlavePlayer", BEGIN_TIME, BEGIN_TIME / MAX_DRAW);
            timelinemasterplayer.GetComponent<UISlider>().value = 0;
            timelineslaveplayer.GetComponent<UISlider>().value = 1.0f / (MAX_DRAW * MAX_TIME) * timeRemaining;
            OfflineLowAIEightBallTimeLine.invokenum = 2;
        }
    }
}
