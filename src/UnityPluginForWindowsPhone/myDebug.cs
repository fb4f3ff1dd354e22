using UnityEngine;

namespace UnityPluginForWindowsPhone
{
    /// <summary>
    /// Debug trace with a level: messages at a level above the current one are dropped; level 0
    /// turns the trace off.
    /// </summary>
    public class myDebug
    {
        public static int level = 1;

        public static void mDebug(int l, string s)
        {
            if (l > 0 && l <= level)
            {
                Debug.Log(s);
            }
        }
    }
}
