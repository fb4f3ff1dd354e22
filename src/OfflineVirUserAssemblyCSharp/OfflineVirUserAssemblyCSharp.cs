/*
 * The names the game against a virtual user looks for in this namespace: the one engine
 * (AssemblyCSharp.myProgram) and the one vmath (OfflineAssemblyCSharp.vmath) under this
 * namespace's name. Two callers write OfflineVirUserAssemblyCSharp.myVec in full, so a vector of
 * that name exists too; it converts both ways to the engine's vector without loss.
 */
namespace OfflineVirUserAssemblyCSharp
{
	public class myProgram : AssemblyCSharp.myProgram
	{
	}

	public class vmath : OfflineAssemblyCSharp.vmath
	{
	}

	public struct myVec
	{
		public double x, y, z;

		public myVec(double x, double y, double z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static implicit operator OfflineAssemblyCSharp.myVec(myVec v)
		{
			return new OfflineAssemblyCSharp.myVec(v.x, v.y, v.z);
		}

		public static implicit operator myVec(OfflineAssemblyCSharp.myVec v)
		{
			return new myVec(v.x, v.y, v.z);
		}
	}
}
