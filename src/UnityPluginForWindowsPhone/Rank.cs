/*
 * Holds one entry of the Rank lists that Player keeps for day, week and month. The entry has a
 * user id, nick, name, money, achievement, xp and vip. All seven fields are private and reached
 * only through a get/set pair each. The setters replace values without checks, so an entry can be
 * updated in place after the constructor fills it.
 */
using System.Collections.Generic; //For Lists.
using UnityEngine;
namespace UnityPluginForWindowsPhone
{
    public class Rank
    {
        /// <summary>
        /// The fields have default private access, so the accessor pairs below are the only way in
        /// or out.
        /// </summary>
        int userid;
        string nick, name;
        long money;
        long achievement;
        long xp;
        long vip;
        /// <summary>
        /// userid comes first in the argument list even though the constructor assigns it last. It
        /// is an int, while money, achievement, xp and vip are long.
        /// </summary>
        public Rank(int userid,string nick, string name, long money, long achievement, long xp, long vip)
        {
            this.nick = nick;
            this.name = name;
            this.money = money;
            this.achievement = achievement;
            this.xp = xp;
            this.vip = vip;
            this.userid = userid;
        }
        public void setName(string name)
        {
            this.name = name;
        }
        public string getName()
        {
            return name;
        }
        public void setXp(long xp)
        {
            this.xp = xp;
        }
        /// <summary>
        /// Returns the stored xp unchanged. No level is derived here, unlike Player, which works
        /// levels out from xp.
        /// </summary>
        public long getXp()
        {
            return xp;
        }

        public string getNick()
        {
            return nick;
        }

        public void setNick(string nick)
        {
            this.nick = nick;
        }

        public long getMoney()
        {
            return money;
        }

        public void setMoney(long money)
        {
            this.money = money;
        }

        public long getAchievement()
        {
            return achievement;
        }

        public void setAchievement(long achievement)
        {
            this.achievement = achievement;
        }

        public long getVip()
        {
            return vip;
        }

        public void setVip(long vip)
        {
            this.vip = vip;
        }

        public int getUserid()
        {
            return userid;
        }

        public void setUserid(int userid)
        {
            this.userid = userid;
        }
    }
}
