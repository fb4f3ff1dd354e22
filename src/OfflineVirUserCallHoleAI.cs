/*
 * Lets the computer call a pocket after a delay. A caller stamps AISelectHoleTime with Time.time.
 * Update then waits 7.5 s, or 0.1 s when useraovuasangturn is true, and runs selectholeAI.
 * selectholeAI raises one OfflineVirUserCallHole flag, which that class handles on a later frame.
 */
using UnityEngine;
using System;

public class OfflineVirUserCallHoleAI : MonoBehaviour {

    /// <summary>
    /// A value of 0 or below means no selection is pending.
    /// </summary>
    public static float AISelectHoleTime;

    void OnEnable() {
        AISelectHoleTime = -1;
    }

    void Update() {
        // Nothing happens until both game play and timeline report initflag.
        if (!OfflineVirUserEightBallClientGamePlay.initflag || !OfflineVirUserEightBallTimeLine.initflag) return;
        if (!OfflineVirUserClientClickManager.useraovuasangturn) {
            // Resetting to -1 makes each stamp fire only once, and it stops the second check from
            // firing in the same frame.
            if (AISelectHoleTime > 0 && Time.time - AISelectHoleTime > 7.5f) {
                selectholeAI();
                AISelectHoleTime = -1;
            }

        }
        if (OfflineVirUserClientClickManager.useraovuasangturn) {
            if (AISelectHoleTime > 0 && Time.time - AISelectHoleTime > 0.1f) {
                selectholeAI();
                AISelectHoleTime = -1;
            }
        }

       
    }
    
    public static void selectholeAI() {
        Vector3 mcp = new Vector3(-100, 0, 0);
        Vector3 mcptemp = new Vector3(-100, 0, 0);
        int mcbtemp,mnctemp;
        Vector3 cueballpostemp = OfflineVirUserEightBallClientGamePlay.cueballpos;
        Vector3 mcb = new Vector3(float.NaN, float.NaN, float.NaN);
        int mcn, mpn;
        int ballcol = OfflineVirUserEightBallClientGamePlay.getballcollection();
        // A return of -1 means no shot was found; otherwise mcn holds the index that chooses the
        // pocket below.
        float myangle = OfflineVirUserEightBall.findgoodball(ballcol, cueballpostemp, out mcb, out mcn, out mpn);
      

        // With no shot from the cue ball's current position, when firstmove is 5 and
        // getballfromhole is false, up to nine positions from vitrichonlaidatbongcai are tried in
        // order. The first one that yields a shot supplies mcn.
        if (myangle == -1 && OfflineVirUserEightBallMoveCueBall.firstmove == 5 && !OfflineVirUserClientMoveBall.getballfromhole) {
            for (var i = 0; i < 9; i++) {
                mcp = OfflineVirUserClientClickManager.vitrichonlaidatbongcai[i];
                myangle = OfflineVirUserEightBall.findgoodball(ballcol, mcp, out mcptemp, out mcbtemp, out mnctemp);
                if (myangle != -1) {                    
                    mcn = mcbtemp;
                    break;
                }
            }
            
        }
        if (myangle == -1) {
            var rand = new System.Random();
            // Next(1, 7) excludes its upper bound, so hole is 1 to 6.
            int hole = rand.Next(1, 7);
            if (hole == 1) {
                OfflineVirUserCallHole.selecthole1 = true;
            }
            else if (hole == 2) {
                OfflineVirUserCallHole.selecthole2 = true;
            }
            else if (hole == 3) {
                OfflineVirUserCallHole.selecthole3 = true;
            }
            else if (hole == 4) {
                OfflineVirUserCallHole.selecthole4 = true;
            }
            else if (hole == 5) {
                OfflineVirUserCallHole.selecthole5 = true;
            }
            else if (hole == 6) {
                OfflineVirUserCallHole.selecthole6 = true;
            }
            else {
                OfflineVirUserCallHole.selecthole6 = true;
            }
        }
        else {
            // The index maps to a pocket as follows: 0 to 2, 1 to 5, 2 to 1, 3 to 6, 4 to 4 and 5
            // to 3. Any other index raises no flag.
            if (mcn == 0) {
                OfflineVirUserCallHole.selecthole2 = true;
            }
            else if (mcn == 1) {
                OfflineVirUserCallHole.selecthole5 = true;
            }
            else if (mcn == 2) {
                OfflineVirUserCallHole.selecthole1 = true;
            }
            else if (mcn == 3) {
                OfflineVirUserCallHole.selecthole6 = true;
            }
            else if (mcn == 4) {
                OfflineVirUserCallHole.selecthole4 = true;
            }
            else if (mcn == 5) {
                OfflineVirUserCallHole.selecthole3 = true;
            }
        }
        
    }

}
