/*
 * Holds a notice's content text and its numscroll count, both public and set by the constructor.
 */
using System;

namespace UnityPluginForWindowsPhone
{
    public class notificationongame
    {
        public String content;
        public int numscroll;
        public notificationongame(String content, int numscroll)
        {
            this.content = content;
            this.numscroll = numscroll;
        }
    }
}
