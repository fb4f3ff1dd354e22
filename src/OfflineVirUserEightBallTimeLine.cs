/*
 * Runs each turn's shot clock for two players, drawn as two UISlider bars. Update waits for the
 * control and gameplay init flags, restarts once, and may trim the total timers using saved
 * gameplay time. After that, under _lock, it applies the static resettimeline and
 * setclienttimeline requests. Starting a turn ticks timeRemaining down five times a second from
 * 150 with InvokeRepeating. Reaching zero runs timeElapsed, which resets stick and AI state,
 * writes a timeout outcome into the gameplay statics and asks for a reset on the next Update.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
using System;
public class OfflineVirUserEightBallTimeLine : MonoBehaviour {



	private System.DateTime ctime;
	public readonly float MAX_TIME = 30.0f;
	/// <summary>
	/// MAX_DRAW*MAX_TIME = 150 ticks, one every 1/MAX_DRAW = 0.2 s, so a full turn lasts 30 s.
	/// </summary>
	public readonly float MAX_DRAW = 5.0f;
	public const float BEGIN_TIME = 1.0f;
	public GameObject timelineslaveplayer, timelinemasterplayer;

	/// <summary>
	/// Counted in ticks, not seconds; it is -1 until a restart sets it.
	/// </summary>
	public static float timeRemaining;

	public static bool resettimeline;
	public static bool setclienttimeline;

	public static bool newtimeline;
	public static bool newclienttimeline;
	public static bool init;
	public static bool initflag;
	public static UnityEngine.Object _lock = new UnityEngine.Object();
	public static int hostplayer = 0;
	public static bool hasendtimeline;
	public static int invokenum;
	private float checklownetwork;
	private float checklownetwork2;

	void OnEnable()
	{
	
		resetstaticvar();
		initflag = false;
	}

	private void reStart()
	{
		resetalltimeline();
		timeRemaining = MAX_DRAW * MAX_TIME;
		timelinemasterplayer.GetComponent<UISlider>().value = 0.0f;
		timelineslaveplayer.GetComponent<UISlider>().value = 0.0f;
		
		resettimeline = false;
		setclienttimeline = true;
		hasendtimeline = false;
		invokenum = 0;
		checklownetwork = -100.0f;
		init = true;
	}
	public static void resetstaticvar(){
		timeRemaining = -1.0f;
		resettimeline = setclienttimeline = false;
		hostplayer  = 0;
		init = initflag = false;
		hasendtimeline = false;
		invokenum = 0;//ko goi gi ca
	}
	void Update()
	{
		if(!initflag){
			if(OfflineVirUserControl.initcontrol && OfflineVirUserEightBallClientGamePlay.initflag){
				reStart();
				if(ShareNetWork.virtualuser && PlayerPrefs.GetInt("loadvirdatafirsttime", 0)==0){
					timeRemaining = OfflineVirUserEightBallClientGamePlay.gameplay_timeRemaining;
					// Ticks already used, turned into seconds. Example: timeRemaining 100 gives
					// (150-100)/5 = 10, taken from totaltime1.
					int tmm = (int)((150-timeRemaining)/5);
					if(timeRemaining<=0) tmm = 0;

					if(OfflineVirUserEightBallClientGamePlay.player1){
						OfflineVirUserTotalTimer.totaltime1 -= tmm;
						if(OfflineVirUserTotalTimer.totaltime1<0){
							OfflineVirUserTotalTimer.totaltime1 = 0;
						}
					}
					else{
						if(OfflineVirUserEightBallClientGamePlay.timeplayer1giuturn>0f){
							OfflineVirUserTotalTimer.totaltime1 -= (int)(OfflineVirUserEightBallClientGamePlay.timeplayer1giuturn/5f);
							if(OfflineVirUserTotalTimer.totaltime1<0){
								OfflineVirUserTotalTimer.totaltime1 = 0;
							}
						}else	if(OfflineVirUserEightBallClientGamePlay.timeplayer2giuturn>0f){
							OfflineVirUserTotalTimer.totaltime2 -= (int)(OfflineVirUserEightBallClientGamePlay.timeplayer2giuturn/5f);
							if(OfflineVirUserTotalTimer.totaltime2<0){
								OfflineVirUserTotalTimer.totaltime2 = 0;
							}
							OfflineVirUserTotalTimer.totaltime1 -= (int)(OfflineVirUserEightBallClientGamePlay.timeplayer1giuturn/5f);
							if(OfflineVirUserTotalTimer.totaltime1<0){
								OfflineVirUserTotalTimer.totaltime1 = 0;
							}
						}

					}

					// Clearing virtualuser makes this restore run once.
					ShareNetWork.virtualuser = false;
				}
				PlayerPrefs.SetInt("loadvirdatafirsttime", 0);
				initflag = true;
				// A zero or negative saved time falls back to a full 150-tick turn.
				if(timeRemaining<=0){
					timeRemaining = 150.0f;	
				}
			}
			else{
				return;
			}
		}
		// The reset runs before the new countdown starts, because its CancelInvoke would otherwise
		// stop a countdown started in the same frame.
		lock(_lock){
			if(resettimeline){
				resetalltimeline();
				resettimeline = false;
			}
			if(setclienttimeline){
				hasendtimeline = false;
				settimelineforClientPlayer();
				setclienttimeline = false;
			}
		}

	}
	private void decreaseTimeRemainingforSlavePlayer()
	{
		timeRemaining--;
		// The bar shows the fraction left; for example, 100 ticks gives 100/150, about 0.67.
		timelineslaveplayer.GetComponent<UISlider>().value = 1.0f/(MAX_DRAW*MAX_TIME)*timeRemaining;
		// 25 ticks means 5 seconds are left.
		if(timeRemaining == 25.0f){
			OfflineVirUserListAudio.volume = 1.0f;
			OfflineVirUserListAudio.numsound = 3;
		}
		if(timeRemaining==0.0f){
			
			timeElapsed();//mac //traitendtimeline dat thanh cha
		}
	}

	private void decreaseTimeRemainingforMasterPlayer()
	{
		timeRemaining--;
		timelinemasterplayer.GetComponent<UISlider>().value = 1.0f/(MAX_DRAW*MAX_TIME)*timeRemaining;
		if(timeRemaining == 25.0f){
			OfflineVirUserListAudio.volume = 1.0f;
			OfflineVirUserListAudio.numsound = 3;
		}
		if(timeRemaining==0.0f){
			timeElapsed();//mac //traitendtimeline dat thanh cha
		}
	}
	private void resettimeRemaining()
	{
		timeRemaining = MAX_DRAW * MAX_TIME;
	}
	private void timeElapsed()
	{
		//gan choc neu client
		if(OfflineVirUserEightBallClientGamePlay.player2){
			// When player2 has already sent or started a shot, nothing is reset here.
			if(OfflineVirUserStick.sticksend || OfflineVirUserStick.stickshot || OfflineVirUserClientMoveBall.shoted){
				return;
			}
			if(OfflineVirUserClientClickManager.listaialpha.Count>0 && OfflineVirUserClientClickManager.AIwillshoot){
				OfflineVirUserClientClickManager.timmaycham++;
			}
			if(OfflineVirUserClientClickManager.listaialpha.Count>0 && OfflineVirUserClientClickManager.AIwillshoot){
				OfflineVirUserClientClickManager.AIwillshoot = false;
				OfflineVirUserClientClickManager.distance = -1.0f;
				OfflineVirUserClientClickManager.chodanh = false;
				OfflineVirUserClientClickManager.listaialpha.Clear();
			}
			else if(OfflineVirUserClientClickManager.listaialpha.Count == 0){
				OfflineVirUserClientClickManager.AIwillshoot = false;
				OfflineVirUserClientClickManager.distance = -1.0f;
				OfflineVirUserClientClickManager.chodanh = false;
			}
			OfflineVirUserStick.sticksend = OfflineVirUserStick.stickshot = false;
		}
		OfflineVirUserStick.resetstick();
		if(OfflineVirUserStick.isinup || OfflineVirUserStick.ismoveup){
			OfflineVirUserStick.ismoveup = false;
			OfflineVirUserStick.movedownstick();
		}
		hasendtimeline = true;
		//reset firsttime invoke
		invokenum = 0;
		// Stops the repeating tick so the count does not carry on below zero.
		CancelInvoke();
		
		treatendtimeline();
	}
	
	private void treatendtimeline()
	{
		OfflineVirUserTotalTimer.canceltime = true;
		// The total timer is cancelled even when a shot is already underway, but the timeout
		// outcome is then skipped.
		if(OfflineVirUserStick.sticksend || OfflineVirUserStick.stickshot || OfflineVirUserClientMoveBall.shoted){
			return;
		}

		OfflineVirUserEightBallClientGamePlay.setparabeforeshot();
		OfflineVirUserClientClickManager.setInvisibleAll();
		//neu co call hole -1 hien thi status choi dua
		if(OfflineVirUserCallHole.hasselectedhole!=-1){
			OfflineVirUserCallHole.hasselectedhole = -1;
		}
		OfflineVirUserEightBallClientGamePlay.needinvisiblecallhole = true;
		//goi  cac bien dat mac dinh
		OfflineVirUserEightBallClientGamePlay.isselecthole = false;
		OfflineVirUserEightBallClientGamePlay.hasselecthole = -1;
		
		// The next Update picks this up and refills the clock.
		resettimeline = true;
		// A timeout on the first shot is reported as 6, and any later shot as 7.
		OfflineVirUserEightBallClientGamePlay.actioncode = 6;
		if(OfflineVirUserEightBallClientGamePlay.gamerule.getshottype() != OfflineVirUserEightBallShotType.FIRST_SHOT){
			OfflineVirUserEightBallClientGamePlay.actioncode = 7;
		}
		OfflineVirUserEightBallClientGamePlay.supactioncode = -1;
		OfflineVirUserEightBallClientGamePlay.decision = 7;
		OfflineVirUserEightBallClientGamePlay.oldshottype = -1;
		OfflineVirUserEightBallClientGamePlay.turnnum =1;
		OfflineVirUserEightBallClientGamePlay.aftershottime = Time.time;
		OfflineVirUserEightBallClientGamePlay.isrecv = true;
	}
	private void resetalltimeline(){
		timeRemaining = MAX_DRAW * MAX_TIME;
		//reset firsttime invoke
		invokenum = 0;
		CancelInvoke();
		timelinemasterplayer.GetComponent<UISlider>().value = 0.0f;
		timelineslaveplayer.GetComponent<UISlider>().value = 0.0f;
	}
	//invokenum == 0 => null
	//invokenum == 1 => master
	//invokenum == 2 => slave
	private void settimelineforClientPlayer(){
		//from latesavetotalime + remaintimeline * 5s
		if(ShareNetWork.player.tourId>=0){
			if(OfflineVirUserEightBallClientGamePlay.player1){
				OfflineVirUserTotalTimer.starttotaltime1 = true;
				// totaltime is in seconds and each second is 5 ticks. Example: totaltime1 = 8 caps
				// the turn at 40 ticks; 0 still gives 1 tick, so the count reaches zero on the
				// first tick.
				if(OfflineVirUserTotalTimer.totaltime1*5 <timeRemaining){
					timeRemaining = Mathf.Max(OfflineVirUserTotalTimer.totaltime1*5, 1.0f);
				}
			}
			else{
				OfflineVirUserTotalTimer.starttotaltime2 = true;
				if(OfflineVirUserTotalTimer.totaltime2*5 <timeRemaining){
					timeRemaining = Mathf.Max(OfflineVirUserTotalTimer.totaltime2*5, 1.0f);
				}
			}
		}
		if(OfflineVirUserEightBallClientGamePlay.player1)
		{
			// The first tick comes after BEGIN_TIME (1 s), then one every 0.2 s.
			InvokeRepeating("decreaseTimeRemainingforMasterPlayer", BEGIN_TIME,	1.0f/MAX_DRAW);
			timelinemasterplayer.GetComponent<UISlider>().value = 1.0f/(MAX_DRAW*MAX_TIME)*timeRemaining;
			timelineslaveplayer.GetComponent<UISlider>().value = 0.0f;
			// A non-zero invokenum means a countdown was already recorded, so the session's
			// setnullUDP runs before the new one is recorded.
			if(invokenum != 0){
				ShareNetWork.session.setnullUDP();
			}
			invokenum = 1;
		}
		else if(OfflineVirUserEightBallClientGamePlay.player2)
		{
			InvokeRepeating("decreaseTimeRemainingforSlavePlayer", BEGIN_TIME, 1.0f/MAX_DRAW);
			timelinemasterplayer.GetComponent<UISlider>().value = 0.0f;
			timelineslaveplayer.GetComponent<UISlider>().value = 1.0f/(MAX_DRAW*MAX_TIME)*timeRemaining;
			if(invokenum !=0 ){
				ShareNetWork.session.setnullUDP();
			}
			invokenum = 2;
		}
	}
}
