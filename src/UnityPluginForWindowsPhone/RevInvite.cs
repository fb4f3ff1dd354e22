/*
 * Holds one invitation's userid, simpleid and name; the constructor takes name before simpleid.
 */
namespace UnityPluginForWindowsPhone
{
    public class RevInvite
    {
        public int userid;
        public int simpleid;
        public string name;

        public RevInvite(int userid, string name, int simpleid)
        {
            this.userid = userid;
            this.name = name;
            this.simpleid = simpleid;
        }
    }
}
