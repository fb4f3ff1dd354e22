/*
 * Runs the per-turn countdown bar for the two players. Update waits until OfflineControl and the
 * gameplay report they are initialised, then resets once and starts a repeating decrement for
 * whichever of player1 or player2 is set, filling that player's slider and zeroing the other.
 * Other code requests a reset or a new countdown through the static resettimeline and
 * setclienttimeline flags, which are handled in that order each frame. When the count reaches 0,
 * timeElapsed lowers the stick and, unless a shot is already under way, writes the gameplay codes
 * for a timed-out turn.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class OfflineEightBallTimeLine : MonoBehaviour
{
    public const float BEGIN_TIME = 1f;
    public GameObject timelineslaveplayer;
    public GameObject timelinemasterplayer;
    /// <summary>
    /// The countdown starts at MAX_DRAW × MAX_TIME = 150 ticks and ticks every 1/MAX_DRAW = 0.2 s,
    /// so a full bar lasts 30 s after the 1 s start delay.
    /// </summary>
    public readonly float MAX_TIME = 30f;
    public readonly float MAX_DRAW = 5f;
    private float checklownetwork;
    private float checklownetwork2;
    public static float timeRemaining = 0;
    public static bool resettimeline;
    public static bool setclienttimeline;
    public static bool newtimeline;
    public static bool newclienttimeline;
    public static int hostplayer;
    public static bool init;
    public static bool initflag;
    public static bool hasendtimeline;
    /// <summary>
    /// Which countdown is running: 1 for the master bar, 2 for the slave bar, 0 for none.
    /// </summary>
    public static int invokenum;
    
    private void Start()
    {
        OfflineEightBallTimeLine.initflag = false;
    }

    private void reStart()
    {
        resetalltimeline();
        OfflineEightBallTimeLine.timeRemaining = MAX_DRAW*MAX_TIME;
        timelinemasterplayer.GetComponent<UISlider>().value = 0f;
        timelineslaveplayer.GetComponent<UISlider>().value = 0f;
        OfflineEightBallTimeLine.resettimeline = false;
        OfflineEightBallTimeLine.setclienttimeline = true;
        OfflineEightBallTimeLine.hasendtimeline = false;
        OfflineEightBallTimeLine.invokenum = 0;
        checklownetwork = -100f;
        // reStart leaves setclienttimeline true, so the Update that called it starts the countdown
        // in the same frame.
        OfflineEightBallTimeLine.init = true;
    }
    
    public static void resetstaticvar()
    {
        OfflineEightBallTimeLine.timeRemaining = -1f;
        OfflineEightBallTimeLine.resettimeline = (OfflineEightBallTimeLine.setclienttimeline = false);
        OfflineEightBallTimeLine.hostplayer = 0;
        OfflineEightBallTimeLine.init = (OfflineEightBallTimeLine.initflag = false);
        OfflineEightBallTimeLine.hasendtimeline = false;
        OfflineEightBallTimeLine.invokenum = 0;
    }
    
    private void Update()
    {
        if (!OfflineEightBallTimeLine.initflag)
        {
            if (OfflineControl.initcontrol && OfflineEightBallClientGamePlay.initflag)
            {
                reStart();
                OfflineEightBallTimeLine.initflag = true;
            }
            else
            {
                return;
            }
        }
        // The reset is handled before setclienttimeline, so when both flags are raised in one
        // frame the new countdown starts from a full 150.
        if (OfflineEightBallTimeLine.resettimeline)
        {
            resetalltimeline();
            OfflineEightBallTimeLine.resettimeline = false;
        }
        if (OfflineEightBallTimeLine.setclienttimeline)
        {
            OfflineEightBallTimeLine.hasendtimeline = false;
            settimelineforClientPlayer();
            OfflineEightBallTimeLine.setclienttimeline = false;
        }
    }

    private void decreaseTimeRemainingforSlavePlayer()
    {
        OfflineEightBallTimeLine.timeRemaining--;
        // The slider value is timeRemaining / 150, so 75 ticks left shows 0.5. The count drops by
        // exactly 1 from a whole number, which lets the float equality tests below match 25 and 0
        // exactly.
        timelineslaveplayer.GetComponent<UISlider>().value = 1f/(MAX_DRAW*MAX_TIME)*OfflineEightBallTimeLine.timeRemaining;
        // At 25 ticks, 5 s before the end, sound 3 is requested at full volume.
        if (OfflineEightBallTimeLine.timeRemaining == 25f)
        {
            OfflineListAudio.volume = 1f;
            OfflineListAudio.numsound = 3;
        }
        if (OfflineEightBallTimeLine.timeRemaining == 0f)
        {
            timeElapsed();
        }
    }

    private void decreaseTimeRemainingforMasterPlayer()
    {
        OfflineEightBallTimeLine.timeRemaining--;
        timelinemasterplayer.GetComponent<UISlider>().value = 1f/(MAX_DRAW*MAX_TIME)*OfflineEightBallTimeLine.timeRemaining;
        if (OfflineEightBallTimeLine.timeRemaining == 25f)
        {
            OfflineListAudio.volume = 1f;
            OfflineListAudio.numsound = 3;
        }
        if (OfflineEightBallTimeLine.timeRemaining == 0f)
        {
            timeElapsed();
        }
    }
    
    private void resettimeRemaining()
    {
        OfflineEightBallTimeLine.timeRemaining = MAX_DRAW*MAX_TIME;
    }
    
    /// <summary>
    /// Ends the countdown: resets the stick, lowers it if it is up or moving up, marks the timeline
    /// as ended and cancels all repeating invokes on this component before handling the timeout.
    /// </summary>
    private void timeElapsed()
    {
        OfflineStick.resetstick();
        if (OfflineStick.isinup
            || OfflineStick.ismoveup)
        {
            OfflineStick.ismoveup = false;
            OfflineStick.movedownstick();
        }
        OfflineEightBallTimeLine.hasendtimeline = true;
        OfflineEightBallTimeLine.invokenum = 0;
        CancelInvoke();
        treatendtimeline();
    }

    private void treatendtimeline()
    {
        // If the stick has already been sent or has shot, the timeout writes no gameplay codes.
        if (OfflineStick.sticksend || OfflineStick.stickshot)
        {
            return;
        }
        OfflineEightBallClientGamePlay.setparabeforeshot();
        OfflineEightBallTimeLine.resettimeline = true;
        // Timeout codes: action 6 on the first shot and 7 otherwise, decision 7, turnnum 1, and
        // isrecv raised so the gameplay picks them up; resettimeline clears the bars on the next
        // Update.
        OfflineEightBallClientGamePlay.actioncode = 6;
        if (OfflineEightBallClientGamePlay.gamerule.getshottype() != OfflineEightBallShotType.FIRST_SHOT)
        {
            OfflineEightBallClientGamePlay.actioncode = 7;
        }
        OfflineEightBallClientGamePlay.supactioncode = -1;
        OfflineEightBallClientGamePlay.decision = 7;
        OfflineEightBallClientGamePlay.oldshottype = -1;
        OfflineEightBallClientGamePlay.turnnum = 1;
        OfflineEightBallClientGamePlay.isrecv = true;
    }
    
    private void resetalltimeline()
    {
        OfflineEightBallTimeLine.timeRemaining = MAX_DRAW*MAX_TIME;
        OfflineEightBallTimeLine.invokenum = 0;
        // CancelInvoke stops the running decrement before the bars are zeroed, so an old countdown
        // cannot keep lowering timeRemaining.
        CancelInvoke();
        timelinemasterplayer.GetComponent<UISlider>().value = 0f;
        timelineslaveplayer.GetComponent<UISlider>().value = 0f;
    }
    private void settimelineforClientPlayer()
    {
        if (OfflineEightBallClientGamePlay.player1)
        {
            // Player 1 uses the master bar and player 2 the slave bar; if neither flag is set,
            // nothing starts and invokenum is left unchanged.
            InvokeRepeating("decreaseTimeRemainingforMasterPlayer", 1f, 1f/MAX_DRAW);
            timelinemasterplayer.GetComponent<UISlider>().value = 1f/(MAX_DRAW*MAX_TIME)*OfflineEightBallTimeLine.timeRemaining;
            timelineslaveplayer.GetComponent<UISlider>().value = 0f;
            OfflineEightBallTimeLine.invokenum = 1;
        }
        else if (OfflineEightBallClientGamePlay.player2)
        {
            InvokeRepeating("decreaseTimeRemainingforSlavePlayer", 1f, 1f/MAX_DRAW);
            timelinemasterplayer.GetComponent<UISlider>().value = 0f;
            timelineslaveplayer.GetComponent<UISlider>().value = 1f/(MAX_DRAW*MAX_TIME)*OfflineEightBallTimeLine.timeRemaining;
            OfflineEightBallTimeLine.invokenum = 2;
        }
    }
}
