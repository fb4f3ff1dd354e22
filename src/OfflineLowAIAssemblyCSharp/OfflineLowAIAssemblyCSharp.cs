/*
 * The names the game against the computer looks for in this namespace. They are the one engine
 * (AssemblyCSharp.myProgram), the one vmath (OfflineAssemblyCSharp.vmath) and AssemblyCSharp's
 * ball and log types under this namespace's name; static members reached through them are the
 * same storage.
 */
namespace OfflineLowAIAssemblyCSharp
{
	public class myProgram : AssemblyCSharp.myProgram
	{
	}

	public class vmath : OfflineAssemblyCSharp.vmath
	{
	}

	public class BallType : AssemblyCSharp.BallType
	{
	}

	public class BallStatLog : AssemblyCSharp.BallStatLog
	{
	}
}
