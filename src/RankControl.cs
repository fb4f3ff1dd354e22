/*
 * Drives the leaderboard screen. It fetches daily, weekly or monthly rankings over HTTP, builds
 * one row object per entry under a grid, counts down the time left in the ranking period, and
 * shows a chosen player's profile in a dialog. Each tab's request runs as two chained coroutines:
 * the player's own position first, then a list of up to 50. Data can also arrive through the
 * listener callbacks at the bottom. Both paths only store data and raise flags such as
 * isdonerankday or isnorank; Update later consumes one flag per frame to rebuild the UI.
 * ShareNetWork.iscallrank blocks a second chain until the current one finishes or fails, and
 * Update also keeps a UDP sync going every two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityPluginForWindowsPhone;
using LitJson;

/// <summary>
/// Implements the three ranking listeners and the profile listener; their callbacks only write
/// fields and flags, and every UI change happens later in Update.
/// </summary>
public class RankControl : MonoBehaviour,
	rankdayListener,
	rankweekListener,
	rankmonthListener,
	profilegameplayListener{

	/// <summary>
	/// Shown and hidden together with FrameInfo to open and close the profile dialog.
	/// </summary>
	public GameObject camRankInfo;
	/// <summary>
	/// Loading overlay, turned on when a ranking request starts and off when data is displayed or a
	/// request fails.
	/// </summary>
	public GameObject FrameLoading;
	public GameObject sBgLoading;

	public GameObject ButtonDay;
	public GameObject ButtonWeek;
	public GameObject ButtonMonth;

	public GameObject FrameRank;

	public GameObject norank;
	public GameObject itemrank;
	public GameObject itemrankother;

	public GameObject GridRank;
	public GameObject ScrollBar;

	/// <summary>
	/// Bonus labels for places 1 to 3, filled from the colon-separated bonusrank string.
	/// </summary>
	public GameObject tvbonusrank1;
	public GameObject tvbonusrank2;
	public GameObject tvbonusrank3;

	/// <summary>
	/// myranktop shows a medal sprite (stopmyrank) for places 1 to 3; myrankother shows the place
	/// number (tvtopmyrank) for place 4 and below.
	/// </summary>
	public GameObject myranktop;
	public GameObject myrankother;
	public GameObject stopmyrank;
	public GameObject tvtopmyrank;

	/// <summary>
	/// Label that FixedUpdate rewrites once per second with the remaining ranking time.
	/// </summary>
	public GameObject ranktime;

	public GameObject tvnamemyrank;
	public GameObject tvtitletienthangcuoc;

	public GameObject FrameInfo;

	public GameObject sStatusOnline;
	public GameObject sstarinfo;
	public GameObject sProAvatar;

	public GameObject tvname;
	public GameObject tvlevel;
	public GameObject tvachi;
	public GameObject sproStick;

	public GameObject moneymax;
	public GameObject chipmoneymax;

	public GameObject moneyearn;
	public GameObject chipmoneyearn;

	public GameObject moneywin;
	public GameObject chipmoneywin;

	public GameObject totalball;
	public GameObject win;
	public GameObject wintour;
	public GameObject tilethang;
	public GameObject winconsec;

	/// <summary>
	/// Per-mode badge sprites and count labels. CallInfoItemRank sets the "_no" sprites, and Update
	/// swaps in the coloured sprite only for modes whose count is above zero.
	/// </summary>
	public GameObject shuyhieuvietnam;
	public GameObject shuyhieuchina;
	public GameObject shuyhieuindia;
	public GameObject shuyhieugerman;
	public GameObject shuyhieuamerica;
	public GameObject tvnumhuyhieuvietnam;
	public GameObject tvnumhuyhieuchina;
	public GameObject tvnumhuyhieuindia;
	public GameObject tvnumhuyhieugerman;
	public GameObject tvnumhuyhieuamerica;

	/// <summary>
	/// Placeholder avatar shown until a profile picture is loaded.
	/// </summary>
	public Sprite sQuest;

	/// <summary>
	/// Set by the HTTP coroutines or the exception callbacks when the fetched list is empty; Update
	/// consumes it and clears it.
	/// </summary>
	private bool isnorank;
	/// <summary>
	/// Set when a list arrived with entries; Update rebuilds the rows for that period, then clears
	/// the flag.
	/// </summary>
	private bool isdonerankday;
	private bool isdonerankweek;
	private bool isdonerankmonth;
	
	/// <summary>
	/// While any of these is true, FixedUpdate runs the countdown. disrefresh clears the day, week
	/// and month flags but leaves isrefeshnorank set until the next OnEnable.
	/// </summary>
	private bool isrefreshday;
	private bool isrefreshweek;
	private bool isrefeshnorank;
	private bool isrefreshmonth;
	
	/// <summary>
	/// Three colon-separated prize values, read as places 3, 2 and 1 in that order.
	/// </summary>
	private string bonusrank;
	private string myrank;		// vi tri xep hang cua minh 
	/// <summary>
	/// Format d:h:m:s, parsed by gettimerefresh.
	/// </summary>
	private string timerank;	// thoi gian con lai
	
	/// <summary>
	/// Countdown parts parsed from timerank; FixedUpdate decrements seconds, minutes and hours, but
	/// never days.
	/// </summary>
	private int dayrefresh;
	private int hourrefresh;
	private int minrefresh;
	private int secrefresh;

	/// <summary>
	/// Time.time of the last countdown tick.
	/// </summary>
	private float refreshtime = 0;
	/// <summary>
	/// A value of -1 makes the next Update send a sync message immediately.
	/// </summary>
	private float lasttimeudpsyn;		// thoi gian syn

	/// <summary>
	/// Row objects instantiated for the current list, kept so they can be destroyed before the next
	/// list is shown.
	/// </summary>
	private ArrayList arrItemRank;

	//google ----------------------
	public GoogleAnalyticsV3 sgoogleanalytics;

	//view profile------------------
	private int useridview;
	/// <summary>
	/// Profile values stored by doneprofile and rendered by Update once isviewprofile is set.
	/// </summary>
	private long nummoneymax;
	private long nummoneyearn;
	private long numbestmoney;
	private long numtotalball;
	private long numachievement;
	private long vip;
	private int numwin;
	private int numtotal;
	private int numwinconsec;
	private int numwintour;
	private int numtotaltour;
	private int numdanhhieuvietnam = 0, numdanhhieuchina = 0, numdanhhieuindia = 0, numdanhhieugerman = 0, numdanhhieuamerica = 0;
	/// <summary>
	/// Raised by doneprofile; Update fills the profile dialog once and clears it.
	/// </summary>
	private bool isviewprofile;

	void Start () {
		ShareNetWork.iscothemoidau = true;
		ShareNetWork.iscalldrawiconpublicinvite = true;
		ShareNetWork.iGameOver = 2;
		// A negative value makes the first Update send a UDP sync without waiting two seconds.
		lasttimeudpsyn = -1;
	}
	
	/// <summary>
	/// Clears the three list countdown flags, so only the list just shown keeps a running timer.
	/// </summary>
	void disrefresh(){
		isrefreshday = false;
		isrefreshweek = false;
		isrefreshmonth = false;
	}
	
	/// <summary>
	/// On resume, both UDP counters restart at zero, so the gap check in Update ignores messages
	/// from before the pause.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		if(pauseStatus){
		}else{
			ShareNetWork.gui105 = ShareNetWork.nhan105 = 0;
		}
	}
	
	void OnDisable(){
		ShareNetWork.icurrscene = 14;//rank
	}
	/// <summary>
	/// Resets per-visit state every time the object becomes active, then starts the daily list, so
	/// the day tab is what shows first.
	/// </summary>
	void OnEnable(){
		sgoogleanalytics.LogScreen("RANK Scene");

		ShareNetWork.gui105 = ShareNetWork.nhan105 = 0;

		ListAudio.numsound.Add("0");
		// Cleared so that CallRankDay below is not blocked by a request flag left over from a
		// previous visit.
		ShareNetWork.iscallrank = false;

		// CallRankDay returns early while isshowdialogprofile is true, so it is reset before that
		// call.
		ShareNetWork.isshowdialogpublic = false;
		ShareNetWork.isshowdialogprofile = false;

		// The first activation creates the list; later activations destroy the rows left from the
		// previous visit.
		if(arrItemRank == null){
			arrItemRank = new ArrayList();
		}else{
			for(int i = 0; i < arrItemRank.Count; i++){
				Destroy(arrItemRank[i] as GameObject);
			}
			arrItemRank.Clear();
		}
		refreshtime = 0;
		isnorank = false;
		isdonerankday = false;
		isdonerankweek = false;
		isdonerankmonth = false;
		isrefeshnorank = false;
		disrefresh();
		
		CallRankDay();
	}

	/// <summary>
	/// Countdown paced by Time.time, at most one tick per elapsed second. When seconds are zero and
	/// minutes remain, minutes drop by one and seconds restart at 60; hours borrow into minutes and
	/// seconds the same way.
	/// </summary>
	void FixedUpdate () {
		if(isrefreshday || isrefreshweek || isrefreshmonth || isrefeshnorank){
			if(Time.time - refreshtime > 1){
				refreshtime = Time.time;
				if(secrefresh>0)
					secrefresh--;
				else if(minrefresh>0){
					minrefresh--;
					secrefresh = 60;
				}else if(hourrefresh>0){
					hourrefresh--;
					minrefresh = 60;
					secrefresh = 60;
				}
				// Zero parts are left out: day 1, hour 0, min 5, sec 3 gives "1d 5m 3s ", and all
				// zeros give an empty label.
				string s = (dayrefresh>0?dayrefresh+"d ":string.Empty) + (hourrefresh>0?hourrefresh+"h ":string.Empty) + (minrefresh>0?minrefresh+"m ":string.Empty) + (secrefresh>0?secrefresh+"s ":string.Empty);
				ranktime.GetComponent<UILabel>().text = s;
			}
			return;
		}
	}
	/// <summary>
	/// Linear search of ShareNetWork.arrStick for the matching id. It returns that entry's image
	/// name, or "1" when no entry matches.
	/// </summary>
	string getStickId(int idstick){
		string strstick = "1";
		for(int i = 0; i < ShareNetWork.arrStick.Count; i++){
			if(idstick == ShareNetWork.arrStick[i].id){
				strstick = ShareNetWork.arrStick[i].image;
				break;
			}
		}
		return strstick;
	}
	
	/// <summary>
	/// Downloads the 145x145 Facebook Graph profile picture for uid into the shared
	/// ShareNative.textFbOther texture. It then builds a sprite using the avatar's current sprite
	/// rect and a centred pivot.
	/// </summary>
	IEnumerator GetTextureOther (string uid, GameObject avatar) {
		WWW url = new WWW ("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
		yield return url;
		ShareNative.textFbOther = new Texture2D (145, 145, TextureFormat.DXT1, false);
		url.LoadImageIntoTexture (ShareNative.textFbOther);
		UI2DSprite spriteRenderer = avatar.GetComponent<UI2DSprite> ();
		spriteRenderer.sprite2D = Sprite.Create (ShareNative.textFbOther, spriteRenderer.sprite2D.rect, new Vector2 (0.5f, 0.5f));
	}

	/// <summary>
	/// Each frame does one of three things. Escape leaves the scene; otherwise a UDP sync is sent
	/// every two seconds. On the other frames, at most one pending flag is turned into UI, checked
	/// in this order: profile data, profile request, empty list, day, week, month.
	/// </summary>
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			CallBack();
		}else{
			// When the send counter gui105 runs more than 15 ahead of nhan105, the UDP session is
			// reset through setnullUDP.
			if(ShareNetWork.gui105-ShareNetWork.nhan105 > 15){
				ShareNetWork.dstr3 = "con33";
				ShareNetWork.session.setnullUDP();
			}
			
			if(lasttimeudpsyn < 0 || Time.time - lasttimeudpsyn > 2){
				lasttimeudpsyn = Time.time;
				ShareNetWork.gui105++;
				// Sync message 105 carries the player id and the byte 1, and each send bumps
				// gui105.
				Message send = new Message(105);
				myIO.writeInt(ShareNetWork.player.userid,send);
				myIO.writeByte((byte)1,send);
				ShareNetWork.session.sendMessageUDP(send,0);
			}else{
				// Profile fill-in runs only on frames that did not send a sync, so it can lag one
				// frame behind doneprofile.
				if(isviewprofile){
					isviewprofile = false;
					// The avatar is downloaded only when iloginviewrank is 1; otherwise the
					// placeholder set by CallInfoItemRank stays.
					if(ShareNetWork.iloginviewrank == 1){
						StartCoroutine(GetTextureOther(ShareNetWork.nickviewthongtinfriend, sProAvatar));
					}
					tvname.GetComponent<UILabel>().text = ShareNetWork.nameviewthongtinfriend;
					tvlevel.GetComponent<UILabel>().text = "" + ShareNetWork.levelviewthongtinfriend;
					tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(numachievement);
					
					// A positive stick id selects the stick sprite and the online marker. Zero or
					// less shows offline and keeps the stick sprite that CallInfoItemRank reset.
					if(ShareNetWork.idstickviewfriend > 0){
						sproStick.GetComponent<UISprite>().spriteName = getStickId(ShareNetWork.idstickviewfriend);
						sStatusOnline.GetComponent<UISprite>().spriteName = "online-status";
					}else{
						sStatusOnline.GetComponent<UISprite>().spriteName = "offline-status";
					}

					// getVip levels 0 to 5 map to star sprites; any other level leaves the current
					// sprite.
					if(ShareNetWork.getVip(vip)==0){
						sstarinfo.GetComponent<UISprite>().spriteName = "star";
					}else if(ShareNetWork.getVip(vip)==1){
						sstarinfo.GetComponent<UISprite>().spriteName = "star_1bronze";
					}else if(ShareNetWork.getVip(vip)==2){
						sstarinfo.GetComponent<UISprite>().spriteName = "star_2silver";
					}else if(ShareNetWork.getVip(vip)==3){
						sstarinfo.GetComponent<UISprite>().spriteName = "star_3Gold";
					}else if(ShareNetWork.getVip(vip)==4){
						sstarinfo.GetComponent<UISprite>().spriteName = "star_4Diamond";
					}else if(ShareNetWork.getVip(vip)==5){
						sstarinfo.GetComponent<UISprite>().spriteName = "star_5Platinum";
					}

					// Only modes with a positive badge count get the coloured sprite and a number.
					if(numdanhhieuvietnam > 0){
						shuyhieuvietnam.GetComponent<UISprite>().spriteName = "thanhtich_vietnam";
						tvnumhuyhieuvietnam.GetComponent<UILabel>().text = "" + numdanhhieuvietnam;
					}
					if(numdanhhieuchina > 0){
						shuyhieuchina.GetComponent<UISprite>().spriteName = "thanhtich_china";
						tvnumhuyhieuchina.GetComponent<UILabel>().text = "" + numdanhhieuchina;
					}
					if(numdanhhieuindia > 0){
						shuyhieuindia.GetComponent<UISprite>().spriteName = "thanhtich_india";
						tvnumhuyhieuindia.GetComponent<UILabel>().text = "" + numdanhhieuindia;
					}
					if(numdanhhieugerman > 0){
						shuyhieugerman.GetComponent<UISprite>().spriteName = "thanhtich_german";
						tvnumhuyhieugerman.GetComponent<UILabel>().text = "" + numdanhhieugerman;
					}
					if(numdanhhieuamerica > 0){
						shuyhieuamerica.GetComponent<UISprite>().spriteName = "thanhtich_america";
						tvnumhuyhieuamerica.GetComponent<UILabel>().text = "" + numdanhhieuamerica;
					}

					totalball.GetComponent<UILabel>().text = "" + numtotalball;
					
					// Integer percent, or 0 when numtotal is 0: 7 wins with numtotal 20 gives 35%.
					tilethang.GetComponent<UILabel>().text = (numtotal==0?0:(numwin*100/numtotal)) + "%";
					
					win.GetComponent<UILabel>().text = "" + numwin;
					
					wintour.GetComponent<UILabel>().text = "" + numwintour + "/" + numtotaltour;
					
					winconsec.GetComponent<UILabel>().text = "" + numwinconsec;
					
					// Amounts of one billion or more show as ">" plus the first digit, so
					// 2500000000 becomes ">2".
					if(nummoneyearn < 1000000000){
						moneyearn.GetComponent<TextMesh>().text = "" + nummoneyearn;
					}else{
						string sttempot = "" + nummoneyearn;
						moneyearn.GetComponent<TextMesh>().text = ">" + sttempot.Substring(0,1);
					}
					// Places the chip icon 0.2 units past the text's rendered width; the text must
					// be set first so the bounds match it.
					chipmoneyearn.transform.position = new Vector3(moneyearn.transform.position.x + moneyearn.GetComponent<Renderer>().bounds.size.x + 0.2f, chipmoneyearn.transform.position.y, chipmoneyearn.transform.position.z);
					
					if(nummoneymax < 1000000000){
						moneymax.GetComponent<TextMesh>().text = "" + nummoneymax;
					}else{
						string sttemp = "" + nummoneymax;
						moneymax.GetComponent<TextMesh>().text = ">" + sttemp.Substring(0,1);
					}
					chipmoneymax.transform.position = new Vector3(moneymax.transform.position.x + moneymax.GetComponent<Renderer>().bounds.size.x + 0.2f, chipmoneymax.transform.position.y, chipmoneymax.transform.position.z);
					
					moneywin.GetComponent<TextMesh>().text = "" + numbestmoney;
					chipmoneywin.transform.position = new Vector3(moneywin.transform.position.x + moneywin.GetComponent<Renderer>().bounds.size.x + 0.2f, chipmoneywin.transform.position.y, chipmoneywin.transform.position.z);
				}else{
					// A profile request raised through ShareNetWork opens the dialog and sends the
					// request once.
					if(ShareNetWork.iscallviewthongtinfriend){
						ShareNetWork.iscallviewthongtinfriend = false;
						CallInfoItemRank();
					}
					
					// Empty list: shows the no-rank panel, hides both own-rank panels, and still
					// starts the countdown.
					if(isnorank){
						isnorank = false;
						norank.SetActive(true); 
						tvnamemyrank.GetComponent<UILabel>().text = VN.banchuadcxephang;
						myrankother.SetActive(false);
						myranktop.SetActive(false);
						FrameLoading.SetActive(false);
						// A bonusrank of "100:200:500" shows "3. 100", "2. 200", "1. 500"; fewer
						// than three parts throws IndexOutOfRangeException.
						tvbonusrank3.GetComponent<UILabel>().text = "3. " + bonusrank.Split(':')[0];
						tvbonusrank2.GetComponent<UILabel>().text = "2. " + bonusrank.Split(':')[1];
						tvbonusrank1.GetComponent<UILabel>().text = "1. " + bonusrank.Split(':')[2];
						
						refreshtime = Time.time;
						isrefeshnorank = true;
					}else{
						if(isdonerankday){
							// Restarts the tick timer and leaves only the day countdown flag
							// running.
							refreshtime = Time.time;
							disrefresh();
							isrefreshday = true;
							
							FrameLoading.SetActive(false);
							isdonerankday = false;
							norank.SetActive(false);
							ScrollBar.GetComponent<UIScrollBar>().value = 0;
							// Destroys the previous list's rows; the Call* tab methods empty
							// arrItemRank before each request.
							for(int i = 0; i < arrItemRank.Count; i++){
								Destroy(arrItemRank[i] as GameObject);
							}
							for(int i = 0 ; i < ShareNetWork.player.vrankday.Count; i++){
								GameObject itemtemp = null;
								// The first three entries use the medal prefab with sprites top1
								// to top3; later entries use the plain prefab with their 1-based
								// place as text.
								if(i<3){
									itemtemp = Instantiate(itemrank) as GameObject;
									itemtemp.transform.Find("stop").gameObject.GetComponent<UISprite>().spriteName = "top" + (i+1);
								}else{
									itemtemp = Instantiate(itemrankother) as GameObject;
									itemtemp.transform.Find("stop").gameObject.GetComponent<UILabel>().text = "" + (i+1);
								}
								if(itemtemp == null)
									return;
								itemtemp.name = "itemrank" + i;
								itemtemp.transform.parent = GridRank.transform;
								itemtemp.transform.localScale = new Vector3(1,1,1);
								// Rows stack downward 80 units apart, so the fifth entry (i = 4)
								// sits at y = -320.
								itemtemp.transform.localPosition = new Vector3(0,-i*80,0);
								arrItemRank.Add(itemtemp);
								GameObject sstar = itemtemp.transform.Find("sstar").gameObject;
								long vip = ShareNetWork.player.vrankday[i].getVip();
								if(ShareNetWork.getVip(vip)==0){
									sstar.GetComponent<UISprite>().spriteName = "star";
								}else if(ShareNetWork.getVip(vip)==1){
									sstar.GetComponent<UISprite>().spriteName = "star_1bronze";
								}else if(ShareNetWork.getVip(vip)==2){
									sstar.GetComponent<UISprite>().spriteName = "star_2silver";
								}else if(ShareNetWork.getVip(vip)==3){
									sstar.GetComponent<UISprite>().spriteName = "star_3Gold";
								}else if(ShareNetWork.getVip(vip)==4){
									sstar.GetComponent<UISprite>().spriteName = "star_4Diamond";
								}else if(ShareNetWork.getVip(vip)==5){
									sstar.GetComponent<UISprite>().spriteName = "star_5Platinum";
								}
								// Level is derived from XP by ShareNetWork.getLevel.
								itemtemp.transform.Find("tvlevel").gameObject.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.vrankday[i].getXp());
								itemtemp.transform.Find("tvname").gameObject.GetComponent<UILabel>().text = ShareNetWork.player.vrankday[i].getName();
								itemtemp.transform.Find("tvachievement").gameObject.GetComponent<UILabel>().text = "" + ShareNetWork.getAchievement(ShareNetWork.player.vrankday[i].getAchievement());
								itemtemp.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = "" + ShareNetWork.player.vrankday[i].getMoney();
							}
							tvbonusrank3.GetComponent<UILabel>().text = "3. " + bonusrank.Split(':')[0];
							tvbonusrank2.GetComponent<UILabel>().text = "2. " + bonusrank.Split(':')[1];
							tvbonusrank1.GetComponent<UILabel>().text = "1. " + bonusrank.Split(':')[2];
							// Own place 1 to 3 shows the medal sprite, 0 or less means not ranked,
							// and anything above 3 shows the number.
							if(ShareNetWork.player.myrankday <= 3){
								if(ShareNetWork.player.myrankday > 0){
									myrankother.SetActive(false);
									myranktop.SetActive(true);
									tvnamemyrank.GetComponent<UILabel>().text = VN.xephangcuaban;
									stopmyrank.GetComponent<UISprite>().spriteName = "top" + ShareNetWork.player.myrankday;
								}else{
									tvnamemyrank.GetComponent<UILabel>().text = VN.banchuadcxephang;
									myrankother.SetActive(false);
									myranktop.SetActive(false);
								}
							}else{
								myranktop.SetActive(false);
								myrankother.SetActive(true);
								tvnamemyrank.GetComponent<UILabel>().text = VN.xephangcuaban;
								tvtopmyrank.GetComponent<UILabel>().text = "" + ShareNetWork.player.myrankday;
							}
						}else{
							// Same rebuild as the day list, using vrankweek and myrankweek.
							if(isdonerankweek){
								isdonerankweek = false;
								
								refreshtime = Time.time;
								disrefresh();
								isrefreshweek = true;
								
								FrameLoading.SetActive(false);
								norank.SetActive(false);
								ScrollBar.GetComponent<UIScrollBar>().value = 0;
								for(int i = 0; i < arrItemRank.Count; i++){
									Destroy(arrItemRank[i] as GameObject);
								}
								for(int i = 0 ; i < ShareNetWork.player.vrankweek.Count; i++){
									GameObject itemtemp = null;
									if(i<3){
										itemtemp = Instantiate(itemrank) as GameObject;
										itemtemp.transform.Find("stop").gameObject.GetComponent<UISprite>().spriteName = "top" + (i+1);
									}else{
										itemtemp = Instantiate(itemrankother) as GameObject;
										itemtemp.transform.Find("stop").gameObject.GetComponent<UILabel>().text = "" + (i+1);
									}
									if(itemtemp == null)
										return;
									itemtemp.name = "itemrank" + i;
									itemtemp.transform.parent = GridRank.transform;
									itemtemp.transform.localScale = new Vector3(1,1,1);
									itemtemp.transform.localPosition = new Vector3(0,-i*80,0);
									arrItemRank.Add(itemtemp);
									GameObject sstar = itemtemp.transform.Find("sstar").gameObject;
									long vip = ShareNetWork.player.vrankweek[i].getVip();
									if(ShareNetWork.getVip(vip)==0){
										sstar.GetComponent<UISprite>().spriteName = "star";
									}else if(ShareNetWork.getVip(vip)==1){
										sstar.GetComponent<UISprite>().spriteName = "star_1bronze";
									}else if(ShareNetWork.getVip(vip)==2){
										sstar.GetComponent<UISprite>().spriteName = "star_2silver";
									}else if(ShareNetWork.getVip(vip)==3){
										sstar.GetComponent<UISprite>().spriteName = "star_3Gold";
									}else if(ShareNetWork.getVip(vip)==4){
										sstar.GetComponent<UISprite>().spriteName = "star_4Diamond";
									}else if(ShareNetWork.getVip(vip)==5){
										sstar.GetComponent<UISprite>().spriteName = "star_5Platinum";
									}
									itemtemp.transform.Find("tvlevel").gameObject.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.vrankweek[i].getXp());
									itemtemp.transform.Find("tvname").gameObject.GetComponent<UILabel>().text = ShareNetWork.player.vrankweek[i].getName();
									itemtemp.transform.Find("tvachievement").gameObject.GetComponent<UILabel>().text = "" + ShareNetWork.getAchievement(ShareNetWork.player.vrankweek[i].getAchievement());
									itemtemp.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = "" + ShareNetWork.player.vrankweek[i].getMoney();
								}
								tvbonusrank3.GetComponent<UILabel>().text = "3. " + bonusrank.Split(':')[0];
								tvbonusrank2.GetComponent<UILabel>().text = "2. " + bonusrank.Split(':')[1];
								tvbonusrank1.GetComponent<UILabel>().text = "1. " + bonusrank.Split(':')[2];
								if(ShareNetWork.player.myrankweek <= 3){
									if(ShareNetWork.player.myrankweek > 0){
										myrankother.SetActive(false);
										myranktop.SetActive(true);
										tvnamemyrank.GetComponent<UILabel>().text = VN.xephangcuaban;
										stopmyrank.GetComponent<UISprite>().spriteName = "top" + ShareNetWork.player.myrankweek;
									}else{
										tvnamemyrank.GetComponent<UILabel>().text = VN.banchuadcxephang;
										myrankother.SetActive(false);
										myranktop.SetActive(false);
									}
								}else{
									myranktop.SetActive(false);
									myrankother.SetActive(true);
									tvnamemyrank.GetComponent<UILabel>().text = VN.xephangcuaban;
									tvtopmyrank.GetComponent<UILabel>().text = "" + ShareNetWork.player.myrankweek;
								}
							}else{
								// Same rebuild as the day list, using vrankmonth and myrankmonth.
								if(isdonerankmonth){
									isdonerankmonth = false;
									disrefresh();
									isrefreshmonth = true;
									
									refreshtime = Time.time;
									FrameLoading.SetActive(false);
									norank.SetActive(false);
									ScrollBar.GetComponent<UIScrollBar>().value = 0;
									for(int i = 0; i < arrItemRank.Count; i++){
										Destroy(arrItemRank[i] as GameObject);
									}
									for(int i = 0 ; i < ShareNetWork.player.vrankmonth.Count; i++){
										GameObject itemtemp = null;
										if(i<3){
											itemtemp = Instantiate(itemrank) as GameObject;
											itemtemp.transform.Find("stop").gameObject.GetComponent<UISprite>().spriteName = "top" + (i+1);
										}else{
											itemtemp = Instantiate(itemrankother) as GameObject;
											itemtemp.transform.Find("stop").gameObject.GetComponent<UILabel>().text = "" + (i+1);
										}
										if(itemtemp == null)
											return;
										itemtemp.name = "itemrank" + i;
										itemtemp.transform.parent = GridRank.transform;
										itemtemp.transform.localScale = new Vector3(1,1,1);
										itemtemp.transform.localPosition = new Vector3(0,-i*80,0);
										arrItemRank.Add(itemtemp);
										GameObject sstar = itemtemp.transform.Find("sstar").gameObject;
										long vip = ShareNetWork.player.vrankmonth[i].getVip();
										if(ShareNetWork.getVip(vip)==0){
											sstar.GetComponent<UISprite>().spriteName = "star";
										}else if(ShareNetWork.getVip(vip)==1){
											sstar.GetComponent<UISprite>().spriteName = "star_1bronze";
										}else if(ShareNetWork.getVip(vip)==2){
											sstar.GetComponent<UISprite>().spriteName = "star_2silver";
										}else if(ShareNetWork.getVip(vip)==3){
											sstar.GetComponent<UISprite>().spriteName = "star_3Gold";
										}else if(ShareNetWork.getVip(vip)==4){
											sstar.GetComponent<UISprite>().spriteName = "star_4Diamond";
										}else if(ShareNetWork.getVip(vip)==5){
											sstar.GetComponent<UISprite>().spriteName = "star_5Platinum";
										}
										itemtemp.transform.Find("tvlevel").gameObject.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.vrankmonth[i].getXp());
										itemtemp.transform.Find("tvname").gameObject.GetComponent<UILabel>().text = ShareNetWork.player.vrankmonth[i].getName();
										itemtemp.transform.Find("tvachievement").gameObject.GetComponent<UILabel>().text = "" + ShareNetWork.getAchievement(ShareNetWork.player.vrankmonth[i].getAchievement());
										itemtemp.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = "" + ShareNetWork.player.vrankmonth[i].getMoney();
										// Month rows hide their chip icon, matching the
										// "VICTORIES" column title that CallRankMonth sets.
										itemtemp.transform.Find("schip").gameObject.SetActive(false);
									}
									tvbonusrank3.GetComponent<UILabel>().text = "3. " + bonusrank.Split(':')[0];
									tvbonusrank2.GetComponent<UILabel>().text = "2. " + bonusrank.Split(':')[1];
									tvbonusrank1.GetComponent<UILabel>().text = "1. " + bonusrank.Split(':')[2];
									if(ShareNetWork.player.myrankmonth <= 3){
										if(ShareNetWork.player.myrankmonth > 0){
											myrankother.SetActive(false);
											myranktop.SetActive(true);
											tvnamemyrank.GetComponent<UILabel>().text = VN.xephangcuaban;
											stopmyrank.GetComponent<UISprite>().spriteName = "top" + ShareNetWork.player.myrankmonth;
										}else{
											tvnamemyrank.GetComponent<UILabel>().text = VN.banchuadcxephang;
											myrankother.SetActive(false);
											myranktop.SetActive(false);
										}
									}else{
										myranktop.SetActive(false);
										myrankother.SetActive(true);
										tvnamemyrank.GetComponent<UILabel>().text = VN.xephangcuaban;
										tvtopmyrank.GetComponent<UILabel>().text = "" + ShareNetWork.player.myrankmonth;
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
	/// Closes the profile dialog and clears isshowdialogprofile, which lets the tab buttons and
	/// CallBack work again.
	/// </summary>
	public void CallCloseDialogViewInfo(){
		ListAudio.numsound.Add("3");
		ShareNetWork.isshowdialogprofile = false;
		camRankInfo.SetActive(false);
		FrameInfo.SetActive(false);
	}
	
	/// <summary>
	/// Opens the profile dialog with placeholder values, then asks the server for the profile of
	/// ShareNetWork.useridviewthongtinfriend through UDP message 94. The reply comes back through
	/// doneprofile.
	/// </summary>
	public void CallInfoItemRank(){
		ListAudio.numsound.Add("3");
		ShareNetWork.isshowdialogprofile = true;
		camRankInfo.SetActive(true);
		
		sProAvatar.GetComponent<UI2DSprite>().sprite2D = sQuest;
		
		tvname.GetComponent<UILabel>().text = string.Empty;
		tvlevel.GetComponent<UILabel>().text = "1";
		tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(0);
		sproStick.GetComponent<UISprite>().spriteName = "1";
		
		totalball.GetComponent<UILabel>().text = string.Empty;
		tilethang.GetComponent<UILabel>().text = string.Empty;
		win.GetComponent<UILabel>().text = (string.Empty);
		wintour.GetComponent<UILabel>().text = string.Empty;
		winconsec.GetComponent<UILabel>().text = string.Empty;

		moneyearn.GetComponent<TextMesh>().text = "0";
		// Here the chip icons sit 0.4 units past the "0" text; Update uses 0.2 once real values
		// arrive.
		chipmoneyearn.transform.position = new Vector3(moneyearn.transform.position.x + moneyearn.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneyearn.transform.position.y, chipmoneyearn.transform.position.z);
		
		moneymax.GetComponent<TextMesh>().text = "0";
		chipmoneymax.transform.position = new Vector3(moneymax.transform.position.x + moneymax.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneymax.transform.position.y, chipmoneymax.transform.position.z);
		
		moneywin.GetComponent<TextMesh>().text = "0";
		chipmoneywin.transform.position = new Vector3(moneywin.transform.position.x + moneywin.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneywin.transform.position.y, chipmoneywin.transform.position.z);
		
		sstarinfo.GetComponent<UISprite>().spriteName = "star";
		shuyhieuvietnam.GetComponent<UISprite>().spriteName = "thanhtich_vietnam_no";
		tvnumhuyhieuvietnam.GetComponent<UILabel>().text = string.Empty;
		shuyhieuchina.GetComponent<UISprite>().spriteName = "thanhtich_china_no";
		tvnumhuyhieuchina.GetComponent<UILabel>().text = string.Empty;
		shuyhieuindia.GetComponent<UISprite>().spriteName = "thanhtich_india_no";
		tvnumhuyhieuindia.GetComponent<UILabel>().text = string.Empty;
		shuyhieugerman.GetComponent<UISprite>().spriteName = "thanhtich_german_no";
		tvnumhuyhieugerman.GetComponent<UILabel>().text = string.Empty;
		shuyhieuamerica.GetComponent<UISprite>().spriteName = "thanhtich_america_no";
		tvnumhuyhieuamerica.GetComponent<UILabel>().text = string.Empty;

		Message send = new Message(94);
		myIO.writeInt(ShareNetWork.player.userid,send);
		myIO.writeInt(ShareNetWork.useridviewthongtinfriend,send);
		// Registers before sending, so the reply is routed to this object's doneprofile.
		ShareNetWork.session.itsMessenger.setGetProfileGamePlayListener(this);
		ShareNetWork.session.sendMessageUDP(send,1);
		FrameInfo.SetActive(true);
	}

	/// <summary>
	/// Parses timerank as d:h:m:s into the four countdown fields: "1:02:30:15" gives 1 day, 2 h, 30
	/// min and 15 s.
	/// </summary>
	private void gettimerefresh(){
		// An empty string leaves the previous countdown values unchanged.
		if(timerank.Equals(string.Empty)){
			return;
		}
		try{
			dayrefresh = System.Convert.ToInt16(timerank.Split(':')[0]);
			hourrefresh = System.Convert.ToInt16(timerank.Split(':')[1]);
			minrefresh = System.Convert.ToInt16(timerank.Split(':')[2]);
			secrefresh = System.Convert.ToInt16(timerank.Split(':')[3]);
		}catch(System.Exception){
			dayrefresh = 0;
			hourrefresh = 0;
			minrefresh = 0;
			secrefresh = 0;
		}
	}
	
	/// <summary>
	/// Ignored while the profile dialog is open; otherwise fades back to the "Game" scene.
	/// </summary>
	public void CallBack(){
		ListAudio.numsound.Add("3");
		if(ShareNetWork.isshowdialogprofile)
			return;
		FrameLoading.SetActive(false);
		AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
	}

	/// <summary>
	/// Returns all three tab buttons to the unselected sprite before one is highlighted.
	/// </summary>
	void resetbutton(){
		ButtonDay.GetComponent<UISprite>().spriteName = "button";
		ButtonWeek.GetComponent<UISprite>().spriteName = "button";
		ButtonMonth.GetComponent<UISprite>().spriteName = "button";
	}

	/// <summary>
	/// Starts the day-ranking chain. The dialog and disconnect checks come first, and the column
	/// title is set even while a request is running. Only then does iscallrank stop a second chain
	/// from starting.
	/// </summary>
	public void CallRankDay(){
		ListAudio.numsound.Add("3");
		if(ShareNetWork.isshowdialogprofile)
			return;
		if(ShareNetWork.disconnect){
			AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
			return;
		}
		tvtitletienthangcuoc.GetComponent<UILabel>().text = "WINNINGS";
		if(ShareNetWork.iscallrank)
			return;
		ShareNetWork.iscallrank = true;
		
		FrameLoading.SetActive(true);
		sBgLoading.SetActive(true);
		resetbutton();
		ButtonDay.GetComponent<UISprite>().spriteName = "butt_click";
		// ShareNetWork.viewrank records the tab: 0 for day, 1 for week, 2 for month.
		ShareNetWork.viewrank = 0;
		for(int i = 0; i < arrItemRank.Count; i++){
			Destroy(arrItemRank[i] as GameObject);
		}
		arrItemRank.Clear();

		// The first request fetches the player's own position; on success it starts the list
		// request.
		StartCoroutine(readmyrankdoikhang("http://203.0.113.10:8082/WSMobile/webresources/ranking/getposiMeDoiKhang"));
	}
	
	/// <summary>
	/// POSTs the player's nick and stores the JSON "status" field as the own day position before
	/// starting the list request. On error, the loading frame hides and iscallrank is cleared so
	/// the tab can be pressed again.
	/// </summary>
	IEnumerator readmyrankdoikhang(string url)
	{
		WWWForm post = new WWWForm();
		post.AddField("nick", ShareNetWork.player.nick);

		WWW www = new WWW(url, post);
		yield return www;
		if(www.error == null){
			JsonData jsonMaps = JsonMapper.ToObject(www.text);
			
			ShareNetWork.player.myrankday = int.Parse(jsonMaps["status"].ToString());

			StartCoroutine(readrankdoikhang("http://203.0.113.10:8082/WSMobile/webresources/ranking/getRankingDoiKhang"));
		}else{
			FrameLoading.SetActive(false);
			ShareNetWork.iscallrank = false;
		}
	}

	/// <summary>
	/// POSTs limit 50 and expects a JSON array. Element 0 holds "ranktime" and "bonus", and the
	/// later elements are ranked players. The list is rebuilt in place, and Update is signalled
	/// through isdonerankday or isnorank.
	/// </summary>
	IEnumerator readrankdoikhang(string url)
	{
		WWWForm post = new WWWForm();
		post.AddField("limit", 50);
		
		WWW www = new WWW(url, post);
		yield return www;
		if(www.error == null){
			JsonData jsonMaps = JsonMapper.ToObject(www.text);
			if(ShareNetWork.player.vrankday == null){
				ShareNetWork.player.vrankday = new List<Rank>();
			}else{
				ShareNetWork.player.vrankday.Clear();
			}
			// An array holding only the header element leaves the list empty, which leads to the
			// no-rank view.
			if(jsonMaps.Count > 1){
				for(int i = 1 ; i < jsonMaps.Count; i++){
					int userid = int.Parse(jsonMaps[i]["userID"].ToString());
					string nick = jsonMaps[i]["nick"].ToString();
					string name = jsonMaps[i]["name"].ToString();
					// The money column is read from the "markDay" field.
					long money = long.Parse(jsonMaps[i]["markDay"].ToString());
					long achi = long.Parse(jsonMaps[i]["achievement"].ToString());
					long xp = long.Parse(jsonMaps[i]["xp"].ToString());
					long vip = long.Parse(jsonMaps[i]["vip"].ToString());
					ShareNetWork.player.vrankday.Add(new Rank(userid,nick, name, money, achi, xp, vip));
				}
			}
			
			string timeday = jsonMaps[0]["ranktime"].ToString();
			string bonusday = jsonMaps[0]["bonus"].ToString();
			bonusrank = bonusday;
			timerank = timeday;
			// Both branches parse the countdown; they differ only in which flag Update will act
			// on.
			if(ShareNetWork.player.vrankday.Count > 0){
				gettimerefresh();
				isdonerankday = true;
			}else{
				gettimerefresh();
				isnorank = true;
			}
			// This flag is cleared here on a successful response; if either request of the chain
			// errors, the else branch hides the loading frame and clears it instead.
			ShareNetWork.iscallrank = false;
		}else{
			FrameLoading.SetActive(false);
			ShareNetWork.iscallrank = false;
		}
	}

	/// <summary>
	/// Week tab, same sequence as CallRankDay but with viewrank 1 and the getposiMeGiaiDau and
	/// getRankingGiaiDau requests.
	/// </summary>
	public void CallRankWeek(){
		ListAudio.numsound.Add("3");
		if(ShareNetWork.isshowdialogprofile)
			return;
		if(ShareNetWork.disconnect){
			AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
			return;
		}
		tvtitletienthangcuoc.GetComponent<UILabel>().text = "WINNINGS";
		if(ShareNetWork.iscallrank)
			return;
		ShareNetWork.iscallrank = true;
		
		FrameLoading.SetActive(true);
		sBgLoading.SetActive(true);
		resetbutton();
		ButtonWeek.GetComponent<UISprite>().spriteName = "butt_click";
		ShareNetWork.viewrank = 1;
		for(int i = 0; i < arrItemRank.Count; i++){
			Destroy(arrItemRank[i] as GameObject);
		}
		arrItemRank.Clear();

		StartCoroutine(readmyrankgiaidau("http://203.0.113.10:8082/WSMobile/webresources/ranking/getposiMeGiaiDau"));
	}

	/// <summary>
	/// Same as readmyrankdoikhang, but stores the result in myrankweek.
	/// </summary>
	IEnumerator readmyrankgiaidau(string url){
		WWWForm post = new WWWForm();
		post.AddField("nick", ShareNetWork.player.nick);

		WWW www = new WWW(url, post);
		yield return www;
		if(www.error == null){
			JsonData jsonMaps = JsonMapper.ToObject(www.text);
			
			ShareNetWork.player.myrankweek = int.Parse(jsonMaps["status"].ToString());

			StartCoroutine(readrankgiaidau("http://203.0.113.10:8082/WSMobile/webresources/ranking/getRankingGiaiDau"));
		}else{
			FrameLoading.SetActive(false);
			ShareNetWork.iscallrank = false;
		}
	}

	/// <summary>
	/// Same parsing as readrankdoikhang into vrankweek, also reading money from "markDay".
	/// </summary>
	IEnumerator readrankgiaidau(string url){
		WWWForm post = new WWWForm();
		post.AddField("limit", 50);
		
		WWW www = new WWW(url, post);
		yield return www;
		if(www.error == null){
			JsonData jsonMaps = JsonMapper.ToObject(www.text);
			if(ShareNetWork.player.vrankweek == null){
				ShareNetWork.player.vrankweek = new List<Rank>();
			}else{
				ShareNetWork.player.vrankweek.Clear();
			}
			if(jsonMaps.Count > 1){
				for(int i = 1 ; i < jsonMaps.Count; i++){
					int userid = int.Parse(jsonMaps[i]["userID"].ToString());
					string nick = jsonMaps[i]["nick"].ToString();
					string name = jsonMaps[i]["name"].ToString();
					long money = long.Parse(jsonMaps[i]["markDay"].ToString());
					long achi = long.Parse(jsonMaps[i]["achievement"].ToString());
					long xp = long.Parse(jsonMaps[i]["xp"].ToString());
					long vip = long.Parse(jsonMaps[i]["vip"].ToString());
					ShareNetWork.player.vrankweek.Add(new Rank(userid,nick,name, money, achi, xp, vip));
				}
			}
			
			string timeweek = jsonMaps[0]["ranktime"].ToString();
			string bonusweek = jsonMaps[0]["bonus"].ToString();
			bonusrank = bonusweek;
			timerank = timeweek;
			if(ShareNetWork.player.vrankweek.Count > 0){
				isdonerankweek = true;
				gettimerefresh();
			}else{
				gettimerefresh();
				isnorank = true;
			}
			ShareNetWork.iscallrank = false;
		}else{
			FrameLoading.SetActive(false);
			ShareNetWork.iscallrank = false;
		}
	}

	/// <summary>
	/// Month tab: like CallRankDay, but titles the column "VICTORIES" and sets viewrank 2.
	/// </summary>
	public void CallRankMonth(){
		ListAudio.numsound.Add("3");
		if(ShareNetWork.isshowdialogprofile)
			return;
		if(ShareNetWork.disconnect){
			AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
			return;
		}
		tvtitletienthangcuoc.GetComponent<UILabel>().text = "VICTORIES";
		if(ShareNetWork.iscallrank)
			return;
		ShareNetWork.iscallrank = true;
		
		FrameLoading.SetActive(true);
		sBgLoading.SetActive(true);
		resetbutton();
		ButtonMonth.GetComponent<UISprite>().spriteName = "butt_click";
		ShareNetWork.viewrank = 2;
		for(int i = 0; i < arrItemRank.Count; i++){
			Destroy(arrItemRank[i] as GameObject);
		}
		arrItemRank.Clear();
		
		StartCoroutine(readmyrankcaothu("http://203.0.113.10:8082/WSMobile/webresources/ranking/getposiMeCaoThu"));
	}

	/// <summary>
	/// Same as readmyrankdoikhang, but stores the result in myrankmonth.
	/// </summary>
	IEnumerator readmyrankcaothu(string url){
		WWWForm post = new WWWForm();
		post.AddField("nick", ShareNetWork.player.nick);
		
		WWW www = new WWW(url, post);
		yield return www;
		if(www.error == null){
			JsonData jsonMaps = JsonMapper.ToObject(www.text);
			
			ShareNetWork.player.myrankmonth = int.Parse(jsonMaps["status"].ToString());

			StartCoroutine(readrankcaothu("http://203.0.113.10:8082/WSMobile/webresources/ranking/getRankingCaoThu"));
		}else{
			FrameLoading.SetActive(false);
			ShareNetWork.iscallrank = false;
		}
	}

	/// <summary>
	/// Same parsing as readrankdoikhang into vrankmonth.
	/// </summary>
	IEnumerator readrankcaothu(string url){
		WWWForm post = new WWWForm();
		post.AddField("limit", 50);
		
		WWW www = new WWW(url, post);
		yield return www;
		if(www.error == null){
			JsonData jsonMaps = JsonMapper.ToObject(www.text);
			if(ShareNetWork.player.vrankmonth == null){
				ShareNetWork.player.vrankmonth = new List<Rank>();
			}else{
				ShareNetWork.player.vrankmonth.Clear();
			}
			if(jsonMaps.Count > 1){
				for(int i = 1 ; i < jsonMaps.Count; i++){
					int userid = int.Parse(jsonMaps[i]["userID"].ToString());
					string nick = jsonMaps[i]["nick"].ToString();
					string name = jsonMaps[i]["name"].ToString();
					long money = long.Parse(jsonMaps[i]["markDay"].ToString());
					long achi = long.Parse(jsonMaps[i]["achievement"].ToString());
					long xp = long.Parse(jsonMaps[i]["xp"].ToString());
					long vip = long.Parse(jsonMaps[i]["vip"].ToString());
					ShareNetWork.player.vrankmonth.Add(new Rank(userid,nick,name, money, achi, xp, vip));
				}
			}
			
			string timemonth = jsonMaps[0]["ranktime"].ToString();
			string bonusmonth = jsonMaps[0]["bonus"].ToString();
			bonusrank = bonusmonth;
			timerank = timemonth;
			if(ShareNetWork.player.vrankmonth.Count > 0){
				isdonerankmonth = true;
				gettimerefresh();
			}else{
				gettimerefresh();
				isnorank = true;
			}
			ShareNetWork.iscallrank = false;
		}else{
			FrameLoading.SetActive(false);
			ShareNetWork.iscallrank = false;
		}
	}
	
	/// <summary>
	/// rankdayListener callback. It stores the period time and bonus as the HTTP path does, and
	/// signals Update to rebuild the day list from vrankday.
	/// </summary>
	public void donerankday(string timeday,string bonusday){
		bonusrank = bonusday;
		timerank = timeday;
		gettimerefresh();
		isdonerankday = true;
	}
	
	/// <summary>
	/// Callback for a day ranking without data; Update then shows the no-rank view.
	/// </summary>
	public void exceptiondayrank(string timeday, string bonusday){
		timerank = timeday;
		bonusrank = bonusday;
		gettimerefresh();
		isnorank = true;
	}
	
	/// <summary>
	/// Week counterpart of donerankday, rebuilding from vrankweek.
	/// </summary>
	public void donerankweek(string timeweek,string bonusweek){
		isdonerankweek = true;
		bonusrank = bonusweek;
		timerank = timeweek;
		gettimerefresh();
	}
	
	/// <summary>
	/// Week counterpart of exceptiondayrank.
	/// </summary>
	public void exceptionweekrank(string timeweek, string bonusweek){
		timerank = timeweek;
		bonusrank = bonusweek;
		gettimerefresh();
		isnorank = true;
	}
	
	/// <summary>
	/// Month counterpart of donerankday, rebuilding from vrankmonth.
	/// </summary>
	public void donerankmonth(string timemonth,string bonusmonth){
		isdonerankmonth = true;
		bonusrank = bonusmonth;
		timerank = timemonth;
		gettimerefresh();
	}
	
	/// <summary>
	/// Month counterpart of exceptiondayrank.
	/// </summary>
	public void exceptionmonthrank(string timemonth, string bonusmonth){
		timerank = timemonth;
		bonusrank = bonusmonth;
		gettimerefresh();
		isnorank = true;
	}
	
	/// <summary>
	/// profilegameplayListener callback for the message 94 reply. It stores the values and raises
	/// isviewprofile, so Update renders them on a later frame.
	/// </summary>
	public void doneprofile(int userid, long moneymax, long moneyearn, long bestmoney, long totalball, long achi, int win, int total, int winconsec, int wtour, int ttour, long vip,
	                        int numwinvietnam, int numwinchina, int numwinindia, int numwingerman, int numwinamerica){
		useridview = userid;
		nummoneymax = moneymax;
		nummoneyearn = moneyearn;
		numbestmoney = bestmoney;
		numtotalball = totalball;
		numachievement = achi;
		numwin = win;
		// numtotal is stored as one less than the received total, so a total of 21 with 7 wins
		// shows 35%.
		numtotal = total - 1;
		numwinconsec = winconsec;
		numwintour = wtour;
		numtotaltour = ttour;
		this.vip = vip;

		// Badge counts per mode come from ShareNetWork.getsohuyhieumodeplayer, given mode index 0
		// to 4 and that mode's win count.
		numdanhhieuvietnam = ShareNetWork.getsohuyhieumodeplayer(0, numwinvietnam);
		numdanhhieuchina = ShareNetWork.getsohuyhieumodeplayer(1, numwinchina);
		numdanhhieuindia = ShareNetWork.getsohuyhieumodeplayer(2, numwinindia);
		numdanhhieugerman = ShareNetWork.getsohuyhieumodeplayer(3, numwingerman);
		numdanhhieuamerica = ShareNetWork.getsohuyhieumodeplayer(4, numwinamerica);
		isviewprofile = true;
	}
}
