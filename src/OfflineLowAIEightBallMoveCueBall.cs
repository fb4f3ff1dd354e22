/*
 * Lets the mouse drag the cue ball while player2 is not set, driven by the shared firstmove state
 * code. A press within two ball diameters of the cue ball advances the state in mousedownaction, a
 * release advances it in mousedownup, and Update moves the ball with the pointer and shows or
 * hides the hand and rectangle markers for each state. States 1 to 4 form one placement cycle
 * checked by vmath.checkintable. States 5 to 8 form a second cycle that runs only while penalty is
 * set and is checked by vmath.checkingametable against the ball list.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
using OfflineLowAIAssemblyCSharp;

public class OfflineLowAIEightBallMoveCueBall : MonoBehaviour {

	public Vector3 hidepos = new Vector3(10f,10f,10f); //hide
	/// <summary>
	/// Ball diameter in world units; a press counts as on the cue ball when it lands within 2 *
	/// DBALL of the ball's centre.
	/// </summary>
	public const float DBALL = 0.6858f;

    Vector2 point = new Vector2();
	public static GameObject cueball; 
    public static GameObject cueballshadow;
	public static GameObject hand;
	public static GameObject rectangle;

    Point2D pointmove;
    Point2D pointmoveball;

	private bool isSaveMove = false;

    public static bool isrecv = false;
    public static bool isrestart = false;
    /// <summary>
    /// Drag state: 1 shows the markers, 2 drags, 3 hides them and 4 means placed; 5 to 8 repeat
    /// this under a penalty. This class never sets 1 or 5 itself.
    /// </summary>
    public static int firstmove = 0; 
	
	
	/// <summary>
	/// Does nothing while the stick flag or player2 is set. Both 1 and 4 enter dragging state 2, so
	/// a placed ball can be picked up again; under a penalty, 5 and 8 enter 6 the same way.
	/// </summary>
	public void mousedownaction()
	{
		if (OfflineLowAIStick.flag)
        {
            return;
        }

        if (OfflineLowAIEightBallClientGamePlay.player2)
        {
            return;
        }

        if (OfflineLowAIEightBallMoveCueBall.firstmove == 1)
        {
			OfflineLowAIEightBallMoveCueBall.firstmove = 2;
        }
		else if (OfflineLowAIEightBallMoveCueBall.firstmove == 4)
		{
			OfflineLowAIEightBallMoveCueBall.firstmove = 2;
		}

        if (OfflineLowAIEightBallClientGamePlay.penalty)
        {
            if (OfflineLowAIEightBallMoveCueBall.firstmove == 5)
            {
				OfflineLowAIEightBallMoveCueBall.firstmove = 6;
            }
			else if (OfflineLowAIEightBallMoveCueBall.firstmove == 8)
			{
				OfflineLowAIEightBallMoveCueBall.firstmove = 6;
			}
        }
	}
	
	/// <summary>
	/// A release ends a drag: 2 becomes 3 and 6 becomes 7, which Update then turns into 4 and 8.
	/// Unlike a press, a release counts wherever the pointer is.
	/// </summary>
	public void mousedownup() 
	{
        if (OfflineLowAIEightBallClientGamePlay.player2)
        {
            return;
        }

        if (OfflineLowAIEightBallMoveCueBall.firstmove == 2)
        {
			OfflineLowAIEightBallMoveCueBall.firstmove = 3;
        }
        else if (OfflineLowAIEightBallMoveCueBall.firstmove == 6)
        {
			OfflineLowAIEightBallMoveCueBall.firstmove = 7;
        }
	}

	// Use this for initialization
	void Start () 
	{
		cueball = GameObject.Find("/Total/PelroDexObjectsForPlay/Balls/Ball0");
        cueballshadow = GameObject.Find("/Total/PelroDexObjectsForPlay/RootBg/Camera/ballshadow/ballshadow0");
		hand = GameObject.Find("Hand");
		rectangle = GameObject.Find("Rectangle");
		rectangle.transform.localScale = new Vector3(2.625f, 2.625f, 0f);
		rectangle.SetActive(false);
        hand.SetActive(false);

        OfflineLowAIEightBallMoveCueBall.isrestart = false;
	}

    public static void setrestart()
    {
        OfflineLowAIEightBallMoveCueBall.isrestart = true;
    }

    private void reStart()
    {
        rectangle.SetActive(false);
        hand.SetActive(false);
        OfflineLowAIEightBallMoveCueBall.isrestart = false;
    }

    public static void resetstaticvar()
    {
        OfflineLowAIEightBallMoveCueBall.isrecv = false;
        OfflineLowAIEightBallMoveCueBall.firstmove = 0;
    }

	public static void setInvisibleAll()
	{
		OfflineLowAIEightBallMoveCueBall.rectangle.SetActive(false);
		OfflineLowAIEightBallMoveCueBall.hand.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
        // A pending restart is applied before the guards below, so it takes effect even when no
        // shot is being set up.
        if (OfflineLowAIEightBallMoveCueBall.isrestart)
        {
            reStart();
        }

        if (!OfflineLowAIEightBallClientGamePlay.isnewshot)
        {
            return;
        }

        if (OfflineLowAIStick.flag || OfflineLowAIHitPoint.sethitpoint != 0)
        {
            return;
        }

        if (OfflineLowAIEightBallClientGamePlay.player2)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
			Vector3 vebegin = vmath.get3Dposfrom2D(Input.mousePosition);

            // Planar distance from the pointer to the cue ball. Example: with DBALL = 0.6858, a
            // press up to 1.3716 units away starts the drag.
            if (System.Math.Sqrt((vebegin.x - cueball.transform.position.x) * (vebegin.x - cueball.transform.position.x) + (vebegin.y - cueball.transform.position.y) * (vebegin.y - cueball.transform.position.y)) <= 2 * DBALL)
            {
                this.mousedownaction();
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
			this.mousedownup();
        }

        if (OfflineLowAIEightBallMoveCueBall.firstmove == 1)
        {
            setVisibleHand();
            setVisibleRectangle();
        }

        if (OfflineLowAIEightBallMoveCueBall.firstmove == 2)
        {
            setVisibleHand();
			setVisibleRectangle();
			// Z is forced to 0 to keep the ball on the table plane; the ball moves only where
			// vmath.checkintable accepts the converted point and otherwise stays where it was.
			Vector3 ecueballfirstmove = this.changeZposforball(vmath.get3Dposfrom2D(Input.mousePosition));

			myVec point2D = vmath.getCoreCorFromGame(ecueballfirstmove);
			point.x = ecueballfirstmove.x;
			point.y = ecueballfirstmove.y;
			if (vmath.checkintable(point2D))
			{
				this.setcueballpos(ecueballfirstmove);
			}
        }

        if (OfflineLowAIEightBallMoveCueBall.firstmove == 3)
        {
            setInvisibleHand();
            setInvisibleRectangle();
            // The markers are hidden once and the state moves to 4, so this block does not run
            // again.
            OfflineLowAIEightBallMoveCueBall.firstmove = 4;
        }

        if (OfflineLowAIEightBallClientGamePlay.penalty)
        {
            if (OfflineLowAIEightBallMoveCueBall.firstmove == 5)
            {
                setVisibleHand();
            }

            // The penalty drag shows only the hand, and it tests the new place against the other
            // balls rather than the table alone.
            if (OfflineLowAIEightBallMoveCueBall.firstmove == 6)
            {
                setVisibleHand();
				Vector3 ecueballfirstmove = this.changeZposforball(vmath.get3Dposfrom2D(Input.mousePosition));
				point.x = ecueballfirstmove.x;
				point.y = ecueballfirstmove.y;
				if (vmath.checkingametable(ecueballfirstmove, OfflineLowAIClientMoveBall.Ball))
				{
					this.setcueballpos(ecueballfirstmove);
				} 
            }

            if (OfflineLowAIEightBallMoveCueBall.firstmove == 7)
            {
                setInvisibleHand();
				OfflineLowAIEightBallMoveCueBall.firstmove = 8;
            }
        }

	}

	public void setInvisibleHand()
	{
        hand.SetActive(false);
	}

	public void setInvisibleRectangle()
	{
        rectangle.SetActive(false);
	}

	public void setVisibleHand()
	{
        hand.SetActive(true);
        hand.transform.position = this.changeZposforhand(cueball.transform.position);
	}
	
	public void setVisibleRectangle()
	{
        rectangle.SetActive(true); 
        rectangle.transform.position = new Vector3(1.25f,-8,0);
	}

	/// <summary>
	/// Puts the hand half a unit above the ball in y and at z = -1, in front of the table plane.
	/// </summary>
	public Vector3 changeZposforhand(Vector3 vecin)
	{
		return new Vector3(vecin.x, vecin.y + 0.5f, -1);
	}

    public Vector3 changeZposforball(Vector3 vecin)
    {
        return new Vector3(vecin.x, vecin.y, 0);
    }

    /// <summary>
    /// The ball, its shadow and the shared cueballpos move together, and setPosforCueBall is called
    /// only after cueballpos holds the new place.
    /// </summary>
    public void setcueballpos(Vector3 vecin)
    {
        cueball.transform.position = vecin;
        cueballshadow.transform.position = vecin;
        OfflineLowAIEightBallClientGamePlay.cueballpos = vecin;

        OfflineLowAIEightBallClientGamePlay.setPosforCueBall();
    }
}
