/*
 * Plain data holders for table physics (balls, cushions, pockets and their collections), plus
 * BallStatLog, which records a scaled position, a rotation and an in-game value for each of
 * sixteen ball slots.
 */
using AssemblyCSharp;

namespace AssemblyCSharp
{
public class BallType
{
    public double m, I, d;
    public myVec r, v, w;
    public myVec[] b = new myVec[3];
    public int nr, in_game, in_fov, in_hole;
    public int outwall;
    public bool outwallfirstcollision;
    public bool bongbibongcaichamdautien;
    public bool bongcaidavabang;
    public int bivabang, lobivuavao;
}

public class BallsType
{
    public int nr;
    public gameType gametype;
    public BallType[] ball;
}

public class BorderType
{
    public int pnr;
    public myVec r1, r2, r3, n;
    public double mu, loss0, loss_max, loss_wspeed;
}

public class HoleType
{
    public myVec pos, aim;
    public double r;
}

public class BordersType
{
    public int nr;
    public BorderType[] border;
    public int holenr;
    public HoleType[] hole;
}

public class BallStatLog
{
    public UnityEngine.Vector3[] ballstatpos = new UnityEngine.Vector3[16];
		public UnityEngine.Vector3[] ballstatrotate = new UnityEngine.Vector3[16];
		public int[] ingame = new int[16];

		/// <summary>
		/// Fills all sixteen slots; indices passed to the register methods must be 0–15.
		/// </summary>
		public BallStatLog()
		{
			for (int i = 0; i < 16; i++)
			{
				ballstatpos[i] = new UnityEngine.Vector3();
				ballstatrotate[i] = new UnityEngine.Vector3();
			}
		}

		/// <summary>
		/// Scales by 10 and shifts x by 1.25, and sets z to 10 when outwall is true or 0 otherwise.
		/// Example: vin (0.1, 0.2) gives (2.25, 2, 0). Writing .x on the array element changes the
		/// stored struct in place.
		/// </summary>
		public void registerPosLog(int i, myVec vin, bool outwall)
		{
			ballstatpos[i].x = 10 * (float)vin.x + 1.25f;
			ballstatpos[i].y = 10 * (float)vin.y;
			if (outwall) {
				ballstatpos[i].z = 10;
			}
			else {
				ballstatpos[i].z = 0;
			}
		}

		public void registerRotateLog(int i, myVec vin)
		{
			ballstatrotate[i].x = (float)vin.x;
			ballstatrotate[i].y = (float)vin.y;
			ballstatrotate[i].z = (float)vin.z;
		}

		public void registerIngame(int i, int game)
		{
			ingame[i] = game;
		}
}
}
