/*
 * Integer codes for the three shot stages that the rule uses.
 */
using UnityEngine;

public class OfflineVirUserEightBallShotType 
{
	public static readonly int FIRST_SHOT = 0;
	public static readonly int SHOT_BALL_NOT_SPEC = 1;
	public static readonly int SHOT_BALL_HAS_SPEC = 2;
}
