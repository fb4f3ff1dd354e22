/// <summary>
/// Holds the outcome of one eight-ball shot and turns it first into a decision code, then into an
/// action code. The caller fills in the shot facts through setAllParas or the single setters;
/// setAllParas also clears the group flag of each pocketed ball. getDecision then checks those
/// facts in a fixed order that depends on the shot type and on whether it is the endgame, and
/// getActionAfterDecision maps the decision to an action. messtr doubles as a 56-slot state message
/// whose slots 8 to 55 are filled by the position setters. changeShotType steps the shot type
/// forward and stops at the last one.
/// </summary>
public class OfflineLowAIEightBallGameRule
{
    /// <summary>
    /// Compared against the OfflineLowAIEightBallShotType codes; getDecision handles 0, 1 and 2,
    /// and outside the endgame any other value falls through to 7.
    /// </summary>
    public int shottype;
    /// <summary>
    /// Number of the first ball the cue ball struck; getDecision treats -1 as no ball hit.
    /// </summary>
    public int ballFirstTouch;
    public bool ballfirstcontactinwall;
    public bool newballinhole;
    public bool ball0inhole;
    public int numberballinhole;
    public bool ball8inhole; 

    /// <summary>
    /// Numbers of the pocketed balls; setsmallbigball and checkballinhole read only the first
    /// numberballinhole entries.
    /// </summary>
    public int[] ballinhole;

    public int numberballinwall;
    public bool smallballinwall;
    public bool bigballinwall;

    /// <summary>
    /// One flag per low-group ball 1 to 7, at index number - 1; each starts true and is cleared
    /// once that ball shows up in a pocketed list. bigball does the same for balls 9 to 15, at
    /// index number - 9.
    /// </summary>
    public bool[] smallball = new bool[7];
    public bool[] bigball = new bool[7];

    /// <summary>
    /// copy carries these arrays over, but setPosx, setPosy and setIngame write into messtr, not
    /// here.
    /// </summary>
    public string[] posx;
    public string[] posy;
    public string[] ingame;

    public bool firstshot;

    /// <summary>
    /// Slot layout: 0 to 7 hold shot flags, 8 to 23 the x positions, 24 to 39 the y positions and
    /// 40 to 55 the in-game values of 16 balls.
    /// </summary>
    public string[] messtr;

    public OfflineLowAIEightBallGameRule(int shottypein)
    {
        this.shottype = shottypein;
        init();
    }

    /// <summary>
    /// Writes every field into gi. Arrays are copied element by element, so gi must already hold
    /// arrays at least as long as this instance's; an array that is null here becomes null on gi.
    /// </summary>
    public void copy(OfflineLowAIEightBallGameRule gi)
    {
        gi.shottype = this.shottype;
        gi.ballFirstTouch = this.ballFirstTouch;
        gi.ballfirstcontactinwall = this.ballfirstcontactinwall;
        gi.newballinhole = this.newballinhole;
        gi.ball0inhole = this.ball0inhole;
        gi.numberballinhole = this.numberballinhole;
        gi.ball8inhole = this.ball8inhole;

        if (ballinhole == null)
        {
            gi.ballinhole = null;
        }
        else {
            for (int i = 0; i < ballinhole.Length; i++)
            {
                gi.ballinhole[i] = ballinhole[i];
            }
        } 

        gi.numberballinwall = this.numberballinwall;
        gi.smallballinwall = this.smallballinwall;
        gi.bigballinwall = this.bigballinwall;

        if (smallball == null)
        {
            gi.smallball = null;
        }
        else {
            for (int i = 0; i < smallball.Length; i++)
            {
                gi.smallball[i] = smallball[i];
            }
        } 
        if (bigball == null)
        {
            gi.bigball = null;
        }
        else {
            for (int i = 0; i < bigball.Length; i++)
            {
                gi.bigball[i] = bigball[i];
            }
        } 
        
        if (posx == null)
        {
            gi.posx = null;
        }
        else {
            for (int i = 0; i < posx.Length; i++)
            {
                gi.posx[i] = posx[i];
            }
        } 
        if (posy == null)
        {
            gi.posy = null;
        }
        else {
            for (int i = 0; i < posy.Length; i++)
            {
                gi.posy[i] = posy[i];
            }
        } 
        if (ingame == null)
        {
            gi.ingame = null;
        }
        else {
            for (int i = 0; i < ingame.Length; i++)
            {
                gi.ingame[i] = ingame[i];
            }
        } 

        if (messtr == null)
        {
            gi.messtr = null;
        }
        else {
            for (int i = 0; i < messtr.Length; i++)
            {
                gi.messtr[i] = messtr[i];
            }
        } 
        gi.firstshot = this.firstshot;
    }

    /// <summary>
    /// Marks all 14 group balls present and seeds the first eight message slots as text. In C#, ""
    /// + -1 gives "-1" and "" + false gives "False".
    /// </summary>
    private void init()
    {
        for (int i = 0; i < 7; i++)
        {
            this.smallball[i] = true;
            this.bigball[i] = true;
        }
        this.firstshot = true;
        this.numberballinhole = 0;

        // 56 = 8 flag slots + 3 blocks of 16 ball values.
        messtr = new string[56];

        this.messtr[0] = "" + -1;
        this.messtr[1] = "" + false;
        this.messtr[2] = "" + false;
        this.messtr[3] = "" + 0;
        this.messtr[4] = "" + false;
        this.messtr[5] = "" + 0;
        this.messtr[6] = "" + false;
        this.messtr[7] = "" + false;
    }

    /// <summary>
    /// Taking a message marks the game as past its first shot; the array is stored by reference,
    /// not copied.
    /// </summary>
    public void setMesst(string[] ms)
    {
        this.firstshot = false;
        this.messtr = ms;
    }

    public string[] getMesst()
    {
        return this.messtr;
    }

    public void setPosx(string[] px)
    {
        // Writes px[0..15] into messtr[8..23], so px needs at least 16 entries; setPosy and
        // setIngame fill 24..39 and 40..55 the same way.
        for (int i = 0; i < 16; i++)
        {
            this.messtr[8 + i] = px[i];
        }
    }

    public void setPosy(string[] py)
    {
        for (int i = 0; i < 16; i++)
        {
            this.messtr[24 + i] = py[i];
        }
    }

    public void setIngame(string[] ig)
    {
        for (int i = 0; i < 16; i++)
        {
            this.messtr[40 + i] = ig[i];
        }
    }

    public int getshottype()
    {
        return this.shottype;
    }

    public void setshottype(int st)
    {
        this.shottype = st;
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

    /// <summary>
    /// Sets every shot fact at once. The final call needs numberballinhole set first, because that
    /// count bounds how far bih is read.
    /// </summary>
    public void setAllParas(int i, bool bfciw, bool bll, bool bl, int iin, bool b8ih, int[] bih, int nbiw, bool sbiw, bool bbiw)
    {
        this.ballFirstTouch = i;
        this.ballfirstcontactinwall = bfciw;
        this.newballinhole = bll;
        this.ball0inhole = bl;
        this.numberballinhole = iin;
        this.ball8inhole = b8ih;
        this.ballinhole = bih;
        this.numberballinwall = nbiw;
        this.smallballinwall = sbiw;
        this.bigballinwall = bbiw;
        setsmallbigball(bih, this.numberballinhole);
    }

    /// <summary>
    /// Clears the group flag of each of the first nnih balls in bih. Example: bih = {3, 12} with
    /// nnih = 2 clears smallball[2] and bigball[3]; values 0 and 8, and anything outside 1 to 15,
    /// are skipped.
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
    /// Returns the first code whose test matches, so when several facts hold, the order of the
    /// else-if tests decides the result. balcol picks the group being checked: true means balls 1
    /// to 7, false means 9 to 15.
    /// </summary>
    public int getDecision(bool endgame, bool balcol)
    {
        if (!endgame)
        {
            switch (shottype)
            {
                case 0: 
                    // Code 0, no ball hit with the cue ball still on the table, is tested first in
                    // every branch.
                    if (ballFirstTouch == -1 && !ball0inhole)
                    {
                        return 0;
                    }
                    else if (ball8inhole)
                    {
                        return 1;
                    }
                    else if (ball0inhole)
                    {
                        return 2;
                    }
                    else if (!newballinhole && numberballinwall < 4)
                    {
                        return 3;
                    }
                    else if (!newballinhole && numberballinwall >= 4)
                    {
                        return 4;
                    }
                    else if ((numberballinhole != 0))
                    {
                        return 5;
                    }

                    break;
                case 1: 
                    if (ballFirstTouch == -1 && !ball0inhole)
                    {
                        return 0;
                    }
                    else if (ball8inhole)
                    {
                        return 1;
                    }
                    else if (ball0inhole)
                    {
                        return 2;
                    }
                    else if (ballFirstTouch == 8)
                    {
                        return 3;
                    }
                    else if (!newballinhole)
                    {
                        return 4;
                    }
                    else if (newballinhole)
                    {
                        return 5;
                    }
                    break;
                case 2: 
                    if (ballFirstTouch == -1 && !ball0inhole)
                    {
                        return 0;
                    }
                    else if (ball8inhole)
                    {
                        return 1;
                    }
                    else if (ball0inhole)
                    {
                        return 2;
                    }
                    else if (!checkfirsttouch(ballFirstTouch, balcol))
                    {
                        return 3;
                    }
                    else if (!newballinhole && !ballfirstcontactinwall)
                    {
                        return 4;
                    }
                    else if (!newballinhole || !checkballinhole(balcol))
                    {
                        return 5;
                    }
                    else if (checkballinhole(balcol))
                    {
                        return 6;
                    }
                    break;
            }
        }
        else
        { 
            // In the endgame, pocketing the 8 ball together with the cue ball, or after first
            // hitting another ball, gives 1; pocketing it any other way gives 6. Example:
            // ballFirstTouch = 8, ball8inhole true and ball0inhole false skip 0 and 1 and return
            // 6.
            if (ballFirstTouch == -1 && !ball0inhole)
            {
                return 0;
            } 
            else if ((ball8inhole && ball0inhole || ball8inhole && !checkball8firsttouch(ballFirstTouch)))
            {
                return 1;
            }
            else if (ball8inhole)
            {
                return 6;
            }
            else if (ball0inhole)
            {
                return 2;
            } 
            else if (!checkball8firsttouch(ballFirstTouch))
            {
                return 3;
            }
            else if (!ballfirstcontactinwall)
            {
                return 4;
            }
            else if (!ball8inhole)
            {
                return 5;
            } 
        }
        return 7;
    }

    /// <summary>
    /// Maps a getDecision code to an action code: 1 gives 0, the low codes give 2, one code gives
    /// 3, endgame code 6 gives 4, and anything else gives 1. Types 0 and 1 send 4 to 3, while type
    /// 2 and the endgame put 4 with the 2 group and send 5 to 3. Example: type 0 with valid 5 gives
    /// 1; type 2 with valid 4 gives 2.
    /// </summary>
    public int getActionAfterDecision(int valid, bool endgame)
    {
        if (!endgame)
        {
            switch (shottype)
            {
                case 0: 
                    if (valid == 0
                        || valid == 2
                || valid == 3)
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
                case 1: 
                    if (valid == 0
                        || valid == 2
                || valid == 3)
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
                case 2: 
                    if (valid == 0
                        || valid == 2
                || valid == 3
                || valid == 4)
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
            if (valid == 0
                || valid == 2
                || valid == 3
                || valid == 4)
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
            else
            {
                return 1;
            }

        }
        // Reached only outside the endgame for a shot type other than 0, 1 or 2.
        return 1;
    }

    /// <summary>
    /// Example: type 0 becomes 1, 1 becomes 2, and 2 stays 2.
    /// </summary>
    public void changeShotType()
    {
        this.shottype = this.shottype + 1;

        if (this.shottype > OfflineLowAIEightBallShotType.SHOT_BALL_HAS_SPEC)
            this.shottype = OfflineLowAIEightBallShotType.SHOT_BALL_HAS_SPEC;
    }

    /// <summary>
    /// True when ball lies in the group chosen by ballcollection (1 to 7 for true, 9 to 15 for
    /// false); -1, 0 and 8 always give false.
    /// </summary>
    public bool checkfirsttouch(int ball, bool ballcollection)
    {
        if (ballcollection)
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
        return false;
    }

    public bool checkinwall(bool bl1, bool bl2)
    {
        return (bl1 || bl2);
    }

    /// <summary>
    /// Scans only the first numberballinhole entries; with a count of 0 it returns false without
    /// touching ballinhole.
    /// </summary>
    public bool checkballinhole(bool ballcollection)
    {
        if (ballcollection)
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
                    return true; ;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Returns true while at least one of balls 1 to 7 is still flagged, so false means all seven
    /// have been cleared; checkbigballnull does the same for balls 9 to 15.
    /// </summary>
    public bool checksmallballnull()
    {
        bool kq = false;
        for (int i = 0; i < 7; i++)
        {
            if (smallball[i])
            {
                kq = true;
            }

        }
        return kq;
    }
    public bool checkbigballnull()
    {
        bool kq = false;
        for (int i = 0; i < 7; i++)
        {
            if (bigball[i])
            {
                kq = true;
            }
        }
        return kq;
    }
}
