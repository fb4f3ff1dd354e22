using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;
using System;
/// <summary>
/// firstmove is a state machine for placing the cue ball. 1→2→3→4, then back to 2, is the placement
/// inside the rectangle. 5→6→7→8, then back to 6, is placement anywhere while a penalty is on.
/// Mouse down moves from 1/4 to 2 or from 5/8 to 6, mouse up moves from 2 to 3 or from 6 to 7, and
/// Update moves from 3 to 4 or from 7 to 8.
/// </summary>
public class OfflineVirUserEightBallMoveCueBall: MonoBehaviour
{

	public	static	GameObject cueball, cueballshadow, hand, rectangle;
	public static int firstmove = 0;
	private Point2D pointmove;
	
	private Point2D pointmoveball;
	
	private bool isSaveMove;
	/// <summary>
	/// The press has to land within 2*DBALL of the cue ball's centre to start a drag, which is
	/// 1.3716 units.
	/// </summary>
	public const float DBALL = 0.6858f;
	public static bool isrecv;
	public Vector3 hidepos = new Vector3(10.0f, 10.0f, 10.0f);
	private Vector2 point = new Vector2();
	public static bool isrestart;
	public static ArrayList listmoveball;
	public static bool lastmoveball;
	public void mousedownaction()
	{
		if(OfflineVirUserStick.flag){
			return;
		}
		if(OfflineVirUserEightBallClientGamePlay.player2){
			return;
		}
		// This is cleared on press and set on release, so it marks only a drag that was completed.
		lastmoveball = false;
		if (firstmove == 1)
		{
			firstmove = 2; // sang 2 cho di chuyen quanh vong tron
		}
		else if (firstmove == 4)
		{
			firstmove = 2;
		}
		if(OfflineVirUserEightBallClientGamePlay.penalty){
			if(firstmove == 5){
				firstmove = 6; //sang 6 cho di chuyen trong bang
			}else if(firstmove==8){
				firstmove= 6;
				//đi chuyển
			}

		}
	}
	public void mousedownup()
	{
		//neu la player2 thi khi click mouse up cung ko knh wa di chuyen cua cue ball
		if(OfflineVirUserEightBallClientGamePlay.player2){
			return;
		}
		if (firstmove == 2)
		{
			lastmoveball = true;
			//can dong Rectangle va hand
			firstmove = 3; //sau khi up thi se ha cue gay xung 3
		}
		else if(firstmove==6){
			lastmoveball = true;
			firstmove = 7;
		}
	}
	/// <summary>
	/// The static state survives a scene reload, so OnEnable must call this before each new game.
	/// </summary>
	public static void resetstaticvar()
	{
		isrecv = false;
		firstmove = 0;
		if(listmoveball!=null){
			listmoveball.Clear();
		}
	}

	// Use this for initialization
	void OnEnable ()
	{
		resetstaticvar();
		cueball = GameObject.Find("/Total/PelroDexObjectsForPlay/Balls/Ball0");
		cueballshadow = GameObject.Find("/Total/PelroDexObjectsForPlay/RootBg/Camera/ballshadow/ballshadow0");
		hand = GameObject.Find("Hand");
		rectangle = GameObject.Find("Rectangle");
		rectangle.transform.localScale = new Vector3(2.625f, 2.625f, 0.0f); 

		rectangle.SetActive(false); 
		hand.SetActive(false);
		listmoveball = new ArrayList();

		isrestart = false;
	}

	public static void setrestart(){
		isrestart = true;
	}
	private void reStart(){

		rectangle.SetActive(false);
		hand.SetActive(false);
		isrestart = false;
	}
	public static void setInvisibleAll(){
		rectangle.SetActive(false);
		hand.SetActive(false);
	}
	// Update is called once per frame
	void Update()
	{
		if(isrestart){
			reStart();
		}
		if (! OfflineVirUserEightBallClientGamePlay.initflag || ! OfflineVirUserEightBallTimeLine.initflag ) {
			return;
		}
		//neu la true thi su kien di chuyen tu mau xanh den mau vang se dung lai
			
		if(!OfflineVirUserEightBallClientGamePlay.batmes ){
			return;
		}
		if(!OfflineVirUserEightBallClientGamePlay.isnewshot){
			return;
		}
		if(OfflineVirUserStick.flag || OfflineVirUserHitPoint.sethitpoint!=0){

			return;
		}
		// For player 2, queued positions are replayed one per frame, oldest first, and local input
		// is ignored.
		if(OfflineVirUserEightBallClientGamePlay.player2 && listmoveball.Count>0){
			pointmoveball = (Point2D)listmoveball[0];
			//movecueball
			setcueballpos(new Vector3((float)pointmoveball.x, (float)pointmoveball.y, 0.0f));
			setVisibleHand();
			listmoveball.RemoveAt(0);
			return;

		}
		if(OfflineVirUserEightBallClientGamePlay.player2){
			return;
		}
		//if player 2 thi chua nhan dc thi hiem thi ck vao
		if(Input.GetMouseButtonDown(0)){
			Vector3 point = OfflineVirUserAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
			if(System.Math.Sqrt( (point.x-cueball.transform.position.x) *(point.x-cueball.transform.position.x)+ (point.y-cueball.transform.position.y)*(point.y-cueball.transform.position.y) ) <=2.0f*DBALL){
				mousedownaction();
			}
		}
		//mouse up thi cue gay ha xuong
		if(Input.GetMouseButtonUp(0)){
			mousedownup();
		}
		//Rectangle va hand
		if (firstmove == 1)
		{
			setVisibleHand();
			setVisibleRectangle();

		}
		//di chuyen cueball
		if (firstmove == 2)
		{
			setVisibleHand();
			setVisibleRectangle();
			Vector3 point = changeZposforball(OfflineVirUserAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition));
			//di chuyen cue tren vong tron

			OfflineVirUserAssemblyCSharp.myVec point0 = OfflineVirUserAssemblyCSharp.vmath.getCoreCorFromGame(point);
			// This writes to the field, not to the local variable named point.
			this.point.x = point.x;
			this.point.y = point.y;
			// The position is applied only if it lies on the table. Otherwise the ball stays where
			// it was last valid.
			if(OfflineVirUserAssemblyCSharp.vmath.checkintable(point0))
			setcueballpos(point);
		}
		//hide Rectangle and Hand
		if (firstmove == 3)
		{
			setInvisibleHand();
			setInvisibleRectangle();
			firstmove = 4;
		}
		//ban phat
		if(OfflineVirUserEightBallClientGamePlay.penalty){
			if(firstmove==5){
				setVisibleHand();
			}
			if(firstmove==6){
				setVisibleHand();
				Vector3 pointt = changeZposforball(OfflineVirUserAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition));
				point.x = pointt.x;
				point.y = pointt.y;
				if(OfflineVirUserAssemblyCSharp.vmath.checkingametable(pointt, OfflineVirUserClientMoveBall.Ball)){
					setcueballpos(pointt);
				}
				//di chuyển trong game
			}
			if(firstmove==7){
				setInvisibleHand();
				firstmove= 8;
			}
		}
	}
	public void setInvisibleHand(){
		hand.SetActive(false);
	}
	public void setInvisibleRectangle(){
		rectangle.SetActive(false);
	}
	//hien Hand va Health (hien vi tri tuong ung)
	public void setVisibleHand(){
		hand.SetActive(true);
		hand.transform.position = changeZposforhand(cueball.transform.position);
	}
	public void setVisibleRectangle(){
		rectangle.SetActive(true);
		rectangle.transform.position = new Vector3(1.25f, -8.0f, 0.0f);
	}
	//chuyen z thanh -1
	public Vector3 changeZposforhand(Vector3 vecin){
		return new Vector3(vecin.x, vecin.y+0.5f, -1.0f);
	}
	public Vector3 changeZposforball(Vector3 vecin){
		return new Vector3(vecin.x, vecin.y, 0.0f);
	}
	//xet vi tri cue ball
	public	void setcueballpos(Vector3 vecin){
		cueball.transform.position = vecin;
		cueballshadow.transform.position = vecin;
		OfflineVirUserEightBallClientGamePlay.cueballpos = vecin;
		//goi cai set pos tren gameplay
		OfflineVirUserEightBallClientGamePlay.setPosforCueBall();
	}

}
