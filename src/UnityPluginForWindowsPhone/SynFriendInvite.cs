/*
 * Holds one invite entry: idinvite, simpleid, name, and long level, vip and money. The constructor
 * takes money before name, an order that differs from the fields, so arguments must follow the
 * parameter list.
 */
namespace UnityPluginForWindowsPhone
{
    public class SynFriendInvite
    {
        public int idinvite;
        public int simpleid;
        public string name;
        public long level;
        public long vip;
        public long money;
        public SynFriendInvite(int idinvite, int simpleid, long money, string name, long level, long vip)
        {
            this.idinvite = idinvite;
            this.simpleid = simpleid;
            this.money = money;
            this.name = name;
            this.level = level;
            this.vip = vip;
        }
    }
}
