/*
 * Runs the reconnect screen that rebuilds a lost game session. OnEnable clears the shared
 * ShareNetWork state and starts the CallRe coroutine, which checks the connection up to four
 * times. When both the TCP and UDP links are reported up, Update sends a login-reconnect message,
 * and LoginReconnect registers this object as the Messenger's listener. The server's reply arrives
 * through one of the listener callbacks. Those callbacks copy the restored table and shot state
 * into ShareNetWork or set a flag, and Update acts on that flag a frame later by loading a game,
 * tournament or menu view. Two timers in Update bring up DialogRecon30s if the wait drags on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// Implements four Messenger listener interfaces. LoginReconnect registers this instance for them,
/// so the server's answer to message 58 arrives through donevaolai, playwithuservirtual,
/// exceptionvaolai and the donereconnectstartgame variants.
/// </summary>
public class Reconnect : MonoBehaviour, disvaolaiListner, reconnectstartgameListener, reconnectstartgamecase2Listener, reconnectstartgamecase4Listener
{
		public GameObject FrameReconnect;
		public GameObject FrameMenu;
		public GameObject ScrollMenu;
		public GameObject Bottom;
		public GameObject TopTotalMoney;
		public GameObject sFrofile;
		public GameObject sFrameDialogReconnect;
		public GameObject FrameLogin;
		/// <summary>
		/// Dialog that asks whether to keep waiting. Update shows it when a timer runs out, and
		/// CallYesRecon30s or CallNoRecon30s hides it again.
		/// </summary>
		public GameObject DialogRecon30s;
		/// <summary>
		/// Waiting animation. It is hidden whenever DialogRecon30s is shown and shown again when
		/// the dialog is dismissed.
		/// </summary>
		public GameObject animXoaybong8;

		/// <summary>
		/// Latch set once the GamePlayScene load has started, so Update does not call
		/// AutoFade.LoadLevel again on later frames while the fade runs.
		/// </summary>
		private bool isvaolaidi;
		/// <summary>
		/// Same kind of latch for the Tournament scene load.
		/// </summary>
		private bool isvaoscenetournamentdi;
		/// <summary>
		/// Set by exceptionvaolai, which is a callback and not the main loop. Update reads it on
		/// its next frame to return to the menu and then clears it.
		/// </summary>
		private bool iscommitreconnect;
		/// <summary>
		/// Set by playwithuservirtual. Update reads it on the next frame, clears it and loads the
		/// virtual-user scene.
		/// </summary>
		private bool isplayreconnectvirtualuser;
		/// <summary>
		/// Set by LoginReconnect when the reconnect request carries a non-negative table id,
		/// whether from the player fields or from the stored prefs.
		/// </summary>
		private bool ishienthiketthuctran;
		/// <summary>
		/// Set by CallRe once both disconnect flags are false. Update clears it as it reads it, so
		/// each successful check sends exactly one LoginReconnect.
		/// </summary>
		private bool issansangrecon;

		/// <summary>
		/// Start time of the repeating 30-second reply timer. A value of 0 means the timer has not
		/// started yet.
		/// </summary>
		private float last_timereconnect17;
		/// <summary>
		/// Start time of the 36-second overall wait, armed in OnEnable and CallYesRecon30s. A value
		/// of -1 means it is disarmed, either because it has fired or because the 30-second timer
		/// has taken over.
		/// </summary>
		private float thoigiandoi55;


		// Use this for initialization
		void Start ()
		{

		}

		/// <summary>
		/// Resets everything a previous game or reconnect attempt may have left in the static
		/// ShareNetWork fields before CallRe runs. That way Update's checks on numvaolai,
		/// iswaitvaolai and the position arrays cannot act on stale data.
		/// </summary>
		void OnEnable ()
		{
				UnityPluginForWindowsPhone.ShareNetWork.clickxinchoivodichgiaidau = 0;
				ListAudio.numsound.Add ("10");
				ShareNetWork.player.numvaolai = 0;
				ShareNetWork.player.iswaitvaolai = false;
				issansangrecon = false;
				UnityPluginForWindowsPhone.ShareNetWork.newarc = null;
				UnityPluginForWindowsPhone.ShareNetWork.newpos = null;
				UnityPluginForWindowsPhone.ShareNetWork.reconnewarc = null;
				UnityPluginForWindowsPhone.ShareNetWork.reconnewpos = null;
				UnityPluginForWindowsPhone.ShareNetWork.sposx = null;
				UnityPluginForWindowsPhone.ShareNetWork.sposy = null;
				UnityPluginForWindowsPhone.ShareNetWork.singame = null;
				UnityPluginForWindowsPhone.ShareNetWork.steptournament = 0;
				UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic = false;
				UnityPluginForWindowsPhone.ShareNetWork.guigoitin5roi = false;
				// Resets startgamenum to its -1 value, together with the other per-game values
				// cleared here.
				UnityPluginForWindowsPhone.ShareNetWork.startgamenum = -1;
				UnityPluginForWindowsPhone.ShareNetWork.shootball = false;
				ListAudio.volumebackground = 0.1f;
				ishienthiketthuctran = false;
				isvaolaidi = false;
				isvaoscenetournamentdi = false;
				iscommitreconnect = false;
				isplayreconnectvirtualuser = false;
				ShareNetWork.virtualuser = false;
				ShareNetWork.tourmaster = 0;
				last_timereconnect17 = 0;
				// Arms the 36-second watchdog that Update checks.
				thoigiandoi55 = Time.time;
				UnityPluginForWindowsPhone.Messenger.resetvalue ();
				// Started by name, the same way CallYesRecon30s starts it.
				StartCoroutine ("CallRe");
		}

		void OnDisable ()
		{
				// Leaves a flag on PublicControl each time this screen is disabled, for other code
				// to act on.
				PublicControl.iscallreconnectmenu = true;
		}

		// Update is called once per frame
		void Update ()
		{
				// Reconnect is only sent after CallRe has seen the link up, and only while neither
				// the TCP nor the UDP disconnect flag is set now. The early return stops the rest
				// of Update from running in the same frame as the send.
				if (issansangrecon && !UnityPluginForWindowsPhone.ShareNetWork.disconnect && !UnityPluginForWindowsPhone.ShareNetWork.disconnectudp) {		
						issansangrecon = false;
						LoginReconnect ();
						return;
				}
				// Watchdog for the whole wait. For example, if the screen is enabled at Time.time
				// 10.0, the dialog appears on the first frame after 46.0. Setting the start time
				// to -1 makes it fire only once.
				if (thoigiandoi55 > 0 && Time.time - thoigiandoi55 > 36) {
						thoigiandoi55 = -1;
						animXoaybong8.SetActive (false);
						DialogRecon30s.SetActive (true);
				}

				// A reply that chose the virtual-user game takes priority over all other outcomes
				// in this frame.
				if (isplayreconnectvirtualuser) {				
						isplayreconnectvirtualuser = false;
						UnityPluginForWindowsPhone.ShareNetWork.isLogin = true;
						OfflineVirUserLoadingControl.vaoscene = true;
						OfflineVirUserLoadingControl.vaosceneluon = true;
						AutoFade.LoadLevel ("GamePlayVirUserComputerScene", 0.5f, 0.2f, Color.clear);
				} else {								
						// Waiting for the server to restore the match. This branch runs only while
						// player.iswaitvaolai is set and no scene load or menu return is already
						// pending.
						if (ShareNetWork.player != null && ShareNetWork.player.iswaitvaolai && !isvaolaidi && !iscommitreconnect) {
								// The first waiting frame starts the 30-second timer and disarms
								// the 36-second one, so only one timeout can bring up the dialog.
								if (last_timereconnect17 == 0) {
										thoigiandoi55 = -1;
										last_timereconnect17 = Time.time;
								}
								// The timer is restarted when it fires, so the dialog can come
								// back every 30 seconds while the wait continues. For example, a
								// start at 50.0 fires after 80.0, and the next one after about
								// 110.0.
								if ((Time.time - last_timereconnect17) > 30) {
										thoigiandoi55 = -1;
										last_timereconnect17 = Time.time;
										animXoaybong8.SetActive (false);
										DialogRecon30s.SetActive (true);
								}
								// A restore callback has set numvaolai to 17 or 19 and stored ssl,
								// and the stored ssl still names this player. Only then are the
								// ShareNetWork fields ready for GamePlayScene.
								if (ShareNetWork.player.numvaolai != 0 && ShareNetWork.ssl != null && ShareNetWork.ssl.Equals (ShareNetWork.player.nick)) {
										isvaolaidi = true;
										UnityPluginForWindowsPhone.ShareNetWork.isLogin = true;				
										LoadingControl.vaoscene = true;
										LoadingControl.vaosceneluon = true;
										UnityPluginForWindowsPhone.ShareNetWork.timevaogameplay = Time.time;
										AutoFade.LoadLevel ("GamePlayScene", 0.5f, 0.2f, Color.clear);
								}
						} else if (ShareNetWork.player != null && ShareNetWork.vaoscenetournament && !isvaoscenetournamentdi) {
								isvaoscenetournamentdi = true;
								UnityPluginForWindowsPhone.ShareNetWork.steptournament = 1;
								AutoFade.LoadLevel ("Tournament", 0.5f, 0.2f, Color.clear);
						} else if (iscommitreconnect) {
								UnityPluginForWindowsPhone.ShareNetWork.isLogin = true;	
								iscommitreconnect = false;
								FrameReconnect.SetActive (false);													
								FrameReconnect.SetActive (false);
								FrameMenu.SetActive (true);
								ScrollMenu.SetActive (true);
								Bottom.SetActive (true);
								sFrofile.SetActive (true);
								TopTotalMoney.SetActive (true);
					
						}
				}
		}

		/// <summary>
		/// Discards the saved table: the player fields and the persisted prefs are both set to
		/// -1/false. A later LoginReconnect therefore sends -1 ids in either branch. The method
		/// then shows the menu if the session is logged in, or the login frame if it is not.
		/// </summary>
		public void CallNoRecon30s ()
		{
				DialogRecon30s.SetActive (false);
				animXoaybong8.SetActive (true);
				ShareNetWork.player.tableidpref = -1;
				ShareNetWork.player.touridpref = -1;
				ShareNetWork.player.idtournamentpref = -1;
				ShareNetWork.player.simplepref = false;
				ShareNative.SaveInformationToPref (-1, -1, -1, false);
				if (ShareNetWork.isLogin) {
						FrameReconnect.SetActive (false);
						FrameMenu.SetActive (true);
						ScrollMenu.SetActive (true);
						Bottom.SetActive (true);
						sFrofile.SetActive (true);
						TopTotalMoney.SetActive (true);
				} else {
						FrameLogin.SetActive (true);
						FrameReconnect.SetActive (false);
				}
		}

		/// <summary>
		/// Starts the attempt over. It drops the TCP session and clears the same flags and arrays
		/// that OnEnable clears. It then re-arms the 36-second watchdog and reruns CallRe.
		/// numvaolai is not reset here.
		/// </summary>
		public void CallYesRecon30s ()
		{
				DialogRecon30s.SetActive (false);
				animXoaybong8.SetActive (true);
				ShareNetWork.dstr3 = "con17";
				ShareNetWork.session.setnullTCP ();
				ShareNetWork.player.iswaitvaolai = false;
				issansangrecon = false;
				UnityPluginForWindowsPhone.ShareNetWork.newarc = null;
				UnityPluginForWindowsPhone.ShareNetWork.newpos = null;
				UnityPluginForWindowsPhone.ShareNetWork.reconnewarc = null;
				UnityPluginForWindowsPhone.ShareNetWork.reconnewpos = null;
				UnityPluginForWindowsPhone.ShareNetWork.sposx = null;
				UnityPluginForWindowsPhone.ShareNetWork.sposy = null;
				UnityPluginForWindowsPhone.ShareNetWork.singame = null;
				UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic = false;
				ishienthiketthuctran = false;
				isvaolaidi = false;								
				iscommitreconnect = false;
				isplayreconnectvirtualuser = false;
				ShareNetWork.virtualuser = false;
				last_timereconnect17 = 0;
				thoigiandoi55 = Time.time;
				StartCoroutine ("CallRe");
		}
	
		/// <summary>
		/// Makes up to four connection checks, 3 seconds apart, so it runs for at most about 12
		/// seconds. Each check calls checkconnect, waits, and then sets issansangrecon if both
		/// links report up. Otherwise it logs the flags and moves on to the next check.
		/// </summary>
		IEnumerator CallRe ()
		{
				checkconnect ();		
				yield return new WaitForSeconds (3);
				if (!UnityPluginForWindowsPhone.ShareNetWork.disconnect && !UnityPluginForWindowsPhone.ShareNetWork.disconnectudp) {
						issansangrecon = true;
				} else {
						myDebug.mDebug (1, "1ShareNetWork.disconnect = " + UnityPluginForWindowsPhone.ShareNetWork.disconnect + " : ShareNetWork.disconnectudp = " + UnityPluginForWindowsPhone.ShareNetWork.disconnectudp);
						checkconnect ();		
						yield return new WaitForSeconds (3);
						if (!UnityPluginForWindowsPhone.ShareNetWork.disconnect && !UnityPluginForWindowsPhone.ShareNetWork.disconnectudp) {
								issansangrecon = true;
						} else {
								myDebug.mDebug (1, "2ShareNetWork.disconnect = " + UnityPluginForWindowsPhone.ShareNetWork.disconnect + " : ShareNetWork.disconnectudp = " + UnityPluginForWindowsPhone.ShareNetWork.disconnectudp);
								checkconnect ();							
								yield return new WaitForSeconds (3);
								if (!UnityPluginForWindowsPhone.ShareNetWork.disconnect && !UnityPluginForWindowsPhone.ShareNetWork.disconnectudp) {
										issansangrecon = true;
								} else {
										myDebug.mDebug (1, "3ShareNetWork.disconnect = " + UnityPluginForWindowsPhone.ShareNetWork.disconnect + " : ShareNetWork.disconnectudp = " + UnityPluginForWindowsPhone.ShareNetWork.disconnectudp);
										checkconnect ();												
										yield return new WaitForSeconds (3);
										if (!UnityPluginForWindowsPhone.ShareNetWork.disconnect && !UnityPluginForWindowsPhone.ShareNetWork.disconnectudp) {
												issansangrecon = true;
										}
								}
						}
				}
				// Only the TCP flag decides the failure path. If disconnect is still set and a
				// player exists, the screen switches to login with a "cannot reconnect" message.
				// If only disconnectudp remains set, nothing happens here and the watchdog in
				// Update later offers the dialog.
				if (UnityPluginForWindowsPhone.ShareNetWork.disconnect && ShareNetWork.player != null) {
						PublicControl.tvmessage = UnityPluginForWindowsPhone.VN.khongtheketnoilai;
						PublicControl.iscallmessage = true;					
						FrameReconnect.SetActive (false);
						FrameLogin.SetActive (true);

				}
		}

		void checkconnect ()
		{
				// The && operators short-circuit, so connectServer is called only when TCP is
				// flagged as disconnected and IsConnected returns true. The log line runs only
				// when connectServer also returns true.
				if (UnityPluginForWindowsPhone.ShareNetWork.disconnect && UnityPluginForWindowsPhone.ShareNetWork.IsConnected () && UnityPluginForWindowsPhone.ShareNetWork.connectServer ()) {		
						myDebug.mDebug (1, " Goi vao day ");
				}
		}

		/// <summary>
		/// Builds and sends message 58. Its fields are nick, userid, language, ilogin and name,
		/// then a 0 byte, then four ints: tour id, table id, simple (1/0) and tournament id. The
		/// listeners are registered before the send, so the reply cannot arrive before this object
		/// is ready to receive it.
		/// </summary>
		void LoginReconnect ()
		{
				// Clears the Messenger's pending-login bookkeeping, so leftovers from an earlier
				// login do not interfere with this request.
				Messenger.luugoi55lai = false;
				Messenger.chuanhangoilogin = false;
				Messenger.dangxulygoilogin = false;
				Messenger.thoigianluulai55 = -1;
				Message mSend = new Message (58);
				UnityPluginForWindowsPhone.myIO.writeString (ShareNetWork.player.nick, mSend);
				UnityPluginForWindowsPhone.myIO.writeInt (ShareNetWork.player.userid, mSend);
				UnityPluginForWindowsPhone.myIO.writeString (ShareNetWork.paramlanguage, mSend);
				UnityPluginForWindowsPhone.myIO.writeInt (ShareNetWork.player.ilogin, mSend);
				UnityPluginForWindowsPhone.myIO.writeString (ShareNetWork.player.name, mSend);
				UnityPluginForWindowsPhone.myIO.writeByte (0, mSend);				
				// The in-memory ids are used only if both are non-negative. For example,
				// touridpref 3 with tableidpref -1 falls back to the four stored pref values
				// instead.
				if (ShareNetWork.player.touridpref >= 0 && ShareNetWork.player.tableidpref >= 0) {
						ishienthiketthuctran = true;
						UnityPluginForWindowsPhone.myIO.writeInt (ShareNetWork.player.touridpref, mSend);
						UnityPluginForWindowsPhone.myIO.writeInt (ShareNetWork.player.tableidpref, mSend);
						UnityPluginForWindowsPhone.myIO.writeInt (ShareNetWork.player.simplepref ? 1 : 0, mSend);
						UnityPluginForWindowsPhone.myIO.writeInt (ShareNetWork.player.idtournamentpref, mSend);
				} else {
						// LoadTableidFromPref is called again on the next lines, so the flag and
						// the sent table id are two separate reads of the stored value.
						if (ShareNative.LoadTableidFromPref () >= 0) {
								ishienthiketthuctran = true;
						}
						UnityPluginForWindowsPhone.myIO.writeInt (ShareNative.LoadTouridFromPref (), mSend);
						UnityPluginForWindowsPhone.myIO.writeInt (ShareNative.LoadTableidFromPref (), mSend);
						UnityPluginForWindowsPhone.myIO.writeInt (ShareNative.LoadSimpleFromPref () , mSend);
						UnityPluginForWindowsPhone.myIO.writeInt (ShareNative.LoadIdTournamentFromPref (), mSend);
				}		
				ShareNetWork.session.itsMessenger.setDisVaoLaiListener (this);
				ShareNetWork.session.itsMessenger.setReConnectStartGameListener (this);
				ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener (this);
				ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener (this);
				ShareNetWork.session.sendMessageTCP (mSend);
		}

		/// <summary>
		/// Listener callback with an empty body. This class does nothing when it is called.
		/// </summary>
		public virtual void donevaolai ()
		{	
				
		}

		/// <summary>
		/// Server reply that sends the player into a game against a virtual user. When tourid is
		/// negative no table is built. In every case the two flags are set, and Update switches
		/// scenes on its next frame.
		/// </summary>
		public virtual void playwithuservirtual (int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1
		                                         , long xp1, int login1, int idstick1, long vip1, int userid2, string nick2, string name2, long xp2, 
		                                         int login2, int idstick2, long vip2)
		{

				if (tourid >= 0) {
						ShareNetWork.temptable = new Table ();
						ShareNetWork.temptable.money = money;
						ShareNetWork.temptable.tableId = tableid;
						ShareNetWork.temptable.tourid = tourid;
						ShareNetWork.temptable.simple = simple;
						ShareNetWork.player.table = ShareNetWork.temptable;
						ShareNetWork.player.table.money = money;
						ShareNetWork.tempplayer1 = new Player (userid1, nick1, name1, xp1, login1, idstick1, vip1);
						ShareNetWork.tempplayer2 = new Player (userid2, nick2, name2, xp2, login2, idstick2, vip2);
						ShareNetWork.player.table.Listlayer.Add (ShareNetWork.tempplayer1);
						ShareNetWork.player.table.Listlayer.Add (ShareNetWork.tempplayer2);
						// Each Listlayer entry whose nick equals the local player's nick becomes
						// table.you, and any other entry becomes table.sale. If several entries
						// fall into the same group, the last one wins.
						for (int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++) {
								if (ShareNetWork.player.table.Listlayer [i].nick.Equals (ShareNetWork.player.nick)) {
										ShareNetWork.player.table.you = ShareNetWork.player.table.Listlayer [i];
								} else {
										ShareNetWork.player.table.sale = ShareNetWork.player.table.Listlayer [i];
								}
						}
				}
				ShareNetWork.virtualuser = true;
				isplayreconnectvirtualuser = true;		
		}

		/// <summary>
		/// Runs as a Messenger callback. It only sets a flag, and the menu switch itself happens in
		/// Update.
		/// </summary>
		public virtual void exceptionvaolai ()
		{
				iscommitreconnect = true;
		}

		/// <summary>
		/// Restore reply that carries a shot in progress: cue and hit values plus the new positions
		/// and arcs. It copies all of this into ShareNetWork and sets numvaolai to 19, which is the
		/// signal Update waits for.
		/// </summary>
		public virtual void donereconnectstartgamecase2 (string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, bool hasshoted, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int idstick1, int userid2, string nick2, string name2, long xp2, int login2, int idstick2, int isaftershot, double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey, int[] newpos, double[] newarc, long vip1, long vip2)
		{
				// The reply is dropped if ssl is not this player's nick. In that case only
				// isrecv17 is cleared and numvaolai stays 0, so Update keeps waiting.
				if (!ssl.Equals (UnityPluginForWindowsPhone.ShareNetWork.player.nick)) {
						Messenger.isrecv17 = false;
						return;
				}
				// Clears three pending-receive flags on the Messenger before the restored state is
				// written.
				Messenger.isrecvforshootball = false;
				Messenger.isrecvforcallhole = false;
				Messenger.isrecvforxinthua = false;
				UnityPluginForWindowsPhone.ShareNetWork.sml = sml;
				UnityPluginForWindowsPhone.ShareNetWork.sl = sl;
				UnityPluginForWindowsPhone.ShareNetWork.ml = ml;
				UnityPluginForWindowsPhone.ShareNetWork.tc = tc;
				UnityPluginForWindowsPhone.ShareNetWork.sishootable = sishootable;
				UnityPluginForWindowsPhone.ShareNetWork.sisnewshot = sisnewshot;
				UnityPluginForWindowsPhone.ShareNetWork.sxtimeline = sxtimeline;
				UnityPluginForWindowsPhone.ShareNetWork.hostplayerin = hostplayerin;
				UnityPluginForWindowsPhone.ShareNetWork.hasshoted = hasshoted;
				UnityPluginForWindowsPhone.ShareNetWork.spenalty = spenalty;
				UnityPluginForWindowsPhone.ShareNetWork.sfirstmove = sfirstmove;
				UnityPluginForWindowsPhone.ShareNetWork.sfirstmoveadv = sfirstmoveadv;
				UnityPluginForWindowsPhone.ShareNetWork.spenaltyadv = spenaltyadv;
				UnityPluginForWindowsPhone.ShareNetWork.temptable = new Table ();
				UnityPluginForWindowsPhone.ShareNetWork.temptable.money = money;
				UnityPluginForWindowsPhone.ShareNetWork.temptable.tableId = tableid;
				UnityPluginForWindowsPhone.ShareNetWork.temptable.tourid = tourid;
				UnityPluginForWindowsPhone.ShareNetWork.temptable.simple = simple;
				// The player's table is replaced by a freshly built one, and the two players from
				// the reply are added to it. you and sale are then assigned by nick, the same way
				// playwithuservirtual does it.
				UnityPluginForWindowsPhone.ShareNetWork.player.table = UnityPluginForWindowsPhone.ShareNetWork.temptable;
				UnityPluginForWindowsPhone.ShareNetWork.player.table.money = money;
				UnityPluginForWindowsPhone.ShareNetWork.tempplayer1 = new Player (userid1, nick1, name1, xp1, login1, idstick1, vip1);
				UnityPluginForWindowsPhone.ShareNetWork.tempplayer2 = new Player (userid2, nick2, name2, xp2, login2, idstick2, vip2);
				UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer.Add (UnityPluginForWindowsPhone.ShareNetWork.tempplayer1);
				UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer.Add (UnityPluginForWindowsPhone.ShareNetWork.tempplayer2);
				for (int i = 0; i < UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer.Count; i++) {
						if (UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer [i].nick.Equals (UnityPluginForWindowsPhone.ShareNetWork.player.nick)) {
								UnityPluginForWindowsPhone.ShareNetWork.player.table.you = UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer [i];
						} else {
								UnityPluginForWindowsPhone.ShareNetWork.player.table.sale = UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer [i];
						}
				}
				UnityPluginForWindowsPhone.ShareNetWork.isaftershot = isaftershot;
				UnityPluginForWindowsPhone.ShareNetWork.dx = dx;
				UnityPluginForWindowsPhone.ShareNetWork.dy = dy;
				UnityPluginForWindowsPhone.ShareNetWork.dz = dz;
				UnityPluginForWindowsPhone.ShareNetWork.hitx = hitx;
				UnityPluginForWindowsPhone.ShareNetWork.hity = hity;
				UnityPluginForWindowsPhone.ShareNetWork.power = power;
				UnityPluginForWindowsPhone.ShareNetWork.cuex = cuex;
				UnityPluginForWindowsPhone.ShareNetWork.cuey = cuey;
				// Positions and arcs go into the recon-prefixed fields. OnEnable and
				// CallYesRecon30s clear these fields along with newpos and newarc.
				UnityPluginForWindowsPhone.ShareNetWork.reconnewpos = newpos;
				UnityPluginForWindowsPhone.ShareNetWork.reconnewarc = newarc;
				UnityPluginForWindowsPhone.ShareNetWork.ssl = ssl;
				ShareNetWork.player.numvaolai = 19;
 		}

		/// <summary>
		/// Implements the case-4 listener with an empty body, so a case-4 reply changes no state
		/// here and does not set numvaolai.
		/// </summary>
		public virtual void donereconnectstartgamecase4 (string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, float[] sposx, float[] sposy, int[] singame, bool[] ssmallball, bool[] sbigball, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int snbih, int[] slocalbih, bool sselectballforfirstplayer, bool sselectballforsecondplayer, bool sendgameplayer1, bool sendgameplayer2, bool sisselectball, int slocalballfirsttouch, bool localnewballinhole, bool localball0inhole, bool localball8inhole, int localnumberballinwall, bool localsmallballinwall, bool localbigballinwall, int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int userid2, string nick2, string name2, long xp2, int login2)
		{
		}

		/// <summary>
		/// Restore reply that carries the full table state: every ball's position and in-game flag,
		/// pocketed balls, ball-group choices and foul flags, plus the last shot's values. It is
		/// copied field by field into ShareNetWork, and numvaolai is set to 17 so that Update loads
		/// GamePlayScene.
		/// </summary>
		public virtual void donereconnectstartgame (string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, double[] sposx, double[] sposy, int[] singame, bool[] ssmallball, bool[] sbigball, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int snbih, int[] slocalbih, bool sselectballforfirstplayer, bool sselectballforsecondplayer, bool sendgameplayer1, bool sendgameplayer2, bool sisselectball, int slocalballfirsttouch, bool localfirstcontactinwall, bool localnewballinhole, bool localball0inhole, bool localball8inhole, int localnumberballinwall, bool localsmallballinwall, bool localbigballinwall, bool localselectholehasball, bool localselectholehasbigball, bool localselectholehassmallball, int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int idstick1, int userid2, string nick2, string name2, long xp2, int login2, int idstick2, int isaftershot, double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey, int hshr, bool ishr, long vip1, long vip2)
		{
				// The same nick check as the case-2 handler. A mismatch clears isrecv17 and leaves
				// all other state untouched.
				if (!ssl.Equals (UnityPluginForWindowsPhone.ShareNetWork.player.nick)) {
						Messenger.isrecv17 = false;
						return;
				}
				Messenger.isrecvforshootball = false;
				Messenger.isrecvforcallhole = false;
				Messenger.isrecvforxinthua = false;				
				UnityPluginForWindowsPhone.ShareNetWork.sml = sml;
				UnityPluginForWindowsPhone.ShareNetWork.sl = sl;
				UnityPluginForWindowsPhone.ShareNetWork.ml = ml;
				UnityPluginForWindowsPhone.ShareNetWork.tc = tc;
				UnityPluginForWindowsPhone.ShareNetWork.sishootable = sishootable;
				UnityPluginForWindowsPhone.ShareNetWork.sisnewshot = sisnewshot;
				UnityPluginForWindowsPhone.ShareNetWork.sxtimeline = sxtimeline;
				UnityPluginForWindowsPhone.ShareNetWork.hostplayerin = hostplayerin;
				// sposx and sposy arrive here as double arrays, while the case-4 callback takes
				// float arrays.
				UnityPluginForWindowsPhone.ShareNetWork.sposx = sposx;
				UnityPluginForWindowsPhone.ShareNetWork.sposy = sposy;
				UnityPluginForWindowsPhone.ShareNetWork.singame = singame;
				UnityPluginForWindowsPhone.ShareNetWork.ssmallball = ssmallball;
				UnityPluginForWindowsPhone.ShareNetWork.sbigball = sbigball;
				UnityPluginForWindowsPhone.ShareNetWork.spenalty = spenalty;
				UnityPluginForWindowsPhone.ShareNetWork.sfirstmove = sfirstmove;
				UnityPluginForWindowsPhone.ShareNetWork.sfirstmoveadv = sfirstmoveadv;
				UnityPluginForWindowsPhone.ShareNetWork.spenaltyadv = spenaltyadv;
				UnityPluginForWindowsPhone.ShareNetWork.snbih = snbih;
				UnityPluginForWindowsPhone.ShareNetWork.slocalbih = slocalbih;
				UnityPluginForWindowsPhone.ShareNetWork.sselectballforfirstplayer = sselectballforfirstplayer;
				UnityPluginForWindowsPhone.ShareNetWork.sselectballforsecondplayer = sselectballforsecondplayer;
				UnityPluginForWindowsPhone.ShareNetWork.sendgameplayer1 = sendgameplayer1;
				UnityPluginForWindowsPhone.ShareNetWork.sendgameplayer2 = sendgameplayer2;
				UnityPluginForWindowsPhone.ShareNetWork.sisselectball = sisselectball;
				UnityPluginForWindowsPhone.ShareNetWork.slocalballfirsttouch = slocalballfirsttouch;
				UnityPluginForWindowsPhone.ShareNetWork.localfirstcontactinwall = localfirstcontactinwall;
				UnityPluginForWindowsPhone.ShareNetWork.localnewballinhole = localnewballinhole;
				UnityPluginForWindowsPhone.ShareNetWork.localball0inhole = localball0inhole;
				UnityPluginForWindowsPhone.ShareNetWork.localball8inhole = localball8inhole;
				UnityPluginForWindowsPhone.ShareNetWork.localnumberballinwall = localnumberballinwall;
				UnityPluginForWindowsPhone.ShareNetWork.localsmallballinwall = localsmallballinwall;
				UnityPluginForWindowsPhone.ShareNetWork.localbigballinwall = localbigballinwall;
				UnityPluginForWindowsPhone.ShareNetWork.localselectholehasball = localselectholehasball;
				UnityPluginForWindowsPhone.ShareNetWork.localselectholehasbigball = localselectholehasbigball;
				UnityPluginForWindowsPhone.ShareNetWork.localselectholehassmallball = localselectholehassmallball;
				UnityPluginForWindowsPhone.ShareNetWork.temptable = new UnityPluginForWindowsPhone.Table ();
				UnityPluginForWindowsPhone.ShareNetWork.temptable.money = money;
				UnityPluginForWindowsPhone.ShareNetWork.temptable.tableId = tableid;
				UnityPluginForWindowsPhone.ShareNetWork.temptable.tourid = tourid;
				UnityPluginForWindowsPhone.ShareNetWork.temptable.simple = simple;
				UnityPluginForWindowsPhone.ShareNetWork.player.table = UnityPluginForWindowsPhone.ShareNetWork.temptable;
				UnityPluginForWindowsPhone.ShareNetWork.player.table.money = money;
				UnityPluginForWindowsPhone.ShareNetWork.tempplayer1 = new UnityPluginForWindowsPhone.Player (userid1, nick1, name1, xp1, login1, idstick1, vip1);
				UnityPluginForWindowsPhone.ShareNetWork.tempplayer2 = new UnityPluginForWindowsPhone.Player (userid2, nick2, name2, xp2, login2, idstick2, vip2);
				UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer.Add (UnityPluginForWindowsPhone.ShareNetWork.tempplayer1);
				UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer.Add (UnityPluginForWindowsPhone.ShareNetWork.tempplayer2);
				for (int i = 0; i < UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer.Count; i++) {
						if (UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer [i].nick.Equals (UnityPluginForWindowsPhone.ShareNetWork.player.nick)) {
								UnityPluginForWindowsPhone.ShareNetWork.player.table.you = UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer [i];

						} else {
								UnityPluginForWindowsPhone.ShareNetWork.player.table.sale = UnityPluginForWindowsPhone.ShareNetWork.player.table.Listlayer [i];
						}
				}
				UnityPluginForWindowsPhone.ShareNetWork.isaftershot = isaftershot;
				UnityPluginForWindowsPhone.ShareNetWork.dx = dx;
				UnityPluginForWindowsPhone.ShareNetWork.dy = dy;
				UnityPluginForWindowsPhone.ShareNetWork.dz = dz;
				UnityPluginForWindowsPhone.ShareNetWork.hitx = hitx;
				UnityPluginForWindowsPhone.ShareNetWork.hity = hity;
				UnityPluginForWindowsPhone.ShareNetWork.power = power;
				UnityPluginForWindowsPhone.ShareNetWork.cuex = cuex;
				UnityPluginForWindowsPhone.ShareNetWork.cuey = cuey;
				// The hshr and ishr arguments are stored under the hasselectholerecv and
				// isselectholerecv names.
				UnityPluginForWindowsPhone.ShareNetWork.hasselectholerecv = hshr;
				UnityPluginForWindowsPhone.ShareNetWork.isselectholerecv = ishr;
				UnityPluginForWindowsPhone.ShareNetWork.ssl = ssl;
				ShareNetWork.player.numvaolai = 17;
		}

		/// <summary>
		/// Handler for the reconnect dialog's yes option. It sends LoginReconnect only when
		/// connectServer returns true. Otherwise it queues a connection-failed message through
		/// PublicControl and leaves the dialog open.
		/// </summary>
		public void CallYesReconnect ()
		{
			if(UnityPluginForWindowsPhone.ShareNetWork.connectServer()){
				sFrameDialogReconnect.SetActive (false);
				LoginReconnect ();
			}else{
				PublicControl.tvmessage = UnityPluginForWindowsPhone.VN.ketnoithatbai;
				PublicControl.iscallmessage = true;
			}
		}

		/// <summary>
		/// Handler for the dialog's no option. It goes straight to the login frame and does not
		/// touch any network or saved-table state.
		/// </summary>
		public void CallNoReConnect ()
		{
				sFrameDialogReconnect.SetActive (false);
				FrameLogin.SetActive (true);
				FrameReconnect.SetActive (false);
		}

}
