/// <summary>
/// The rule set of each tournament by tour id 0..4 (SelectTour's five cards, in order): standard,
/// call the pocket of the 8 ball (ids 1 and 2), the same without the guide line, and call every
/// pocket without the guide line.
/// </summary>
public enum GameSetupID
{
	Standard = 0,
	Uspool = 1,
	Uspool05 = 2,
	UspoolNoGuiled = 3,
	CallpocketNoGuidline = 4
}
