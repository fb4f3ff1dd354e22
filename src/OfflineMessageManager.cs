/*
 * Shows which balls have been potted on a small menu. Six slot objects mark display positions, and
 * fourteen ball icons (ids 1–7 and 9–15; there is no icon for 8) can be shown and moved into a
 * slot. Start captures each slot's position, then hides every slot and icon. Callers then use
 * setVisible, setBallMenuVisible and setBallPos to place an icon in slot 1–6. A restart is
 * requested through the static setrestart and carried out on the next Update, which hides
 * everything again while keeping the captured positions.
 */
using UnityEngine;
using UnityEngine.UI;


public class OfflineMessageManager : MonoBehaviour 
{
    public GameObject ballmenumes1;
    public GameObject ballmenumes2;
    public GameObject ballmenumes3;
    public GameObject ballmenumes4;
    public GameObject ballmenumes5;
    public GameObject ballmenumes6;

    public GameObject ballmes1;
    public GameObject ballmes2;
    public GameObject ballmes3;
    public GameObject ballmes4;
    public GameObject ballmes5;
    public GameObject ballmes6;
    public GameObject ballmes7;
    public GameObject ballmes9;
    public GameObject ballmes10;
    public GameObject ballmes11;
    public GameObject ballmes12;
    public GameObject ballmes13;
    public GameObject ballmes14;
    public GameObject ballmes15;

    public Vector3 hidepos = new Vector3(10f,10f,10f);
    public Vector3 posvec1;
    public Vector3 posvec2;
    public Vector3 posvec3;
    public Vector3 posvec4;
    public Vector3 posvec5;
    public Vector3 posvec6;

    /// <summary>
    /// Filled by setoldball with the caller's array reference, so later changes the caller makes to
    /// that array are seen here.
    /// </summary>
    public int[] pottedball;
    public int maxpottedball;
    /// <summary>
    /// Static so setrestart can request a reset without an instance; Update clears it after acting
    /// on it.
    /// </summary>
    public static bool isrestart;

    // Use this for initialization
    void Start ()
    {
        // Slot positions are read from the scene here and overwrite any posvec1–posvec6 values set
        // in the inspector, so setPos places icons at the slots only after Start has run.
        posvec1 = ballmenumes1.transform.position;
        posvec2 = ballmenumes2.transform.position;
        posvec3 = ballmenumes3.transform.position;
        posvec4 = ballmenumes4.transform.position;
        posvec5 = ballmenumes5.transform.position;
        posvec6 = ballmenumes6.transform.position;

        // Slots are numbered 1 to 6, hence i + 1.
        for (int i = 0; i < 6; i++)
        {
            setBallMenuInvisible(i + 1);
        }

        // Ball ids run 1 to 15; 8 is skipped because there is no icon for it, and setInvisible
        // would ignore it anyway.
        for (int i = 1; i < 16; i++)
        {
            if (i != 8)
            {
                setInvisible(i);
            }
        }
        
        // Clearing here also discards a restart requested before Start ran, since the hiding above
        // has just done the same work.
        isrestart = false;
    }

    public static void setrestart()
    {
        isrestart = true;
    }

    /// <summary>
    /// Repeats Start's hiding but not the position capture, so slots keep the positions recorded at
    /// startup. Icons already moved by setBallPos stay where they were, only hidden.
    /// </summary>
    void reStart()
    {
        for (int i = 0; i < 6; i++)
        {
            setBallMenuInvisible(i + 1);
        }

        for (int i = 1; i < 16; i++)
        {
            if (i != 8)
            {
                setInvisible(i);
            }
        }

        isrestart = false;
    }

    // Update is called once per frame
    void Update () 
    {
        // A request is served at most one frame late, and reStart clears the flag so it runs once
        // per request.
        if (isrestart)
        {
            reStart();
        }
	}
    
    /// <summary>
    /// Stores the potted-ball list and its count as given, with no check on length or contents.
    /// </summary>
    public void setoldball(int[] ob, int mpb)
    {
        pottedball = ob;
        maxpottedball = mpb;
    }

    /// <summary>
    /// Moves the given object to the position captured for slot i; for i outside 1–6 the object is
    /// left where it is.
    /// </summary>
    public void setPos(GameObject ball, int i)
    {
        if (i == 1)
        {
            ball.transform.position = posvec1;
        }
        if (i == 2)
        {
            ball.transform.position = posvec2;
        }
        if (i == 3)
        {
            ball.transform.position = posvec3;
        }
        if (i == 4)
        {
            ball.transform.position = posvec4;
        }
        if (i == 5)
        {
            ball.transform.position = posvec5;
        }
        if (i == 6)
        {
            ball.transform.position = posvec6;
        }
    }

    /// <summary>
    /// Places the icon for ballid into slot i by way of setPos. ballid 8, or any id outside 1–15,
    /// matches no branch and does nothing. Example: setBallPos(12, 3) moves ballmes12 to posvec3.
    /// </summary>
    public void setBallPos(int ballid, int i)
    {
        if (ballid == 1)
        {
            setPos(ballmes1, i);
        }
        if (ballid == 2)
        {
            setPos(ballmes2, i);
        }
        if (ballid == 3)
        {
            setPos(ballmes3, i);
        }
        if (ballid == 4)
        {
            setPos(ballmes4, i);
        }
        if (ballid == 5)
        {
            setPos(ballmes5, i);
        }
        if (ballid == 6)
        {
            setPos(ballmes6, i);
        }
        if (ballid == 7)
        {
            setPos(ballmes7, i);
        }
        if (ballid == 9)
        {
            setPos(ballmes9, i);
        }
        if (ballid == 10)
        {
            setPos(ballmes10, i);
        }
        if (ballid == 11)
        {
            setPos(ballmes11, i);
        }
        if (ballid == 12)
        {
            setPos(ballmes12, i);
        }
        if (ballid == 13)
        {
            setPos(ballmes13, i);
        }
        if (ballid == 14)
        {
            setPos(ballmes14, i);
        }
        if (ballid == 15)
        {
            setPos(ballmes15, i);
        }
    }

    /// <summary>
    /// Shows slot i (1–6); other values are ignored. setBallMenuInvisible below uses the same
    /// mapping with false.
    /// </summary>
    public void setBallMenuVisible(int i)
    {
        if (i == 1)
        {
            ballmenumes1.SetActive(true);
        }
        if (i == 2)
        {
            ballmenumes2.SetActive(true);
        }
        if (i == 3)
        {
            ballmenumes3.SetActive(true);
        }
        if (i == 4)
        {
            ballmenumes4.SetActive(true);
        }
        if (i == 5)
        {
            ballmenumes5.SetActive(true);
        }
        if (i == 6)
        {
            ballmenumes6.SetActive(true);
        }
    }

    public void setBallMenuInvisible(int i)
    {
        if (i == 1)
        {
            ballmenumes1.SetActive(false);
        }
        if (i == 2)
        {
            ballmenumes2.SetActive(false);
        }
        if (i == 3)
        {
            ballmenumes3.SetActive(false);
        }
        if (i == 4)
        {
            ballmenumes4.SetActive(false);
        }
        if (i == 5)
        {
            ballmenumes5.SetActive(false);
        }
        if (i == 6)
        {
            ballmenumes6.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the icon for ball i; 8 and values outside 1–15 are ignored. setInvisible mirrors it
    /// with false.
    /// </summary>
    public void setVisible(int i)
    {
        if (i == 1)
        {
            ballmes1.SetActive(true);
        }
        if (i == 2)
        {
            ballmes2.SetActive(true);
        }
        if (i == 3)
        {
            ballmes3.SetActive(true);
        }
        if (i == 4)
        {
            ballmes4.SetActive(true);
        }
        if (i == 5)
        {
            ballmes5.SetActive(true);
        }
        if (i == 6)
        {
            ballmes6.SetActive(true);
        }
        if (i == 7)
        {
            ballmes7.SetActive(true);
        }
        if (i == 9)
        {
            ballmes9.SetActive(true);
        }
        if (i == 10)
        {
            ballmes10.SetActive(true);
        }
        if (i == 11)
        {
            ballmes11.SetActive(true);
        }
        if (i == 12)
        {
            ballmes12.SetActive(true);
        }
        if (i == 13)
        {
            ballmes13.SetActive(true);
        }
        if (i == 14)
        {
            ballmes14.SetActive(true);
        }
        if (i == 15)
        {
            ballmes15.SetActive(true);
        }
    }

    public void setInvisible(int i)
    {
        if (i == 1)
        {
            ballmes1.SetActive(false);
        }
        if (i == 2)
        {
            ballmes2.SetActive(false);
        }
        if (i == 3)
        {
            ballmes3.SetActive(false);
        }
        if (i == 4)
        {
            ballmes4.SetActive(false);
        }
        if (i == 5)
        {
            ballmes5.SetActive(false);
        }
        if (i == 6)
        {
            ballmes6.SetActive(false);
        }
        if (i == 7)
        {
            ballmes7.SetActive(false);
        }
        if (i == 9)
        {
            ballmes9.SetActive(false);
        }
        if (i == 10)
        {
            ballmes10.SetActive(false);
        }
        if (i == 11)
        {
            ballmes11.SetActive(false);
        }
        if (i == 12)
        {
            ballmes12.SetActive(false);
        }
        if (i == 13)
        {
            ballmes13.SetActive(false);
        }
        if (i == 14)
        {
            ballmes14.SetActive(false);
        }
        if (i == 15)
        {
            ballmes15.SetActive(false);
        }
    }
}
