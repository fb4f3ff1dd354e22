/*
 * The one vector of the ball physics: three doubles in table (core) units, metres, with the
 * origin at the table centre, x across the table, y along it and z up from the cloth. vmath.cs
 * beside it works on this type. The global alias makes the same type the myVec that
 * AssemblyCSharp's data types, OfflineLowAIAssemblyCSharp users and every global class see.
 * myProgram and BallStatLog here are this namespace's names for the one engine in
 * AssemblyCSharp/myProgram.cs and its frame log.
 */
global using myVec = OfflineAssemblyCSharp.myVec;

namespace OfflineAssemblyCSharp
{
	public struct myVec
	{
		public double x, y, z;

		public myVec(double x, double y, double z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class myProgram : AssemblyCSharp.myProgram
	{
	}

	public class BallStatLog : AssemblyCSharp.BallStatLog
	{
	}
}
