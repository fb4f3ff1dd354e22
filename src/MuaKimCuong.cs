using UnityEngine;

/// <summary>
/// The Shop's jewel tab. inmuagold says the tab was asked for; BuyGoldBilling hands it the
/// result of a billing credit in ismuajewelbilling / messmuajewelbilling.
/// </summary>
public class MuaKimCuong : MonoBehaviour
{
	public static bool inmuagold = false;
	public static bool ismuajewelbilling = false;
	public static string messmuajewelbilling = string.Empty;
}
