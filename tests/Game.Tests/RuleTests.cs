using Xunit;

// The 8-ball rules the offline modes rest on (two players on one device, J15).
public class RuleTests
{
	[Fact]
	public void BreakThatTouchesNoBallIsAFoulThatGivesBallInHand ()
	{
		OfflineEightBallGameRule rule = new OfflineEightBallGameRule (0);
		rule.setAllParas (-1, false, false, false, 0, false, new int[16], 0, false, false);
		int decision = rule.getDecision (false, true);
		Assert.Equal (0, decision);
		Assert.Equal (2, rule.getActionAfterDecision (decision, false));
	}
}
