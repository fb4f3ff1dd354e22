using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Aiming state of an online match: the cue stick, its angle and the guide line.
/// </summary>
public class ClientClickManager : MonoBehaviour
{
	public static GameObject cuestick;
	public static float alpha;
	public static double alphaforcuestick;
	public static float CUR_MAGNITUDE, posforcuestickmovebeforehit;
	public static int ismovebeforehit;
	public static bool veguideline;
	public static Vector3 corcueball3d, downtouchstick, uptouchstick, fixpointforcuestick;
	public static List<double> listalphaprocess = new List<double> ();

	public static void MoveBeforeHit (float alphain) { }
	public static void resetposforguideline () { }
	public static void resetstaticvar () { }
	public static void setInVisibleAll () { }
}
