/*
 * Holds one table's state: the player list, the you and sale players, the stake, the ids and the
 * win and game-over flags. The constructor starts an empty list, zero money, tourid 0, simple
 * true, not over, and iwin at -1, which is outside any list index. you, sale, playerwin and iWinp1
 * keep their defaults.
 */
using System;
using System.Collections.Generic;

namespace UnityPluginForWindowsPhone
{
    public class Table
    {
        public List<Player> Listlayer;
        public Player you, sale;
        public long money;
        public int tableId;
        public int tourid;
        public Boolean simple;
        public Player playerwin;
        public int iwin;
        public bool isGameOver;
        public bool tattay;
        public int iWinp1, iwintattay1, iwintattay2;
        public Table()
        {
            tattay = false;
            iwintattay1 = iwintattay2 = 0;
            Listlayer = new List<Player>();
            money = 0;
            tourid = 0;
            simple = true;
            iwin = -1;
            isGameOver = false;
        }
    }
}
