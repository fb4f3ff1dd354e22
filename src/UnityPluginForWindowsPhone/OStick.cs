/*
 * Describes one item: its id, name, image, money and jewel prices, and four integer stats
 * (sucmanh, duongdan, doxoay and level), all set by the constructor.
 */
using System.Collections.Generic; //For Lists.
using UnityEngine;
namespace UnityPluginForWindowsPhone
{
    public class OStick
    {
        public int id;
        public string name;
        public string image;
        public long money, jewel, moneysale, jewelsale;
        public int sucmanh, duongdan, doxoay, level;
        public OStick(int id, string name, long money,long jewel, string image, int sm, int dd, int dx, int lv)
        {
            this.id = id;
            this.name = name;
            this.money = money;
            this.jewel = jewel;
            this.image = image;
            this.sucmanh = sm;
            this.duongdan = dd;
            this.doxoay = dx;
            this.level = lv;
            // The sale prices are not constructor arguments. They start at zero and can only be
            // set afterwards through the public fields.
            this.moneysale = 0;
            this.jewelsale = 0;
        }
    }
}
