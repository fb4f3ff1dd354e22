// Stand-in for AutoFade (the community scene-fade script): loads the scene through the engine
// stand-in; the fade itself is not drawn.
using UnityEngine;

public static class AutoFade
{
	public static void LoadLevel (string levelName, float fadeOutTime, float fadeInTime, Color color)
	{
		Application.LoadLevel (levelName);
	}
}
