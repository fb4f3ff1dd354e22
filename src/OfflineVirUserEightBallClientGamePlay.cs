using UnityEngine;

/// <summary>
/// Turn state of a match against the virtual opponent (GamePlayVirUserComputerScene).
/// </summary>
public class OfflineVirUserEightBallClientGamePlay : MonoBehaviour
{
	public static bool batmes;
}
