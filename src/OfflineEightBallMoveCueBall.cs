/*
 * Lets the player drag the cue ball to a new spot before a shot. A press within twice DBALL of the
 * cue ball advances the shared firstmove state, and Update then shows a hand over the ball, moves
 * the ball, its shadow and the gameplay's stored cue-ball position with the pointer, and hides the
 * hand on release. Normal placement uses states 1-4 and keeps the ball where vmath.checkintable
 * accepts it; penalty placement uses states 5-8 and vmath.checkingametable with
 * OfflineClientMoveBall.Ball. Nothing runs while the stick flag is set or a hit point is being
 * chosen.
 */
using System;
using UnityEngine;
using UnityPluginForWindowsPhone;

public class OfflineEightBallMoveCueBall : MonoBehaviour
{
    public static GameObject cueball;
    public static GameObject cueballshadow;
    public static GameObject hand;
    public static GameObject rectangle;
    public const float DBALL = 0.6858f;
    private Vector2 point;
    private Point2D pointmove;
    private Point2D pointmoveball;
    private bool isSaveMove;
    /// <summary>
    /// Placement state shared by all instances: 1 shows the hand and rectangle, 2 drags, 3 has just
    /// been released, and 4 is placed but can be grabbed again; 5-8 follow the same steps under
    /// penalty. Nothing in this class sets it to 1 or 5.
    /// </summary>
    public static int firstmove = 0;
    public static bool isrecv;
    public static bool isrestart;
    public Vector3 hidepos = new Vector3(10f, 10f, 10f);

    public OfflineEightBallMoveCueBall()
    {
        point = default(Vector2);
    }

    public void mousedownaction()
    {
        if (OfflineStick.flag)
        {
            return;
        }
        // A new press after placement, in state 4, resumes dragging at state 2 without going back
        // through 1.
        if (OfflineEightBallMoveCueBall.firstmove == 1)
        {
            OfflineEightBallMoveCueBall.firstmove = 2;
        }
        else
        {
            if (OfflineEightBallMoveCueBall.firstmove == 4)
            {
                OfflineEightBallMoveCueBall.firstmove = 2;
            }
        }
        // Under penalty, states 5 and 8 both move to 6 on a press. These checks run after the
        // normal ones, so a press in state 1 or 4 still advances to 2 during a penalty.
        if (OfflineEightBallClientGamePlay.penalty)
        {
            if (OfflineEightBallMoveCueBall.firstmove == 5)
            {
                OfflineEightBallMoveCueBall.firstmove = 6;
            }
            else
            {
                if (OfflineEightBallMoveCueBall.firstmove == 8)
                {
                    OfflineEightBallMoveCueBall.firstmove = 6;
                }
            }
        }
    }

    /// <summary>
    /// Any release advances 2 to 3 and 6 to 7, wherever the pointer is; Update then hides the hand.
    /// </summary>
    public void mousedownup()
    {
        if (OfflineEightBallMoveCueBall.firstmove == 2)
        {
            OfflineEightBallMoveCueBall.firstmove = 3;
        }
        else
        {
            if (OfflineEightBallMoveCueBall.firstmove == 6)
            {
                OfflineEightBallMoveCueBall.firstmove = 7;
            }
        }
    }

    private void Start()
    {
        // The found objects are kept in static fields so static methods such as setInvisibleAll
        // can reach them; they must be found before Update or setInvisibleAll runs.
        OfflineEightBallMoveCueBall.cueball = GameObject.Find("/Total/PelroDexObjectsForPlay/Balls/Ball0");
        OfflineEightBallMoveCueBall.cueballshadow = GameObject.Find("/Total/PelroDexObjectsForPlay/RootBg/Camera/ballshadow/ballshadow0");
        OfflineEightBallMoveCueBall.hand = GameObject.Find("Hand");
        OfflineEightBallMoveCueBall.rectangle = GameObject.Find("Rectangle");
        OfflineEightBallMoveCueBall.rectangle.transform.localScale = new Vector3(2.625f, 2.625f, 0f);
        OfflineEightBallMoveCueBall.rectangle.SetActive(false);
        OfflineEightBallMoveCueBall.hand.SetActive(false);
        OfflineEightBallMoveCueBall.isrestart = false;
    }

    /// <summary>
    /// Only raises a flag; the hiding done in reStart happens on this component's next Update.
    /// </summary>
    public static void setrestart()
    {
        OfflineEightBallMoveCueBall.isrestart = true;
    }

    private void reStart()
    {
        OfflineEightBallMoveCueBall.rectangle.SetActive(false);
        OfflineEightBallMoveCueBall.hand.SetActive(false);
        OfflineEightBallMoveCueBall.isrestart = false;
    }

    public static void resetstaticvar()
    {
        OfflineEightBallMoveCueBall.isrecv = false;
        OfflineEightBallMoveCueBall.firstmove = 0;
    }

    public static void setInvisibleAll()
    {
        OfflineEightBallMoveCueBall.rectangle.SetActive(false);
        OfflineEightBallMoveCueBall.hand.SetActive(false);
    }

    private void Update()
    {
        if (OfflineEightBallMoveCueBall.isrestart == true)
        {
            reStart();
        }
        if (!OfflineEightBallClientGamePlay.isnewshot)
        {
            return;
        }
        if (OfflineStick.flag || OfflineHitPoint.sethitpoint != 0)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 mousepos = OfflineAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
            // Accepts only presses within 1.3716 units of the cue ball's centre on the x-y plane,
            // which is twice DBALL (2 × 0.6858).
            if (System.Math.Sqrt((double) ((mousepos.x - OfflineEightBallMoveCueBall.cueball.transform.position.x) * (mousepos.x - OfflineEightBallMoveCueBall.cueball.transform.position.x) + (mousepos.y - OfflineEightBallMoveCueBall.cueball.transform.position.y) * (mousepos.y - OfflineEightBallMoveCueBall.cueball.transform.position.y))) <= 1.3716000318527222)
            {
                mousedownaction();
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            mousedownup();
        }
        if (OfflineEightBallMoveCueBall.firstmove == 1)
        {
            this.setVisibleHand();
            this.setVisibleRectangle();
        }
        if (OfflineEightBallMoveCueBall.firstmove == 2)
        {
            this.setVisibleHand();
            this.setVisibleRectangle();
            // Flattens the pointer to z 0 and moves the ball only while vmath.checkintable accepts
            // the converted point; otherwise the ball stays at its last accepted spot.
            Vector3 vector = this.changeZposforball(OfflineAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition));
            OfflineAssemblyCSharp.myVec myVec = OfflineAssemblyCSharp.vmath.getCoreCorFromGame(vector);
            this.point.x = vector.x;
            this.point.y = vector.y;
            if (OfflineAssemblyCSharp.vmath.checkintable(myVec))
            {
                this.setcueballpos(vector);
            }
        }
        if (OfflineEightBallMoveCueBall.firstmove == 3)
        {
            this.setInvisibleHand();
            this.setInvisibleRectangle();
            // Moving to 4 stops the ball from following the pointer; a new press on the ball sends
            // it back to 2.
            OfflineEightBallMoveCueBall.firstmove = 4;
        }
        if (OfflineEightBallClientGamePlay.penalty)
        {
            if (OfflineEightBallMoveCueBall.firstmove == 5)
            {
                this.setVisibleHand();
            }
            if (OfflineEightBallMoveCueBall.firstmove == 6)
            {
                this.setVisibleHand();
                Vector3 vector2 = this.changeZposforball(OfflineAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition));
                this.point.x = vector2.x;
                this.point.y = vector2.y;
                // Penalty placement tests the spot with checkingametable and
                // OfflineClientMoveBall.Ball instead of checkintable; a rejected spot leaves the
                // ball where it was.
                if (OfflineAssemblyCSharp.vmath.checkingametable(vector2, OfflineClientMoveBall.Ball))
                {
                    this.setcueballpos(vector2);
                }
            }
            if (OfflineEightBallMoveCueBall.firstmove == 7)
            {
                this.setInvisibleHand();
                OfflineEightBallMoveCueBall.firstmove = 8;
            }
        }
    }

    public void setInvisibleHand()
    {
        OfflineEightBallMoveCueBall.hand.SetActive(false);
    }

    public void setInvisibleRectangle()
    {
        OfflineEightBallMoveCueBall.rectangle.SetActive(false);
    }

    public void setVisibleHand()
    {
        OfflineEightBallMoveCueBall.hand.SetActive(true);
        // The hand sits 0.5 above the cue ball at z -1 and is placed again on each frame it is
        // shown.
        OfflineEightBallMoveCueBall.hand.transform.position = this.changeZposforhand(OfflineEightBallMoveCueBall.cueball.transform.position);
    }

    public void setVisibleRectangle()
    {
        OfflineEightBallMoveCueBall.rectangle.SetActive(true);
        OfflineEightBallMoveCueBall.rectangle.transform.position = new Vector3(1.25f, -8f, 0f);
    }

    public Vector3 changeZposforhand(Vector3 vecin)
    {
        return new Vector3(vecin.x, vecin.y + 0.5f, -1f);
    }

    public Vector3 changeZposforball(Vector3 vecin)
    {
        return new Vector3(vecin.x, vecin.y, 0f);
    }

    /// <summary>
    /// Moves the ball and its shadow together, then copies the spot into
    /// OfflineEightBallClientGamePlay.cueballpos before calling setPosforCueBall, so the gameplay
    /// uses the same position.
    /// </summary>
    public void setcueballpos(Vector3 vecin)
    {
        OfflineEightBallMoveCueBall.cueball.transform.position = vecin;
        OfflineEightBallMoveCueBall.cueballshadow.transform.position = vecin;
        OfflineEightBallClientGamePlay.cueballpos = vecin;
        OfflineEightBallClientGamePlay.setPosforCueBall();
    }
}
