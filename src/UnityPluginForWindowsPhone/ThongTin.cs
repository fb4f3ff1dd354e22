/*
 * Holds one item with an int id, an int hot value, and title and content strings, all public and
 * set once by the constructor.
 */
using System;

namespace UnityPluginForWindowsPhone
{
    public class ThongTin
    {
        public int id;
        public int hot;
        public String title;
        public String content;
        public ThongTin(int id, int hot, String title, String content)
        {
            this.id = id;
            this.hot = hot;
            this.title = title;
            this.content = content;
        }
    }
}
