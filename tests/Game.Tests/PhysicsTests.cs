using System;
using OfflineAssemblyCSharp;
using Xunit;

// The ball physics as the offline modes drive it: Init, resetballinformation, PlayShot, then
// proceed_dt(…, 0.013) until it returns 0, as OfflinePhysicCore does.
[Collection ("ball physics")]
public class PhysicsTests
{
	// A fresh table with only the cue ball and the given balls in play.
	static void Table (params int[] balls)
	{
		myProgram.Init ();
		for (int i = 1; i < 16; i++) {
			myProgram.balls.ball[i].in_game = Array.IndexOf (balls, i) >= 0 ? 1 : 0;
		}
		myProgram.resetballinformation ();
	}

	static void Place (int i, double x, double y)
	{
		myProgram.balls.ball[i].r = new myVec (x, y, 0);
	}

	// The callers pass the direction from the ball back to the cue.
	static void ShootAt (double x, double y, double power)
	{
		myVec c = myProgram.balls.ball[0].r;
		double dx = x - c.x, dy = y - c.y, l = Math.Sqrt (dx * dx + dy * dy);
		myProgram.PlayShot (-dx / l, -dy / l, 0, power, 0, 0);
	}

	static int Run ()
	{
		int steps = 0;
		while (myProgram.proceed_dt (myProgram.balls, myProgram.walls, myProgram.outwalls, 0.013) == 1) {
			steps++;
		}
		return steps;
	}

	[Fact]
	public void StraightShotPotsTheBallInThePocketItAims ()
	{
		Table (1);
		myVec mouth = myProgram.walls.hole[3].aim;	// pocket 4 on screen, the (+x,+y) corner
		double ux = mouth.x - 0.2, uy = mouth.y - 0.5, l = Math.Sqrt (ux * ux + uy * uy);
		Place (1, 0.2, 0.5);
		Place (0, 0.2 - 0.5 * ux / l, 0.5 - 0.5 * uy / l);
		ShootAt (0.2, 0.5, 0.4);
		Run ();
		Assert.Equal (1, myProgram.ballfirsttouch);
		Assert.Equal (0, myProgram.balls.ball[1].in_game);
		Assert.Equal (3, myProgram.balls.ball[1].lobivuavao);
		Assert.Equal (1, myProgram.numberballinhole);
		Assert.Equal (1, myProgram.bih[0]);
		Assert.True (myProgram.newballinhole);
		Assert.False (myProgram.ball0inhole);
	}

	[Fact]
	public void BallHitsACushionAndComesBack ()
	{
		Table ();
		Place (0, 0, 0.6);
		ShootAt (0, 1, 0.4);
		double top = 0;
		bool back = false;
		while (myProgram.proceed_dt (myProgram.balls, myProgram.walls, myProgram.outwalls, 0.013) == 1) {
			top = Math.Max (top, myProgram.balls.ball[0].r.y);
			back |= myProgram.balls.ball[0].v.y < 0;
		}
		Assert.True (back);
		Assert.InRange (top, 1.0, 1.0668 - 0.03429 + 1e-9);
		Assert.True (myProgram.balls.ball[0].r.y < 0.6);
		Assert.Equal (-1, myProgram.ballfirsttouch);
	}

	[Fact]
	public void HeadOnHitHandsTheMomentumOn ()
	{
		Table (1);
		Place (0, 0, -0.2);
		Place (1, 0, -0.2 + 0.06858 + 0.002);
		ShootAt (0, 1, 0.4);
		double before = myProgram.balls.ball[0].v.y;
		myProgram.proceed_dt (myProgram.balls, myProgram.walls, myProgram.outwalls, 0.013);
		double cue = myProgram.balls.ball[0].v.y, obj = myProgram.balls.ball[1].v.y;
		// the cloth takes at most 0.2 g for 0.013 s off each ball
		Assert.InRange (cue + obj, before - 0.06, before);
		Assert.True (obj > 0.9 * before);
		Assert.True (Math.Abs (cue) < 0.1 * before);
	}

	[Fact]
	public void EveryBallStopsWithinTheLoggedStepsAfterAHardBreak ()
	{
		myProgram.Init ();
		myProgram.resetballinformation ();
		myProgram.PlayShot (0, -1, 0, 1.2, 0.0425, 0.0425);	// full power up the table at the rack, full spin
		int steps = Run ();
		// it ends on its own, before the engine's cut at 990
		Assert.True (steps < 990, "steps " + steps);
		Assert.Equal (1, myProgram.ballfirsttouch);
		for (int i = 0; i < 16; i++) {
			var b = myProgram.balls.ball[i];
			Assert.True (b.v.x == 0 && b.v.y == 0 && b.w.x == 0 && b.w.y == 0 && b.w.z == 0, "ball " + i);
		}
	}

	[Fact]
	public void TheSameShotTwiceEndsTheSame ()
	{
		myVec[] first = new myVec[16];
		for (int run = 0; run < 2; run++) {
			myProgram.Init ();
			myProgram.resetballinformation ();
			Place (0, 0.1, -0.8);
			ShootAt (0.01, 0.5334, 1.0);
			Run ();
			for (int i = 0; i < 16; i++) {
				if (run == 0) {
					first[i] = myProgram.balls.ball[i].r;
				}
				else {
					Assert.Equal (first[i].x, myProgram.balls.ball[i].r.x);
					Assert.Equal (first[i].y, myProgram.balls.ball[i].r.y);
				}
			}
		}
	}

	// The tutorial parks the 8 in the throat of the (-x,+y) corner; it must stay there until hit.
	[Fact]
	public void EightInThePocketMouthDropsOnlyWhenHit ()
	{
		Table (8);
		Place (8, -0.52, 1.055);
		Place (0, 0, -0.7);
		Assert.Equal (0, myProgram.proceed_dt (myProgram.balls, myProgram.walls, 0.0125));
		Assert.Equal (1, myProgram.balls.ball[8].in_game);
		ShootAt (-0.52, 1.055, 0.5);
		while (myProgram.proceed_dt (myProgram.balls, myProgram.walls, 0.0125) == 1) {
		}
		Assert.True (myProgram.ball8inhole);
		Assert.Equal (2, myProgram.holeball8in);
	}

	[Fact]
	public void PottedCueBallIsReportedAsAScratch ()
	{
		Table ();
		Place (0, 0, 0);
		ShootAt (0.5334, 0, 0.3);
		Run ();
		Assert.True (myProgram.ball0inhole);
		Assert.Equal (0, myProgram.balls.ball[0].in_game);
		Assert.False (myProgram.newballinhole);
		Assert.Equal (-1, myProgram.ballfirsttouch);
	}
}
