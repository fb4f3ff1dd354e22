/*
 * Groups two Player objects with a status string and an iwin integer. The constructor stores the
 * references as given, so later changes to either Player show through here.
 */
using System.Collections.Generic; //For Lists.
using UnityEngine;
namespace UnityPluginForWindowsPhone
{
    public class MatchTour
    {
        public Player player1, player2;
        public string status;
        public int iwin;
        public MatchTour(Player player1, Player player2, string status, int iwin)
        {
            this.player1 = player1;
            this.player2 = player2;
            this.status = status;
            this.iwin = iwin;
        }
    }
}
