/*
 * Holds one entry with a string id, an int number, an icon and a name, and long money and jewel.
 * The constructor takes icon and name before money and jewel.
 */
namespace UnityPluginForWindowsPhone
{
    public class ThanhTich
    {
        public string id;
        public int number;
        public long money;
        public long jewel;
        public string icon;
        public string name;
        public ThanhTich(string id, int num, string icon, string name, long money, long jewel)
        {
            this.id = id;
            this.number = num;
            this.icon = icon;
            this.name = name;
            this.money = money;
            this.jewel = jewel;
        }
    }
}
