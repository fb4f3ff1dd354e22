using UnityEngine;

/// <summary>
/// The Shop's gold tab. inmuagold says the tab was asked for; BuyGoldBilling hands it the
/// result of a billing credit in ismuagoldbilling / messmuagoldbilling.
/// </summary>
public class MuaGoldControl : MonoBehaviour
{
	public static bool inmuagold = false;
	public static bool ismuagoldbilling = false;
	public static string messmuagoldbilling = string.Empty;
}
