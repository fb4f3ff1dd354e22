/// <summary>
/// Shot type codes stored in OfflineLowAIEightBallGameRule and advanced in order 0, 1, 2.
/// </summary>
public class OfflineLowAIEightBallShotType 
{
    public static readonly int FIRST_SHOT = 0;
    public static readonly int SHOT_BALL_NOT_SPEC = 1;
    public static readonly int SHOT_BALL_HAS_SPEC = 2; 
}
