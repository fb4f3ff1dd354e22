using UnityEngine;

/// <summary>
/// The Inbox scene's controller. deletethongtin collects the ids of deleted messages
/// (isdeletethongtin asks for the list to be redrawn); inhantthuong is the row whose reward
/// is being claimed.
/// </summary>
public class Inbox : MonoBehaviour
{
	public static string deletethongtin = string.Empty;
	public static bool isdeletethongtin = false;
	public static int inhantthuong = -1;
}
