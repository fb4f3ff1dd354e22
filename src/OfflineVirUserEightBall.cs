/*
 * Holds the static geometry the computer player aims with, all in a flat plane with z at 0. Start
 * fills three shared tables: aimpos and strongaimpos with six target points each, and border with
 * wall segments. Every check below reads these statics, so they stay at zero until some instance's
 * Start has run. The angle helpers turn two points into a direction, and the contact-point and
 * side-point helpers build the lines a shot follows. The clearance checks test those lines against
 * the walls and the live balls in OfflineVirUserAssemblyCSharp.myProgram.balls; findgoodball
 * chains them to pick a shot, and findallballtobroke looks for a ball with three or more others
 * close around it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Timers;
using UnityEngine;
public class OfflineVirUserEightBall : MonoBehaviour
{
		public static GameObject lineRenderer1;
		/// <summary>
		/// Six target points that findgoodball uses as hole positions; filled by setaimpos and read
		/// through getaipos.
		/// </summary>
		public static Vector3[] aimpos=new Vector3[6];
		/// <summary>
		/// Six points, each its aimpos slot pushed 0.35 outward; read through getstrongaipos.
		/// </summary>
		public static Vector3[] strongaimpos=new Vector3[6];
		/// <summary>
		/// Two ball centres touch at 2 * RADIUS, which is 0.6858. That is both the clearance every
		/// path check demands and the offset of the contact point.
		/// </summary>
		public static readonly float RADIUS = 0.3429f;
		/// <summary>
		/// A tenth of RADIUS, used only by checkcueballtodestballcollision_timbatbang.
		/// </summary>
		public static readonly float CORRADIUS = 0.03429f;
		
		/// <summary>
		/// Wall segments, with the start in [index, 0] and the end in [index, 1]. setwall fills
		/// rows 1 to 24 and leaves row 0 at zero, and checklinecollision walks rows 1 to 18.
		/// </summary>
		public static Vector3[,] border=new Vector3[25,2];
		/// <summary>
		/// Builds the static tables. Before it runs, every aim point and wall end sits at the
		/// origin.
		/// </summary>
		void Start ()
		{
				setaimpos ();
				setstrongaimpos ();
				setwall ();
		}
		void Update ()
		{
		
		}
		/// <summary>
		/// Same sweep as checkcueballtodestballcollision, but it reads ball positions straight from
		/// r.x and r.y without getTableCorFromCore and demands 2 * CORRADIUS. The three point
		/// arguments must therefore be in that raw scale.
		/// </summary>
		public static bool checkcueballtodestballcollision_timbatbang(Vector3 cueballpos,Vector3 phaptuyencue,Vector3 pointfound,Vector3 phaptuyendest,int ballid)
		{
				float dist = 0;
				bool check = true;
				for (int i = 1; i < 16; i++) {
						if (i != ballid) {
								if (OfflineVirUserAssemblyCSharp.myProgram.balls.ball [i].in_game == 0)
										continue;
								Vector3 point = new Vector3 ((float)OfflineVirUserAssemblyCSharp.myProgram.balls.ball [i].r.x, (float)OfflineVirUserAssemblyCSharp.myProgram.balls.ball [i].r.y, 0);
								
								// temp1 is the side of the line across the path at the cue ball on
								// which the contact point lies, and temp2 is the side of the line
								// across the path at the contact point on which the cue ball lies.
								// A ball is measured only when it falls on those same sides, or on
								// the first line.
								int temp1 = OfflineVirUserAssemblyCSharp.vmath.checkapointwithaline (cueballpos, phaptuyencue, pointfound);
								int temp2 = OfflineVirUserAssemblyCSharp.vmath.checkapointwithaline (pointfound, phaptuyendest, cueballpos);
								if (OfflineVirUserAssemblyCSharp.vmath.checkapointwithaline (cueballpos, phaptuyencue, point) != temp1 && OfflineVirUserAssemblyCSharp.vmath.checkapointwithaline (cueballpos, phaptuyencue, point) != 0)
										continue;
								if (OfflineVirUserAssemblyCSharp.vmath.checkapointwithaline (pointfound, phaptuyendest, point) != temp2 && OfflineVirUserAssemblyCSharp.vmath.checkapointwithaline (cueballpos, phaptuyencue, point) != 0)
										continue;
								// Measured against the infinite line through cueballpos and
								// pointfound, so only the side tests above limit the check to the
								// stretch between the two points. The search stops at the first
								// ball found too close.
								dist = DistanceFromPointToLine (point, cueballpos, pointfound);
								if (dist < 2 * CORRADIUS)
										return false;
						}
				}
				return check;	
		}
		/// <summary>
		/// Returns true when the cue ball can roll from cueballpos to pointfound without coming
		/// within 2 * RADIUS of another ball in play. phaptuyencue and phaptuyendest come from
		/// getphaptuyencueball and getphaptuyendestball. Ball 0 and ballid are never tested.
		/// </summary>
		public static bool checkcueballtodestballcollision (Vector3 cueballpos, Vector3 phaptuyencue, Vector3 pointfound, Vector3 phaptuyendest, int ballid)
		{
				float dist = 0;
				bool check = true;
				for (int i = 1; i < 16; i++) {
						if (i != ballid) {
								if (OfflineVirUserAssemblyCSharp.myProgram.balls.ball [i].in_game == 0)
										continue;
								Vector3 point = OfflineVirUserAssemblyCSharp.vmath.getTableCorFromCore (OfflineVirUserAssemblyCSharp.myProgram.balls.ball [i].r);
								
								int temp1 = OfflineVirUserAssemblyCSharp.vmath.checkapointwithaline (cueballpos, phaptuyencue, pointfound);
								int temp2 = OfflineVirUserAssemblyCSharp.vmath.checkapointwithaline (pointfound, phaptuyendest, cueballpos);
								if (OfflineVirUserAssemblyCSharp.vmath.checkapointwithaline (cueballpos, phaptuyencue, point) != temp1 && OfflineVirUserAssemblyCSharp.vmath.checkapointwithaline (cueballpos, phaptuyencue, point) != 0)
										continue;
								if (OfflineVirUserAssemblyCSharp.vmath.checkapointwithaline (pointfound, phaptuyendest, point) != temp2 && OfflineVirUserAssemblyCSharp.vmath.checkapointwithaline (cueballpos, phaptuyencue, point) != 0)
										continue;
								// Example: with the start at (0,0) and the contact at (0,5), a
								// ball at (0.5,2) lies 0.5 from the path. That is under 0.6858, so
								// the method returns false.
								dist = DistanceFromPointToLine (point, cueballpos, pointfound);
								if (dist < 2 * RADIUS)
										return false;
						}
				}
				return check;
		}
		/// <summary>
		/// Gives the angle in radians where 0 points along +y and growing values turn toward -x, so
		/// the unit direction is (-sin a, cos a). Above the start, atan gives (-π/2, π/2); below
		/// it, π is added; negative results then get 2π added, which keeps results in [0, 2π).
		/// Example: from (0,0) to (1,0), y is equal and x grows, so -π/2 becomes 3π/2, whose (-sin,
		/// cos) is (1,0). Equal points give π/2.
		/// </summary>
		public static float getAnglefromcueballtodestball (Vector3 cueballpos, Vector3 balldest)
		{
				float tanangle = 0;
				Vector3 point2 = balldest;
				
				
				if (point2.y > cueballpos.y)
						tanangle = (float)Math.Atan ((-point2.x + cueballpos.x) / (point2.y - cueballpos.y));
				else if (point2.y == cueballpos.y) {
						if (point2.x - cueballpos.x > 0)
								tanangle = -(float)OfflineVirUserAssemblyCSharp.vmath.M_PI / 2;
						else
								tanangle = (float)OfflineVirUserAssemblyCSharp.vmath.M_PI / 2;
				} else
						tanangle = (float)OfflineVirUserAssemblyCSharp.vmath.M_PI + (float)Math.Atan ((-point2.x + cueballpos.x) / (point2.y - cueballpos.y));
				if (tanangle < 0 && tanangle > -90) {
						tanangle += (float)OfflineVirUserAssemblyCSharp.vmath.M_PI * 2;
				}
				return tanangle;
		}
		/// <summary>
		/// After the π shift the offset is 2 * RADIUS·(sin a, -cos a), which places the point
		/// behind balldest against direction a. This is where the cue ball's centre must be to send
		/// the ball along a. Example: a ball at (0,0) with a = 0 gives (0, -0.6858).
		/// </summary>
		public static Vector3 getpointfromcueballtodestball (Vector3 balldest, float tanangle)
		{
				Vector3 pointfound = new Vector3 (
						-2 * RADIUS * (float)Math.Sin (tanangle+ OfflineVirUserAssemblyCSharp.vmath.M_PI) + balldest.x, 
						2 * RADIUS * (float)Math.Cos (tanangle+ OfflineVirUserAssemblyCSharp.vmath.M_PI) + balldest.y, 
						0);
				return pointfound;
		}
		/// <summary>
		/// Moves pointfound by RADIUS along (cos a, sin a), which is square to the travel direction
		/// (-sin a, cos a). The pair of points forms the line across the path at the contact, used
		/// for side tests.
		/// </summary>
		public static Vector3 getphaptuyendestball (Vector3 pointfound, float cueangle)
		{
				Vector3 phaptuyendest = new Vector3 (
						-RADIUS * (float)Math.Sin (cueangle - OfflineVirUserAssemblyCSharp.vmath.M_PI / 2) + pointfound.x, 
						RADIUS * (float)Math.Cos (cueangle - OfflineVirUserAssemblyCSharp.vmath.M_PI / 2) + pointfound.y, 
						0);
				return phaptuyendest;
		}
		/// <summary>
		/// Same construction at the cue ball, giving the line across the path at the start.
		/// </summary>
		public static Vector3 getphaptuyencueball (Vector3 cueballpos, float cueangle)
		{
				Vector3 phaptuyencue = new Vector3 (
						-RADIUS * (float)Math.Sin (cueangle - OfflineVirUserAssemblyCSharp.vmath.M_PI / 2) + cueballpos.x, 
						RADIUS * (float)Math.Cos (cueangle - OfflineVirUserAssemblyCSharp.vmath.M_PI / 2) + cueballpos.y, 
						0);
				return phaptuyencue;
		}
		
		public static Vector3 getaipos (int i)
		{
				return aimpos [i];
		}
		public static Vector3 getstrongaipos (int i)
		{
				return strongaimpos [i];
		}
		/// <summary>
		/// A result of true means the way to holepos is blocked by a wall or by another ball.
		/// </summary>
		public static bool checkAIballcollision (Vector3 ball, int ballid, Vector3 holepos)
		{
				return checkallcollision (ball, ballid, holepos);
				
		}
		
		/// <summary>
		/// Applies the angle rule of getanglefromballtohole with the ball placed at (10 * r.x +
		/// 1.25, 10 * r.y) instead of using the getTableCorFromCore result.
		/// </summary>
		public static float test (OfflineVirUserAssemblyCSharp.BallType ball, int ballid, Vector3 holepos)
		{
				Vector3 ballcenter = OfflineVirUserAssemblyCSharp.vmath.getTableCorFromCore (ball.r);
				float tanangle = 0;
				if (holepos.y > 10d * ball.r.y)
						tanangle = (float)Math.Atan ((-holepos.x + 10d * ball.r.x + 1.25) / (holepos.y - 10d * ball.r.y));
				else if (holepos.y == 10d * ball.r.y) {
						if (holepos.x - 10d * ball.r.x - 1.25 > 0)
								tanangle = -(float)OfflineVirUserAssemblyCSharp.vmath.M_PI / 2;
						else
								tanangle = (float)OfflineVirUserAssemblyCSharp.vmath.M_PI / 2;
				} else
						tanangle = (float)OfflineVirUserAssemblyCSharp.vmath.M_PI + (float)Math.Atan ((-holepos.x + 10d * ball.r.x + 1.25) / (holepos.y - 10d * ball.r.y));
				if (tanangle < 0 && tanangle > -90) {
						tanangle += (float)OfflineVirUserAssemblyCSharp.vmath.M_PI * 2;
				}
				
				return tanangle;
		}
		public static float getanglefromballtohole (Vector3 ball, Vector3 holepos)
		{
				float tanangle = 0;
				
		
				if (holepos.y > ball.y)
						tanangle = (float)Math.Atan ((-holepos.x + ball.x) / (holepos.y - ball.y));
				else if (holepos.y == ball.y) {
						if (holepos.x - ball.x > 0)
								tanangle = -(float)OfflineVirUserAssemblyCSharp.vmath.M_PI / 2;
						else
								tanangle = (float)OfflineVirUserAssemblyCSharp.vmath.M_PI / 2;
				} else
						tanangle = (float)OfflineVirUserAssemblyCSharp.vmath.M_PI + (float)Math.Atan ((-holepos.x + ball.x) / (holepos.y - ball.y));
				if (tanangle < 0 && tanangle > -90) {
						tanangle += (float)OfflineVirUserAssemblyCSharp.vmath.M_PI * 2;
				}
				return tanangle;
		}
		/// <summary>
		/// Tests the ball's full width on the way to holepos. The two edge lines run parallel to
		/// the centre line, RADIUS to each side, and each must miss every wall; then the centre
		/// line must miss the other balls. Any failure returns true at once, so false means every
		/// test passed.
		/// </summary>
		public static bool checkallcollision (Vector3 ball, int ballid, Vector3 holepos)
		{
				bool check = false;
				
				
				
				Vector3 ballcenter = ball;
				float tanangle = getanglefromballtohole (ball, holepos);
				
			
				// ballpos1 is ball + RADIUS·(cos a, sin a), and adding the same offset to holepos
				// gives the far end of that edge line. Example: a = 0 (target straight up) puts
				// the two edges at x ± 0.3429.
				Vector3 ballpos1 = new Vector3 (
						-RADIUS * (float)Math.Sin (tanangle - OfflineVirUserAssemblyCSharp.vmath.M_PI / 2) + ballcenter.x, 
						RADIUS * (float)Math.Cos (tanangle - OfflineVirUserAssemblyCSharp.vmath.M_PI / 2) + ballcenter.y, 
						0);
				Vector3 tempholepos = ballpos1 - ballcenter;
				Vector3 ballpos1hole = tempholepos + holepos;
				bool temp = checklinecollision (ballpos1, ballpos1hole);
				if (!temp)
						return true;
			// Since sin(a + π/2) = cos a and cos(a + π/2) = -sin a, ballpos2 sits RADIUS on the
			// opposite side of the centre.
			Vector3 ballpos2 = new Vector3 (
					-RADIUS * (float)Math.Sin (tanangle + OfflineVirUserAssemblyCSharp.vmath.M_PI / 2) + ballcenter.x, 
					RADIUS * (float)Math.Cos (tanangle + OfflineVirUserAssemblyCSharp.vmath.M_PI / 2) + ballcenter.y, 
					0);
				Vector3 tempholepos2 = ballpos2 - ballcenter;
				Vector3 ballpos2hole = tempholepos2 + holepos;
				temp = checklinecollision (ballpos2, ballpos2hole);
				if (!temp)
						return true;
				// ballpos1 doubles as the side point: the line from the centre through it crosses
				// the path at the start, so balls behind the object ball are ignored.
				temp = checkballballcollision (ballcenter, holepos, ballpos1, ballid);
				if (!temp)
						return true;
				return check;
		}
		/// <summary>
		/// Returns false as soon as the segment from pline1 to pline2 meets a wall in border rows 1
		/// to 18, and true otherwise. A crossing is detected when the wall's ends lie on opposite
		/// sides of the path line and the path's ends lie on opposite sides of the wall line.
		/// </summary>
		public static bool checklinecollision (Vector3 pline1, Vector3 pline2)
		{
				bool check = true;
				
				for (int i = 1; i < 19; i++) {
						int result1 = OfflineVirUserAssemblyCSharp.vmath.checkapointwithaline (pline1, pline2, border [i, 0]);
						int result2 = OfflineVirUserAssemblyCSharp.vmath.checkapointwithaline (pline1, pline2, border [i, 1]);
						int result3 = OfflineVirUserAssemblyCSharp.vmath.checkapointwithaline (border [i, 0], border [i, 1], pline1);
						int result4 = OfflineVirUserAssemblyCSharp.vmath.checkapointwithaline (border [i, 0], border [i, 1], pline2);
						// A 0 from any of the four side tests counts as a hit. This includes a
						// wall end that lies on the extended path line beyond the segment.
						if (result1 == 0 || result2 == 0 || result3 == 0 || result4 == 0) {
								return false;
						} else if (result1 != result2 && result3 != result4) {
								return false;
						}
				}
				return check;
		}
		/// <summary>
		/// Returns false when any ball in play other than ballid, ball 0 included, lies within 2 *
		/// RADIUS of the line from pointsrc to pointdst. Only balls behind pointsrc are skipped,
		/// with the line through pointsrc and phaptuyen as the boundary. There is no cut-off at
		/// pointdst, so a ball past the far end on the same line also counts.
		/// </summary>
		public static bool checkballballcollision (Vector3 pointsrc, Vector3 pointdst, Vector3 phaptuyen, int ballid)
		{
				float dist = 0;
				bool check = true;
				for (int i = 0; i < 16; i++) {
						if (i != ballid) {
								if (OfflineVirUserAssemblyCSharp.myProgram.balls.ball [i].in_game == 0)
										continue;
								Vector3 point = OfflineVirUserAssemblyCSharp.vmath.getTableCorFromCore (OfflineVirUserAssemblyCSharp.myProgram.balls.ball [i].r);
								
								int temp1 = OfflineVirUserAssemblyCSharp.vmath.checkapointwithaline (pointsrc, phaptuyen, pointdst);
								
								if (OfflineVirUserAssemblyCSharp.vmath.checkapointwithaline (pointsrc, phaptuyen, point) != temp1 && OfflineVirUserAssemblyCSharp.vmath.checkapointwithaline (pointsrc, phaptuyen, point) != 0)
										continue;
								dist = DistanceFromPointToLine (point, pointsrc, pointdst);
								if (dist < 2 * RADIUS)
										return false;
						}
				}
				return check;
		}
		/// <summary>
		/// Divides the absolute 2D cross product by the segment length, which gives the distance to
		/// the infinite line. Example: point (1,0) and line (0,0)-(0,5) give |0·0 - (-1)·5| / 5 =
		/// 1. If the two line points coincide, the float division yields infinity or NaN, and every
		/// caller's &lt; test then finds no hit.
		/// </summary>
		public static float DistanceFromPointToLine (Vector3 point, Vector3 pline1, Vector3 pline2)
		{
				return Math.Abs ((pline2.x - pline1.x) * (pline1.y - point.y) - (pline1.x - point.x) * (pline2.y - pline1.y)) / (float)Math.Sqrt (Math.Pow (pline2.x - pline1.x, 2) + Math.Pow (pline2.y - pline1.y, 2));
				
		}
		/// <summary>
		/// The x values -4.084 and 6.584 and the y values ±10.668 are the same bounds findgoodball
		/// uses for where the cue ball's centre may stand. Slots 0 and 1 lie at y = 0 on the two x
		/// sides. Slots 2 to 5 sit inward from the four corners by 1.1 / √2 / 2, about 0.389, on
		/// both axes.
		/// </summary>
		public static void setaimpos ()
		{
				aimpos [0] = new Vector3 (-4.084f, 0, 0);
				aimpos [1] = new Vector3 (6.584f, 0, 0);
				aimpos [2] = new Vector3 (-4.084f + 1.1f / (float)Math.Sqrt (2) / 2, -10.668f + 1.1f / (float)Math.Sqrt (2) / 2, 0);
				aimpos [3] = new Vector3 (6.584f - 1.1f / (float)Math.Sqrt (2) / 2, -10.668f + 1.1f / (float)Math.Sqrt (2) / 2, 0);
				aimpos [4] = new Vector3 (6.584f - 1.1f / (float)Math.Sqrt (2) / 2, 10.668f - 1.1f / (float)Math.Sqrt (2) / 2, 0);
				aimpos [5] = new Vector3 (-4.084f + 1.1f / (float)Math.Sqrt (2) / 2, 10.668f + -1.1f / (float)Math.Sqrt (2) / 2, 0);
				
				
				
		}
		/// <summary>
		/// Slots 0 and 1 move 0.35 outward along x only, and slots 2 to 5 move 0.35 outward on both
		/// axes. Slot 5 gets the same result by subtracting 0.35 from aimpos's x base.
		/// </summary>
		public static void setstrongaimpos ()
		{
				strongaimpos [0] = new Vector3 (-4.434f, 0, 0);
				strongaimpos [1] = new Vector3 (6.934f, 0, 0);
				strongaimpos [2] = new Vector3 (-4.434f + 1.1f / (float)Math.Sqrt (2) / 2, -10.668f + 1.1f / (float)Math.Sqrt (2) / 2-0.35f, 0);
				strongaimpos [3] = new Vector3 (6.934f - 1.1f / (float)Math.Sqrt (2) / 2, -10.668f + 1.1f / (float)Math.Sqrt (2) / 2-0.35f, 0);
				strongaimpos [4] = new Vector3 (6.934f - 1.1f / (float)Math.Sqrt (2) / 2, 10.668f - 1.1f / (float)Math.Sqrt (2) / 2+0.35f, 0);
				strongaimpos [5] = new Vector3 (-4.084f + 1.1f / (float)Math.Sqrt (2) / 2-0.35f, 10.668f + -1.1f / (float)Math.Sqrt (2) / 2+0.35f, 0);
				
				
				
		}
		/// <summary>
		/// Rows 1 to 6 are the straight walls along x = -4.084, x = 6.584 and y = ±10.668, broken
		/// at y = ±0.702 and near the corners. Rows 7 to 18 run 0.35 outward from those break ends.
		/// Rows 19 to 24 join the outer ends of each pair.
		/// </summary>
		public static void setwall ()
		{
				border [6, 0] = new Vector3 (-4.084f + 1.1f / (float)Math.Sqrt (2), 10.668f, 0);
				border [6, 1] = new Vector3 (6.584f - 1.1f / (float)Math.Sqrt (2), 10.668f, 0);
				border [5, 0] = new Vector3 (-4.084f + 1.1f / (float)Math.Sqrt (2), -10.668f, 0);
				border [5, 1] = new Vector3 (6.584f - 1.1f / (float)Math.Sqrt (2), -10.668f, 0);
				
				border [1, 0] = new Vector3 (-4.084f, -10.668f + 1.1f / (float)Math.Sqrt (2), 0);
				border [1, 1] = new Vector3 (-4.084f, -7.023895E-01f, 0);
				border [2, 0] = new Vector3 (-4.084f, 7.023895E-01f, 0);
				border [2, 1] = new Vector3 (-4.084f, 10.668f - 1.1f / (float)Math.Sqrt (2), 0);
				border [3, 0] = new Vector3 (6.584f, -10.668f + 1.1f / (float)Math.Sqrt (2), 0);
				border [3, 1] = new Vector3 (6.584f, -7.023895E-01f, 0);
				border [4, 0] = new Vector3 (6.584f, 7.023895E-01f, 0);
				border [4, 1] = new Vector3 (6.584f, 10.668f - 1.1f / (float)Math.Sqrt (2), 0);
				border [7, 0] = new Vector3 (-4.084f, -7.023895E-01f, 0);
				border [7, 1] = new Vector3 (-4.434f, -5.750000E-01f, 0);
				border [8, 0] = new Vector3 (-4.084f, 7.023895E-01f, 0);
				border [8, 1] = new Vector3 (-4.434f, 5.750000E-01f, 0);
				border [19, 0] = new Vector3 (-4.434f, -5.750000E-01f, 0);
				border [19, 1] = new Vector3 (-4.434f, 5.750000E-01f, 0);
				border [9, 0] = new Vector3 (6.584f, 7.023895E-01f, 0);
				border [9, 1] = new Vector3 (6.934f, 5.750000E-01f, 0);
				border [10, 0] = new Vector3 (6.584f, -7.023895E-01f, 0);
				border [10, 1] = new Vector3 (6.934f, -5.750000E-01f, 0);
				border [20, 0] = new Vector3 (6.934f, -5.750000E-01f, 0);
				border [20, 1] = new Vector3 (6.934f, 5.750000E-01f, 0);
				border [11, 0] = new Vector3 (-4.084f, -10.668f + 1.1f / (float)Math.Sqrt (2), 0);
				border [11, 1] = new Vector3 (-4.434f, -10.668f + 1.1f / (float)Math.Sqrt (2) - 0.35f, 0);
				
				border [12, 0] = new Vector3 (-4.084f + 1.1f / (float)Math.Sqrt (2) - 0.35f, -11.018001f, 0);
				border [12, 1] = new Vector3 (-4.084f + 1.1f / (float)Math.Sqrt (2), -10.668f, 0);
				border [21, 0] = new Vector3 (-4.434f, -10.668f + 1.1f / (float)Math.Sqrt (2) - 0.35f, 0);
				border [21, 1] = new Vector3 (-4.084f + 1.1f / (float)Math.Sqrt (2) - 0.35f, -11.018001f, 0);
				
				border [13, 0] = new Vector3 (6.584f - 1.1f / (float)Math.Sqrt (2), -10.668f, 0);
				border [13, 1] = new Vector3 (6.584f - 1.1f / (float)Math.Sqrt (2) + 0.35f, -11.018001f, 0);
				border [14, 0] = new Vector3 (6.584f, -10.668f + 1.1f / (float)Math.Sqrt (2), 0);
				border [14, 1] = new Vector3 (6.934f, -10.668f + 1.1f / (float)Math.Sqrt (2) - 0.35f, 0);
				border [22, 0] = new Vector3 (6.584f - 1.1f / (float)Math.Sqrt (2) + 0.35f, -11.018001f, 0);
				border [22, 1] = new Vector3 (6.934f, -10.668f + 1.1f / (float)Math.Sqrt (2) - 0.35f, 0);
				
				border [15, 0] = new Vector3 (6.584f, 10.668f - 1.1f / (float)Math.Sqrt (2), 0);
				border [15, 1] = new Vector3 (6.934f, 10.668f - 1.1f / (float)Math.Sqrt (2) + 0.35f, 0);
				border [16, 0] = new Vector3 (6.584f - 1.1f / (float)Math.Sqrt (2), 10.668f, 0);
				border [16, 1] = new Vector3 (6.584f - 1.1f / (float)Math.Sqrt (2) + 0.35f, 11.018001f, 0);
				border [23, 0] = new Vector3 (6.934f, 10.668f - 1.1f / (float)Math.Sqrt (2) + 0.35f, 0);
				border [23, 1] = new Vector3 (6.584f - 1.1f / (float)Math.Sqrt (2) + 0.35f, 11.018001f, 0);
				
				border [17, 0] = new Vector3 (-4.084f + 1.1f / (float)Math.Sqrt (2), 10.668f, 0);
				border [17, 1] = new Vector3 (-4.084f + 1.1f / (float)Math.Sqrt (2) - 0.35f, 11.018001f, 0);
				border [18, 0] = new Vector3 (-4.084f, 10.668f - 1.1f / (float)Math.Sqrt (2), 0);
				border [18, 1] = new Vector3 (-4.434f, 10.668f - 1.1f / (float)Math.Sqrt (2) + 0.35f, 0);
				border [24, 0] = new Vector3 (-4.084f + 1.1f / (float)Math.Sqrt (2) - 0.35f, 11.018001f, 0);
				border [24, 1] = new Vector3 (-4.434f, 10.668f - 1.1f / (float)Math.Sqrt (2) + 0.35f, 0);
		}
		
		/// <summary>
		/// Scans in ascending order and returns the first ball whose findballtobroke succeeds, or
		/// -1 if none does. bc -1 covers balls 1 to 15, including 8; bc 0 covers 1 to 7; bc 1
		/// covers 9 to 15; any other value checks ball 8 alone.
		/// </summary>
		public static int findallballtobroke (int bc)
		{
				if (bc == -1) {
						for(int i=1;i<16;i++){
								if(findballtobroke (i) != -1) 
										return i;
						}
						return -1;
				}	
				if (bc == 0) {
						for (int i = 1; i < 8; i++) {
								if (findballtobroke (i) != -1) {
										return i;
								}
						}
						return -1;
				}
				if (bc == 1) {
						for (int i = 9; i < 16; i++) {
								if (findballtobroke (i) != -1)
										return i;
						}
						return -1;
				}
				if (findballtobroke (8) != -1)
						return 8;
				return -1;
		}
		/// <summary>
		/// Returns i when ball i is in play and at least four in-play balls among 1 to 15 have
		/// centres within 5 * RADIUS (1.7145) of it; otherwise returns -1. Ball i counts itself at
		/// distance 0, so three near neighbours suffice, and ball 0 is never counted. Example: ball
		/// 5 with balls 6, 7 and 9 each 1.0 away reaches num 4 when j is 9.
		/// </summary>
		public static int findballtobroke (int i)
		{
				Vector3 ballcenter;
				Vector3 ball1;
				int num = 0;
				if (OfflineVirUserAssemblyCSharp.myProgram.balls.ball [i].in_game != 0) {
						ballcenter = OfflineVirUserAssemblyCSharp.vmath.getTableCorFromCore (OfflineVirUserAssemblyCSharp.myProgram.balls.ball [i].r);
						num = 0;
						for (int j = 1; j < 16; j++) {
								if (OfflineVirUserAssemblyCSharp.myProgram.balls.ball [j].in_game != 0) {
										ball1 = OfflineVirUserAssemblyCSharp.vmath.getTableCorFromCore (OfflineVirUserAssemblyCSharp.myProgram.balls.ball [j].r);
										if (Vector3.Distance (ballcenter, ball1) <= RADIUS * 5) {
						
												num++;
												if (num >= 4) {
														return i;
												}
										}
								}
						}
				}
				return -1;
		}
		// findgoodball: added for this build (the first commit calls it from OfflineVirUserCallHoleAI
		// but does not have it).
		/// <summary>
		/// The computer's choice of a shot. For every ball of collection bc (numbered as in
		/// findallballtobroke: -1 every ball but the 8, 0 the balls 1..7, 1 the balls 9..15, any other
		/// value the 8) still on the table and every pocket in aimpos order, it keeps the ones whose
		/// way to the pocket is clear, whose contact point the cue ball reaches from cueballpos along
		/// a clear line and whose cut is under 75 degrees. The easiest wins: the smallest cut, then the
		/// shortest way. Returns the cue angle (as getAnglefromcueballtodestball measures it), or -1
		/// when there is no such shot; cueballdest is where the cue ball meets the ball, aimindex the
		/// pocket's index in aimpos and ballnumber the ball.
		/// </summary>
		public static float findgoodball (int bc, Vector3 cueballpos, out Vector3 cueballdest, out int aimindex, out int ballnumber)
		{
				// If no pairing passes every filter, best stays -1 and cueballdest stays NaN.
				// Callers must test the return value before using the outs.
				float best = -1;
				float bestscore = float.MaxValue;
				cueballdest = new Vector3 (float.NaN, float.NaN, float.NaN);
				aimindex = -1;
				ballnumber = -1;
				// Flattened like each ball position below, so Vector3.Distance in the score is a
				// plane distance.
				cueballpos.z = 0;
				// first and last bound the ball loop: bc 0 gives 1 to 7, bc 1 gives 9 to 15, and
				// -1 gives 1 to 15 with ball 8 skipped below. Any other value gives ball 8 alone.
				int first = 1, last = 15;
				if (bc == 0) {
						last = 7;
				} else if (bc == 1) {
						first = 9;
				} else if (bc != -1) {
						first = last = 8;
				}
				// 75 degrees in radians, about 1.309.
				float maxcut = (float)OfflineVirUserAssemblyCSharp.vmath.M_PI * 75 / 180;
				for (int i = first; i <= last; i++) {
						if ((bc == -1 && i == 8) || OfflineVirUserAssemblyCSharp.myProgram.balls.ball [i].in_game == 0)
								continue;
						Vector3 ball = OfflineVirUserAssemblyCSharp.vmath.getTableCorFromCore (OfflineVirUserAssemblyCSharp.myProgram.balls.ball [i].r);
						ball.z = 0;
						for (int k = 0; k < 6; k++) {
								Vector3 hole = aimpos [k];
								if (checkAIballcollision (ball, i, hole))
										continue;
								float tohole = getanglefromballtohole (ball, hole);
								Vector3 contact = getpointfromcueballtodestball (ball, tohole);
								// The cue ball's centre must be able to stand at the contact point.
								if (contact.x < -4.084f + RADIUS || contact.x > 6.584f - RADIUS || Math.Abs (contact.y) > 10.668f - RADIUS)
										continue;
								float cueangle = getAnglefromcueballtodestball (cueballpos, contact);
								// Folds the gap between the two angles into [0, π]: the mod drops
								// whole turns, and values above π are taken the short way round.
								// Example: cueangle 6.2 and tohole 0.1 differ by 6.1, which
								// becomes 2π - 6.1, about 0.18.
								float cut = Math.Abs (cueangle - tohole) % (2 * (float)OfflineVirUserAssemblyCSharp.vmath.M_PI);
								if (cut > (float)OfflineVirUserAssemblyCSharp.vmath.M_PI)
										cut = 2 * (float)OfflineVirUserAssemblyCSharp.vmath.M_PI - cut;
								if (cut > maxcut)
										continue;
								// The side points limit the checked stretch to the part between
								// the cue ball and the contact point. Ball i is passed as ballid
								// and so is left out.
								if (!checkcueballtodestballcollision (cueballpos, getphaptuyencueball (cueballpos, cueangle), contact, getphaptuyendestball (contact, cueangle), i))
										continue;
								// Adds a small length term to the cut, so 0.1 radian of cut weighs
								// as much as 2 units of travel. Example: a cut of 0.2 with 3 units
								// to the contact and 4 to the target scores 0.2 + 0.35 = 0.55.
								float score = cut + 0.05f * (Vector3.Distance (cueballpos, contact) + Vector3.Distance (ball, hole));
								// Strict < keeps the first of equal scores, so lower ball numbers
								// and lower aimpos slots win ties.
								if (score < bestscore) {
										bestscore = score;
										best = cueangle;
										cueballdest = contact;
										aimindex = k;
										ballnumber = i;
								}
						}
				}
				return best;
		}
		private int[] findballtohole (int bc)
		{
				int[] holeid = new int[16];
				for (int i = 0; i < 16; i++) {
						holeid [i] = -1;
				}
				if (bc == -1) {
						for (int i = 1; i < 16; i++) {
						}
				} else if (bc == 1) {
						for (int i = 9; i < 16; i++) {
						}
				} else if (bc == 0) {
						for (int i = 1; i < 8; i++) {
						}
				} else if (bc == 2) {
				}
				return holeid;
		}
		
}
