/// <summary>
/// Judges the outcome of one eight-ball shot in an offline game. The caller loads the shot's result
/// through the setters or setAllParas, which also clears the entries of pocketed balls in smallball
/// and bigball. getDecision then turns those facts, the current shottype and the endgame flag into
/// a decision code from 0 to 7, and getActionAfterDecision turns that code into an action code from
/// 0 to 4. A 56-slot string array, messtr, holds the state as text, with fixed slices for x
/// positions, y positions and in-game flags, and copy writes this state into another existing
/// instance.
/// </summary>
public class OfflineEightBallGameRule
{
    public int shottype;

    /// <summary>
    /// Number of the first ball the cue ball hit. getDecision treats -1, with the cue ball not
    /// pocketed, as its code 0, and otherwise compares this value against 8 and against the 1-7 and
    /// 9-15 groups.
    /// </summary>
    public int ballFirstTouch;

    /// <summary>
    /// Read by getDecision: in shot type 2 a false value with no new ball pocketed gives code 4,
    /// and in endgame a false value gives code 4 once the earlier checks pass.
    /// </summary>
    public bool ballfirstcontactinwall;

    public bool newballinhole;

    /// <summary>
    /// Whether ball 0, the cue ball, was pocketed; getDecision tests it right after the eight-ball
    /// test in every shot type.
    /// </summary>
    public bool ball0inhole;

    /// <summary>
    /// Count of valid leading entries in ballinhole; setsmallbigball and checkballinhole read only
    /// that many entries.
    /// </summary>
    public int numberballinhole;

    public bool ball8inhole;

    /// <summary>
    /// Numbers of the balls pocketed this shot; only the first numberballinhole entries are read,
    /// so the array may be longer than the count.
    /// </summary>
    public int[] ballinhole;

    /// <summary>
    /// Compared with 4 in shot type 0: when no new ball was pocketed, fewer than 4 gives decision 3
    /// and 4 or more gives decision 4.
    /// </summary>
    public int numberballinwall;

    public bool smallballinwall;

    public bool bigballinwall;

    /// <summary>
    /// One flag per ball 1-7, at index ball - 1; init sets them all true, and a flag turns false
    /// when that ball appears in ballinhole.
    /// </summary>
    public bool[] smallball;

    /// <summary>
    /// One flag per ball 9-15, at index ball - 9, kept the same way as smallball; ball 8 has no
    /// entry.
    /// </summary>
    public bool[] bigball;

    public string[] posx;

    public string[] posy;

    public string[] ingame;

    /// <summary>
    /// 56 strings: slots 0-7 hold scalar values seeded by init, slots 8-23 the sixteen x positions,
    /// slots 24-39 the sixteen y positions and slots 40-55 the sixteen in-game flags.
    /// </summary>
    public string[] messtr;

    /// <summary>
    /// True from init until setMesst installs a message array.
    /// </summary>
    public bool firstshot;

    public OfflineEightBallGameRule(int shottypein)
    {
        shottype = shottypein;
        // init allocates smallball, bigball and messtr; copy and the set and check methods index
        // these arrays and need them to exist.
        init();
    }

    /// <summary>
    /// Copies every field into gi. Arrays are copied element by element into gi's own existing
    /// arrays, so gi must already hold arrays at least as long as this object's; where this
    /// object's array is null, gi's reference is set to null instead.
    /// </summary>
    public void copy(OfflineEightBallGameRule gi)
    {
        gi.shottype = this.shottype;
        gi.ballFirstTouch = this.ballFirstTouch;
        gi.ballfirstcontactinwall = this.ballfirstcontactinwall;
        gi.newballinhole = this.newballinhole;
        gi.ball0inhole = this.ball0inhole;
        gi.numberballinhole = this.numberballinhole;
        gi.ball8inhole = this.ball8inhole;
        if (this.ballinhole == null)
        {
            gi.ballinhole = null;
        }
        else
        {
            for (int i = 0; i < this.ballinhole.Length; i++)
            {
                gi.ballinhole[i] = this.ballinhole[i];
            }
        }
        gi.numberballinwall = this.numberballinwall;
        gi.smallballinwall = this.smallballinwall;
        gi.bigballinwall = this.bigballinwall;
        if (this.smallball == null)
        {
            gi.smallball = null;
        }
        else
        {
            for (int i = 0; i < this.smallball.Length; i++)
            {
                gi.smallball[i] = this.smallball[i];
            }
        }
        if (this.bigball == null)
        {
            gi.bigball = null;
        }
        else
        {
            for (int i = 0; i < this.bigball.Length; i++)
            {
                gi.bigball[i] = this.bigball[i];
            }
        }
        if (this.posx == null)
        {
            gi.posx = null;
        }
        else
        {
            for (int i = 0; i < this.posx.Length; i++)
            {
                gi.posx[i] = this.posx[i];
            }
        }
        if (this.posy == null)
        {
            gi.posy = null;
        }
        else
        {
            for (int i = 0; i < this.posy.Length; i++)
            {
                gi.posy[i] = this.posy[i];
            }
        }
        if (this.ingame == null)
        {
            gi.ingame = null;
        }
        else
        {
            for (int i = 0; i < this.ingame.Length; i++)
            {
                gi.ingame[i] = this.ingame[i];
            }
        }
        if (this.messtr == null)
        {
            gi.messtr = null;
        }
        else
        {
            for (int i = 0; i < this.messtr.Length; i++)
            {
                gi.messtr[i] = this.messtr[i];
            }
        }
        gi.firstshot = this.firstshot;
    }

    private void init()
    {
        smallball = new bool[7];
        bigball = new bool[7];
        for (int i = 0; i < 7; i++)
        {
            smallball[i] = true;
            bigball[i] = true;
        }
        firstshot = true;
        numberballinhole = 0;
        messtr = new string[56];
        // Slots 0-7 are seeded as text through string concatenation, which uses each value's
        // ToString form, so the booleans are stored as "False" and the numbers as "-1" and "0".
        messtr[0] = "" + -1;
        messtr[1] = "" + false;
        messtr[2] = "" + false;
        messtr[3] = "" + 0;
        messtr[4] = "" + false;
        messtr[5] = "" + 0;
        messtr[6] = "" + false;
        messtr[7] = "" + false;
    }

    public void setMesst(string[] ms)
    {
        firstshot = false;
        // Keeps the caller's array itself, so later writes by setPosx, setPosy and setIngame land
        // in that array; those writes reach index 55, so it needs at least 56 entries.
        messtr = ms;
    }

    public string[] getMesst()
    {
        return this.messtr;
    }

    /// <summary>
    /// Writes the sixteen x values into messtr slots 8-23, so px[0] goes to slot 8 and px[15] to
    /// slot 23; the posx field is left unchanged, and px needs at least 16 entries.
    /// </summary>
    public void setPosx(string[] px)
    {
        for (int i = 0; i < 16; i++)
        {
            messtr[8 + i] = px[i];
        }
    }

    /// <summary>
    /// Same pattern for the y values, written into messtr slots 24-39.
    /// </summary>
    public void setPosy(string[] py)
    {
        for (int i = 0; i < 16; i++)
        {
            messtr[24 + i] = py[i];
        }
    }

    /// <summary>
    /// Same pattern for the in-game flags, written into messtr slots 40-55, which end at the last
    /// slot of the 56-entry array.
    /// </summary>
    public void setIngame(string[] ig)
    {
        for (int i = 0; i < 16; i++)
        {
            messtr[40 + i] = ig[i];
        }
    }

    public int getshottype()
    {
        return this.shottype;
    }

    public void setshottype(int st)
    {
        shottype = st;
    }

    public void setBallFirstTouch(int i)
    {
        this.ballFirstTouch = i;
    }

    public void setballfirstcontactinwall(bool bfc)
    {
        this.ballfirstcontactinwall = bfc;
    }

    public void setNewBallInHole(bool bl)
    {
        this.newballinhole = bl;
    }

    public void setBall0InHole(bool bl)
    {
        this.ball0inhole = bl;
    }

    public bool getBall0InHole()
    {
        return this.ball0inhole;
    }

    public void setNumberBallInHole(int iin)
    {
        this.numberballinhole = iin;
    }

    public int getNumberBallInHole()
    {
        return this.numberballinhole;
    }

    public void setBallInHole(int[] bih)
    {
        this.ballinhole = bih;
    }

    public int[] getBallInHole()
    {
        return this.ballinhole;
    }

    public void setBall8InHole(bool iin)
    {
        this.ball8inhole = iin;
    }

    public void setNumBallInWall(int nbiw)
    {
        this.numberballinwall = nbiw;
    }

    public void setsmallballinwall(bool sbiw)
    {
        this.smallballinwall = sbiw;
    }

    public void setbigballinwall(bool bbiw)
    {
        this.bigballinwall = bbiw;
    }

    public bool[] getsmallballcol()
    {
        return this.smallball;
    }

    public bool[] getbigballcol()
    {
        return this.bigball;
    }

    public void setAllParas(int i, bool bfc, bool bll, bool bl, int iin, bool b8ih, int[] bih, int nbiw, bool sbiw, bool bbiw)
    {
        this.ballFirstTouch = i;
        this.ballfirstcontactinwall = bfc;
        this.newballinhole = bll;
        this.ball0inhole = bl;
        this.numberballinhole = iin;
        this.ball8inhole = b8ih;
        this.ballinhole = bih;
        this.numberballinwall = nbiw;
        this.smallballinwall = sbiw;
        this.bigballinwall = bbiw;
        // Marks the balls just pocketed in smallball and bigball, using the count assigned above.
        setsmallbigball(bih, numberballinhole);
    }

    /// <summary>
    /// For each of the first nnih numbers in bih, balls 1-7 clear smallball[ball - 1] and balls
    /// 9-15 clear bigball[ball - 9]; for example, ball 12 clears bigball[3]. Balls 0 and 8, and any
    /// number outside 1-15, change nothing. Clearing only goes one way: nothing here sets a flag
    /// back to true.
    /// </summary>
    public void setsmallbigball(int[] bih, int nnih)
    {
        for (int i = 0; i < nnih; i++)
        {
            if (bih[i] > 0 && bih[i] < 8)
            {
                this.smallball[bih[i] - 1] = false;
            }
            else if (bih[i] > 8 && bih[i] < 16)
            {
                this.bigball[bih[i] - 9] = false;
            }
        }
    }

    /// <summary>
    /// Returns a decision code. Within each branch the checks run in order and the first match
    /// wins, so reordering them changes the results. balcol picks the player's group: true for
    /// balls 1-7, false for balls 9-15.
    /// </summary>
    public int getDecision(bool endgame, bool balcol)
    {
        if (!endgame)
        {
            if (shottype == 0)
            {
                // Code 0 means -1 in ballFirstTouch while the cue ball stayed on the table.
                if (ballFirstTouch == -1 && ball0inhole != true)
                {
                    return 0;
                }
                else if (ball8inhole == true)
                {
                    return 1;
                }
                else if (ball0inhole == true)
                {
                    return 2;
                }
                else if (newballinhole == false && numberballinwall < 4)
                {
                    return 3;
                }
                else if (newballinhole == false && numberballinwall >= 4)
                {
                    return 4;
                }
                else if (numberballinhole != 0)
                {
                    return 5;
                }
            }
            else if (shottype == 1)
            {
                if (ballFirstTouch == -1 && ball0inhole != true)
                {
                    return 0;
                }
                else if (ball8inhole == true)
                {
                    return 1;
                }
                else if (ball0inhole == true)
                {
                    return 2;
                }
                else if (ballFirstTouch == 8)
                {
                    return 3;
                }
                else if (newballinhole == false)
                {
                    return 4;
                }
                else if (newballinhole == true)
                {
                    return 5;
                }
            }
            else if (shottype == 2)
            {
                if (ballFirstTouch == -1 && ball0inhole != true)
                {
                    return 0;
                }
                else if (ball8inhole == true)
                {
                    return 1;
                }
                else if (ball0inhole == true)
                {
                    return 2;
                }
                else if (checkfirsttouch(ballFirstTouch, balcol) != true)
                {
                    return 3;
                }
                else if (newballinhole == false && ballfirstcontactinwall == false)
                {
                    return 4;
                }
                else if (newballinhole == false || checkballinhole(balcol) == false)
                {
                    return 5;
                }
                else if (checkballinhole(balcol) == true)
                {
                    return 6;
                }
            }
        }
        else
        {
            if (ballFirstTouch == -1 && ball0inhole != true)
            {
                return 0;
            }
            else if ((ball8inhole == true && ball0inhole == true) || (ball8inhole == true && checkball8firsttouch(ballFirstTouch) == false))
            {
                return 1;
            }
            else if (ball8inhole == true)
            {
                return 6;
            }
            else if (ball0inhole == true)
            {
                return 2;
            }
            else if (checkball8firsttouch(ballFirstTouch) == false)
            {
                return 3;
            }
            else if (ballfirstcontactinwall == false)
            {
                return 4;
            }
            else if (ball8inhole == false)
            {
                return 5;
            }
        }
        // Reached for shot types other than 0, 1 or 2 outside endgame, or through the shot type 0
        // fall-through.
        return 7;
    }

    /// <summary>
    /// Maps a getDecision code to an action code. Shot types 0 and 1 send codes 0, 2 and 3 to
    /// action 2, code 4 to 3, code 1 to 0 and anything else to 1. Shot type 2 and endgame also send
    /// code 4 to action 2 and code 5 to 3, and endgame alone sends code 6 to action 4. Shot types
    /// outside 0-2 outside endgame, and unmatched endgame codes such as 7, get 1.
    /// </summary>
    public int getActionAfterDecision(int valid, bool endgame)
    {
        if (!endgame)
        {
            if (shottype == 0)
            {
                if (valid == 0 || valid == 2 || valid == 3)
                {
                    return 2;
                }
                else if (valid == 4)
                {
                    return 3;
                }
                else if (valid == 1)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            else if (shottype == 1)
            {
                if (valid == 0 || valid == 2 || valid == 3)
                {
                    return 2;
                }
                else if (valid == 4)
                {
                    return 3;
                }
                else if (valid == 1)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            else if (shottype == 2)
            {
                if (valid == 0 || valid == 2 || valid == 3 || valid == 4)
                {
                    return 2;
                }
                else if (valid == 5)
                {
                    return 3;
                }
                else if (valid == 1)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
        }
        else
        {
            if (valid == 0 || valid == 2 || valid == 3 || valid == 4)
            {
                return 2;
            }
            else if (valid == 5)
            {
                return 3;
            }
            else if (valid == 1)
            {
                return 0;
            }
            else if (valid == 6)
            {
                return 4;
            }
        }
        return 1;
    }

    public void changeShotType()
    {
        // Advances one shot type per call and stops at EightBallShotType.SHOT_BALL_HAS_SPEC, so
        // repeated calls leave the value at that cap.
        shottype++;
        if (shottype > EightBallShotType.SHOT_BALL_HAS_SPEC)
        {
            shottype = EightBallShotType.SHOT_BALL_HAS_SPEC;
        }
    }

    /// <summary>
    /// True only when ball lies in the chosen group: 1-7 if ballcollection is true, 9-15 otherwise.
    /// Values 0, 8 and -1 give false either way.
    /// </summary>
    public bool checkfirsttouch(int ball, bool ballcollection)
    {
        if (ballcollection == true)
        {
            if (ball > 0 && ball < 8)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            if (ball > 8 && ball < 16)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public bool checkball8firsttouch(int ball)
    {
        if (ball == 8)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool checkinwall(bool bl1, bool bl2)
    {
        return bl1 || bl2;
    }

    /// <summary>
    /// Scans the first numberballinhole entries of ballinhole for any ball of the chosen group.
    /// With a count of 0 it returns false without touching the array; otherwise ballinhole must
    /// hold at least that many entries.
    /// </summary>
    public bool checkballinhole(bool ballcollection)
    {
        if (ballcollection == true)
        {
            for (int i = 0; i < numberballinhole; i++)
            {
                if (ballinhole[i] > 0 && ballinhole[i] < 8)
                {
                    return true;
                }
            }
            return false;
        }
        else
        {
            for (int i = 0; i < numberballinhole; i++)
            {
                if (ballinhole[i] > 8 && ballinhole[i] < 16)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Returns true while at least one of balls 1-7 is still flagged true, and false only when
    /// setsmallbigball has cleared all seven flags.
    /// </summary>
    public bool checksmallballnull()
    {
        bool b = false;
        for (int i = 0; i < 7; i++)
        {
            if (smallball[i] == true)
            {
                b = true;
            }
        }
        return b;
    }

    /// <summary>
    /// Same test run over bigball for balls 9-15.
    /// </summary>
    public bool checkbigballnull()
    {
        bool b = false;
        for (int i = 0; i < 7; i++)
        {
            if (bigball[i] == true)
            {
                b = true;
            }
        }
        return b;
    }
}
