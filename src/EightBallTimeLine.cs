/*
 * Runs the per-turn countdown bar for both players and watches for a turn that stalls. Once
 * EightBallClientGamePlay.initflag is set, Update calls reStart once to restore the remaining
 * time. After that, each frame it holds _lock while it handles end of game, starts a countdown
 * when setclienttimeline is raised, and applies end-of-timeline data from Messenger. A countdown
 * is an InvokeRepeating that lowers timeRemaining by one every 0.2 seconds from 150, which is 30
 * seconds, and calls timeElapsed at zero. treatendtimeline then arms an 8-second watchdog: it
 * first posts a message, and after 8 more seconds without a new shot it calls setnullUDP.
 */
using System;
using UnityEngine;

using UnityPluginForWindowsPhone;

public class EightBallTimeLine : MonoBehaviour
{
    public const float BEGIN_TIME = 1f;

    /// <summary>
    /// Seconds per turn. With MAX_DRAW ticks per second, a full bar holds MAX_DRAW*MAX_TIME ticks,
    /// which is 150.
    /// </summary>
    public float MAX_TIME = 30f;

    public readonly float MAX_DRAW = 5f;

    public GameObject timelineslaveplayer;

    public GameObject timelinemasterplayer;

    /// <summary>
    /// Remaining ticks, not seconds. The value is -1 after resetstaticvar.
    /// </summary>
    public static float timeRemaining;

    public static bool resettimeline = false;

    public static bool setclienttimeline = false;

    public static bool newtimeline = false;

    public static bool newclienttimeline = false;

    public static int hostplayer = 0;

    public static bool init = false;

    public static bool initflag = false;

    public static bool initsafetime = false;

    public static bool hasendtimeline = false;

    public static bool stopstick = false;

    /// <summary>
    /// Held by Update while it reacts to the reset, start and end-of-timeline flags.
    /// </summary>
    public static UnityEngine.Object _lock = new UnityEngine.Object();

    /// <summary>
    /// 1 while the master countdown is recorded, 2 for the slave countdown, 0 when none is.
    /// Starting a countdown while this is nonzero calls setnullUDP.
    /// </summary>
    public static int invokenum = 0;

    /// <summary>
    /// Time at which a timeline ended without a shot, or -100 when the watchdog is off. After 8
    /// seconds it hands over to checklownetwork2.
    /// </summary>
    public static float checklownetwork;

    /// <summary>
    /// Time the stall warning was posted, or -100 when off. Eight more seconds without a new shot
    /// lead to setnullUDP.
    /// </summary>
    public static float checklownetwork2;

    /// <summary>
    /// Time of reStart. Once 0.25 seconds have passed, Update sets initsafetime.
    /// </summary>
    public static float safetime;

    private void OnEnable()
    {
        EightBallTimeLine.resetstaticvar();
        EightBallTimeLine.initflag = false;

        this.MAX_TIME = 30f;
    }

    private void reStart()
    {
        this.resetalltimeline();
        if (playcontrol.timeremain < 0f)
        {
            EightBallTimeLine.timeRemaining = this.MAX_DRAW * this.MAX_TIME;
        }
        else
        {
            // Converts the seconds elapsed since entering play at 5 ticks a second. For example,
            // timeremain 100 with 4.3 seconds elapsed gives floor(100 - 21.5) = 78.
            float num = Time.time - ShareNetWork.timevaogameplay;
            EightBallTimeLine.timeRemaining = playcontrol.timeremain;
            EightBallTimeLine.timeRemaining = Mathf.Floor(EightBallTimeLine.timeRemaining - 5f * num);
            if (EightBallTimeLine.timeRemaining < 0f)
            {
                EightBallTimeLine.timeRemaining = 0f;
            }
            // Counts the whole 5-tick steps used from a full 150. With 78 left, (150 - 78) / 5 =
            // 14.4, truncated to 14. That amount is taken from the shooter's total time, which is
            // clamped at 0.
            int num2 = (int)((150f - EightBallTimeLine.timeRemaining) / 5f);
            if (EightBallClientGamePlay.isshootable)
            {
                TotalTimer.totaltime1 -= num2;
                if (TotalTimer.totaltime1 < 0)
                {
                    TotalTimer.totaltime1 = 0;
                }
            }
            else
            {
                TotalTimer.totaltime2 -= num2;
                if (TotalTimer.totaltime2 < 0)
                {
                    TotalTimer.totaltime2 = 0;
                }
            }
            myDebug.mDebug(1, string.Concat(new object[]
			{
				" xuly totaltime endtimline luc xuly timeremain",
				TotalTimer.totaltime1,
				" ",
				TotalTimer.totaltime2
			}));
        }
        this.timelinemasterplayer.GetComponent<UISlider>().value = 0f;
        this.timelineslaveplayer.GetComponent<UISlider>().value = 0f;
        EightBallTimeLine.resettimeline = false;
        EightBallTimeLine.hostplayer = playcontrol.hostplayer;
        // A countdown is requested only when time remains and this is not the
        // reconnect-should-shoot case. If it is that case, the flag is consumed here.
        if (!playcontrol.iscasereconnectshouldshot)
        {
            if (EightBallTimeLine.timeRemaining > 0f)
            {
                EightBallTimeLine.setclienttimeline = true;
            }
        }
        else
        {
            EightBallTimeLine.setclienttimeline = false;
            playcontrol.iscasereconnectshouldshot = false;
        }
        EightBallTimeLine.hasendtimeline = (EightBallTimeLine.stopstick = false);
        EightBallTimeLine.invokenum = 0;
        EightBallTimeLine.checklownetwork = (EightBallTimeLine.checklownetwork2 = -100f);
        Messenger.isrecv17 = false;
        EightBallTimeLine.safetime = Time.time;
        EightBallTimeLine.init = true;
    }

    public static void resetstaticvar()
    {
        EightBallTimeLine.timeRemaining = -1f;

        EightBallTimeLine.resettimeline = (EightBallTimeLine.setclienttimeline = false);
        EightBallTimeLine.hostplayer = 0;
        EightBallTimeLine.initsafetime = (EightBallTimeLine.stopstick = (EightBallTimeLine.initflag = (EightBallTimeLine.init = false)));
        EightBallTimeLine.hasendtimeline = false;
        EightBallTimeLine.invokenum = 0;
        EightBallTimeLine.safetime = -1f;
    }

    private void Update()
    {
        if (!EightBallTimeLine.initflag)
        {
            if (!EightBallClientGamePlay.initflag)
            {
                return;
            }
            this.reStart();
            EightBallTimeLine.initflag = true;
            // If reStart left no time, the turn gets 3 ticks (0.6 seconds). This happens after the
            // start request has already been decided.
            if (EightBallTimeLine.timeRemaining <= 0f)
            {
                EightBallTimeLine.timeRemaining = 3f;
            }
        }
        if (EightBallTimeLine.safetime > 0f && !EightBallTimeLine.initsafetime && Time.time - EightBallTimeLine.safetime > 0.25f)
        {
            EightBallTimeLine.initsafetime = true;
        }
        lock (EightBallTimeLine._lock)
        {
            // At end of game the timeline is reset every frame and the rest of Update is skipped.
            if (TotalTimer.endgame)
            {
                EightBallTimeLine.resettimeline = true;
            }
            if (EightBallTimeLine.resettimeline)
            {
                this.resetalltimeline();
                EightBallTimeLine.resettimeline = false;
                if (TotalTimer.endgame)
                {
                    return;
                }
            }
            // A pending end-of-timeline message takes priority, and the start request waits until
            // that message has been handled.
            if (EightBallTimeLine.setclienttimeline && !Messenger.isrecvforendtimeline)
            {
                EightBallTimeLine.hasendtimeline = false;
                Stick.sticksend = false;
                EightBallTimeLine.stopstick = true;
                this.settimelineforClientPlayer();
                EightBallTimeLine.setclienttimeline = false;
            }
            if (EightBallTimeLine.initflag && Messenger.isrecvforendtimeline)
            {
                Messenger.isrecvforendtimeline = false;
                this.resetalltimeline();
                // Totals arrive in host order. Host 1 takes tt1 and tt2 as they are, while host 2
                // swaps them.
                if (playcontrol.hostplayer == 1)
                {
                    if (TotalTimer.totaltime1 != Messenger.tt1)
                    {
                        TotalTimer.totaltime1 = Messenger.tt1;
                    }
                    if (TotalTimer.totaltime2 != Messenger.tt2)
                    {
                        TotalTimer.totaltime2 = Messenger.tt2;
                    }
                }
                else if (playcontrol.hostplayer == 2)
                {
                    if (TotalTimer.totaltime1 != Messenger.tt2)
                    {
                        TotalTimer.totaltime1 = Messenger.tt2;
                    }
                    if (TotalTimer.totaltime2 != Messenger.tt1)
                    {
                        TotalTimer.totaltime2 = Messenger.tt1;
                    }
                }
                EightBallClientGamePlay.actioncode = Messenger.code;
                EightBallClientGamePlay.supactioncode = -1;
                EightBallClientGamePlay.decision = 7;
                EightBallClientGamePlay.oldshottype = -1;
                if (EightBallClientGamePlay.actioncode == 6 || EightBallClientGamePlay.actioncode == 7)
                {
                    EightBallClientGamePlay.isrecv = true;
                }
            }
        }

        // Two-stage watchdog with -100 meaning off. When checklownetwork expires, it posts the
        // warning and arms checklownetwork2. When that expires, it calls setnullUDP. A new shot or
        // a finished game disarms both.
        if(EightBallClientGamePlay.isfinished  || EightBallClientGamePlay.isnewshot)
        {
            checklownetwork = -100f;
            checklownetwork2 = -100f;
        }
        else if(Time.time - checklownetwork2 > 8f && checklownetwork2>0 && EightBallClientGamePlay.isnewshot == false)
        {
            checklownetwork2 = -100f;
            myDebug.mDebug(1,"\n---Timeout, reconnect do ko thay server gui timeline moi ve\n");
            ShareNetWork.session.setnullUDP();
        }
        else if(Time.time - checklownetwork > 8f && checklownetwork>0 && EightBallClientGamePlay.isnewshot== false)
        {
            checklownetwork = -100f;
            checklownetwork2 = Time.time;
            EightBallClientGamePlay.arraymes.Add(VN.ketnoibichamxindoi);
        }
    }

    private void decreaseTimeRemainingforSlavePlayer()
    {
        EightBallTimeLine.timeRemaining -= 1f;
        // The bar shows timeRemaining/150. At 25 ticks, 5 seconds before the end, sound 3 is
        // queued at full volume.
        this.timelineslaveplayer.GetComponent<UISlider>().value = 1f / (this.MAX_DRAW * this.MAX_TIME) * EightBallTimeLine.timeRemaining;
        if (EightBallTimeLine.timeRemaining == 25f)
        {
            MainListAudio.volume = 1f;
            MainListAudio.numsound = 3;
        }
        if (EightBallTimeLine.timeRemaining <= 0f)
        {
            this.timeElapsed();
        }
    }

    private void decreaseTimeRemainingforMasterPlayer()
    {
        EightBallTimeLine.timeRemaining -= 1f;
        this.timelinemasterplayer.GetComponent<UISlider>().value = 1f / (this.MAX_DRAW * this.MAX_TIME) * EightBallTimeLine.timeRemaining;
        if (EightBallTimeLine.timeRemaining == 25f)
        {
            MainListAudio.volume = 1f;
            MainListAudio.numsound = 3;
        }
        if (EightBallTimeLine.timeRemaining <= 0f)
        {
            this.timeElapsed();
        }
    }

    private void resettimeRemaining()
    {
        EightBallTimeLine.timeRemaining = this.MAX_DRAW * this.MAX_TIME;
    }

    /// <summary>
    /// Stops the countdown and lowers the stick if it is raised or rising, before handling the end
    /// of the turn.
    /// </summary>
    private void timeElapsed()
    {
        Stick.resetstick();
        if (Stick.isinup || Stick.ismoveup)
        {
            Stick.ismoveup = false;
            Stick.movedownstick();
        }
        EightBallTimeLine.hasendtimeline = true;
        EightBallTimeLine.invokenum = 0;
        base.CancelInvoke();
        EightBallTimeLine.treatendtimeline();
    }

    /// <summary>
    /// Stops the total timer. If a shot was already sent or taken, the turn is left alone.
    /// Otherwise shot setup and hole selection are cleared and the watchdog is armed.
    /// </summary>
    public static void treatendtimeline()
    {
        TotalTimer.canceltime = true;
        if (Stick.sticksend || Stick.stickshot || ClientMoveBall.shoted)
        {
            return;
        }
        EightBallClientGamePlay.setparabeforeshot();
        ClientClickManager.setInVisibleAll();
        if (CallHole.hasselectedhole != -1)
        {
            CallHole.hasselectedhole = -1;
        }
        EightBallClientGamePlay.needinvisiblecallhole = true;
        EightBallClientGamePlay.isselecthole = false;
        EightBallClientGamePlay.hasselecthole = -1;

        EightBallTimeLine.checklownetwork = Time.time;
    }

    private void resetalltimeline()
    {
        TotalTimer.canceltime = true;
        // Refills the bar and cancels every invoke on this component, which includes whichever
        // countdown is running.
        EightBallTimeLine.timeRemaining = this.MAX_DRAW * this.MAX_TIME;
        EightBallTimeLine.invokenum = 0;
        base.CancelInvoke();
        this.timelinemasterplayer.GetComponent<UISlider>().value = 0f;
        this.timelineslaveplayer.GetComponent<UISlider>().value = 0f;
    }

    private void settimelineforClientPlayer()
    {
        // With tourId >= 0, the shooter's total timer runs and the countdown is capped at five
        // ticks per remaining total unit. For example, totaltime1 = 20 caps it at 100 ticks, 20
        // seconds.
        if (ShareNetWork.player.tourId >= 0)
        {
            if (EightBallClientGamePlay.isshootable)
            {
                TotalTimer.starttotaltime1 = true;
        
                if ((float)(TotalTimer.totaltime1 * 5) < EightBallTimeLine.timeRemaining)
                {
                    EightBallTimeLine.timeRemaining = (float)(TotalTimer.totaltime1 * 5);
                }
            }
            else
            {
                TotalTimer.starttotaltime2 = true;
                
                if ((float)(TotalTimer.totaltime2 * 5) < EightBallTimeLine.timeRemaining)
                {
                    EightBallTimeLine.timeRemaining = (float)(TotalTimer.totaltime2 * 5);
                }
            }
        }
        if (EightBallClientGamePlay.isshootable)
        {
            // The first tick comes after 1 second, then one every 1/MAX_DRAW = 0.2 seconds.
            base.InvokeRepeating("decreaseTimeRemainingforMasterPlayer", 1f, 1f / this.MAX_DRAW);
            this.timelinemasterplayer.GetComponent<UISlider>().value = 1f / (this.MAX_DRAW * this.MAX_TIME) * EightBallTimeLine.timeRemaining;
            this.timelineslaveplayer.GetComponent<UISlider>().value = 0f;
            if (EightBallTimeLine.invokenum != 0)
            {
                ShareNetWork.session.setnullUDP();
            }
            EightBallTimeLine.invokenum = 1;
        }
        else
        {
            base.InvokeRepeating("decreaseTimeRemainingforSlavePlayer", 1f, 1f / this.MAX_DRAW);
            this.timelinemasterplayer.GetComponent<UISlider>().value = 0f;
            this.timelineslaveplayer.GetComponent<UISlider>().value = 1f / (this.MAX_DRAW * this.MAX_TIME) * EightBallTimeLine.timeRemaining;
            if (EightBallTimeLine.invokenum != 0)
            {
                ShareNetWork.session.setnullUDP();
            }
            EightBallTimeLine.invokenum = 2;
        }
    }
}
