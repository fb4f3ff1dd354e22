/// <summary>
/// Shot type codes: FIRST_SHOT defaults to 0, followed by 1 and 2.
/// </summary>
public class OfflineEightBallShotType
{
    public static readonly int FIRST_SHOT;

    public static readonly int SHOT_BALL_NOT_SPEC =  1;

    public static readonly int SHOT_BALL_HAS_SPEC =  2;

    public OfflineEightBallShotType()
    {
    }
}
