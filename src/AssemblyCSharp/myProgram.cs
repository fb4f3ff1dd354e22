/*
 * The ball physics of every mode, written once. Each mode reaches it under its own namespace's
 * name (OfflineAssemblyCSharp.myProgram and the others derive from this class and add nothing),
 * so all of them share these static fields.
 *
 * Units are those of vmath.cs: metres and seconds, table centre at the origin, x across the
 * 1.0668 wide bed, y along the 2.1336 long bed, z up and always 0. Ball radius 0.03429. The scene
 * is 10 times larger with x shifted by 1.25 (vmath.getTableCorFromCore). The cushions, the
 * 45-degree corner jaws and the 20-degree side jaws follow the outlines OfflineHelpControl draws
 * (veline for the cushion noses, veballline for where a ball centre can go). walls.hole[k] is
 * the pocket the screens number k + 1: 0 (-x,-y) corner, 1 (-x,0) side, 2 (-x,+y) corner,
 * 3 (+x,+y) corner, 4 (+x,0) side, 5 (+x,-y) corner; lobivuavao, holeball8in and selectedhole
 * use the same index.
 *
 * The cue strikes ball 0 in PlayShot. proceed_dt then steps the table: cloth friction turns
 * sliding into rolling, rolling slows to rest and side spin dies away; balls collide with each
 * other and with the cushions (side spin changes the angle off a cushion), and a ball whose
 * centre comes within a pocket's radius of the pocket's centre drops. Only +, -, *, / and
 * square roots of doubles in a fixed order are used, with no clock and no randomness, so two
 * players who replay the same shot from the same table get the same table.
 *
 * The bed is flat: a ball never leaves it except into a pocket, so numberballouttable stays 0.
 */
using System;

public enum gameType
{
	GAME_8BALL
}

namespace AssemblyCSharp
{
	public class vmath : OfflineAssemblyCSharp.vmath
	{
		/// <summary>
		/// Rounds to 6 decimals, so the sine and cosine of a received angle are the same numbers on
		/// both players' devices.
		/// </summary>
		public static double autoround(double v)
		{
			return Math.Round(v * 1000000.0) / 1000000.0;
		}

		public static myVec getCoreCorFromGame(double x, double y, double z)
		{
			return new myVec((x - 1.25) / 10, y / 10, z / 10);
		}

		/// <summary>
		/// The check when ball in hand behind the head string is let go: inside the kitchen
		/// (checkintable) and not overlapping any object ball still on the table.
		/// </summary>
		public static bool checkintablelancuoi(myVec v)
		{
			if (!checkintable(v))
			{
				return false;
			}
			for (int i = 1; i < 16; i++)
			{
				if (myProgram.balls.ball[i].in_game == 1 && vec_abs(vec_diff(v, myProgram.balls.ball[i].r)) < 0.06858)
				{
					return false;
				}
			}
			return true;
		}
	}

	public class myProgram
	{
		private const double R = 0.03429;
		private const double D = 2 * R;
		private const double MASS = 0.17;
		private const double W = 0.5334;
		private const double H = 1.0668;
		private const double SIDE_Y = 0.07023895;     // side pocket mouth, |y| on the long cushion nose
		private const double CORNER_Y = 0.98901826;   // long cushion end at a corner
		private const double CORNER_X = 0.45561826;   // short cushion end at a corner
		private const double CORNER_JAW = 0.11808;    // jaw length from the nose to the pocket back
		private const double SIDE_BACK_X = 0.63698;   // side pocket back
		private const double SIDE_BACK_Y = 0.03254;   // side jaws at the back
		private const double CORNER_HOLE = 0.08379;   // corner pocket centre, from the mouth along the jaws
		private const double SIDE_HOLE_X = 0.60269;
		private const double HOLE_R = 0.04;           // a ball drops when its centre is this near the pocket centre
		private const double CUE_Y = -0.8;            // cue ball at the start, in the kitchen
		private const double FOOT_Y = 0.5334;         // apex ball of the rack
		private const double RACK_STEP = D + 0.0002;
		private const double SQRT3_2 = 0.8660254037844386;
		private const double RACK_JITTER = 0.0001;

		private const double SHOT_SPEED = 5.0;        // m/s of the cue ball at power 1
		private const double HIT_SCALE = 0.5;         // hit offsets come scaled by the cue's spin cap (up to 0.0425)
		private const double HIT_MAX = 0.7 * R;
		private const double TILT_SIN = 0.0499792;    // the cue is raised 0.05 rad, so side spin also
		private const double TILT_COS = 0.9987503;    // turns the ball about its path and it curves
		private const double SLIDE_DECEL = 1.962;     // cloth friction 0.2 * g while the ball slides
		private const double ROLL_DECEL = 0.15;       // rolling slows by 0.15 m/s^2 plus
		private const double ROLL_DRAG = 0.3;         // 0.3 per second of its speed
		private const double SPIN_DECEL = 40;         // rad/s^2 on side spin
		private const double BALL_E = 0.95;
		private const double MAX_MOVE = 0.25 * R;     // per sub-step, so no ball passes through another or a cushion
		private const int MAX_STEPS = 990;            // the PhysicCore logs hold 1000 steps

		/// <summary>
		/// Object ball numbers by rack slot: the apex first, then row by row towards the foot
		/// cushion; the 8 in the middle of the third row, a solid and a stripe in the back corners.
		/// </summary>
		private static readonly int[] RACK = { 1, 9, 2, 10, 8, 3, 11, 4, 12, 5, 6, 13, 7, 14, 15 };

		public static BallsType balls;
		public static BordersType walls;
		/// <summary>The backs of the six pockets.</summary>
		public static BordersType outwalls;

		// What the last shot did, for the rules; resetballinformation clears it before each shot.
		public static int ballfirsttouch = -1;
		public static bool ballfirstcontactinwall;
		public static bool newballinhole;
		public static bool ball0inhole;
		public static bool ball8inhole;
		public static int numberballinhole;
		public static int[] bih = new int[16];
		public static int numberballinwall;
		public static bool smallballinwall;
		public static bool bigballinwall;
		public static int holeball8in = -1;
		public static int numberballouttable;
		public static int[] bot = new int[16];
		public static int selectedhole = -1;
		public static bool holeselectedhasballin;
		public static bool holeselectedhasbigball;
		public static bool holeselectedhassmallball;

		private static int steps;

		/// <summary>
		/// A new table: the cue ball in the kitchen, the 15 balls racked with the apex on the foot
		/// spot, every ball in play and at rest.
		/// </summary>
		public static void Init()
		{
			balls = new BallsType();
			balls.nr = 16;
			balls.gametype = gameType.GAME_8BALL;
			balls.ball = new BallType[16];
			for (int i = 0; i < 16; i++)
			{
				BallType b = new BallType();
				b.nr = i;
				b.m = MASS;
				b.d = D;
				b.I = 0.4 * MASS * R * R;
				b.in_game = 1;
				balls.ball[i] = b;
			}
			balls.ball[0].r = new myVec(0, CUE_Y, 0);
			for (int k = 0; k < 15; k++)
			{
				balls.ball[RACK[k]].r = rackslot(k);
			}
			buildtable();
			resetb();
			resetballinformation();
			steps = 0;
		}

		/// <summary>
		/// restore: the table of a game under way, posx/posy/ingame giving each ball's place (table
		/// units) and whether it is still in play. Otherwise a new table racked as the server
		/// says: newpos[k] is the ball in rack slot k (apex first, row by row), newarc[k] the
		/// direction, in radians, of a 0.0001 shift of that slot.
		/// </summary>
		public static void Init(int[] newpos, double[] newarc, bool restore, double[] posx, double[] posy, int[] ingame)
		{
			Init();
			if (restore)
			{
				for (int i = 0; i < 16; i++)
				{
					BallType b = balls.ball[i];
					if (posx != null && posy != null)
					{
						b.r = new myVec(posx[i], posy[i], 0);
					}
					if (ingame != null)
					{
						b.in_game = ingame[i] != 0 ? 1 : 0;
						b.in_hole = 1 - b.in_game;
					}
				}
			}
			else if (newpos != null && newpos.Length >= 15)
			{
				for (int k = 0; k < 15; k++)
				{
					myVec p = rackslot(k);
					if (newarc != null && newarc.Length > k)
					{
						p.x += RACK_JITTER * vmath.autoround(Math.Cos(newarc[k]));
						p.y += RACK_JITTER * vmath.autoround(Math.Sin(newarc[k]));
					}
					balls.ball[newpos[k]].r = p;
				}
			}
		}

		private static myVec rackslot(int k)
		{
			int row = 0;
			while ((row + 1) * (row + 2) / 2 <= k)
			{
				row++;
			}
			int j = k - row * (row + 1) / 2;
			return new myVec((j - row / 2.0) * RACK_STEP, FOOT_Y + row * RACK_STEP * SQRT3_2, 0);
		}

		private static void buildtable()
		{
			walls = new BordersType();
			walls.border = new BorderType[18];
			walls.hole = new HoleType[6];
			walls.holenr = 6;
			outwalls = new BordersType();
			outwalls.border = new BorderType[6];
			outwalls.hole = new HoleType[0];
			// long cushions, then the short ones
			for (int sx = -1; sx <= 1; sx += 2)
			{
				for (int sy = -1; sy <= 1; sy += 2)
				{
					addborder(walls, sx * W, sy * SIDE_Y, sx * W, sy * CORNER_Y, false);
				}
			}
			for (int sy = -1; sy <= 1; sy += 2)
			{
				addborder(walls, -CORNER_X, sy * H, CORNER_X, sy * H, false);
			}
			// pockets in the order the screens number them
			int[] hx = { -1, -1, -1, 1, 1, 1 };
			int[] hy = { -1, 0, 1, 1, 0, -1 };
			for (int k = 0; k < 6; k++)
			{
				int sx = hx[k], sy = hy[k];
				HoleType hole = new HoleType();
				if (sy == 0)
				{
					addborder(walls, sx * W, SIDE_Y, sx * SIDE_BACK_X, SIDE_BACK_Y, false);
					addborder(walls, sx * W, -SIDE_Y, sx * SIDE_BACK_X, -SIDE_BACK_Y, false);
					addborder(outwalls, sx * SIDE_BACK_X, -SIDE_BACK_Y, sx * SIDE_BACK_X, SIDE_BACK_Y, true);
					hole.aim = new myVec(sx * W, 0, 0);
					hole.pos = new myVec(sx * SIDE_HOLE_X, 0, 0);
				}
				else
				{
					// two parallel jaws at 45 degrees, running out from the cushion ends
					double ux = sx * 0.7071067811865476, uy = sy * 0.7071067811865476;
					double ax = sx * W, ay = sy * CORNER_Y, bx = sx * CORNER_X, by = sy * H;
					addborder(walls, ax, ay, ax + CORNER_JAW * ux, ay + CORNER_JAW * uy, false);
					addborder(walls, bx, by, bx + CORNER_JAW * ux, by + CORNER_JAW * uy, false);
					addborder(outwalls, ax + CORNER_JAW * ux, ay + CORNER_JAW * uy, bx + CORNER_JAW * ux, by + CORNER_JAW * uy, true);
					hole.aim = new myVec((ax + bx) / 2, (ay + by) / 2, 0);
					hole.pos = new myVec(hole.aim.x + CORNER_HOLE * ux, hole.aim.y + CORNER_HOLE * uy, 0);
				}
				hole.r = HOLE_R;
				walls.hole[k] = hole;
			}
		}

		private static void addborder(BordersType set, double x1, double y1, double x2, double y2, bool back)
		{
			BorderType b = new BorderType();
			b.pnr = 2;
			b.r1 = new myVec(x1, y1, 0);
			b.r2 = new myVec(x2, y2, 0);
			b.mu = 0.2;
			// restitution 1 - loss, the loss growing from loss0 towards loss_max with the speed
			b.loss0 = back ? 0.6 : 0.2;
			b.loss_max = back ? 0.9 : 0.45;
			b.loss_wspeed = back ? 1.0 : 3.0;
			set.border[set.nr] = b;
			set.nr++;
		}

		/// <summary>
		/// Stops every ball and clears its pocket and shot flags; places and in_game are left to
		/// the caller.
		/// </summary>
		public static void resetb()
		{
			for (int i = 0; i < 16; i++)
			{
				BallType b = balls.ball[i];
				b.v = new myVec();
				b.w = new myVec();
				b.in_hole = 0;
				clearflags(b);
			}
		}

		/// <summary>
		/// Clears the results of the last shot (ballfirsttouch back to -1, no pocket called).
		/// </summary>
		public static void resetballinformation()
		{
			ballfirsttouch = -1;
			ballfirstcontactinwall = false;
			newballinhole = false;
			ball0inhole = false;
			ball8inhole = false;
			numberballinhole = 0;
			bih = new int[16];
			numberballinwall = 0;
			smallballinwall = false;
			bigballinwall = false;
			holeball8in = -1;
			numberballouttable = 0;
			bot = new int[16];
			selectedhole = -1;
			holeselectedhasballin = false;
			holeselectedhasbigball = false;
			holeselectedhassmallball = false;
			if (balls != null)
			{
				for (int i = 0; i < 16; i++)
				{
					clearflags(balls.ball[i]);
				}
			}
		}

		private static void clearflags(BallType b)
		{
			b.outwall = 0;
			b.outwallfirstcollision = false;
			b.bongbibongcaichamdautien = false;
			b.bongcaidavabang = false;
			b.bivabang = 0;
			b.lobivuavao = -1;
		}

		/// <summary>
		/// The cue strikes ball 0 where it lies. (dx, dy) points from the ball back to the cue, so
		/// the ball leaves along -(dx, dy). pw is the power (1 = 5 m/s), hitx the tip's offset
		/// above the ball's centre (top spin; below is draw) and hity its offset to the right
		/// (right side spin). Time does not move until proceed_dt.
		/// </summary>
		public static void PlayShot(double dx, double dy, double dz, double pw, double hitx, double hity)
		{
			steps = 0;
			BallType b = balls.ball[0];
			double len = Math.Sqrt(dx * dx + dy * dy);
			double sx = -dx / len, sy = -dy / len;
			double a = hitx * HIT_SCALE, c = hity * HIT_SCALE;
			double off = Math.Sqrt(a * a + c * c);
			if (off > HIT_MAX)
			{
				a = a * HIT_MAX / off;
				c = c * HIT_MAX / off;
			}
			double speed = pw * SHOT_SPEED;
			b.r.z = 0;
			b.v = new myVec(speed * sx, speed * sy, 0);
			// spin = (hit point x impulse) / I, with I = 2/5 m R^2
			double k = speed / (0.4 * R * R);
			b.w = new myVec(k * (-a * sy + c * TILT_SIN * sx), k * (a * sx + c * TILT_SIN * sy), k * c * TILT_COS);
		}

		public static int proceed_dt(BallsType balls, BordersType walls, double dt)
		{
			return proceed_dt(balls, walls, null, dt);
		}

		/// <summary>
		/// Moves the table on by dt seconds. Returns 1 while a ball on the table still moves or
		/// spins, or when a ball dropped in this step; otherwise 0. A shot is stopped at its
		/// 990th step, so it always fits the 1000-step logs.
		/// </summary>
		public static int proceed_dt(BallsType balls, BordersType walls, BordersType outwalls, double dt)
		{
			if (steps >= MAX_STEPS)
			{
				for (int i = 0; i < 16; i++)
				{
					balls.ball[i].v = new myVec();
					balls.ball[i].w = new myVec();
				}
				return 0;
			}
			steps++;
			double fastest = 0;
			for (int i = 0; i < 16; i++)
			{
				BallType b = balls.ball[i];
				if (b.in_game != 0)
				{
					double s = Math.Sqrt(b.v.x * b.v.x + b.v.y * b.v.y) + R * Math.Sqrt(b.w.x * b.w.x + b.w.y * b.w.y);
					if (s > fastest)
					{
						fastest = s;
					}
				}
			}
			int n = (int)(fastest * dt / MAX_MOVE) + 1;
			bool dropped = false;
			for (int s = 0; s < n; s++)
			{
				if (substep(balls, walls, outwalls, dt / n))
				{
					dropped = true;
				}
			}
			for (int i = 0; i < 16; i++)
			{
				BallType b = balls.ball[i];
				if (b.in_game != 0 && (b.v.x != 0 || b.v.y != 0 || b.w.x != 0 || b.w.y != 0 || b.w.z != 0))
				{
					return 1;
				}
			}
			return dropped ? 1 : 0;
		}

		private static bool substep(BallsType balls, BordersType walls, BordersType outwalls, double h)
		{
			bool dropped = false;
			for (int i = 0; i < 16; i++)
			{
				BallType b = balls.ball[i];
				if (b.in_game != 0)
				{
					cloth(b, h);
					b.r.x += b.v.x * h;
					b.r.y += b.v.y * h;
				}
			}
			for (int i = 0; i < 16; i++)
			{
				if (balls.ball[i].in_game == 0)
				{
					continue;
				}
				for (int j = i + 1; j < 16; j++)
				{
					if (balls.ball[j].in_game != 0)
					{
						collide(balls.ball[i], balls.ball[j]);
					}
				}
			}
			for (int i = 0; i < 16; i++)
			{
				BallType b = balls.ball[i];
				if (b.in_game == 0)
				{
					continue;
				}
				for (int k = 0; k < walls.nr; k++)
				{
					cushion(b, walls.border[k], false);
				}
				if (outwalls != null)
				{
					for (int k = 0; k < outwalls.nr; k++)
					{
						cushion(b, outwalls.border[k], true);
					}
				}
				for (int k = 0; k < walls.holenr; k++)
				{
					HoleType hole = walls.hole[k];
					double ex = b.r.x - hole.pos.x, ey = b.r.y - hole.pos.y;
					if (ex * ex + ey * ey < hole.r * hole.r)
					{
						drop(b, k);
						dropped = true;
						break;
					}
				}
			}
			return dropped;
		}

		/// <summary>
		/// Cloth friction for h seconds. While the contact point slips, friction acts against the
		/// slip and brings the ball to rolling (slip falls 3.5 times as fast as speed changes);
		/// a rolling ball slows, the faster the more, and its spin follows its speed. Side spin dies away alone.
		/// </summary>
		private static void cloth(BallType b, double h)
		{
			double ux = b.v.x - R * b.w.y, uy = b.v.y + R * b.w.x;
			double slip = Math.Sqrt(ux * ux + uy * uy);
			if (slip > 1e-9)
			{
				double dvx, dvy;
				double dv = SLIDE_DECEL * h;
				if (3.5 * dv < slip)
				{
					dvx = -dv * ux / slip;
					dvy = -dv * uy / slip;
				}
				else
				{
					dvx = -ux / 3.5;
					dvy = -uy / 3.5;
				}
				b.v.x += dvx;
				b.v.y += dvy;
				b.w.x += 2.5 / R * dvy;
				b.w.y -= 2.5 / R * dvx;
			}
			else
			{
				double speed = Math.Sqrt(b.v.x * b.v.x + b.v.y * b.v.y);
				double dv = (ROLL_DECEL + ROLL_DRAG * speed) * h;
				if (speed <= dv)
				{
					b.v.x = 0;
					b.v.y = 0;
				}
				else
				{
					double f = 1 - dv / speed;
					b.v.x *= f;
					b.v.y *= f;
				}
				b.w.x = -b.v.y / R;
				b.w.y = b.v.x / R;
			}
			if (b.w.z > SPIN_DECEL * h)
			{
				b.w.z -= SPIN_DECEL * h;
			}
			else if (b.w.z < -SPIN_DECEL * h)
			{
				b.w.z += SPIN_DECEL * h;
			}
			else
			{
				b.w.z = 0;
			}
		}

		/// <summary>
		/// Two balls that overlap and close in on each other exchange the part of their speeds
		/// along the line of centres (equal masses); then they are set apart to just touch.
		/// </summary>
		private static void collide(BallType p, BallType q)
		{
			double nx = q.r.x - p.r.x, ny = q.r.y - p.r.y;
			double d2 = nx * nx + ny * ny;
			if (d2 >= D * D || d2 == 0)
			{
				return;
			}
			double dist = Math.Sqrt(d2);
			nx /= dist;
			ny /= dist;
			double closing = (p.v.x - q.v.x) * nx + (p.v.y - q.v.y) * ny;
			if (closing > 0)
			{
				double j = 0.5 * (1 + BALL_E) * closing;
				p.v.x -= j * nx;
				p.v.y -= j * ny;
				q.v.x += j * nx;
				q.v.y += j * ny;
				if (p.nr == 0 && ballfirsttouch == -1)
				{
					ballfirsttouch = q.nr;
					q.bongbibongcaichamdautien = true;
				}
			}
			double push = 0.5 * (D - dist);
			p.r.x -= push * nx;
			p.r.y -= push * ny;
			q.r.x += push * nx;
			q.r.y += push * ny;
		}

		/// <summary>
		/// A ball that reaches a cushion (or a pocket back) and moves into it bounces off. Cushion
		/// friction acts on the slip along the cushion, which side spin adds to, so side spin
		/// turns the ball's path off the cushion and is itself used up. The roll towards the
		/// cushion is lost in the contact.
		/// </summary>
		private static void cushion(BallType b, BorderType c, bool back)
		{
			double ex = c.r2.x - c.r1.x, ey = c.r2.y - c.r1.y;
			double t = ((b.r.x - c.r1.x) * ex + (b.r.y - c.r1.y) * ey) / (ex * ex + ey * ey);
			if (t < 0)
			{
				t = 0;
			}
			else if (t > 1)
			{
				t = 1;
			}
			double nx = b.r.x - (c.r1.x + t * ex), ny = b.r.y - (c.r1.y + t * ey);
			double d2 = nx * nx + ny * ny;
			if (d2 >= R * R || d2 == 0)
			{
				return;
			}
			double dist = Math.Sqrt(d2);
			nx /= dist;
			ny /= dist;
			double vn = b.v.x * nx + b.v.y * ny;
			if (vn < 0)
			{
				double loss = c.loss0 + (c.loss_max - c.loss0) * -vn / (-vn + c.loss_wspeed);
				double jn = -(2 - loss) * vn;
				double ut = -b.v.x * ny + b.v.y * nx - R * b.w.z;
				double jt = Math.Min(c.mu * jn, Math.Abs(ut) / 3.5);
				if (ut > 0)
				{
					jt = -jt;
				}
				b.v.x += jn * nx - jt * ny;
				b.v.y += jn * ny + jt * nx;
				b.w.z -= 2.5 / R * jt;
				double roll = b.w.y * nx - b.w.x * ny;
				b.w.y -= roll * nx;
				b.w.x += roll * ny;
				hit(b, back);
			}
			b.r.x += (R - dist) * nx;
			b.r.y += (R - dist) * ny;
		}

		private static void hit(BallType b, bool back)
		{
			if (back)
			{
				if (b.outwall == 0)
				{
					b.outwall = 1;
					b.outwallfirstcollision = true;
				}
				return;
			}
			if (ballfirsttouch != -1)
			{
				ballfirstcontactinwall = true;
			}
			if (b.nr == 0)
			{
				b.bongcaidavabang = true;
			}
			else if (b.bivabang == 0)
			{
				b.bivabang = 1;
				numberballinwall++;
				if (b.nr < 8)
				{
					smallballinwall = true;
				}
				else if (b.nr > 8)
				{
					bigballinwall = true;
				}
			}
		}

		private static void drop(BallType b, int k)
		{
			b.in_game = 0;
			b.in_hole = 1;
			b.lobivuavao = k;
			b.v = new myVec();
			b.w = new myVec();
			bih[numberballinhole] = b.nr;
			numberballinhole++;
			if (b.nr == 0)
			{
				ball0inhole = true;
				return;
			}
			newballinhole = true;
			if (b.nr == 8)
			{
				ball8inhole = true;
				holeball8in = k;
			}
			if (k == selectedhole)
			{
				holeselectedhasballin = true;
				if (b.nr > 8)
				{
					holeselectedhasbigball = true;
				}
				else if (b.nr < 8)
				{
					holeselectedhassmallball = true;
				}
			}
		}
	}
}
