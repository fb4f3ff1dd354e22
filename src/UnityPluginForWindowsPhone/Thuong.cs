/*
 * Holds one entry with an int id, long money and jewel amounts, a title and an idimage string; the
 * constructor's parameters follow the field order.
 */
namespace UnityPluginForWindowsPhone
{
    public class Thuong
    {
        public int id;
        public long money;
        public long jewel;
        public string title;
        public string idimage;
        public Thuong(int id, long money, long jewel, string title, string idimage)
        {
            this.id = id;
            this.money = money;
            this.jewel = jewel;
            this.title = title;
            this.idimage = idimage;
        }
    }
}
