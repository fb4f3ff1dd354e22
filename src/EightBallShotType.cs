/*
 * Integer codes for three shot types, numbered 0, 1 and 2.
 */
using UnityEngine;

public class EightBallShotType
{
    public static readonly int FIRST_SHOT = 0;
    public static readonly int SHOT_BALL_NOT_SPEC = 1;
    public static readonly int SHOT_BALL_HAS_SPEC = 2;
}
