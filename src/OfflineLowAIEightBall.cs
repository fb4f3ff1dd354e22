/*
 * Geometry helpers that choose and test pool shots on a table with fixed coordinates. Start fills
 * three static tables (hole aim points, points 0.35 further out, and cushion segments), and the
 * static checks read them, so Start must have run before any check is used. An angle θ means the
 * direction (−sin θ, cos θ). From it the code derives the ghost-ball contact point and lines
 * offset one radius sideways, then tests those lines against the cushions and against ball
 * positions taken from myProgram.balls.
 */
using UnityEngine;
using OfflineLowAIAssemblyCSharp;

public class OfflineLowAIEightBall : MonoBehaviour
{

public static Vector3[] aimpos = new Vector3[6];
/// <summary>
/// Each aim point moved 0.35 further outward on each axis it is offset on; for indices 0 and 1 only
/// x changes.
/// </summary>
public static Vector3[] strongaimpos = new Vector3[6];
/// <summary>
/// Two balls whose centres are closer than 2 × 0.3429 = 0.6858 overlap, which is the blocking
/// distance in every check.
/// </summary>
public static readonly float RADIUS = 0.3429f;
/// <summary>
/// Endpoint pairs [i,0] and [i,1]; setwall fills indices 1 to 24, and index 0 stays zero.
/// </summary>
public static Vector3[,] border =new Vector3[25,2];

	// Use this for initialization
	void Start () {
		setaimpos ();
		setstrongaimpos ();
		setwall ();
	}
	
	// Update is called once per frame
	void Update () { 
	}

	// check co the danh bi cai vao 1 bi dich hay ko
public static bool checkcueballtodestballcollision(Vector3 cueballpos,Vector3 phaptuyencue,Vector3 pointfound,Vector3 phaptuyendest,int ballid){
float distance = 0f;
		bool check=true;
		// Returns false as soon as a ball with index 1–15 lies between the perpendicular lines
		// through cueballpos and pointfound and sits within 0.6858 of the line joining them. Index
		// 0 is never tested.
		for (int i = 1; i < 16; ++i) {
			var pos = OfflineLowAIAssemblyCSharp.vmath.getTableCorFromCore(myProgram.balls.ball [i].r);
			int TT = OfflineLowAIAssemblyCSharp.vmath.checkapointwithaline (cueballpos, phaptuyencue, pointfound);
			int TTdestball = OfflineLowAIAssemblyCSharp.vmath.checkapointwithaline (pointfound, phaptuyendest, cueballpos);
			// checkapointwithaline gives a point's side of the line through its first two
			// arguments. A ball on a different side from pointfound here, or from cueballpos next,
			// lies outside the path and is skipped.
			if (OfflineLowAIAssemblyCSharp.vmath.checkapointwithaline (cueballpos, phaptuyencue, pos) != TT) {
				continue;
			}
			if (OfflineLowAIAssemblyCSharp.vmath.checkapointwithaline (pointfound, phaptuyendest, pos) != TTdestball) {
				continue;
			}
			distance = (float)DistanceFromPointToLine (pos, cueballpos, pointfound);
			if (distance <  2f * RADIUS) {
				return false;
			}
		}
		return check;
}
	
// tinh goc de bi cai xuong 1 bi
public static float getAnglefromcueballtodestball(Vector3 cueballpos,Vector3 balldest){
float angle = 0f;
		Vector3 pos = balldest;
		// Straight above gives 0 and straight below gives π. Straight right gives −π/2, which
		// becomes 3π/2 below; straight left gives π/2.
		if (pos.y > cueballpos.y) {			
			angle = (float) System.Math.Atan((double) ((-pos.x + cueballpos.x) / (pos.y - cueballpos.y)));			
		} else if (pos.y == cueballpos.y) {
			if (pos.x - cueballpos.x > 0) {
				angle = - (float) OfflineLowAIAssemblyCSharp.vmath.M_PI / 2;
			} else
				angle = (float) OfflineLowAIAssemblyCSharp.vmath.M_PI / 2;
		} else {			
			angle = (float) OfflineLowAIAssemblyCSharp.vmath.M_PI + (float) System.Math.Atan ((double) ((-pos.x + cueballpos.x) / (pos.y - cueballpos.y)));
		}
		// Every value reaching here is above −90, so any negative angle gets 2π added and the
		// result falls in [0, 2π).
		if (angle < 0 && angle > -90) {
			angle += (float) OfflineLowAIAssemblyCSharp.vmath.M_PI * 2f;
		} 
		return angle;
	}

// tinh diem dot de bi cai danh den de dang ball
public static Vector3 getpointfromcueballtodestball(Vector3 balldest, float tanangle){
// balldest moved 2R against direction tanangle, since sin(θ+π) = −sin θ and cos(θ+π) = −cos θ. For
// θ = 0 and balldest (0,0) this gives (0, −0.6858), where a cue ball touches balldest and drives
// it along θ.
Vector3 pos1 = new Vector3((float) (-2f * RADIUS * System.Math.Sin (tanangle + OfflineLowAIAssemblyCSharp.vmath.M_PI) + balldest.x),
									    (float) (2f * RADIUS * System.Math.Cos (tanangle + OfflineLowAIAssemblyCSharp.vmath.M_PI) + balldest.y),
						 0f);
			return pos1;
		
	}
	
// tinh phap tuyen cua bi chanh de tim chg ngai
public static Vector3 getphaptuyendestball(Vector3 pointfound,float cueangle){
// The offset R·(cos θ, sin θ) is perpendicular to the travel direction, so this point and
// pointfound define the line across the path used for side tests; getphaptuyencueball does the
// same from cueballpos.
Vector3 vtrpos2 = new Vector3((float) (-RADIUS * System.Math.Sin (cueangle - OfflineLowAIAssemblyCSharp.vmath.M_PI / 2) + pointfound.x),
			 (float) (RADIUS * System.Math.Cos (cueangle - OfflineLowAIAssemblyCSharp.vmath.M_PI / 2) + pointfound.y),
									   0f);
		return vtrpos2;

	}
// tinh phap tuyen bi cai de xem chg ngai voi tuong
public static Vector3 getphaptuyencueball(Vector3 cueballpos,float cueangle){
Vector3 vtrpos2 = new Vector3((float) (-RADIUS * System.Math.Sin (cueangle - OfflineLowAIAssemblyCSharp.vmath.M_PI / 2) + cueballpos.x),
			 (float) (RADIUS * System.Math.Cos (cueangle - OfflineLowAIAssemblyCSharp.vmath.M_PI / 2) + cueballpos.y),
									   0f);
		return vtrpos2;
	}
// lay toa do xung quanh lo
public static Vector3 getaipos(int i){
 		return aimpos [i];
	}


// lay toa do xung quanh lo
public static Vector3 getstrongaipos(int i){
		return strongaimpos [i];
	}

// danh va cham bi
public static bool checkAIballcollision(Vector3 ball, int ballid,Vector3 holepos)
	{
		return checkallcollision (ball, ballid,holepos);
	}

// lay goc de bi cai danh hit vao bi
 public static float test(BallType ball, int ballid, Vector3 holepos)
	{
		float cueangle = (float) 0;
		// Same angle rule as getanglefromballtohole, but ball.r is scaled by 10 and its x is
		// raised by 1.25 before the comparison with holepos.
		if (holepos.y > ball.r.y * 10)
		{    
			cueangle = (float) System.Math.Atan(((-holepos.x  + ball.r.x * 10 + 1.25) / (holepos.y - ball.r.y * 10)));
		}
		else if (holepos.y == ball.r.y * 10)
		{
			if (holepos.x - ball.r.x * 10 - 1.25 > 0)
				cueangle = - (float) OfflineLowAIAssemblyCSharp.vmath.M_PI / 2 ;
			else
				cueangle = (float) OfflineLowAIAssemblyCSharp.vmath.M_PI / 2;
		}
		else
		{
			cueangle = (float) OfflineLowAIAssemblyCSharp.vmath.M_PI + (float) System.Math.Atan(((-holepos.x  + ball.r.x * 10 + 1.25) / (holepos.y - ball.r.y * 10 )));
		}
		if (cueangle < 0 && cueangle > -90)
			cueangle += (float) OfflineLowAIAssemblyCSharp.vmath.M_PI * 2f;
		return cueangle;
	}

// tinh goc de bi danh bi vao lo
 public static float getanglefromballtohole(Vector3 ball,Vector3 holepos)
	{
		float cueangle = (float) 0;
		if (holepos.y > ball.y)
		{    
			cueangle = (float) System.Math.Atan(((-holepos.x + ball.x) / (holepos.y - ball.y)));
		}
		else if (holepos.y == ball.y)
		{
			if (holepos.x - ball.x > 0)
				cueangle = - (float) OfflineLowAIAssemblyCSharp.vmath.M_PI / 2 ;
			else
				cueangle = (float) OfflineLowAIAssemblyCSharp.vmath.M_PI / 2;
		}
		else
		{
			cueangle = (float) OfflineLowAIAssemblyCSharp.vmath.M_PI + (float) System.Math.Atan(((-holepos.x  + ball.x) / (holepos.y - ball.y )));
		}
		if (cueangle < 0 && cueangle > -90)
			cueangle += (float) OfflineLowAIAssemblyCSharp.vmath.M_PI * 2f;
		return cueangle;
	}

// tim chg ngai
public static bool checkallcollision(Vector3 ball, int ballid,Vector3 holepos) {
		// tra ve TRUE la fail, tra ve FALSE la ok
		bool NGAI = false;
		Vector3 tmpball = ball;
		// Each test that finds an obstacle returns true immediately: first both edges of the band
		// the ball sweeps to the hole against the cushions, then the other balls against the
		// centre line.
		float cueangle = getanglefromballtohole (ball, holepos);
	 // tao 2 diem pline1, pline2 cua do thi
			 Vector3 pline1 = new Vector3 ((float) (-RADIUS * System.Math.Sin (cueangle - OfflineLowAIAssemblyCSharp.vmath.M_PI / 2) + tmpball.x),
											  (float) (RADIUS * System.Math.Cos (cueangle - OfflineLowAIAssemblyCSharp.vmath.M_PI / 2) + tmpball.y),
								 0f);
			 // pline1 is the ball shifted R·(cos θ, sin θ) sideways, and adding the same offset to
			 // holepos gives pline2, so pline1–pline2 runs parallel to the ball-to-hole line.
			 Vector3 temppos1 = pline1 - tmpball;
			 Vector3 pline2 = temppos1 + holepos;
			 bool check = checklinecollision (pline1, pline2);
			if (check == false) {
			return true;
			}
		// tao 2 diem vpline1, vpline2 cua do thi
		Vector3 vpline1 = new Vector3 ((float) (-RADIUS * System.Math.Sin (cueangle + OfflineLowAIAssemblyCSharp.vmath.M_PI / 2) + tmpball.x),
											 (float) (RADIUS * System.Math.Cos (cueangle + OfflineLowAIAssemblyCSharp.vmath.M_PI / 2) + tmpball.y),
											 0f);
			// θ + π/2 flips the offset to −R·(cos θ, sin θ), which gives the parallel edge on the
			// other side.
			Vector3 temppos2 = vpline1 - tmpball;
			Vector3 vpline2 = temppos2 + holepos;
			check = checklinecollision (vpline1, vpline2);
			if (check == false) {
			return true;
		}
			
			// pline1 also lies on the perpendicular through the ball, so only balls on the hole's
			// side of it are tested, and ballid leaves out the moving ball itself.
			check = checkballballcollision (tmpball, holepos, pline1, ballid);
			if (check == false) {
			return true;
		}
		return NGAI;
	}
	
// check cham tuong
public static bool checklinecollision(Vector3 pline1, Vector3 pline2) {
		bool check = true;
		// Segment-intersection test against border segments 1 to 18: the result is false if any of
		// the four side tests returns 0, or if each segment's endpoints fall on opposite sides of
		// the other.
		for (int i = 1; i <= 18; ++i) {
			int TT0 = OfflineLowAIAssemblyCSharp.vmath.checkapointwithaline (pline1, pline2, border [i, 0]);
			int TT1 = OfflineLowAIAssemblyCSharp.vmath.checkapointwithaline (pline1, pline2, border [i, 1]);
			int TT2 = OfflineLowAIAssemblyCSharp.vmath.checkapointwithaline (border [i, 0], border [i, 1], pline1);
			int TT3 = OfflineLowAIAssemblyCSharp.vmath.checkapointwithaline (border [i, 0], border [i, 1], pline2);
			if (TT0 == 0 || TT1 == 0 || TT2 == 0 || TT3 == 0) {
				return false;
			}
			// For example, a path from (−3, −5) to (−5, −5) has border[1]'s ends (y ≈ −9.89 and
			// −0.70) on opposite sides, and its own ends lie on opposite sides of x = −4.084, so
			// it is blocked.
			if (TT0 != TT1 && TT2 != TT3)
				return false;
		}
		return check;
	}
	
// check cham bi
public static bool checkballballcollision(Vector3 pointsrc, Vector3 pointdst, Vector3 phaptuyen, int ballid)
	{
		float distance = 0f;
		bool check = true;
		// Any ball except ballid on pointdst's side of the line pointsrc–phaptuyen blocks when its
		// centre is within 0.6858 of the line through pointsrc and pointdst. No bound is set past
		// pointdst.
		for (int i = 0; i < 16; ++i)
		{
			if (i != ballid){ 
				var pos = OfflineLowAIAssemblyCSharp.vmath.getTableCorFromCore (myProgram.balls.ball [i].r);
				int TT = OfflineLowAIAssemblyCSharp.vmath.checkapointwithaline (pointsrc, phaptuyen, pointdst);
				if (OfflineLowAIAssemblyCSharp.vmath.checkapointwithaline (pointsrc, phaptuyen, pos) != TT) {
					 continue;
				}
				distance = (float) DistanceFromPointToLine(pos, pointsrc, pointdst);
				if (distance < 2f * RADIUS){ 
					return false;
					 }
			}
		}
		return check;
	}

public static float DistanceFromPointToLine (Vector3 point, Vector3 pline1, Vector3 pline2) {
		// Absolute cross product divided by the length from pline1 to pline2: point (0,1) against
		// (0,0)–(2,0) gives |2·(0−1)| / 2 = 1. If pline1 equals pline2 the result is NaN, which
		// fails every < 2R test.
		return (float) (System.Math.Abs((pline2.x - pline1.x) * (pline1.y - point.y) - (pline1.x - point.x) * (pline2.y - pline1.y)) / System.Math.Sqrt(System.Math.Pow(pline2.x - pline1.x, 2) + System.Math.Pow(pline2.y - pline1.y, 2)));
	}

public static void setaimpos(){
// Two points at y = 0 on x = −4.084 and x = 6.584, and four near the corners at y = ±10.668 moved
// inward on both axes by 1.1/√2/2 ≈ 0.389. For example, aimpos[2] ≈ (−3.695, −10.279).
aimpos [0] = new Vector3 (-4.084f, 0f, 0f);
		aimpos [1] = new Vector3 (6.584f, 0f, 0f);
		aimpos [2] = new Vector3 (-4.084f + 1.1f / (float) System.Math.Sqrt (2) / 2, -10.668f + 1.1f / (float) System.Math.Sqrt (2) / 2, 0f);
		aimpos [3] = new Vector3 (6.584f - 1.1f / (float) System.Math.Sqrt (2) / 2, -10.668f + 1.1f / (float) System.Math.Sqrt (2) / 2, 0f);
		aimpos [4] = new Vector3 (6.584f - 1.1f / (float) System.Math.Sqrt (2) / 2, 10.668f - 1.1f / (float) System.Math.Sqrt (2) / 2, 0f);
		aimpos [5] = new Vector3 (-4.084f + 1.1f / (float) System.Math.Sqrt (2) / 2, 10.668f + -1.1f / (float) System.Math.Sqrt (2) / 2, 0f);
	}

public static void setstrongaimpos(){
// For example, strongaimpos[2] ≈ (−4.045, −10.629); index 5 writes its x differently but reaches
// the same −4.084 + 0.389 − 0.35.
strongaimpos [0] = new Vector3 (-4.434f, 0f, 0f);
		strongaimpos [1] = new Vector3 (6.934f, 0f, 0f);
		strongaimpos [2] = new Vector3 (-4.434f + 1.1f / (float) System.Math.Sqrt (2) / 2, -10.668f + 1.1f / (float) System.Math.Sqrt (2) / 2 - 0.35f, 0f);
		strongaimpos [3] = new Vector3 (6.934f - 1.1f / (float) System.Math.Sqrt (2) / 2, -10.668f + 1.1f / (float) System.Math.Sqrt (2) / 2 - 0.35f, 0f);
		strongaimpos [4] = new Vector3 (6.934f - 1.1f / (float) System.Math.Sqrt (2) / 2, 10.668f - 1.1f / (float) System.Math.Sqrt (2) / 2 + 0.35f, 0f);
		strongaimpos [5] = new Vector3 (-4.084f + 1.1f / (float) System.Math.Sqrt (2) / 2 - 0.35f, 10.668f + -1.1f / (float) System.Math.Sqrt (2) / 2 + 0.35f, 0f);
	}
	
// set wall
public static void setwall (){

// Segments 5 and 6 run along y = ±10.668 and stop 1.1/√2 ≈ 0.778 short of each corner. Segments
// 1–4 run along x = −4.084 and x = 6.584, split by a gap between y = −0.702 and 0.702.
border [6, 0] = new Vector3 (-4.084f + 1.1f / (float) System.Math.Sqrt (2), 10.668f, 0f);
border [6, 1] = new Vector3 (6.584f - 1.1f / (float) System.Math.Sqrt (2), 10.668f, 0f);
		
border [5, 0] = new Vector3 (-4.084f + 1.1f / (float) System.Math.Sqrt (2), -10.668f, 0f);
border [5, 1] = new Vector3 (6.584f - 1.1f / (float) System.Math.Sqrt (2), -10.668f, 0f);
		
border [1, 0] = new Vector3 (-4.084f, -10.668f + 1.1f / (float) System.Math.Sqrt (2), 0f);
border [1, 1] = new Vector3 (-4.084f, -0.7023894500732422f, 0f);
		
border [2, 0] = new Vector3 (-4.084f, 0.7023894500732422f, 0f);
border [2, 1] = new Vector3 (-4.084f,  10.668f - 1.1f / (float) System.Math.Sqrt (2), 0f);
		
border [3, 0] = new Vector3 (6.584f, -10.668f + 1.1f / (float) System.Math.Sqrt (2), 0f);
border [3, 1] = new Vector3 (6.584f, -0.7023894500732422f, 0f);
		
border [4, 0] = new Vector3 (6.584f, 0.7023894500732422f, 0f);
border [4, 1] = new Vector3 (6.584f,  10.668f - 1.1f / (float) System.Math.Sqrt (2), 0f);
		
// Segments 7–18 are short jaws leading 0.35 outward from each gap, such as border[7] from (−4.084,
// −0.702) to (−4.434, −0.575). Segments 19–24 join the outer ends of each pair.
border [7, 0] = new Vector3 (-4.084f, -0.7023894500732422f, 0f);
border [7, 1] = new Vector3 (-4.434f, -0.5750000476837158f, 0f);
		
border [8, 0] = new Vector3 (-4.084f, 0.7023894500732422f, 0f);
border [8, 1] = new Vector3 (-4.434f, 0.5750000476837158f, 0f);
		
border [19, 0] = new Vector3 (-4.434f, -0.5750000476837158f, 0f);
border [19, 1] = new Vector3 (-4.434f, 0.5750000476837158f, 0f);
		
border [9, 0] = new Vector3 (6.584f, 0.7023894500732422f, 0f);
border [9, 1] = new Vector3 (6.934f, 0.5750000476837158f, 0f);
		
border [10, 0] = new Vector3 (6.584f, -0.7023894500732422f, 0f);
border [10, 1] = new Vector3 (6.934f, -0.5750000476837158f, 0f);
		
border [20, 0] = new Vector3 (6.934f, -0.5750000476837158f, 0f);
border [20, 1] = new Vector3 (6.934f,0.5750000476837158f, 0f);
		
border [11, 0] = new Vector3 (-4.084f , -10.668f + 1.1f / (float) System.Math.Sqrt (2), 0f);
border [11, 1] = new Vector3 (-4.434f, -10.668f + 1.1f / (float) System.Math.Sqrt (2) - 0.35f, 0f);
		
border [12, 0] = new Vector3 (-4.084f + 1.1f / (float) System.Math.Sqrt (2) - 0.35f, -11.018001f, 0f);
border [12, 1] = new Vector3 (-4.084f + 1.1f / (float) System.Math.Sqrt (2), -10.668f, 0f);
		
border [21, 0] = new Vector3 (-4.434f, -10.668f  + 1.1f / (float) System.Math.Sqrt (2) - 0.35f, 0f);
border [21, 1] = new Vector3 (-4.084f + 1.1f / (float) System.Math.Sqrt (2) - 0.35f, -11.018001f, 0f);
		
border [13, 0] = new Vector3 (6.584f - 1.1f / (float) System.Math.Sqrt (2), -10.668f, 0f);
border [13, 1] = new Vector3 (6.584f - 1.1f / (float) System.Math.Sqrt (2) + 0.35f, -11.018001f, 0f);
		
border [14, 0] = new Vector3 (6.584f, -10.668f + 1.1f / (float) System.Math.Sqrt (2), 0f);
border [14, 1] = new Vector3 (6.934f, -10.668f + 1.1f / (float) System.Math.Sqrt (2) - 0.35f, 0f);
		
border [22, 0] = new Vector3 (6.584f - 1.1f / (float) System.Math.Sqrt (2) + 0.35f, -11.018001f, 0f);
border [22, 1] = new Vector3 (6.934f, -10.668f  + 1.1f / (float) System.Math.Sqrt (2) - 0.35f, 0f);
		
border [15, 0] = new Vector3 (6.584f, 10.668f - 1.1f / (float) System.Math.Sqrt (2), 0f);
border [15, 1] = new Vector3 (6.934f, 10.668f - 1.1f / (float) System.Math.Sqrt (2) + 0.35f, 0f);
		
border [16, 0] = new Vector3 (6.584f - 1.1f / (float) System.Math.Sqrt (2), 10.668f, 0f);
border [16, 1] = new Vector3 (6.584f - 1.1f / (float) System.Math.Sqrt (2) + 0.35f, 11.018001f, 0f);
		
border [23, 0] = new Vector3 (6.934f, 10.668f - 1.1f / (float) System.Math.Sqrt (2) + 0.35f, 0f);
border [23, 1] = new Vector3 (6.584f - 1.1f / (float) System.Math.Sqrt (2) + 0.35f, 11.018001f, 0f);
		
border [17, 0] = new Vector3 (-4.084f + 1.1f / (float) System.Math.Sqrt (2), 10.668f, 0f);
border [17, 1] = new Vector3 (-4.084f + 1.1f / (float) System.Math.Sqrt (2) - 0.35f, 11.018001f, 0f);
		
border [18, 0] = new Vector3 (-4.084f, 10.668f - 1.1f / (float) System.Math.Sqrt (2), 0f);
border [18, 1] = new Vector3 (-4.434f, 10.668f - 1.1f / (float) System.Math.Sqrt (2) + 0.35f, 0f);
		
border [24, 0] = new Vector3 (-4.084f + 1.1f / (float) System.Math.Sqrt (2) - 0.35f, 11.018001f, 0f);
border [24, 1] = new Vector3 (-4.434f, 10.668f - 1.1f / (float) System.Math.Sqrt (2) + 0.35f, 0f);

}
}
