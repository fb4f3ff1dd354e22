/*
 * Runs the matchmaking screen that shows the local player against an empty opponent slot, requests
 * a match, and then moves both stakes into a pot before loading a gameplay scene. The messenger
 * calls the listener methods at the bottom, and most of them only set flags. Update polls those
 * flags each frame and does the UI and scene work. Update also runs a UDP keepalive that counts
 * sent and received replies in ShareNetWork.gui105 and nhan105. Start registers the listeners,
 * resets shared ShareNetWork state and starts the slide-in tweens, whose completion chain sends
 * the find request.
 */
using UnityEngine;
using System.Collections;

using UnityPluginForWindowsPhone;

/// <summary>
/// The messenger holds this object through the four listener interfaces and calls back into the
/// methods at the end of the class.
/// </summary>
public class FindPlayer : MonoBehaviour, checkpoinrankListener, findplayerListener, huytimkiemdoithuListener, startgameListener {
		/// <summary>
		/// Shown by Update on the frame after donecheckpoinrank sets ischeckrankpoin.
		/// </summary>
		public GameObject tvCheckRankPoin;

		public GameObject sLogo;
		public GameObject sBack;
		public GameObject You;
		public GameObject Other;
		public GameObject Vs;

		public GameObject staryou;
		public GameObject starother;


		/// <summary>
		/// Picked by the result of ShareNetWork.getVip: 0 gives Star1 and so on up to 5 for Star6;
		/// any other result leaves the sprite as it was.
		/// </summary>
		public Sprite Star1;
		public Sprite Star2;
		public Sprite Star3;
		public Sprite Star4;
		public Sprite Star5;
		public Sprite Star6;

		public GameObject youLevel;
		public GameObject youName;
		public GameObject otherLevel;
		public GameObject otherName;
		public GameObject otherStar;
		public GameObject otherBlack;
		public GameObject otherLoadding;
		public GameObject AvatarYou;
		public GameObject AvatarOther;

		public GameObject sFrameMessage;
		public GameObject sPivotOnMessage;
		public GameObject sPivotOffMessage;
		public GameObject stvMessage;

		public GameObject sTotal;
		public GameObject sTotalimage;
		public GameObject sMoneyYou;
		public GameObject sMoneyOther;
		public GameObject youchip1;
		public GameObject youchip2;
		public GameObject youchip3;
		public GameObject otherchip1;
		public GameObject otherchip2;
		public GameObject otherchip3;

		public GameObject tvChipYou;
		public GameObject tvChipOther;
		public GameObject tvTotal;
		public GameObject tvMyMoney;
		public GameObject tvMyJewel;

		public GameObject sVAT;

		/// <summary>
		/// The sprite AvatarYou has in the scene, captured in Start before GetTexture replaces it,
		/// and later reused as the opponent's avatar.
		/// </summary>
		Sprite sQuest;

		bool ischeckrankpoin;

		bool iscallgamevirtual;
		bool isdangvaochoi, isdangchoivoivirtual, istimthaydoithu;
		bool isclickhuytimkiem;
		bool iswaitfindplayer, isplayvirtualuser;
		bool isxinchoivoimay;
		bool isexceptionfindplayer, isdonefindplayer;

		bool isStartGame;
		bool isGameOver;
		bool ishuytimkiem;
		bool isnoback;

		/// <summary>
		/// Shared by waitfindplayer and exceptionfindplayer, so the text of the later call is the
		/// one shown.
		/// </summary>
		string messfindplayer;

		/// <summary>
		/// Each side's stake from callstartgameplay; currmoneyyou and currmoneyother count up
		/// toward these values in Update.
		/// </summary>
		long moneyyou;
		long moneyother;
		long mymoney;
		long currmoneyyou;
		long currmoneyother;
		long moneywin;
		long moneytable;
		/// <summary>
		/// Reset in OnEnable and again when the find request is sent; Update measures both the 60
		/// second timeout and numrandcallvirtual from it.
		/// </summary>
		public float findtime;

		/// <summary>
		/// -1 means unset; only the first CallBack sets it, because nothing sets it back to -1
		/// after Start, so the 5 second cancel window in Update counts from that first call.
		/// </summary>
		float last_timebackgame;

		/// <summary>
		/// Seconds to wait before asking for a virtual opponent; Random.Next(8, 30) excludes the
		/// upper bound, so the value is 8 to 29.
		/// </summary>
		int numrandcallvirtual;

		public AudioSource timdoithu;

		//UDP
		bool needsetupudp;
		float needudptime;

		//Setup timeout
		float timelayudp;

		//send syn
		float lasttimeudpsyn;
		// Use this for initialization
		void Start () {
				// Zeroing both counters makes the keepalive gap checked in Update start at 0 for
				// this screen.
				ShareNetWork.gui105 = ShareNetWork.nhan105 = 0;
				ShareNetWork.stagetournament = 0;
				ShareNetWork.iscalldrawiconpublicinvite = true;
				ShareNative.textFbOther = null;
				// A negative value makes the first Update send a keepalive at once instead of
				// waiting 2 seconds.
				lasttimeudpsyn = -1;
				ShareNetWork.player.tourId = -1;
				ShareNetWork.isshowdialogpublic = false;
				ListAudio.numsound.Add("0");
				ShareNetWork.matchinvite = false;
				ShareNetWork.isdangogameovertattay = false;
				ShareNetWork.isplaywithvirtual = false;
				ShareNetWork.guigoitin5roi = false;
				ShareNetWork.startgamenum = -1;
				ShareNetWork.islencaproikia = false;
				ShareNetWork.iskhonglencapdau = false;
				ShareNetWork.isdonefindplayer = false;
				ShareNetWork.shootball = false;
				System.Random r = new System.Random ();
				Messenger.resetvalue ();
				numrandcallvirtual = r.Next (8, 30);
				ishuytimkiem = false;
				ischeckrankpoin = false;
				isnoback = false;
				isdangchoivoivirtual = false;
				istimthaydoithu = false;
				isdangvaochoi = false;
				last_timebackgame = -1;
				// Registered before any request is sent, so replies that arrive during the intro
				// tweens still reach this object.
				ShareNetWork.session.itsMessenger.setStartGameListener (this);
				ShareNetWork.session.itsMessenger.setRankPoinListener (this);
				iswaitfindplayer = false;
				isclickhuytimkiem = false;
				isexceptionfindplayer = false;
				isdonefindplayer = false;
				isStartGame = false;
				isGameOver = false;
				currmoneyyou = 0;
				currmoneyother = 0;

				// Must run before GetTexture below, which would replace the sprite being saved.
				sQuest = AvatarYou.GetComponent<SpriteRenderer> ().sprite;
				//set rank
				tvMyMoney.GetComponent<UILabel> ().text = "" + ShareNetWork.player.moneys;
				tvMyJewel.GetComponent<UILabel> ().text = "" + ShareNetWork.player.jewel;


				// getVip is called again for each comparison; only results 0 to 5 change the star.
				if (ShareNetWork.getVip (ShareNetWork.player.vip) == 0) {
						staryou.GetComponent<SpriteRenderer> ().sprite = Star1;
				} else if (ShareNetWork.getVip (ShareNetWork.player.vip) == 1) {
						staryou.GetComponent<SpriteRenderer> ().sprite = Star2;
				} else if (ShareNetWork.getVip (ShareNetWork.player.vip) == 2) {
						staryou.GetComponent<SpriteRenderer> ().sprite = Star3;
				} else if (ShareNetWork.getVip (ShareNetWork.player.vip) == 3) {
						staryou.GetComponent<SpriteRenderer> ().sprite = Star4;
				} else if (ShareNetWork.getVip (ShareNetWork.player.vip) == 4) {
						staryou.GetComponent<SpriteRenderer> ().sprite = Star5;
				} else if (ShareNetWork.getVip (ShareNetWork.player.vip) == 5) {
						staryou.GetComponent<SpriteRenderer> ().sprite = Star6;
				}
				//setavatar
				if (ShareNative.textFb2 != null) {
						GetTexture (AvatarYou, ShareNative.textFb2);

				}

				//Logo
				if (ShareNetWork.player.simpleplayId == 0) {
						sLogo.GetComponent<UISprite> ().spriteName = "1_toronto";
						sLogo.GetComponent<UISprite> ().SetDimensions (308, 96);
				} else if (ShareNetWork.player.simpleplayId == 1) {
						sLogo.GetComponent<UISprite> ().spriteName = "2_jakar";
						sLogo.GetComponent<UISprite> ().SetDimensions (354, 108);
				} else if (ShareNetWork.player.simpleplayId == 2) {
						sLogo.GetComponent<UISprite> ().spriteName = "5_mosc";
						sLogo.GetComponent<UISprite> ().SetDimensions (382, 116);
				} else if (ShareNetWork.player.simpleplayId == 3) {
						sLogo.GetComponent<UISprite> ().spriteName = "3_las";
						sLogo.GetComponent<UISprite> ().SetDimensions (436, 116);
				} else if (ShareNetWork.player.simpleplayId == 4) {
						sLogo.GetComponent<UISprite> ().spriteName = "4_tokyo";
						sLogo.GetComponent<UISprite> ().SetDimensions (304, 102);
				} else if (ShareNetWork.player.simpleplayId == 5) {
						sLogo.GetComponent<UISprite> ().spriteName = "6_lond";
						sLogo.GetComponent<UISprite> ().SetDimensions (328, 126);
				} else if (ShareNetWork.player.simpleplayId == 6) {
						sLogo.GetComponent<UISprite> ().spriteName = "8_mona";
						sLogo.GetComponent<UISprite> ().SetDimensions (326, 150);
				} else if (ShareNetWork.player.simpleplayId == 7) {
						sLogo.GetComponent<UISprite> ().spriteName = "9_hochiminh";
						sLogo.GetComponent<UISprite> ().SetDimensions (354, 116);
				}

				youLevel.GetComponent<TextMesh> ().text = "" + ShareNetWork.player.getLevel ();
		
				youName.GetComponent<TextMesh> ().text = ShareNetWork.thugonten (ShareNetWork.player.name);
				// For names whose first word equals VN.khach and whose second word is longer than
				// 6 characters, the display is shortened to the first word plus 4 characters and
				// "..". The second word is read only when the name has one.
				if (ShareNetWork.player.name.Split (' ') [0].Equals (VN.khach) && ShareNetWork.player.name.Split (' ').Length > 1 && ShareNetWork.player.name.Split (' ') [1].Length > 6) {
						youName.GetComponent<TextMesh> ().text = ShareNetWork.player.name.Split (' ') [0] + ShareNetWork.player.name.Split (' ') [1].Substring (0,4) + "..";
				}

				ShareNetWork.session.itsMessenger.setFindPlayerListener (this);
				// You slides until its right edge meets Vs (x minus its own width) and Other
				// slides to Vs; both use Other's y. Each tween's oncomplete continues the bounce
				// chain below.
				iTween.MoveTo (You, iTween.Hash ("x", Vs.transform.position.x - You.GetComponent<SpriteRenderer> ().bounds.size.x, "y", Other.transform.position.y, 
				                                 "time", 1F, "oncomplete", "completeYouP1", "onCompleteTarget", gameObject));
				iTween.MoveTo (Other, iTween.Hash ("x", Vs.transform.position.x, "y", Other.transform.position.y, 
				                                   "time", 1F, "oncomplete", "completeOtherP1", "onCompleteTarget", gameObject));
		}

		/// <summary>
		/// Unity calls this before Start on first activation and on every later enable, so the
		/// search timer, the one-time virtual request flag and the start-game counters reset each
		/// time the screen is shown.
		/// </summary>
		void OnEnable(){
				PlayerPrefs.SetInt ("loadvirdata", 0);
				ShareNetWork.iGameOver = 5;
				isplayvirtualuser = false;
				isxinchoivoimay = false;
				findtime = Time.time;
				//UDP
				needsetupudp = false;
				needudptime = timelayudp = -1;
				ShareNetWork.guigoitin5roi = false;
				ShareNetWork.startgamenum = -1;
				ShareNetWork.laydulieubandau = false;
		}

		/// <summary>
		/// The TCP session is dropped here only when an opponent was found while simpleplayId is
		/// -1.
		/// </summary>
		void OnDisable(){
				ShareNetWork.icurrscene = 17;
				if (istimthaydoithu && ShareNetWork.player.simpleplayId == -1) {
						istimthaydoithu = false;
						ShareNetWork.session.setnullTCP ();
				}
		}

		/// <summary>
		/// On pause the TCP session is dropped. A running virtual match is marked through the
		/// "loadvirdatafirsttime" preference so its data loads again.
		/// </summary>
		void OnApplicationPause(bool pauseStatus){
				if (pauseStatus) {
						if (isdangchoivoivirtual) {
								isdangchoivoivirtual = false;
								PlayerPrefs.SetInt ("loadvirdatafirsttime", 1);
						}
						ShareNetWork.session.setnullTCP ();
				}

		}

		/// <summary>
		/// Builds a sprite from t using the rect of the sprite currently shown and a centred pivot,
		/// so the displayed size stays the same; t must be at least as large as that rect.
		/// </summary>
		void GetTexture (GameObject avatar, Texture2D t) {
				SpriteRenderer spriteRenderer = avatar.GetComponent<SpriteRenderer> ();
				spriteRenderer.sprite = Sprite.Create (t, spriteRenderer.sprite.rect, new Vector2 (0.5f, 0.5f));
		}

		/// <summary>
		/// Second step of the bounce: each panel overshoots outward by a quarter of its width.
		/// completeYouP2 and completeOtherP2 then pull it back by an eighth. For a width of 2 that
		/// is 0.5 out and 0.25 back. Only the Other chain goes on to completeOtherP3.
		/// </summary>
		void completeYouP1(){
				iTween.MoveTo (You, iTween.Hash ("x", You.transform.position.x - You.GetComponent<SpriteRenderer> ().bounds.size.x / 4, "y", You.transform.position.y, 
				                                 "time", 0.3F, "oncomplete", "completeYouP2", "onCompleteTarget", gameObject));
		}

		void completeOtherP1(){
				iTween.MoveTo (Other, iTween.Hash ("x", Other.transform.position.x + Other.GetComponent<SpriteRenderer> ().bounds.size.x / 4, "y", Other.transform.position.y, 
				                                 "time", 0.3F, "oncomplete", "completeOtherP2", "onCompleteTarget", gameObject));
		}

		void completeYouP2(){
				// This tween has no oncomplete, so the You chain ends here.
				iTween.MoveTo (You, new Vector3 (You.transform.position.x + You.GetComponent<SpriteRenderer> ().bounds.size.x / 8, You.transform.position.y, Other.transform.position.z), 0.1F);
		}

		void completeOtherP2(){
				iTween.MoveTo (Other, iTween.Hash ("x", Other.transform.position.x - Other.GetComponent<SpriteRenderer> ().bounds.size.x / 8, "y", Other.transform.position.y, 
				                                 "time", 0.1F, "oncomplete", "completeOtherP3", "onCompleteTarget", gameObject));
		}

		/// <summary>
		/// The search starts only after the intro animation ends. It plays the search sound if
		/// music is on, sends message 52 with the user id and simpleplayId, and restarts findtime
		/// so the timeouts count from the request.
		/// </summary>
		void completeOtherP3(){
				if (ShareNetWork.isMusic)
						timdoithu.Play ();
				Message m = new Message (52);
				myIO.writeInt (ShareNetWork.player.userid, m);
				myIO.writeInt (ShareNetWork.player.simpleplayId, m);
				ShareNetWork.session.sendMessageUDP (m, 1);
				findtime = Time.time;
		}

		/// <summary>
		/// Slides the message frame in, holds it for 5 seconds and slides it out. Update starts it
		/// by name so StopCoroutine("CallMessage") can cancel a running copy, and a new message
		/// then gets a full 5 seconds.
		/// </summary>
		IEnumerator CallMessage () {
				iTween.MoveTo (sFrameMessage, new Vector3 (sPivotOnMessage.transform.position.x, sPivotOnMessage.transform.position.y, sPivotOnMessage.transform.position.z), 1F);
				yield return new WaitForSeconds (5f);
				iTween.MoveTo (sFrameMessage, new Vector3 (sPivotOffMessage.transform.position.x, sPivotOffMessage.transform.position.y, sPivotOffMessage.transform.position.z), 1F);
		}

		/// <summary>
		/// Queues sound "4", stops the looping search sound, and queues "2" 0.2 seconds later.
		/// </summary>
		IEnumerator StartAudioDoneFind () {
				ListAudio.numsound.Add("4");
				if (ShareNetWork.isMusic)
						timdoithu.Stop ();		
				yield return new WaitForSeconds (0.2f);
				ListAudio.numsound.Add ("2");
		}
		// Update is called once per frame
		void Update () {		
			
			// More than 5 unanswered keepalives closes UDP, for example gui105 = 9 and nhan105 = 3
			// gives a gap of 6.
			if (ShareNetWork.gui105 - ShareNetWork.nhan105 > 5) {
				ShareNetWork.session.setnullUDP();
			}
			// Runs at most every 2 seconds. When the gap is exactly 2, 4 or 6, the UDP connection
			// is closed and reopened before the next keepalive. Message 105 carries the user id
			// and byte 1 and is sent with 0 as the second argument, where the other requests use
			// 1.
			if(lasttimeudpsyn < 0 || Time.time-lasttimeudpsyn >2 ){
				lasttimeudpsyn = Time.time;
				if(ShareNetWork.gui105 - ShareNetWork.nhan105 == 2 || ShareNetWork.gui105 - ShareNetWork.nhan105 == 4  || ShareNetWork.gui105 - ShareNetWork.nhan105 == 6)
				{
					
					ShareNetWork.session.RefreshCloseUDP();
					ShareNetWork.session.RefreshConnectUDP();
				}
				
				ShareNetWork.gui105++;
				Message m = new Message(105);
				myIO.writeInt(ShareNetWork.player.userid, m);
				myIO.writeByte(1,m);
				ShareNetWork.session.sendMessageUDP(m, 0);
				// On a keepalive frame nothing else in Update runs, so flags set by callbacks wait
				// one more frame.
				return; 
			}
			
				// Each early-return branch below uses up its whole frame, and the later branches
				// wait for the next one.
				if (ischeckrankpoin) {
						ischeckrankpoin = false;
						tvCheckRankPoin.SetActive (true);
						return;
				}

				if (ShareNetWork.disconnect) {
						if (isdangchoivoivirtual) {
								isdangchoivoivirtual = false;
								PlayerPrefs.SetInt ("loadvirdatafirsttime", 1);
						}
						ShareNetWork.iGameOver = 5;
						AutoFade.LoadLevel ("Game", 0.5f, 0.2f, Color.clear);
						return;
				}

				// Same effect as donefindplayer, but fed through a shared static flag;
				// ShareNetWork.isdonefindplayervirtual picks the real or the virtual branch
				// handled further down.
				if (ShareNetWork.isdonefindplayer) {
						ShareNetWork.isdonefindplayer = false;
						istimthaydoithu = true;
						isdangvaochoi = true;		
						isdonefindplayer = isplayvirtualuser = false;
						if (!ShareNetWork.isdonefindplayervirtual) {
								isdonefindplayer = true;
						} else {
								isplayvirtualuser = true;
						}

						isclickhuytimkiem = false;
						return;    
				}

				// If no cancel confirmation has turned the flag off within 5 seconds of
				// last_timebackgame, the TCP session is dropped.
				if (isclickhuytimkiem && Time.time - last_timebackgame > 5) {
						isclickhuytimkiem = false;
						needsetupudp = false;
						ShareNetWork.session.setnullTCP ();
				}
		
				// The else-if chain handles only one case per frame, in this order. isdangvaochoi,
				// set once an opponent is found, turns off both the 60 second timeout and the
				// virtual-opponent request.
				if (Time.time - findtime > 60 && !isdangvaochoi) {
						findtime = Time.time;
						needsetupudp = false;
						CallBack ();
				} else if (Time.time - findtime > numrandcallvirtual && !isxinchoivoimay && !isdangvaochoi && ShareNetWork.player.simpleplayId < 4) {
						isxinchoivoimay = true;
						Message m = new Message (72);
						myIO.writeInt (ShareNetWork.player.userid, m);
						myIO.writeInt (ShareNetWork.player.simpleplayId, m);
						ShareNetWork.session.sendMessageUDP (m, 1);
				} else if (iswaitfindplayer) {
						iswaitfindplayer = false;
						stvMessage.GetComponent<UILabel> ().text = messfindplayer;
						StopCoroutine ("CallMessage");
						StartCoroutine ("CallMessage");

				} else if (isexceptionfindplayer) {
						isexceptionfindplayer = false;
						stvMessage.GetComponent<UILabel> ().text = messfindplayer;
						StopCoroutine ("CallMessage");
						StartCoroutine ("CallMessage");
				} else if (isplayvirtualuser) {
						isdangchoivoivirtual = true;
						isplayvirtualuser = false;
						ShareNetWork.virratio1 = 0;
						ShareNetWork.virratio2 = 0;
						ShareNetWork.virfirstturn = true;
						isnoback = true;
						if (ShareNetWork.player.simpleplayId >= 0) {
								ShareNetWork.player.tableidpref = ShareNetWork.player.table.tableId;
								ShareNetWork.player.touridpref = ShareNetWork.player.simpleplayId;
								ShareNetWork.player.simplepref = true;
								ShareNetWork.player.idtournamentpref = -1;
								ShareNative.SaveInformationToPref (ShareNetWork.player.simpleplayId, ShareNetWork.player.table.tableId, ShareNetWork.player.idtournamentpref, true);
						}
						PlayerPrefs.SetInt ("loadvirdata", 0);
						sBack.GetComponent<BoxCollider> ().enabled = false;
						sBack.SetActive (false);
						// Assumes two entries in Listlayer. The opponent is the first one whose
						// nick differs from the player's; if both match, the opponent labels stay
						// unchanged.
						for (int i = 0; i<2; i++) {
								if (!ShareNetWork.player.table.Listlayer [i].nick.Equals (ShareNetWork.player.nick)) {
										otherLevel.GetComponent<TextMesh> ().text = "" + ShareNetWork.player.table.Listlayer [i].getLevelOther ();
										otherName.GetComponent<TextMesh> ().text = ShareNetWork.thugonten (ShareNetWork.player.table.Listlayer [i].name);
										otherBlack.SetActive (false);

										if (ShareNetWork.getVip (ShareNetWork.player.table.Listlayer [i].vip) == 0) {
												starother.GetComponent<SpriteRenderer> ().sprite = Star1;
										} else if (ShareNetWork.getVip (ShareNetWork.player.table.Listlayer [i].vip) == 1) {
												starother.GetComponent<SpriteRenderer> ().sprite = Star2;
										} else if (ShareNetWork.getVip (ShareNetWork.player.table.Listlayer [i].vip) == 2) {
												starother.GetComponent<SpriteRenderer> ().sprite = Star3;
										} else if (ShareNetWork.getVip (ShareNetWork.player.table.Listlayer [i].vip) == 3) {
												starother.GetComponent<SpriteRenderer> ().sprite = Star4;
										} else if (ShareNetWork.getVip (ShareNetWork.player.table.Listlayer [i].vip) == 4) {
												starother.GetComponent<SpriteRenderer> ().sprite = Star5;
										} else if (ShareNetWork.getVip (ShareNetWork.player.table.Listlayer [i].vip) == 5) {
												starother.GetComponent<SpriteRenderer> ().sprite = Star6;
										}

										AvatarOther.GetComponent<SpriteRenderer> ().sprite = sQuest;
										break;
								}
						}
						callstartgameplay (true);
				} else if (isdonefindplayer) {
						isnoback = true;
						if (ShareNetWork.player.simpleplayId >= 0) {
								ShareNetWork.player.tableidpref = ShareNetWork.player.table.tableId;
								ShareNetWork.player.touridpref = ShareNetWork.player.simpleplayId;
								ShareNetWork.player.simplepref = true;
								ShareNetWork.player.idtournamentpref = -1;
								ShareNative.SaveInformationToPref (ShareNetWork.player.simpleplayId, ShareNetWork.player.table.tableId, ShareNetWork.player.idtournamentpref, true);
						}

						sBack.GetComponent<BoxCollider> ().enabled = false;
						sBack.SetActive (false);
						isdonefindplayer = false;
						iscallgamevirtual = false;
						for (int i = 0; i<2; i++) {
								if (!ShareNetWork.player.table.Listlayer [i].nick.Equals (ShareNetWork.player.nick)) {
										otherLevel.GetComponent<TextMesh> ().text = "" + ShareNetWork.player.table.Listlayer [i].getLevelOther ();
										otherName.GetComponent<TextMesh> ().text = ShareNetWork.thugonten (ShareNetWork.player.table.Listlayer [i].name);
										otherStar.SetActive (true);
										otherBlack.SetActive (false);
										otherLoadding.SetActive (false);

										if (ShareNetWork.getVip (ShareNetWork.player.table.Listlayer [i].vip) == 0) {
												starother.GetComponent<SpriteRenderer> ().sprite = Star1;
										} else if (ShareNetWork.getVip (ShareNetWork.player.table.Listlayer [i].vip) == 1) {
												starother.GetComponent<SpriteRenderer> ().sprite = Star2;
										} else if (ShareNetWork.getVip (ShareNetWork.player.table.Listlayer [i].vip) == 2) {
												starother.GetComponent<SpriteRenderer> ().sprite = Star3;
										} else if (ShareNetWork.getVip (ShareNetWork.player.table.Listlayer [i].vip) == 3) {
												starother.GetComponent<SpriteRenderer> ().sprite = Star4;
										} else if (ShareNetWork.getVip (ShareNetWork.player.table.Listlayer [i].vip) == 4) {
												starother.GetComponent<SpriteRenderer> ().sprite = Star5;
										} else if (ShareNetWork.getVip (ShareNetWork.player.table.Listlayer [i].vip) == 5) {
												starother.GetComponent<SpriteRenderer> ().sprite = Star6;
										}

										AvatarOther.GetComponent<SpriteRenderer> ().sprite = sQuest;
										break;
								}
						}
						callstartgameplay (false);
				} else if (isStartGame) {
						if (currmoneyyou < moneyyou) {
								currmoneyyou = currmoneyyou + (long)(0.02 * moneyyou / 2); 
								mymoney = mymoney - (long)(0.02 * moneyyou / 2);
						} else {
								currmoneyyou = moneyyou;
								mymoney = ShareNetWork.player.moneys;
						}


						if (currmoneyother < moneyother) {
								currmoneyother = currmoneyother + (long)(0.02 * moneyother / 2);
						} else {
								currmoneyother = moneyother;
						}
						
						// isStartGame is cleared here, so MoveChip runs only once, on the frame
						// both counters settle.
						if (currmoneyyou == moneyyou && currmoneyother == moneyother) {
								moneywin = ShareNetWork.player.moneys;
								moneytable = ShareNetWork.player.table.money;
								isStartGame = false;
								MoveChip ();
						}


						tvChipYou.GetComponent<UILabel> ().text = "" + currmoneyyou;
						tvChipOther.GetComponent<UILabel> ().text = "" + currmoneyother;

						// Shows the balance that callstartgameplay already reduced by the stake.
						tvMyMoney.GetComponent<UILabel> ().text = "" + ShareNetWork.player.moneys;
				} else if (isGameOver) {
						isGameOver = false;
						ShareNetWork.player.moneys = ShareNetWork.player.moneys + ShareNetWork.player.table.money;
						ShareNetWork.player.table.money = 0;
						tvMyMoney.GetComponent<UILabel> ().text = "" + ShareNetWork.player.moneys;
						tvTotal.GetComponent<UILabel> ().text = "" + 0;
						tvTotal.SetActive (false);
				} else  if (ishuytimkiem) {
						ishuytimkiem = false;
						needsetupudp = false;
						ShareNetWork.player.simpleplayId = -1;
						ShareNetWork.iGameOver = 3;
						AutoFade.LoadLevel ("Game", 0.5f, 0.2f, Color.clear);
				}

		}

		/// <summary>
		/// Both panels are pushed apart by a third of their width plus 0.2, and Vs rises by five
		/// sixths of its height above Other's y to clear space for the stake chips.
		/// </summary>
		void callstartgameplay (bool user) {

				StartCoroutine (StartAudioDoneFind ());

				otherStar.SetActive (true);
				otherLoadding.SetActive (false);

				iTween.MoveTo (You, new Vector3 (You.transform.position.x - You.GetComponent<SpriteRenderer> ().bounds.size.x / 3 - 0.2f, You.transform.position.y, Other.transform.position.z), 0.1F);
				iTween.MoveTo (Other, new Vector3 (Other.transform.position.x + Other.GetComponent<SpriteRenderer> ().bounds.size.x / 3 + 0.2f, Other.transform.position.y, Other.transform.position.z), 0.1F);
				iTween.MoveTo (Vs, new Vector3 (Vs.transform.position.x, Other.transform.position.y + 5 * Vs.GetComponent<SpriteRenderer> ().bounds.size.y / 6, Vs.transform.position.z), 0.2F);

				sTotalimage.SetActive (true);
				sMoneyYou.SetActive (true);
				sMoneyOther.SetActive (true);
				youchip1.SetActive (true);
				youchip2.SetActive (true);
				youchip3.SetActive (true);
				otherchip1.SetActive (true);
				otherchip2.SetActive (true);
				otherchip3.SetActive (true);

				// Each side's stake is 100/190 of table.money with integer division: 1900 gives
				// 1000 each, and 2000 gives 200000 / 190 = 1052.
				moneyyou = moneyother = 100 * ShareNetWork.player.table.money / 190;
				ShareNetWork.player.moneys = ShareNetWork.player.moneys - moneyyou;
				iscallgamevirtual = user;
				// The rating counter goes up once per started match and is saved to "rateapp",
				// unless it already equals 99.
				if (ShareNetWork.numrate != 99) {
						ShareNetWork.numrate++;
						PlayerPrefs.SetInt ("rateapp", ShareNetWork.numrate);
				}
				isStartGame = true;		
		}

		/// <summary>
		/// All six chip tweens last 2 seconds and end at offsets around sTotal. Only otherchip3 has
		/// an oncomplete, so completeChip runs once, when they all arrive together.
		/// </summary>
		void MoveChip () {
				StartCoroutine (CallVAT ());
				iTween.MoveTo (youchip1, new Vector3 (sTotal.transform.position.x - 0.5f, sTotal.transform.position.y + 0.1f, sTotal.transform.position.z), 2F);
				iTween.MoveTo (youchip2, new Vector3 (sTotal.transform.position.x - 0.3f, sTotal.transform.position.y + 0.21f, sTotal.transform.position.z), 2F);
				iTween.MoveTo (youchip3, new Vector3 (sTotal.transform.position.x, sTotal.transform.position.y + 0.1f, sTotal.transform.position.z), 2F);
		
				iTween.MoveTo (otherchip1, new Vector3 (sTotal.transform.position.x + 0.2f, sTotal.transform.position.y + 0.18f, sTotal.transform.position.z), 2F);
				iTween.MoveTo (otherchip2, new Vector3 (sTotal.transform.position.x + 0.25f, sTotal.transform.position.y + 0.15f, sTotal.transform.position.z), 2F);
				iTween.MoveTo (otherchip3, iTween.Hash ("x", sTotal.transform.position.x + 0.3f, "y", sTotal.transform.position.y + 0.21f, 
				                                                                                                    "time", 2F, "oncomplete", "completeChip", "onCompleteTarget", gameObject));
		}

		/// <summary>
		/// Zeroes the stake counters, shows the pot total from table.money, hides the stake labels,
		/// and then starts CallGame by name.
		/// </summary>
		void completeChip () {		
				currmoneyyou = 0;
				currmoneyother = 0;
				tvTotal.SetActive (true);
				tvTotal.GetComponent<UILabel> ().text = "" + ShareNetWork.player.table.money;
				tvChipYou.GetComponent<UILabel> ().text = "" + currmoneyyou;
				tvChipOther.GetComponent<UILabel> ().text = "" + currmoneyother;
				sMoneyYou.SetActive (false);
				sMoneyOther.SetActive (false);
				StartCoroutine ("CallGame");
		}

		/// <summary>
		/// Shows sVAT 1.5 seconds into the 2 second chip move and hides it 1 second later.
		/// </summary>
		IEnumerator CallVAT () {
				yield return new WaitForSeconds (1.5f);
				sVAT.SetActive (true);
				yield return new WaitForSeconds (1);
				sVAT.SetActive (false);
		}
	
		/// <summary>
		/// After 0.5 seconds, loads the virtual or the online gameplay scene, as chosen by
		/// iscallgamevirtual in callstartgameplay. The matching loader's static flags are set
		/// first.
		/// </summary>
		IEnumerator CallGame () {
				yield return new WaitForSeconds (0.5f);
				if (iscallgamevirtual) {
					OfflineVirUserLoadingControl.vaoscene = true;
					OfflineVirUserLoadingControl.vaosceneluon = false;
					AutoFade.LoadLevel ("GamePlayVirUserComputerScene", 0.5f, 0.2f, Color.clear);
				}
				else
				{
						LoadingControl.vaoscene = true;
						LoadingControl.vaosceneluon = false;
						AutoFade.LoadLevel("GamePlayScene", 0.5f, 0.2f, Color.clear);
				}
		}

		



		/// <summary>
		/// Downloads the picture for uid, decodes it into a 135x135 texture stored in
		/// ShareNative.textFbOther, and puts it on AvatarOther using the current sprite rect. It
		/// then starts the stake animation like the branches in Update do.
		/// </summary>
		IEnumerator GetTextureOther (string uid, bool user) {
				WWW url;         
				url = new WWW ("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");               
				yield return url;
				ShareNative.textFbOther = new Texture2D (135, 135, TextureFormat.DXT1, false);
				url.LoadImageIntoTexture (ShareNative.textFbOther);
				SpriteRenderer spriteRenderer = AvatarOther.GetComponent<SpriteRenderer> ();
				spriteRenderer.sprite = Sprite.Create (ShareNative.textFbOther, spriteRenderer.sprite.rect, new Vector2 (0.5f, 0.5f));
				url.LoadImageIntoTexture (ShareNative.textFbOther);

				callstartgameplay (user);
		}
		
		/// <summary>
		/// Waits 2 seconds and then moves the chips, skipping the count-up in Update.
		/// </summary>
		IEnumerator StartGame () {
				yield return new WaitForSeconds (2f);
				MoveChip ();
		}
		
		/// <summary>
		/// Called by the messenger when a match is found. isvirtual decides which of the two
		/// branches in Update takes over on a later frame. Both flags are cleared first so only one
		/// branch can run.
		/// </summary>
		public virtual void donefindplayer (bool isvirtual) {
				istimthaydoithu = true;
				isdangvaochoi = true;
				isdonefindplayer = isplayvirtualuser = false;
				if (!isvirtual) {	
						isdonefindplayer = true;
				} else {
						isplayvirtualuser = true;
				}
				
		}

		/// <summary>
		/// Stores the text and leaves the display to Update, which shows it through CallMessage.
		/// </summary>
		public virtual void exceptionfindplayer (string mess) {
				messfindplayer = mess;
				isexceptionfindplayer = true;
		}

		public virtual void waitfindplayer (string mess) {
				messfindplayer = mess;
				iswaitfindplayer = true;
		}

		/// <summary>
		/// Cancels the search from the back control or from the 60 second timeout. It does nothing
		/// once a match is found (isnoback), plays sound "3" and marks the cancel as pending. With
		/// a non-negative simpleplayId it registers the cancel listener before sending message 56,
		/// so the reply reaches donehuytimkiemdoithu. With a negative id nothing is sent, and only
		/// the 5 second fallback in Update acts.
		/// </summary>
		public void CallBack () {
				if (isnoback)
						return;
			ListAudio.numsound.Add("3");
				if (last_timebackgame == -1)
						last_timebackgame = Time.time;
				isclickhuytimkiem = true;
		
				if (ShareNetWork.player.simpleplayId >= 0) {
						Message m = new Message (56);
						myIO.writeInt (ShareNetWork.player.userid, m);		
						myIO.writeInt (ShareNetWork.player.simpleplayId, m);
						myIO.writeByte (0, m);
						myIO.writeString (ShareNetWork.player.nick, m);
						
						ShareNetWork.session.itsMessenger.setHuyTimKiemListener (this);
						ShareNetWork.session.sendMessageUDP (m, 1);
				}
				
		}

		/// <summary>
		/// Stores the shot flag, positions, arcs and ratio in ShareNetWork, where later code can
		/// read them after the scene change.
		/// </summary>
		public virtual void donestartgame (string nameplayer, bool sh, int[] newposin, double[] newarcin, string ratio) {
				ShareNetWork.shoot = sh;
				ShareNetWork.newpos = newposin;
				ShareNetWork.newarc = newarcin;
				ShareNetWork.ratio = ratio;

		}

		public virtual void exceptionstartgame (string strmes) {
		}

		/// <summary>
		/// Cancel confirmed; Update leaves the screen on its next non-keepalive frame once the
		/// earlier branches in its chain are idle.
		/// </summary>
		public virtual void donehuytimkiemdoithu () {
				ishuytimkiem = true;
		}

		/// <summary>
		/// Update reacts on its next non-keepalive frame by showing tvCheckRankPoin.
		/// </summary>
		public virtual void donecheckpoinrank () {
				ischeckrankpoin = true;
		}
}
