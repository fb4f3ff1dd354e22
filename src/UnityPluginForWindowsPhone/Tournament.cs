/*
 * Holds one tournament: the player array and money are private behind get/set, while the name,
 * ids, seven MatchTour slots and ischungket are public. The slots are named quarterfinal01 to 04,
 * semifinal01 and 02, and finalmatch. The constructor fills none of them, nor tableid, so they
 * stay null or 0 until assigned from outside.
 */
namespace UnityPluginForWindowsPhone
{
    public class Tournament
    {
        private Player[] arrPlayer;
        private long money;
        public string name;
        public int idtournament;
        public int tableid;
        public MatchTour quarterfinal01;
        public MatchTour quarterfinal02;
        public MatchTour quarterfinal03;
        public MatchTour quarterfinal04;
        public MatchTour semifinal01;
        public MatchTour semifinal02;
        public MatchTour finalmatch;
        public bool ischungket;
        /// <summary>
        /// The array is stored by reference, not copied, so later changes to the caller's array
        /// show through getArrPlayer. name is always set to "tour" here.
        /// </summary>
        public Tournament(Player[] arrPlayer, int tournamentid, long money, bool ischungket)
        {
            this.arrPlayer = arrPlayer;
            this.idtournament = tournamentid;
            this.money = money;
            this.name = "tour";
            this.ischungket = ischungket;
        }

        public Player[] getArrPlayer()
        {
            return arrPlayer;
        }

        public void setArrPlayer(Player[] arrPlayer)
        {
            this.arrPlayer = arrPlayer;
        }

        public long getMoney()
        {
            return money;
        }

        public void setMoney(long money)
        {
            this.money = money;
        }
    }
}
