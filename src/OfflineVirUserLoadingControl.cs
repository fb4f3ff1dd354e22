using UnityEngine;

/// <summary>
/// The pre-match panel of a match against the virtual opponent. vaoscene is set by whoever
/// loads the scene; vaosceneluon asks to go straight into the match.
/// </summary>
public class OfflineVirUserLoadingControl : MonoBehaviour
{
	public static bool vaoscene = false;
	public static bool vaosceneluon = false;
}
