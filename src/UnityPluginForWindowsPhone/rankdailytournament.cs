/*
 * Carries the same seven fields as friends plus numwin, which the constructor takes last, after
 * vip. nick and name share one declaration, as do xp and achievement.
 */
using System;

namespace UnityPluginForWindowsPhone
{
    public class rankdailytournament
    {
        public int userid;
        public String nick, name;
        public long xp, achievement;
        public int ilogin;
        public int numwin;
        public long vip;
        public rankdailytournament(int userid, String nick, String name, long xp, long achievement, int ilogin, long vip, int numwin)
        {
            this.userid = userid;
            this.nick = nick;
            this.name = name;
            this.xp = xp;
            this.achievement = achievement;
            this.ilogin = ilogin;
            this.vip = vip;
            this.numwin = numwin;
        }
    }
}
