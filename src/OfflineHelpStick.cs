/*
 * Drives the cue-stick power slider beside the table. The player drags the stick handle downward,
 * and the length of the drag sets the shot power; on release the shot parameters are stored in
 * static fields. Update then passes them to OfflineHelpClientClickManager.MoveBeforeHit. Once that
 * reports state 2, Update copies them into OfflineHelpClientMoveBall and sets stickshot.
 * xulycamera must run first, because it finds the scene objects and records the rest positions
 * that resetstick and the slide animation return to.
 */
using UnityEngine;
using System;

public class OfflineHelpStick : MonoBehaviour {

	public static GameObject bgcamera;
	public static GameObject stickcamera;
	public static GameObject StickMove;   
	public static GameObject StickBg; //gameobject cua bg chi phai sua
	public static GameObject StickBgShadow; // gameobject cua bg bong chi phai sua
	
	private const float MAX_POWER_1 = 0.8f;
	private const float MAX_POWER_2 = 0.85f;
	private const float MAX_POWER_3 = 0.9f;
	private const float MAX_POWER_4 = 0.95f;
	private const float MAX_POWER_5 = 1.0f;
	private const float MAX_POWER_6 = 1.05f;
	private const float MAX_POWER_7 = 1.1f;
	private const float MAX_POWER_8 = 1.15f;
	private const float MAX_POWER_9 = 1.2f;
	
	public static float power = 0.7f;   
	
	// vi tri ban dau
	public static float initstickx;
	public static float initsticky;
	public static float initstickz;
	
	// vi tri thay doi
	public static float ychange;
	public static float firstychange;
	public static float newsticky;//--duoc gan
	// vi tri cua bg
	public static float initstickbgx;
	public static float initstickbgy;
	public static float initstickbgz;
	
	public static float initstickshadowbgx;
	public static float initstickshadowbgy;
	public static float initstickshadowbgz;
	
	public static bool flag;//--- INIT
	//1 flag cho gậy đi xuống và lên
	public static bool stickshot;
	public static bool isrestart;
	public static float shootx;
	public static float shooty;
	public static float shootz;
	public static float shoothitx;
	public static float shoothity;
	public static float shootpower;
	public static float cuex;
	public static float cuey;
	public static float alphareceived;
	public static bool  isrecv;
	public static bool sticksend;
	public static bool ismovedown;
	public static bool ismoveup;
	public static bool isindown;
	public static bool isinup;
	public static float movestickx;
	public static float movestickbgx;
	public static float movestickbgshadowx;
	/// <summary>
	/// Bounds of the grab region, in the world coordinates returned by get3Dposfrom2D. A press
	/// counts only with y in [-10, -1] and x in [6.3, 8.3], and dragging outside that x range
	/// cancels. FIX_SIZE is the longest accepted pull, in world units.
	/// </summary>
	private const float MAX_LEFT_Y = -10f;
	private const float MAX_RIGHT_Y = -1f;
	private const float MAX_UP_X = 6.3f;
	private const float MAX_DOWN_X = 8.3f;
	private const float FIX_SIZE = 6f;

	public static Vector3 fixpos;
	public static Vector3 fixstickpos;

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Starts the stick camera's viewport at the screen x of a fixed table point. It then maps a
	/// fixed world point through the background camera to the screen and back through the stick
	/// camera, so StickMove lines up across both views. The positions recorded here are the rest
	/// positions used by every reset.
	/// </summary>
	public static void xulycamera(){
		bgcamera = GameObject.Find("/ForStick/BgCamera");
		stickcamera = GameObject.Find("/OnlyStick/StickCamera");
		StickMove = GameObject.Find ("/OnlyStick/StickMove");  
		StickBg = GameObject.Find ("/ForStick/StickBg");  
		StickBgShadow = GameObject.Find ("/ForStick/StickBgShadow");  
		fixpos = new Vector3(7.5f,-8.425f,-21f);
		fixstickpos = new Vector3(7.485f,-9.75f,-2.234619f);
		fixpos = bgcamera.GetComponent<Camera>().WorldToScreenPoint(fixpos);		
		stickcamera.GetComponent<Camera>().rect = new Rect(fixpos.x/Screen.width,0,1,1);			
		Vector3 dirbong = bgcamera.GetComponent<Camera>().WorldToScreenPoint(fixstickpos);
		Vector3 quangduong = stickcamera.GetComponent<Camera>().ScreenToWorldPoint(dirbong);
		StickMove.transform.position = quangduong;

		initstickx = StickMove.transform.position.x;
		initsticky = StickMove.transform.position.y;
		initstickz = StickMove.transform.position.z;
		
		initstickbgx = StickBg.transform.position.x;
		initstickbgy = StickBg.transform.position.y;
		initstickbgz = StickBg.transform.position.z;
		
		initstickshadowbgx = StickBgShadow.transform.position.x;
		initstickshadowbgy = StickBgShadow.transform.position.y;
		initstickshadowbgz = StickBgShadow.transform.position.z;
		
		resetstick();
	}

	public static void setrestart(){
		isrestart = true;
	}
	
	private void reStart(){
		resetstick();
	}
	
	/// <summary>
	/// Returns the slider, its background and its shadow to rest, restores shadow alpha 0.6, clears
	/// the drag and animation flags, and marks the stick as up.
	/// </summary>
	public static void resetstick()
	{
		StickMove.transform.position = new Vector3(initstickx, initsticky, initstickz);
		StickBg.transform.position = new Vector3(initstickbgx,initstickbgy,initstickbgz);
		StickBgShadow.transform.position = new Vector3(initstickshadowbgx,initstickshadowbgy,initstickshadowbgz);
		StickBgShadow.GetComponent<SpriteRenderer>().color = new Color(0.0f,0.0f,0.0f,0.6f);
		newsticky = initsticky;
		movestickx = initstickx;
		movestickbgx = initstickbgx;
		movestickbgshadowx = initstickshadowbgx;
		isrecv = false;
		sticksend = false;
		isrestart = false;
		ismovedown= false;
		ismoveup = false;
		isinup = true;
		isindown = false;
		flag = false;
		// Puts the cue stick 7.2 units from its pivot, opposite alphaforcuestick. Since sin(a+π) =
		// -sin a, x ends at pivot.x + 7.2 sin a and y at pivot.y - 7.2 cos a.
		if(OfflineHelpClientClickManager.cuestick != null){
			Vector3 objectpos = new Vector3(OfflineHelpClientClickManager.fixpointforcuestick.x - 7.2f *(float)Math.Sin(OfflineHelpClientClickManager.alphaforcuestick + OfflineHelpAssemblyCSharp.vmath.M_PI),
				OfflineHelpClientClickManager.fixpointforcuestick.y + 7.2f *(float)Math.Cos(OfflineHelpClientClickManager.alphaforcuestick + OfflineHelpAssemblyCSharp.vmath.M_PI),-1);
			OfflineHelpClientClickManager.cuestick.transform.position = objectpos;//x ngược nên trừ
		}
	}

	private void Update ()
	{
		if(isrestart) reStart();
		// Animation, stored-shot handling and input all pause while this flag is false.
		if(!OfflineHelpControl.isduocdanhbong8) return;//Neu ko phai tuan lượt
		
		// Slides the stick 0.5 units per frame; the frame that passes x 11 still moves it, then
		// marks it down.
		if(ismovedown){
			movestickx+=0.5f;
			movestickbgx+=0.5f;
			movestickbgshadowx+=0.5f;
			if(movestickx > 11f){
				ismovedown = false;
				isindown = true;
				isinup = false;
			}
			StickMove.transform.position = new Vector3(movestickx, initsticky, initstickz);
			StickBg.transform.position = new Vector3(movestickbgx,initstickbgy,initstickbgz);
			StickBgShadow.transform.position = new Vector3(movestickbgshadowx,initstickshadowbgy,initstickshadowbgz);			
		}
		// Slides back 0.5 units per frame and snaps exactly to rest once it reaches or passes
		// initstickx, returning so no input is read that frame.
		if(ismoveup){
			movestickx -= 0.5f;
			movestickbgx -= 0.5f;
			movestickbgshadowx -= 0.5f;
			if(movestickx <= initstickx){
				StickMove.transform.position = new Vector3(initstickx, initsticky, initstickz);
				StickBg.transform.position = new Vector3(initstickbgx,initstickbgy,initstickbgz);
				StickBgShadow.transform.position = new Vector3(initstickshadowbgx,initstickshadowbgy,initstickshadowbgz);
				ismoveup = false;
				isindown = false;
				isinup = true;
				return;
			}else{
				StickMove.transform.position = new Vector3(movestickx, initsticky, initstickz);
				StickBg.transform.position = new Vector3(movestickbgx,initstickbgy,initstickbgz);
				StickBgShadow.transform.position = new Vector3(movestickbgshadowx,initstickshadowbgy,initstickshadowbgz);	
			}
		}

		// A stored shot is handled in two steps. When ismovebeforehit is 0, MoveBeforeHit starts
		// with the shot angle. When it reports 2, the parameters are copied and stickshot is
		// raised; isrecv is cleared only then.
		if(isrecv && OfflineHelpClientClickManager.ismovebeforehit == 0){			
			OfflineHelpClientClickManager.MoveBeforeHit(alphareceived);
		}
		if(isrecv && OfflineHelpClientClickManager.ismovebeforehit == 2){
			OfflineHelpClientClickManager.ismovebeforehit = 0;
			power = shootpower;					
			OfflineHelpClientMoveBall.dx = shootx;			
			OfflineHelpClientMoveBall.dy = shooty;			
			OfflineHelpClientMoveBall.dz = shootz;			
			OfflineHelpClientMoveBall.pw = power;			
			OfflineHelpClientMoveBall.hitx = shoothitx;			
			OfflineHelpClientMoveBall.hity = shoothity;			
			OfflineHelpClientMoveBall.cuex = cuex;			
			OfflineHelpClientMoveBall.cuey = cuey;			
			stickshot = true;
			sticksend = false;
			isrecv = false;
		}

		// Dragging needs isnewshot; Shoot clears it through setparabeforeshot, so one release
		// gives one shot.
		if(!OfflineHelpEightBallClientGamePlay.isnewshot) return;
	
		//kéo thả gậy
		if (Input.GetMouseButtonDown (0) && !flag)
		{	
			Vector3 abcd = OfflineHelpAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
			ychange = abcd.y;
			float posx = abcd.x;						
			if (ychange >= MAX_LEFT_Y && ychange <= MAX_RIGHT_Y && posx <= MAX_DOWN_X && posx >= MAX_UP_X) 
			{
				firstychange = ychange;
				flag = true;//chỉ khi nào chạm vào gậy
			}
		}//chỉ được kéo gậy thả gậy xuống dưới bàn, không cho phép thả điểm chiến lược trong bàn
		if (Input.GetMouseButton(0) && flag) 
		{
			
			Vector3 dirbong = OfflineHelpAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
			if(dirbong.x < MAX_UP_X || dirbong.x > MAX_DOWN_X){
				resetstick();
				return;
			}
			// Accepts only downward pulls of at most FIX_SIZE below the press point. Other moves
			// are ignored, and ychange keeps the last accepted value.
			if(firstychange - dirbong.y <= FIX_SIZE && dirbong.y <= firstychange)
			{
				newsticky = newsticky + dirbong.y - ychange;								
				StickMove.transform.position = new Vector3(initstickx, newsticky, dirbong.z);
									
				ychange = dirbong.y;
				
				// tempvar is the pull as a fraction of FIX_SIZE. For example, a 3-unit pull gives
				// 0.5, a shadow alpha of 0.1 and a cue-stick radius of 8.7 instead of 7.2. Past
				// 0.6 the alpha is left as it was.
				float tempvar =Math.Abs((newsticky - initsticky)/ FIX_SIZE);
				if(0.6f-tempvar >= 0){
					StickBgShadow.GetComponent<SpriteRenderer>().color = new Color(0.0f, 0.0f, 0.0f, 0.6f-tempvar);
				}
				
				float radius = tempvar* 3 + 7.2f;
				
				Vector3 objectpos = new Vector3(OfflineHelpClientClickManager.fixpointforcuestick.x - radius *(float)Math.Sin(OfflineHelpClientClickManager.alphaforcuestick + OfflineHelpAssemblyCSharp.vmath.M_PI),
					OfflineHelpClientClickManager.fixpointforcuestick.y + radius *(float)Math.Cos(OfflineHelpClientClickManager.alphaforcuestick + OfflineHelpAssemblyCSharp.vmath.M_PI),-1);
				
				OfflineHelpClientClickManager.cuestick.transform.position = objectpos;
			}			
		}
			
		if(Input.GetMouseButtonUp(0) && flag)
		{		
			StickMove.transform.position = new Vector3(initstickx,initsticky,initstickz);
			StickBgShadow.GetComponent<SpriteRenderer>().color = new Color(0.0f, 0.0f, 0.0f, 0.6f);
			newsticky = initsticky;
			// A pull of 0.7 units or less counts as no shot.
			if(firstychange-ychange <= 0.7f){
				resetstick();
				return;
			}
			float tempping = MAX_POWER_1;
			// Power rises linearly from 0 at 0.7 units of pull to 0.8 at the full 6 units. For
			// example, a 3.35-unit pull gives (2.65/5.3)*0.8 = 0.4. Below about 0.77 units the
			// result is 0.01 or less and the shot is dropped.
			power = ((System.Math.Abs(ychange-firstychange) - 0.7f)/5.3f) * tempping;
			if(power <= 0.01f){
				resetstick();
				return;
			}
			if(power > tempping) power = tempping;
			
			// The dirShot direction is sent with x and y negated, with zero hit offsets, and with
			// the current cue-ball position and aim angle.
			Vector3 abcd1 = OfflineHelpAssemblyCSharp.vmath.dirShot();

				Shoot(-abcd1.x, -abcd1.y, abcd1.z, 0.0f, 0.0f, power, OfflineHelpEightBallClientGamePlay.cueballpos.x, OfflineHelpEightBallClientGamePlay.cueballpos.y, OfflineHelpClientClickManager.alpha);
				flag = false;
		}
	}
	
	/// <summary>
	/// Both only raise a flag; Update performs the slide, and only while isduocdanhbong8 holds.
	/// </summary>
	public static void movedownstick(){		
		ismovedown=true;
	}
	
	public static void moveupstick(){		
		ismoveup=true;
	}
	
	/// <summary>
	/// Refuses the shot and resets the stick unless a new shot is allowed, a drag is active and the
	/// game is not finished. Otherwise it marks the shot sent, clears the shot permission, starts
	/// the stick down if it is up, and stores the parameters.
	/// </summary>
	private void Shoot(float dirx, float diry, float dirz, float hitx, float hity, float shotpower, float cueposx, float cueposy, float alpha){	
		if(!OfflineHelpEightBallClientGamePlay.isnewshot || !flag || OfflineHelpEightBallClientGamePlay.isfinished){
			resetstick();	
			return;
		}
		
		sticksend = true;
		OfflineHelpEightBallClientGamePlay.setparabeforeshot(); // vì đề phòng cho lần shoot
		if(isinup || ismoveup){
			
			ismoveup = false;
			movedownstick();
		}
		mastershootball(dirx, diry, dirz, hitx, hity, shotpower, cueposx, cueposy, alpha);
	}

	/// <summary>
	/// Only stores the shot and raises isrecv; nothing moves until Update runs the two-step
	/// handoff, so a second call before then overwrites the first.
	/// </summary>
	public static void mastershootball(float dirx, float diry, float dirz, float hitx, float hity, float shotpower, float cueposx, float cueposy, float alpha){		
				shootx = dirx;				
				shooty = diry;				
				shootz = dirz;				
				shoothitx = hitx;				
				shoothity = hity;				
				shootpower = shotpower;				
				cuex = cueposx;				
				cuey = cueposy;		
		alphareceived = alpha;
				isrecv = true;
	}
}
