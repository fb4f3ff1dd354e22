/*
 * The names the tutorial looks for in this namespace: the one engine (AssemblyCSharp.myProgram)
 * and the one vmath (OfflineAssemblyCSharp.vmath) under this namespace's name. The types in
 * OfflineHelpAssemblyCSharp.cs store floats, so myVec here is a float vector; the engine's double
 * vector converts to it when the tutorial logs a frame.
 */
namespace OfflineHelpAssemblyCSharp
{
	public class myProgram : AssemblyCSharp.myProgram
	{
	}

	public class vmath : OfflineAssemblyCSharp.vmath
	{
	}

	public struct myVec
	{
		public float x, y, z;

		public static implicit operator myVec(OfflineAssemblyCSharp.myVec v)
		{
			myVec r;
			r.x = (float)v.x;
			r.y = (float)v.y;
			r.z = (float)v.z;
			return r;
		}
	}
}
