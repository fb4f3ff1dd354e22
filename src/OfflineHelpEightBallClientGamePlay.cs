using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OfflineHelpEightBallClientGamePlay : MonoBehaviour {
	
	/// <summary>
	/// Holds NaN until reStart copies ball 0's position; Shoot reads x and y from here as the cue
	/// ball origin, so a shot before init would pass NaN.
	/// </summary>
	public static Vector3 cueballpos = new Vector3(float.NaN, float.NaN, float.NaN);
	public static bool initflag = false;
	private const float TIMEOUT = 4f;

	
	// Set trạng thái
	public static bool batmes = true;//kiểm tra xem có bán bóng bi,loại bóng bi trên bàn,bóng trong góc
	public GameObject StickScene;//Màn hình chơi
	public Sprite[] StickTable;//Background bàn

	public static bool player1 = false; 
	public static bool player2 = false;
	public static bool selectballforfirstplayer = false;
	public static bool selectballforsecondplayer = false;
	public int shottype;

	// Thông báo
	public static GameObject gamemes;
	public static GameObject gamemenumng;

	public static bool penalty = false;//phạt lỗi
	
	// end game
	public static bool endgameplayer1 = false;//kết thúc game khi player 1 xong bóng
	public static bool endgameplayer2 = false;//kết thúc game khi player 2 xong bóng

	public static bool isrecv = false;		
	public static int actioncode;		// mã lỗi 
	public static int actioncode2;		// mã lỗi 2
	public static int supactioncode;	// nguyên nhân ai giành lợi thế đu phật
	public static int decision;		// quyết định của trọng tài
	public static int oldshottype;		// shottype trước
	public static bool isnewshot = false;	// có được đánh bóng không
	public static int firstmoveadv;		// lợi thế di chuyển trước		
	public static bool  penaltyadv = false; // phạt đau di chuyển trước
	public static bool  isselectball = false;//cho phép player chọn bóng
	
	// Request endgame
	public static bool isrecvreqendgame = false;//có kiểm tra yêu cầu kết thúc game không
	public static bool reqendgame = false;// kết quả của yêu cầu kết thúc game

	public static float wintime;
	public static bool isrestart = false;
	public static bool iswaitingaftershot = false;
	public static int turnnum;
	public bool needsynshot = false;
	public static float checklownetwork2;
	public static float checklownetwork;
	
	//thông báo start game
	public GameObject sFrameMessage;//mảng trong suốt tiêu đề
	public GameObject stvMessage;// thông báo
	public GameObject sPivotOnMessage;// mũi tên động hướng đạn(thu nhỏ)
	public GameObject sPivotOffMessage;// mũi tên động hướng đạn(ẩn)
	
	public GameObject bgwinmes;
	public GameObject scriptdisable;
	//hole
	// ball in hole
	public static int nbih = 0;	//số lượng bóng ném vào lỗ
	public static int tempnbih = 0;	//número de bolas lanzados en el hoyo

	public static int[] localbih;		//matriz que contiene el número de bola
	public static int[] templocalbih;	//matriz que contiene el número de bola

	public static bool localnewballinhole = false;		// kiểm tra xem có bóng ném vào lỗ không
	public static bool localball0inhole = false;		// kiểm tra xem có bóng ném vào lỗ không
	public static bool localball8inhole = false;		// kiểm tra neeius bongsphoi hole
	public static bool localsmallballinwall = false;	//kiểm tra xem có bóng đụng lỗ không
	public static bool localbigballinwall = false;		//kiểm tra xem có bóng đụng lề không

	public static int localballfirsttouch = 0;			// número de la primera bola que toca
	public static int localnumberballinhole = 0;		// code gửi sau khi gọi hole
	public static int localnumberballinwall = 0;		// code gửi sau khi gọi wall

	private string nickxinthua;
	private bool isxinthua; //sai kiểm tra xin thua không?
	//end hole
	public static bool isfinished = false;
	public static bool isdoistick = false;
	public static bool endruniteew = false;
	public static int tourid = 0;
	public static bool needinvisiblecallhole = false;
	public static int hasselecthole;
	public static bool isselecthole = false;

	/// <summary>
	/// Marks all seven entries of both ball arrays as still on the table; the arrays are fixed at
	/// length 7, so the loop bound must match them.
	/// </summary>
	public void initsbb(){
		for(int i=0; i<7; i++){
			smallball[i] = true;
			bigball[i] = true;
		}
	}
	
	// mảng bóng bán được
	public static bool[] smallball = new bool[7];
	public static bool[] bigball = new bool[7];

	public static List<string> arraymes = new List<string>();
	public static bool messageon = true;

	//init
	void Start(){
		wintime = -100;
		arraymes.Clear();
		isrestart = false;
		initflag = false;
	}
	private void init(){
		// Waits until OfflineHelpClientMoveBall has its balls, because reStart reads Ball[0] and
		// would fail before that.
		if(!OfflineHelpClientMoveBall.init){
			return;
		}
		reStart();
		initflag = true;
	}
	public static void setrestart(){
		isrestart = true;
	}
	//-------------.---------------------------.---------------------
	private void reStart(){ // init for game start
		initsbb();
		arraymes.Clear();
		isrecvreqendgame = false;
		isselectball = false;
		isdoistick = false;
		penalty = false;
		endgameplayer1 = false;
		endgameplayer2 = false;
		oldshottype = -1;
		wintime = -100;
		// Minus 100 marks these timers as unset, matching wintime, so a check against Time.time
		// never sees them as recent.
		checklownetwork = checklownetwork2 = -100;;
		isfinished = false;
		isrecv = false;
		messageon = false;
		firstmoveadv = 1;
		penaltyadv = false;
		turnnum = 1;
		isnewshot = true;
		player1 = true;
		player2 = false;
		nbih = 0;
		// Six slots only; recording more pocketed balls in one shot would overflow this array.
		localbih = new int[6];
		localballfirsttouch = 0;
		localnumberballinhole = 0;
		localnumberballinwall = 0;
		supactioncode = -2;
		needsynshot = false;
		iswaitingaftershot = false;
		tourid = 0;
		isselecthole = false;
		needinvisiblecallhole = false;
		isxinthua = false;
		hasselecthole = -1;
		batmes = true;
		// Cue ball origin for the guideline circle; must be set before initPointInCircle, which
		// takes its x and y.
		cueballpos = OfflineHelpClientMoveBall.Ball[0].transform.position;
		OfflineHelpAssemblyCSharp.vmath.initPointInCircle(OfflineHelpClientClickManager.MAX_ANGLE_DIVIDE,
			OfflineHelpClientClickManager.CUR_MAGNITUDE, cueballpos.x, cueballpos.y, OfflineHelpClientClickManager.alpha);
		endruniteew = false;
	}

	/// <summary>
	/// Full static reset used on leaving a game. Unlike reStart it leaves both players false,
	/// turnnum and tourid at -1 and localbih null, so a restart is needed before play.
	/// </summary>
	public static void resetstaticvar(){
		batmes = true;
		player1 = player2 = false; // không ai trong hai người chơi khớp danh tính cả
		isrecvreqendgame = false;
		isselectball = false;
		penalty = false;
		endgameplayer1 = false;
		endgameplayer2 = false;
		oldshottype = -1;
		wintime = -100;
		checklownetwork = checklownetwork2 = -100;
		isfinished = false;
		isrecv = false;
		messageon = false;
		firstmoveadv = 1;
		penaltyadv = false;
		turnnum = -1;
		isnewshot = false;
		nbih = 0;
		localbih = null;
		localballfirsttouch = 0;
		localnumberballinhole = 0;
		localnumberballinwall = 0;
		supactioncode = -2;
		actioncode = -1;
		actioncode2 = -1;
		decision = -1;
		iswaitingaftershot = false;
		tourid = -1;
		isselecthole = false;
		needinvisiblecallhole = false;
		hasselecthole = -1;
		initflag = false;
	}

	public static void setparabeforeshot(){
		penalty = false; // không bị thổi phạt
		isnewshot = false;//không đánh nữa
	}

	/// <summary>
	/// Called by iTween once the frame has slid off. It shows the next queued message, or clears
	/// endruniteew when the queue is empty, so messages play one at a time.
	/// </summary>
	private void checkcompletemsg(){
		if(arraymes.Count > 0){
			StartCoroutine("CallMessage");
		}else{
			endruniteew=false;
		}
	}
	
	private IEnumerator CallMessage()
	{
		// Set true while a message is on screen; checkcompletemsg clears it only once the queue
		// drains.
		endruniteew = true;
		stvMessage.GetComponent<UILabel>().text = arraymes[0];
		// Removing the message before the animation keeps each queued text shown exactly once.
		arraymes.RemoveAt(0);
		iTween.MoveTo(sFrameMessage, new Vector3(sPivotOnMessage.transform.position.x, sPivotOnMessage.transform.position.y, sPivotOnMessage.transform.position.z),0.75f);
		
		// Message stays up 4 s, then slides out in 0.8 s; the oncomplete callback chains the next
		// message.
		yield return new WaitForSeconds(4f);
		iTween.MoveTo (sFrameMessage, 
		               iTween.Hash("x",sPivotOffMessage.transform.position.x,"y",sPivotOffMessage.transform.position.y,
		            		   "time",0.8f,
		            		   "oncomplete","checkcompletemsg","onCompleteTarget",gameObject));
	}
	
	// thắng hay thua game
	public void winlosegame(){
		wintime = -100;
		OfflineHelpClientClickManager.resetposforguideline();
		OfflineHelpClientMoveBall.setVisibleAllBallAndShadow(false);
		// 100 makes OfflineHelpListAudio stop all sound on its next FixedUpdate.
		OfflineHelpListAudio.numsound = 100;
		OfflineHelpClientClickManager.resetstaticvar();
		// The three resets must run before the scene reload because these fields are static and
		// survive loading a level.
		resetstaticvar();
		OfflineHelpClientMoveBall.resetstaticvar();
		if (UnityPluginForWindowsPhone.ShareNetWork.player != null)
		{
			UnityPluginForWindowsPhone.ShareNetWork.iGameOver = 2;
		}
		AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
	}
	
	private void treatcodeendgame(int ac){
		isfinished = true;
		wintime = Time.time;
	}

	void Update(){
		// Runs reStart once after setrestart, then clears isrestart.
		if(OfflineHelpControl.initcontrol && isrestart){
			reStart();
			isrestart = false;
		}
		if(!initflag) init();
		if(isrecv){
			System.GC.Collect();
		}
	}
	
	public void stickmoveaftershot(){
		// After fault codes 0 or 4, or on player 2's turn, the stick slides down out of reach;
		// otherwise it slides back up.
		if(actioncode == 0 || actioncode == 4 || player2){
			// lỗi không di chuyển trước
			if(OfflineHelpStick.isinup || OfflineHelpStick.ismoveup){
				OfflineHelpStick.ismoveup = false;
				OfflineHelpStick.movedownstick();
			}
		}else{
			if(OfflineHelpStick.isindown || OfflineHelpStick.ismovedown){
				OfflineHelpStick.ismovedown = false;
				OfflineHelpStick.moveupstick();
			}
		}
	}
	
	/// <summary>
	/// Only the received flag is stored; the arguments are not kept.
	/// </summary>
	public static void doneaftershot(int ac, int ac2, int sac, bool eg1, bool eg2, int dec, int ost, int tn){
		isrecv = true;
	}
}
