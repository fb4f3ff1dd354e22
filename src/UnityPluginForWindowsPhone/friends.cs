/*
 * Holds one friend entry: userid, nick, name, long xp and achievement, an int ilogin and a long
 * vip. All fields are public, and the constructor copies its seven arguments in the same order.
 */
using System;

namespace UnityPluginForWindowsPhone
{
    public class friends
    {
        public int userid;
        public String nick;
        public String name;
        public long xp;
        public long achievement;
        public int ilogin;
        public long vip;
        public friends(int userid, String nick, String name, long xp, long achievement, int ilogin, long vip)
        {
            this.userid = userid;
            this.nick = nick;
            this.name = name;
            this.xp = xp;
            this.achievement = achievement;
            this.ilogin = ilogin;
            this.vip = vip;
        }
    }
}
