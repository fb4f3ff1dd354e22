using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Steps an online shot with AssemblyCSharp.myProgram and logs each step for ClientMoveBall to draw.
/// </summary>
public class PhysicCore : MonoBehaviour
{
	public static int balls_moving;
	public static BallStatLog[] balllog = new BallStatLog[1000];
	public static bool runflag;
	public static int count;
	public static int t;
}
