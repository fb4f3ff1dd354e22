/*
 * Runs the waiting screen for a match against an invited friend, from showing both players,
 * through the stake animation, to loading the play scene. OnEnable resets shared ShareNetWork
 * state, fills in both players' labels and registers this object for start-game, find-player and
 * invite-result messages. It then starts two coroutines: one sends message 92 after three seconds,
 * and the other counts down on screen until a result arrives. The listener callbacks only store
 * flags and text. Update sends a UDP heartbeat every two seconds and, on other frames, turns those
 * flags into screen changes. Once the match is found, Update counts both stakes up, MoveChip moves
 * the chips into the pot, and completeChip starts CallGame, which loads the play scene.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;
using System;

/// <summary>
/// The messenger calls back through these four interfaces: OnEnable registers this object for three
/// of them, and CallBack registers it for the cancel reply.
/// </summary>
public class MatchInviteFriend : MonoBehaviour, findplayerListener, huyinvitefriendListner, resultinvitefriendListener, startgameListener {
	public GameObject camInviteFriend;
	public GameObject staryou, starother;
	public GameObject tvdongbodulieu;
	public GameObject sLogoGame;

	public GameObject FrameMatchInviteFriend;

	public GameObject FrameMenu;	
	public GameObject ScrollMenu;	
	public GameObject PublicBottom;	
	public GameObject sProfile;
	public GameObject sShop;
	public GameObject sRank;

	public GameObject PanelInvite;
	
	public GameObject sLogo;
	public GameObject sTotalMoney;
	
	public GameObject otherLevel;
	public GameObject otherName;
	public GameObject otherStar;
	
	public GameObject tvChipYou;
	public GameObject tvChipOther;
	
	public GameObject tvMyMoney;
	public GameObject tvmyJewel;
	public GameObject sTotal;
	public GameObject tvTotal;
	public GameObject youLevel;
	public GameObject youName;
	public GameObject AvatarYou;
	public GameObject youchip1, youchip2, youchip3, otherchip1, otherchip2, otherchip3;
	public GameObject sFrameYou, sFrameOther, sVAT;
	
	public GameObject FrameReconnect;
	
	public GameObject FrameMatchInvite;	

	public GameObject sBack;	

	public GameObject sChipyou;
	public GameObject sChipOther;	
	public GameObject sFrameChipYou;
	public GameObject sFrameChipOther;
		
	/// <summary>
	/// Each player's stake, both taken from syninvite.money when the match setup runs; the
	/// on-screen counters climb to these values.
	/// </summary>
	private long moneyyou, moneyother;
	private long mymoney;
	/// <summary>
	/// On-screen chip counters. Update raises them toward moneyyou and moneyother each frame, and
	/// completeChip sets them back to zero once the chips reach the pot.
	/// </summary>
	private long currmoneyyou, currmoneyother;
	
	/// <summary>
	/// True while Update is counting the stakes up. It is cleared when both counters reach their
	/// targets, which also starts MoveChip.
	/// </summary>
	private bool isStartGame = false;
	
	private bool isstartmatch = false;
	
	/// <summary>
	/// True while the screen still waits for ShareNetWork.isdonefindplayer; while it holds and that
	/// flag is false, Update's state machine does nothing.
	/// </summary>
	private bool enabled = false;		
	
	/// <summary>
	/// Set together with messresultinvitefriend by doneresult. CallSynTimeInvite checks it once a
	/// second and, when it is set, shows that text instead of the countdown.
	/// </summary>
	private bool isdoneresultinvitefriend = false;
	private bool ishuyinvite = false;
	
	/// <summary>
	/// True from CallBack until five seconds later, when Update clears it and drops the UDP
	/// session.
	/// </summary>
	private bool iscallback = false;
	
	private float last_timeout;
	/// <summary>
	/// Time of the last heartbeat. Update sends message 105 when more than two seconds have passed,
	/// or at once if this value is negative.
	/// </summary>
	private float lasttimeudpsyn;
	private float last_timecallback;
	
	private string messresultinvitefriend;
	
	/// <summary>
	/// Private copy of the find-player result. It is set by donefindplayer, or by Update after it
	/// consumes ShareNetWork.isdonefindplayer, and it is cleared when Update runs the one-time
	/// match setup.
	/// </summary>
	private bool isdonefindplayer = false;
	private bool isexceptionfindplayer = false;
	private string messfindplayer;
	
	void Start () {
	
	}
	
	void OnEnable() {
		ListAudio.volumebackground = 0.001F;
		
		ShareNetWork.isdangmanhinhdongbodoithu = true;
		
		ListAudio.numsound.Add("10");
		
		camInviteFriend.SetActive(true);
		
		ShareNative.textFbOther = null;
		otherLevel.GetComponent<UILabel>().text = "" + ShareNetWork.player.syninvite.level;
		// The opponent name is kept if it has at most 13 characters, else its first word if that
		// fits, else the first 12 characters of that word; a 15-character "Abcdefgh Ijklmn" shows
		// as "Abcdefgh".
		otherName.GetComponent<UILabel>().text = ShareNetWork.player.syninvite.name.Length <= 13 ? ShareNetWork.player.syninvite.name : ShareNetWork.player.syninvite.name.Split(' ')[0].Length <= 13 ? ShareNetWork.player.syninvite.name.Split(' ')[0] : ShareNetWork.player.syninvite.name.Split(' ')[0].Substring(0, 12);
		otherStar.SetActive(true);
		// Both calls draw on the same starother object, so the second one, using syninvite.vip,
		// decides which sprite stays.
		drawstar(starother, ShareNetWork.player.vip);
		drawstar(starother, ShareNetWork.player.syninvite.vip);

		// Fields keep their values across disable and enable, so these flags are cleared before
		// the listeners and coroutines start.
		enabled = false;
		isdoneresultinvitefriend = false;
		iscallback = false;
		ishuyinvite = false;
				
		last_timeout = Time.time;
		last_timecallback = -1;

		ShareNetWork.player.tourId = -1;
		ShareNetWork.isshowdialogpublic = false;
		
		isstartmatch = false;
		
		isStartGame = false;
		
		isdonefindplayer = false;
		isexceptionfindplayer = false;
		
		ShareNetWork.matchinvite = true;
		
		ShareNetWork.isdangogameovertattay = false;
		
		ShareNetWork.isplaywithvirtual = false;
		
		ShareNetWork.guigoitin5roi = false;
		ShareNetWork.islencaproikia = false;
		ShareNetWork.iskhonglencapdau = false;
		
		ShareNetWork.iGameOver = 5;//mac dinh la theo ban co

		sTotalMoney.SetActive(true);
		// Maps simpleid values 0 to 7 to a logo sprite; any other value leaves the sprite sLogo
		// already had.
		if (ShareNetWork.player.syninvite.simpleid == 0)
			sLogo.GetComponent<UISprite>().spriteName = "1_toronto";
		else if (ShareNetWork.player.syninvite.simpleid == 1)
			sLogo.GetComponent<UISprite>().spriteName = "2_jakar";
		else if (ShareNetWork.player.syninvite.simpleid == 2)
			sLogo.GetComponent<UISprite>().spriteName = "5_mosc";
		else if (ShareNetWork.player.syninvite.simpleid == 3)
			sLogo.GetComponent<UISprite>().spriteName = "3_las";
		else if (ShareNetWork.player.syninvite.simpleid == 4)
			sLogo.GetComponent<UISprite>().spriteName = "4_tokyo";
		else if (ShareNetWork.player.syninvite.simpleid == 5)
			sLogo.GetComponent<UISprite>().spriteName = "6_lond";
		else if (ShareNetWork.player.syninvite.simpleid == 6)
			sLogo.GetComponent<UISprite>().spriteName = "8_mona";
		else if (ShareNetWork.player.syninvite.simpleid == 7)
			sLogo.GetComponent<UISprite>().spriteName = "9_hochiminh";
						
		// The player's own avatar is replaced only when a texture is already loaded; otherwise the
		// existing sprite stays.
		if (ShareNative.textFb2 != null) {
			GetTexture(AvatarYou, ShareNative.textFb2);
		}
		
		youLevel.GetComponent<UILabel>().text = "" + ShareNetWork.player.getLevel();
		// The player's own name uses a 12-character limit: the full name if it fits, else its
		// first word if that fits, else the first 9 characters of that word plus "..", so a
		// 14-letter single word becomes 11 characters.
		youName.GetComponent<UILabel>().text = ShareNetWork.player.name.Length <= 12 ? ShareNetWork.player.name : ShareNetWork.player.name.Split(' ')[0].Length <= 12 ? ShareNetWork.player.name.Split(' ')[0] : ShareNetWork.player.name.Split(' ')[0].Substring(0, 9) + "..";
		// The second word after the guest prefix is read only when the name has one.
		if (ShareNetWork.player.name.Split(' ')[0].Equals(VN.khach) && ShareNetWork.player.name.Split(' ').Length > 1 && ShareNetWork.player.name.Split(' ')[1].Length > 6)
			youName.GetComponent<UILabel>().text = ShareNetWork.player.name.Split(' ')[0] + ShareNetWork.player.name.Split(' ')[1].Substring(0, 4) + "..";
		
		tvMyMoney.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
		tvmyJewel.GetComponent<UILabel>().text = "" + ShareNetWork.player.jewel;
		
		ShareNetWork.session.itsMessenger.setStartGameListener(this);
		ShareNetWork.session.itsMessenger.setFindPlayerListener(this);
		ShareNetWork.session.itsMessenger.setResultInviteFriend(this);
		
		// Starting the heartbeat clock at the current time delays the first message 105 by two
		// seconds and makes Update skip its state machine on this frame.
		lasttimeudpsyn = Time.time;
		
		// Zeroing both counters resets the sent-minus-received gap that Update uses to refresh or
		// drop the UDP link.
		ShareNetWork.gui105 = ShareNetWork.nhan105 = 0;
		ShareNetWork.stagetournament = 0;
		
		ShareNative.textFbOther = null;

		Messenger.resetvalue();

		StartCoroutine(Callsynserver());
		StartCoroutine(CallSynTimeInvite());
		enabled = true;
	}
	
	void OnDisable() {
		ShareNetWork.isdangmanhinhdongbodoithu = false;

		// Unity reports a destroyed object as null, so this check avoids touching the camera once
		// it is gone.
		if (camInviteFriend != null)
			camInviteFriend.SetActive(false);
	}
	
	/// <summary>
	/// Maps ShareNetWork.getVip(vip) levels 0 to 5 to star sprites; other levels leave the sprite
	/// unchanged. getVip is called again for each branch tested.
	/// </summary>
	private void drawstar(GameObject star, long vip) {
		if (ShareNetWork.getVip(vip) == 0)
			star.GetComponent<UISprite>().spriteName = "star";
		else if (ShareNetWork.getVip(vip) == 1)
			star.GetComponent<UISprite>().spriteName = "star_1bronze";
		else if (ShareNetWork.getVip(vip) == 2)
			star.GetComponent<UISprite>().spriteName = "star_2silver";
		else if (ShareNetWork.getVip(vip) == 3)
			star.GetComponent<UISprite>().spriteName = "star_3Gold";
		else if (ShareNetWork.getVip(vip) == 4)
			star.GetComponent<UISprite>().spriteName = "star_4Diamond";
		else if (ShareNetWork.getVip(vip) == 5)
			star.GetComponent<UISprite>().spriteName = "star_5Platinum";
	}
	
	/// <summary>
	/// Waits three seconds, then sends message 92 with the user id over UDP, once per OnEnable.
	/// </summary>
	IEnumerator Callsynserver() {
		yield return new WaitForSeconds(3);
		
		Message msg = new Message(92);
		myIO.writeInt(ShareNetWork.player.userid, msg);
		ShareNetWork.session.sendMessageUDP(msg, 1);
	}
		
	/// <summary>
	/// Countdown for the invite reply. Each second, if doneresult has run, it shows
	/// messresultinvitefriend and stops; otherwise it shows the next label, from
	/// VN.dangoidongbodoithu13s down to 1s. With no reply, the VN.doithukhongtraloi text appears 14
	/// seconds after the start and sBack is activated.
	/// </summary>
	IEnumerator CallSynTimeInvite() {
		yield return new WaitForSeconds(1);

		if (isdoneresultinvitefriend) tvdongbodulieu.GetComponent<UILabel>().text = messresultinvitefriend;
		else {
			tvdongbodulieu.GetComponent<UILabel>().text = VN.dangoidongbodoithu13s;
						
			yield return new WaitForSeconds(1);
			
			if (isdoneresultinvitefriend) tvdongbodulieu.GetComponent<UILabel>().text = messresultinvitefriend;
			else {
				tvdongbodulieu.GetComponent<UILabel>().text = VN.dangoidongbodoithu12s;
				
				yield return new WaitForSeconds(1);
				
				if (isdoneresultinvitefriend) tvdongbodulieu.GetComponent<UILabel>().text = messresultinvitefriend;
				else {
					tvdongbodulieu.GetComponent<UILabel>().text = VN.dangoidongbodoithu11s;
					
					yield return new WaitForSeconds(1);
					
					if (isdoneresultinvitefriend) tvdongbodulieu.GetComponent<UILabel>().text = messresultinvitefriend;
					else {
						tvdongbodulieu.GetComponent<UILabel>().text = VN.dangoidongbodoithu10s;
						
						yield return new WaitForSeconds(1);
						
						if (isdoneresultinvitefriend) tvdongbodulieu.GetComponent<UILabel>().text = messresultinvitefriend;
						else {
							tvdongbodulieu.GetComponent<UILabel>().text = VN.dangoidongbodoithu9s;
							
							yield return new WaitForSeconds(1);
							
							if (isdoneresultinvitefriend) tvdongbodulieu.GetComponent<UILabel>().text = messresultinvitefriend;
							else {
								tvdongbodulieu.GetComponent<UILabel>().text = VN.dangoidongbodoithu8s;
								
								yield return new WaitForSeconds(1);
								
								if (isdoneresultinvitefriend) tvdongbodulieu.GetComponent<UILabel>().text = messresultinvitefriend;
								else {
									tvdongbodulieu.GetComponent<UILabel>().text = VN.dangoidongbodoithu7s;
									
									yield return new WaitForSeconds(1);
									
									if (isdoneresultinvitefriend) tvdongbodulieu.GetComponent<UILabel>().text = messresultinvitefriend;
									else {
										tvdongbodulieu.GetComponent<UILabel>().text = VN.dangoidongbodoithu6s;
										
										yield return new WaitForSeconds(1);
										
										if (isdoneresultinvitefriend) tvdongbodulieu.GetComponent<UILabel>().text = messresultinvitefriend;
										else {
											tvdongbodulieu.GetComponent<UILabel>().text = VN.dangoidongbodoithu5s;
											
											yield return new WaitForSeconds(1);
											
											if (isdoneresultinvitefriend) tvdongbodulieu.GetComponent<UILabel>().text = messresultinvitefriend;
											else {
												tvdongbodulieu.GetComponent<UILabel>().text = VN.dangoidongbodoithu4s;
												
												yield return new WaitForSeconds(1);
												
												if (isdoneresultinvitefriend) tvdongbodulieu.GetComponent<UILabel>().text = messresultinvitefriend;
												else {
													tvdongbodulieu.GetComponent<UILabel>().text = VN.dangoidongbodoithu3s;
													
													yield return new WaitForSeconds(1);
													
													if (isdoneresultinvitefriend) tvdongbodulieu.GetComponent<UILabel>().text = messresultinvitefriend;
													else {
														tvdongbodulieu.GetComponent<UILabel>().text = VN.dangoidongbodoithu2s;
														
														yield return new WaitForSeconds(1);
														
														if (isdoneresultinvitefriend) tvdongbodulieu.GetComponent<UILabel>().text = messresultinvitefriend;
														else {
															tvdongbodulieu.GetComponent<UILabel>().text = VN.dangoidongbodoithu1s;
															
															yield return new WaitForSeconds(1);
															
															if (isdoneresultinvitefriend) tvdongbodulieu.GetComponent<UILabel>().text = messresultinvitefriend;
															else {
																tvdongbodulieu.GetComponent<UILabel>().text = VN.doithukhongtraloi;
																
																sBack.SetActive(true);
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Public handler that queues sound 3 and sends message 93 with the user id over UDP. The
	/// cancel listener is set before sending, so donehuyinvitefriend can reach this object. Five
	/// seconds later, while this component keeps updating, Update drops the UDP session whether or
	/// not that reply came.
	/// </summary>
	public void CallBack() {
		ListAudio.numsound.Add("3");
		
		Message msg = new Message(93);
		myIO.writeInt(ShareNetWork.player.userid, msg);
		ShareNetWork.session.itsMessenger.setHuyInviteFriendListener(this);
		ShareNetWork.session.sendMessageUDP(msg, 1);
		
		iscallback = true;
		last_timecallback = Time.time;
	}

	/// <summary>
	/// Replaces a's sprite with one cut from t, using the rect of the sprite a shows now and a
	/// centred pivot. It needs a to have a SpriteRenderer with a sprite already set.
	/// </summary>
	private void GetTexture(GameObject a, Texture2D t) {
		SpriteRenderer sprite = a.GetComponent<SpriteRenderer>();
		sprite.sprite = Sprite.Create(t, sprite.sprite.rect, new Vector2(0.5f, 0.5f));
	}

	/// <summary>
	/// On pause it writes the tag con22 to ShareNetWork.dstr3 and drops the TCP session; the UDP
	/// drops in Update write con23 and con24 in the same way.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			ShareNetWork.dstr3 = "con22";
			
			ShareNetWork.session.setnullTCP();
		}
	}

	/// <summary>
	/// Each frame has two parts: connection upkeep, then a state machine that reacts to flags set
	/// by the callbacks. The state machine tests its branches in priority order, and at most one
	/// branch runs per frame.
	/// </summary>
	void Update() {
		// More than five heartbeats without a matching reply drops the UDP session. This test runs
		// on every frame while the gap lasts, before the heartbeat code below.
		if (ShareNetWork.gui105 - ShareNetWork.nhan105 > 5) {
			ShareNetWork.dstr3 = "con23";
			
			ShareNetWork.session.setnullUDP();
		}
			
		// Sends heartbeat 105 every two seconds and raises gui105 for each send. When no replies
		// come, a gap of 2, 4 or 6 before a send refreshes the link, which falls on the third,
		// fifth and seventh sends. Once six sends are unanswered, the test above drops the session
		// every frame.
		if (lasttimeudpsyn < 0 || Time.time - lasttimeudpsyn > 2 ) {
			lasttimeudpsyn = Time.time;
			
			if (ShareNetWork.gui105 - ShareNetWork.nhan105 == 2 || ShareNetWork.gui105 - ShareNetWork.nhan105 == 4 || ShareNetWork.gui105 - ShareNetWork.nhan105 == 6) {
				ShareNetWork.session.RefreshCloseUDP();
				ShareNetWork.session.RefreshConnectUDP();
			}
				
			ShareNetWork.gui105++;
			Message msg = new Message(105);
			myIO.writeInt(ShareNetWork.player.userid, msg);
			myIO.writeByte(1, msg);
			ShareNetWork.session.sendMessageUDP(msg, 0);
			
		} else if (iscallback && Time.time - last_timecallback > 5) {
			// The cancel timeout is only checked on frames that do not send a heartbeat, which can
			// delay it by at most one frame.
			iscallback = false;
			ShareNetWork.dstr3 = "con24";
			
			ShareNetWork.session.setnullUDP();
		}

		// lasttimeudpsyn equals Time.time only on a frame that just sent the heartbeat, or on the
		// OnEnable frame, so the state machine skips those frames.
		if (lasttimeudpsyn != Time.time) {
		// A lost UDP link outranks every other state: while the flag stays set, each frame hides
		// the invite frame and shows the reconnect frame.
		if (ShareNetWork.disconnectudp) {
			ShareNetWork.iGameOver = 5;
			FrameMatchInvite.SetActive(false);
			FrameReconnect.SetActive(true);
		} else if (ishuyinvite) {
			// The cancel is confirmed, so this screen's frame is hidden and the menu, scroll list,
			// bottom bar and game logo are shown again.
			ishuyinvite = false;
			
			sLogoGame.SetActive(true);
			
			FrameMatchInviteFriend.SetActive(false);
			FrameMenu.SetActive(true);	
			ScrollMenu.SetActive(true);		
			PublicBottom.SetActive(true);		
		} else if (isexceptionfindplayer) {
			// The message is handed to PublicControl once, then the flag is cleared.
			isexceptionfindplayer = false;
			
			PublicControl.tvmessage = messfindplayer;
			PublicControl.iscallmessage = true;
		} else if (enabled && !ShareNetWork.isdonefindplayer) {
			
		} else {
			// Reached once enabled is false or the find result has arrived. Its steps run on
			// separate frames: first the shared flag is consumed, next the match setup runs, then
			// the stake counters climb each frame.
			if (enabled && ShareNetWork.isdonefindplayer) enabled = false;
			
			if (ShareNetWork.isdonefindplayer) {
				isdonefindplayer = true;

				isstartmatch = true;

				// Clearing the shared flag sends the next eligible frame into the setup branch
				// below, because enabled is now false.
				ShareNetWork.isdonefindplayer = false;
			} else if (isdonefindplayer) {
				isdonefindplayer = false;
				
				// These prefs are saved with simpleplayId as it stands before it is set from
				// syninvite.simpleid further down; completeChip saves them again after that.
				if (ShareNetWork.player.simpleplayId >= 0) {
					ShareNetWork.player.tableidpref = ShareNetWork.player.table.tableId;
					ShareNetWork.player.touridpref = ShareNetWork.player.simpleplayId;
					ShareNetWork.player.simplepref = true;
					ShareNetWork.player.idtournamentpref = -1;
					
					ShareNative.SaveInformationToPref(ShareNetWork.player.simpleplayId, ShareNetWork.player.table.tableId, ShareNetWork.player.idtournamentpref, true);
				}
				
				// Listlayer holds two seats. The first seat whose nick differs from the player's
				// own nick is shown as the opponent; if neither differs, the labels from OnEnable
				// stay.
				for (int i = 0; i < 2; i++) {
					if (!ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick)) {
						otherLevel.GetComponent<UILabel>().text = "" + ShareNetWork.player.table.Listlayer[i].getLevelOther();
						otherName.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name.Length <= 13 ? ShareNetWork.player.table.Listlayer[i].name : ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Length <= 13 ? ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0] : ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Substring(0, 12);
						otherStar.SetActive(true);
						break;
					}
				}
				
				sChipyou.SetActive(true);
				sChipOther.SetActive(true);
				sFrameChipYou.SetActive(true);
				sFrameChipOther.SetActive(true);
				
				StartCoroutine(StartAudioDoneFind());

				// Both stakes equal the invite's money, and it is taken off the player's balance
				// here once. The money label shows the new balance from the next counting frame.
				moneyyou = moneyother = ShareNetWork.player.syninvite.money;
				ShareNetWork.player.moneys -= moneyyou;
				
				ShareNetWork.player.simpleplayId = ShareNetWork.player.syninvite.simpleid;
				
				isStartGame = true;
			} else if (isStartGame) {
				
				// Each frame adds 1% of the stake, so a stake of 1000 climbs by 10 per frame and
				// fills in about 100 frames. For stakes under 100 the step is raised to 1, and
				// the else branch clamps the counter to the target.
				if (currmoneyyou < moneyyou) {
					currmoneyyou += Math.Max(1L, (long) (0.02 * moneyyou/2));
					mymoney -= Math.Max(1L, (long) (0.02 * moneyyou/2));
				} else {
					currmoneyyou = moneyyou;
					mymoney = ShareNetWork.player.moneys;
				}

				if (currmoneyother < moneyother) {
					currmoneyother += Math.Max(1L, (long) (0.02 * moneyother/2));
				} else {
					currmoneyother = moneyother;
				}
				
				// The chips move only after both counters are clamped to their targets.
				// isStartGame is cleared first, so MoveChip starts only once.
				if (currmoneyyou == moneyyou && currmoneyother == moneyother) {
					isStartGame = false;
					
					MoveChip();
				}

				tvChipYou.GetComponent<UILabel>().text = "" + currmoneyyou;
				tvChipOther.GetComponent<UILabel>().text = "" + currmoneyother;
				tvMyMoney.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
			}
		} 
		}
	}
	
	/// <summary>
	/// Starts the VAT flash and moves the six chip objects over two seconds to points just around
	/// sTotal. Only the last tween names completeChip as its callback, so completeChip runs once,
	/// when otherchip3 arrives; that tween sets only x and y.
	/// </summary>
	private void MoveChip () {
		StartCoroutine(CallVAT());
		iTween.MoveTo(youchip1, new Vector3(sTotal.transform.position.x - 0.5f, sTotal.transform.position.y + 0.1f, sTotal.transform.position.z), 2f);
		
		iTween.MoveTo(youchip2, new Vector3(sTotal.transform.position.x - 0.3f, sTotal.transform.position.y + 0.21f, sTotal.transform.position.z), 2f);
		
		iTween.MoveTo(youchip3, new Vector3(sTotal.transform.position.x, sTotal.transform.position.y + 0.1f, sTotal.transform.position.z), 2f);
		
		iTween.MoveTo(otherchip1, new Vector3(sTotal.transform.position.x + 0.2f, sTotal.transform.position.y + 0.18f, sTotal.transform.position.z), 2f);
		
		iTween.MoveTo(otherchip2, new Vector3(sTotal.transform.position.x + 0.25f, sTotal.transform.position.y + 0.15f, sTotal.transform.position.z), 2f);
		
		iTween.MoveTo(otherchip3, iTween.Hash("x",sTotal.transform.position.x + 0.3f,"y", sTotal.transform.position.y + 0.21f,"time",  2f, "oncomplete", "completeChip", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Shows sVAT from 1.5 to 2.5 seconds after MoveChip, so it appears during the two-second chip
	/// move and ends after it.
	/// </summary>
	IEnumerator CallVAT() {
		yield return new WaitForSeconds(1.5f);
		sVAT.SetActive(true);
		
		yield return new WaitForSeconds(1f);
		sVAT.SetActive(false);
	}
	
	/// <summary>
	/// iTween calls this by name. It shows the pot from ShareNetWork.player.table.money, hides both
	/// player frames and saves the table prefs with the updated simpleplayId before clearing
	/// matchinvite.
	/// </summary>
	private void completeChip () {
		currmoneyyou = 0;
		currmoneyother = 0;

		tvTotal.SetActive(true);
		tvTotal.GetComponent<UILabel>().text = "" + ShareNetWork.player.table.money;
		tvChipYou.GetComponent<UILabel>().text = "" + currmoneyyou;
		tvChipOther.GetComponent<UILabel>().text = "" + currmoneyother;
		sFrameYou.SetActive(false);
		sFrameOther.SetActive(false);

		if (ShareNetWork.player.simpleplayId >= 0) {
			ShareNetWork.player.tableidpref = ShareNetWork.player.table.tableId;
			ShareNetWork.player.touridpref = ShareNetWork.player.simpleplayId;
			ShareNetWork.player.simplepref = true;
			ShareNetWork.player.idtournamentpref = -1;
			
			ShareNative.SaveInformationToPref(ShareNetWork.player.simpleplayId, ShareNetWork.player.table.tableId, ShareNetWork.player.idtournamentpref, true);
		}
		
		ShareNetWork.matchinvite = false;
		
		// Started by string name, which is the form that StopCoroutine("CallGame") can stop.
		StartCoroutine("CallGame");
	}
	
	/// <summary>
	/// After half a second, it loads the virtual-opponent scene when isdonefindplayervirtual is
	/// set, first clearing that flag, resetting the virtual match values and setting loadvirdata to
	/// 0; otherwise it loads GamePlayScene. Each path first sets its loading control's vaoscene to
	/// true and vaosceneluon to false.
	/// </summary>
	IEnumerator CallGame() {
		yield return new WaitForSeconds(0.5f);

		if (ShareNetWork.isdonefindplayervirtual) {
			ShareNetWork.isdonefindplayervirtual = false;

			OfflineVirUserLoadingControl.vaoscene = true;
			OfflineVirUserLoadingControl.vaosceneluon = false;
			
			ShareNetWork.virratio1 = 0;
			ShareNetWork.virratio2 = 0;
			ShareNetWork.virfirstturn = true;
			
			if (ShareNetWork.player.simpleplayId >= 0) {
				ShareNetWork.player.tableidpref = ShareNetWork.player.table.tableId;
				ShareNetWork.player.touridpref = ShareNetWork.player.simpleplayId;
				ShareNetWork.player.simplepref = true;
				ShareNetWork.player.idtournamentpref = -1;
				
				ShareNative.SaveInformationToPref(ShareNetWork.player.simpleplayId, ShareNetWork.player.table.tableId, ShareNetWork.player.idtournamentpref, true);
			}
			
			PlayerPrefs.SetInt("loadvirdata", 0);

			AutoFade.LoadLevel ("GamePlayVirUserComputerScene", 0.5f, 0.2f, Color.clear);
		} else {
			LoadingControl.vaoscene = true;
			LoadingControl.vaosceneluon = false;
			
			AutoFade.LoadLevel("GamePlayScene", 0.5f, 0.2f, Color.clear);
		}
	}

	/// <summary>
	/// Raises PanelInvite's alpha from 0.6 to 1 in steps of 0.1 every 0.2 seconds, reaching full
	/// opacity one second after it starts.
	/// </summary>
	IEnumerator CallAlpha() {
		yield return new WaitForSeconds(0.2f);
		PanelInvite.GetComponent<UIPanel>().alpha = 0.6f;
		
		yield return new WaitForSeconds(0.2f);
		PanelInvite.GetComponent<UIPanel>().alpha = 0.7f;
		
		yield return new WaitForSeconds(0.2f);
		PanelInvite.GetComponent<UIPanel>().alpha = 0.8f;
		
		yield return new WaitForSeconds(0.2f);
		PanelInvite.GetComponent<UIPanel>().alpha = 0.9f;
		
		yield return new WaitForSeconds(0.2f);
		PanelInvite.GetComponent<UIPanel>().alpha = 1f;
	}
	
	/// <summary>
	/// Queues sound 4, then sound 2 0.2 seconds later.
	/// </summary>
	IEnumerator StartAudioDoneFind() {
		ListAudio.numsound.Add("4");
		yield return new WaitForSeconds(0.2f);
		ListAudio.numsound.Add("2");
	}
	
	/// <summary>
	/// Only sets the private flag; Update runs the match setup from it once enabled is false.
	/// </summary>
	public virtual void donefindplayer (bool isvirtual) {
		isdonefindplayer = true;
	}
	
	public virtual void exceptionfindplayer(string mess) {
		messfindplayer = mess;
		
		isexceptionfindplayer = true;
	}
	
	public virtual void waitfindplayer (string mess) {
		
	}
	
	/// <summary>
	/// Stores the shoot flag, positions, arcs and ratio in ShareNetWork for the play scene, without
	/// touching this screen.
	/// </summary>
	public virtual void donestartgame(string nameplayer, bool sh, int[] newposin, double[] newarcin, string ratio) {
		ShareNetWork.shoot = sh;
		
		ShareNetWork.newpos = newposin;
		ShareNetWork.newarc = newarcin;
		ShareNetWork.ratio = ratio;
	}
	
	public virtual void exceptionstartgame(string strmes) {
		
	}
	
	/// <summary>
	/// Records the invite result text; CallSynTimeInvite shows it at its next one-second check.
	/// </summary>
	public virtual void doneresult (string mess) {
		isdoneresultinvitefriend = true;
		messresultinvitefriend = mess;
	}
	
	/// <summary>
	/// Update returns to the menu on its next state-machine frame.
	/// </summary>
	public virtual void donehuyinvitefriend () {
		ishuyinvite = true;
	}
}
