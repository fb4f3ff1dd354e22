/*
 * Lets the shooting player drag the cue ball by hand and mirrors the opponent's drags on this
 * client. A press near the cue ball, and then a release, step the static firstmove state through
 * one of two cycles: a normal cycle (1 or 4, then 2, 3, 4) or a penalty cycle (5 or 8, then 6, 7,
 * 8). While firstmove is 2 or 6, Update moves the ball to the pointer. Dragged positions are
 * queued in listprocess and sent one per frame as UDP messages. Positions received through
 * doneMoveBall are interpolated into listmoveball and replayed one per frame while this side
 * cannot shoot. OnEnable must run before the static helpers, because it finds the scene objects
 * and allocates both lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


using AssemblyCSharp;
using UnityPluginForWindowsPhone;

public class EightBallMoveCueBall : MonoBehaviour, moveballListner {

	/// <summary>
	/// Parking position for the hand and rectangle while they are hidden.
	/// </summary>
	public Vector3 hidepos = new Vector3(10,10,10);
	/// <summary>
	/// Ball diameter in game units. A press must land within two diameters of the cue ball, and
	/// kiemtralongbong uses a tenth of this value.
	/// </summary>
	public const float DBALL = 0.6858f;

	public static GameObject cueball;
	public static GameObject cueballshadow;
	public static GameObject hand;
	public static GameObject rectangle;

	/// <summary>
	/// Outgoing drag positions, drained one per frame by Update through synMoveBall.
	/// </summary>
	public static ArrayList listprocess;
	/// <summary>
	/// Incoming positions from doneMoveBall, replayed one per frame while this side cannot shoot.
	/// The list is null between resetstaticvar and OnEnable.
	/// </summary>
	public static ArrayList listmoveball;
	Point2D pointmove;

	Point2D pointmoveball;
	/// <summary>
	/// Last received point, used as the start of the next interpolation. Update clears it once a
	/// shot is dealt or made, so the next drag starts from its own first point.
	/// </summary>
	Point2D oldpoint;
	Vector2 pointtosend = new Vector2();
	/// <summary>
	/// False while the Pot coroutine is waiting, which limits queued drag positions to one every
	/// half second.
	/// </summary>
	bool isSaveMove;

	public static short isrecvmoveballdata = 0;
	public int x, y;
	public static bool lastmoveball = false;

	/// <summary>
	/// Drag state. In 2 and 6 the ball follows the pointer. States 3 and 7 hide the hand for one
	/// frame, then settle at 4 and 8. Penalty states 5 to 8 only advance while
	/// EightBallClientGamePlay.penalty is set.
	/// </summary>
	public static int firstmove = 0;

	/// <summary>
	/// Runs on a press within 2*DBALL of the cue ball. It does nothing while the player cannot
	/// shoot or the stick is active, and it leaves firstmove unchanged from any state not listed
	/// here.
	/// </summary>
	public void mousedownaction()
	{
		if(EightBallClientGamePlay.isshootable == false || Stick.flag== true)
			return;
		lastmoveball = false;
		if (firstmove == 1) {
						firstmove = 2;
				}
				else
				if (firstmove == 4) {
						firstmove = 2;
				}

		if (EightBallClientGamePlay.penalty== true) {
				if (firstmove == 5) {
						firstmove = 6;
				}
				else
				if (firstmove == 8) {
						firstmove = 6;
				}
		}
	}

	/// <summary>
	/// On release, ends a drag by queuing the ball's current table position once more and placing
	/// the ball there. Both steps happen only if the table check accepts the position.
	/// </summary>
	public void mousedownup()
	{
		if(EightBallClientGamePlay.isshootable == false)
			return;

		if (firstmove == 2) {
						lastmoveball = true;
						firstmove = 3;
						myVec r = myProgram.balls.ball [0].r;
						Vector3 cuepos = vmath.getTableCorFromCore (r);
						pointtosend.x = cuepos.x;
						pointtosend.y = cuepos.y;
						if (vmath.checkintablelancuoi (r) == true) {
								listprocess.Add (new Point2D (pointtosend.x, pointtosend.y));
								setcueballpos (cuepos);
						}
				} else if (firstmove == 6) {
						lastmoveball = true;
						firstmove = 7;
						Vector3 cuepos = vmath.getTableCorFromCore(myProgram.balls.ball[0].r);
						pointtosend.x = cuepos.x;
						pointtosend.y = cuepos.y;
						if(vmath.checkingametable(cuepos,ClientMoveBall.Ball) == true)
						{
							listprocess.Add (new Point2D (pointtosend.x, pointtosend.y));
							setcueballpos (cuepos);
						}
				}
	}
	

	void OnEnable()
	{
		resetstaticvar ();
		cueball = GameObject.Find ("/Total/PelroDexObjectsForPlay/Balls/Ball0");
		cueballshadow = GameObject.Find ("/Total/PelroDexObjectsForPlay/RootBg/Camera/ballshadow/ballshadow0");
		hand = GameObject.Find ("/Total/PelroDexObjectsForPlay/MoveBall/Hand");
		rectangle = GameObject.Find ("/Total/PelroDexObjectsForPlay/MoveBall/Rectangle");
		// The rectangle is sized here, but setVisibleRectangle always places it at the fixed point
		// (1.25, -8, 0).
		rectangle.transform.localScale = new Vector3 (2.625f,2.625f,0);
		rectangle.GetComponent<Renderer>().enabled = false;
		hand.GetComponent<Renderer>().enabled = false;
		isSaveMove = true;
		isrecvmoveballdata = 0;
		lastmoveball = false;
		listprocess = new ArrayList();
		listmoveball = new ArrayList();
		ShareNetWork.session.itsMessenger.setMoveBallListener(this);
	}
	
	void reStart()
	{
		rectangle.GetComponent<Renderer>().enabled = false;
		hand.GetComponent<Renderer>().enabled = false;
		isSaveMove = true;
		isrecvmoveballdata = 0;
	}

	/// <summary>
	/// Clears listprocess but drops listmoveball entirely. Because of this, setInvisibleAll checks
	/// for null, and OnEnable must allocate a new list before Update runs.
	/// </summary>
	public static void resetstaticvar()
	{
		if(listprocess!= null)
			listprocess.Clear();
		listmoveball = null;
		isrecvmoveballdata = 0;
		firstmove = 0;
	}

	public static void setInvisibleAll()
	{
		rectangle.GetComponent<Renderer>().enabled = false;
		hand.GetComponent<Renderer>().enabled = false;
		if(listmoveball!=null)
		listmoveball.Clear();
		isrecvmoveballdata = 0;
	}

	/// <summary>
	/// Returns true when vecin, in core coordinates, lies closer than 0.06858 (DBALL over ten) to
	/// any ball from 1 to 15 that is still in game. Received points that would overlap a ball this
	/// way are dropped.
	/// </summary>
	public bool kiemtralongbong(myVec vecin)
	{
		for (int i=1; i<=15; i++) {
			if((myProgram.balls.ball[i].in_game==1) && ((vmath.vec_abs(vmath.vec_diff(vecin,myProgram.balls.ball[i].r)))<0.06858))
				return true;
		}
		return false;
	}
	

	void Update()
	{
		if(ClientMoveBall.shotdeal == true || ClientMoveBall.shoted == true)
			oldpoint = null;
		if(EightBallClientGamePlay.initflag == false)
			return;
		if(EightBallClientGamePlay.batmes == false)
				return;
		if(EightBallClientGamePlay.isnewshot == false)
				return;
		if((Stick.flag == true) || (HitPoint.sethitpoint!=0))
				return;
		// Opponent's turn: applies one received point per frame, showing the hand while points
		// remain and hiding it when the queue empties. Pending points are discarded once a shot is
		// dealt or made.
		if(EightBallClientGamePlay.isshootable == false)
		{
			if(listmoveball.Count>0)
			{
					if(ClientMoveBall.shotdeal == true|| ClientMoveBall.shoted == true)
					{
						listmoveball.Clear();
					}
					else
					{						
						pointmoveball = (listmoveball[0] as Point2D);
						if(kiemtralongbong(vmath.getCoreCorFromGame(pointmoveball.x, pointmoveball.y, 0)) == false)
						{
							setcueballposrecv(pointmoveball.x, pointmoveball.y, 0);
							setVisibleHand();
							isrecvmoveballdata++;
							listmoveball.RemoveAt(0);
						}
						else
						{
							listmoveball.RemoveAt(0);
						}
						
						if(listmoveball.Count == 0)
							setInvisibleHand ();
					}
			}
			return ;
		}
		
		if (listprocess.Count > 0) {
			
			pointmove = listprocess[0] as Point2D;
			synMoveBall(pointmove);
			
			listprocess.RemoveAt(0);
		}
		
		if (Input.GetMouseButtonDown (0))
		{
						Vector3 newcuepos = vmath.get3Dposfrom2D(Input.mousePosition);
						// Only a press within two ball diameters (1.3716 units) of the cue ball,
						// measured in x and y only, starts a drag.
						if(Math.Sqrt((newcuepos.x-cueball.transform.position.x)*(newcuepos.x-cueball.transform.position.x) +
			             (newcuepos.y-cueball.transform.position.y)*(newcuepos.y-cueball.transform.position.y)) <= 2*DBALL)
						{
							mousedownaction();
						}
						
		}

		if (Input.GetMouseButtonUp (0))
		{
			mousedownup();
		}

		if (firstmove == 1) {
			
			setVisibleHand();
			setVisibleRectangle();
			
		} else if (firstmove == 2 && EightBallTimeLine.timeRemaining>=8) {
			
			setVisibleHand();
			setVisibleRectangle();
			
			// The pointer's z is forced to 0. The ball is placed every frame the position is
			// inside the table, but the position is queued for sending only through Pot, at most
			// once per half second.
			Vector3 newcuepos = changeZposforball(vmath.get3Dposfrom2D(Input.mousePosition));
			myVec tmpveccor = vmath.getCoreCorFromGame(newcuepos.x,newcuepos.y,newcuepos.z);
			
			pointtosend.x = newcuepos.x;
			pointtosend.y = newcuepos.y;
			
			if(vmath.checkintable(tmpveccor) == true)
			{
				if(isSaveMove==true)
				{
					StartCoroutine(Pot());
				}
				setcueballpos(newcuepos);
			}
		}
		else if (firstmove == 3)
		{
						setInvisibleHand();
						setInvisibleRectangle();
						firstmove = 4;
		}


		// The penalty cycle mirrors the normal one, but it hides only the hand and checks
		// placement with checkingametable against ClientMoveBall.Ball.
		if (EightBallClientGamePlay.penalty == true) {
						if (firstmove == 5) {
								setVisibleHand ();
						} else if (firstmove == 6 && EightBallTimeLine.timeRemaining >= 8) {
								
								setVisibleHand ();

								Vector3 newcuepos = changeZposforball(vmath.get3Dposfrom2D (Input.mousePosition));
								pointtosend.x = newcuepos.x;
								pointtosend.y = newcuepos.y;
								if (vmath.checkingametable(newcuepos,ClientMoveBall.Ball) == true) {
										if (isSaveMove == true) {
												StartCoroutine (Pot ());
										}
										setcueballpos (newcuepos);
								}
						} else if (firstmove == 7) {
								setInvisibleHand ();
								firstmove = 8;
						}
		}
	}

	public void setInvisibleHand()
	{
		hand.transform.position = hidepos;
		hand.GetComponent<Renderer>().enabled = false;
	}

	public void setInvisibleRectangle()
	{
		rectangle.transform.position = hidepos;
		rectangle.GetComponent<Renderer>().enabled = false;
	}

	public void setVisibleHand()
	{
		hand.GetComponent<Renderer>().enabled = true;
		// The hand follows the cue ball, drawn 0.5 above it at z -1.
		hand.transform.position = changeZposforhand (cueball.transform.position);
	}
	
	public void setVisibleRectangle()
	{
		rectangle.GetComponent<Renderer>().enabled = true;
		rectangle.transform.position = new Vector3(1.25f,-8,0);
		
	}

	public Vector3 changeZposforhand(Vector3 vecin)
	{
		return new Vector3(vecin.x,vecin.y+0.5f,-1f);
	}

	public Vector3 changeZposforball(Vector3 vecin)
	{
		return new Vector3(vecin.x,vecin.y,0);
	}

	/// <summary>
	/// Moves the ball and its shadow together, and writes the three coordinates to
	/// EightBallClientGamePlay before calling setPosforCueBall.
	/// </summary>
	public void setcueballpos(Vector3 vecin)
	{
		cueball.transform.position = vecin;
		cueballshadow.transform.position = vecin;
		EightBallClientGamePlay.cueballposxindouble = vecin.x;
		EightBallClientGamePlay.cueballposyindouble = vecin.y;
		EightBallClientGamePlay.cueballposzindouble = vecin.z;
		EightBallClientGamePlay.setPosforCueBall();
		EightBallClientGamePlay.cueballpos = vecin;
	}

	public void setcueballposrecv(double cueballposxindouble,double cueballposyindouble,double cueballposzindouble)
	{
		// Same steps as setcueballpos, applied to received doubles that are narrowed to float for
		// the transforms.
		cueball.transform.position = new Vector3((float)cueballposxindouble,(float)cueballposyindouble,(float)cueballposzindouble);
		cueballshadow.transform.position = new Vector3((float)cueballposxindouble,(float)cueballposyindouble,(float)cueballposzindouble);
		EightBallClientGamePlay.cueballposxindouble = cueballposxindouble;
		EightBallClientGamePlay.cueballposyindouble = cueballposyindouble;
		EightBallClientGamePlay.cueballposzindouble = cueballposzindouble;
		EightBallClientGamePlay.setPosforCueBall();
		EightBallClientGamePlay.cueballpos = new Vector3((float)cueballposxindouble,(float)cueballposyindouble,(float)cueballposzindouble);
	}

	void synMoveBall(Point2D point)
	{
		// Holds the shared send lock while building and sending message type 4. The fields are:
		// user id, turn number, raw x and y, then x and y each shifted by 1.25 and divided by ten.
		// For example, x = 3.25 is sent as 0.2.
		lock(EightBallClientGamePlay.locksend)
		{
			Message message = new Message((byte)4);
			myIO.writeInt(ShareNetWork.player.userid, message);
			myIO.writeInt(EightBallClientGamePlay.turnnum,message);
			
			myIO.writeDouble(point.x, message);
			myIO.writeDouble(point.y, message);
			myIO.writeDouble((point.x-1.25)/10.0, message);
			myIO.writeDouble((point.y-1.25)/10.0, message);
			
			ShareNetWork.session.sendMessageUDP(message,0);
		}
	}

	/// <summary>
	/// Queues the current pointtosend immediately, then blocks further queuing for 0.5 seconds.
	/// </summary>
	IEnumerator Pot()
	{
		isSaveMove = false;
		listprocess.Add (new Point2D (pointtosend.x, pointtosend.y));
		yield return new WaitForSeconds(0.5f);
		isSaveMove = true;
	}

    /// <summary>
    /// Listener callback for a received position. With a previous point, it queues 20 evenly spaced
    /// steps ending at point; for example, from (0,0) to (2,1) the first step is (0.1,0.05) and the
    /// last is (2,1). Without a previous point, it queues point alone.
    /// </summary>
    public virtual void doneMoveBall(Point2D point)
    {
        if(oldpoint != null)
        {
            for (int i = 1; i <= 20; ++i)
            {
                Point2D np = new Point2D(oldpoint.x + i * (point.x - oldpoint.x) / 20.0, oldpoint.y + i * (point.y - oldpoint.y) / 20.0);
                listmoveball.Add(np);
            }
        }
        else
            listmoveball.Add(point);
        oldpoint = point;
    }
}
