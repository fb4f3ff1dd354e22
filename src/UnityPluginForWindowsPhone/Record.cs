/*
 * Holds one player's statistics as private counters that are reached only through get/set pairs.
 * No member adds, checks or relates values, so each getter returns exactly what the constructor or
 * the last setter stored. Nothing enforces win <= total or non-negative counts. Counts that can
 * grow large (xp, totalball, bestmoney, achievement) are long, while the rest are int.
 */
namespace UnityPluginForWindowsPhone
{
    public class Record
    {
        private int win;
        private int total;
        private int giveup;
        private int winconsec;
        private long xp;
        private long totalball;
        private long bestmoney;
        private long achievement;
        private int wintour;
        private int totaltour;
        private int numballinhit2;
        private int numballinhit3;
        private int numballinhit4;
        private int numballinturn8;
        private int danhgotbi;
        private int danhhoibang;
        private int danhghepbi;

        /// <summary>
        /// The constructor takes seventeen positional arguments, and many neighbours share a type.
        /// Swapping two of them, for example numballinhit2 and numballinhit3 or xp and totalball,
        /// still compiles and silently stores the wrong counter. The parameter wtour fills the
        /// field wintour. danhhoibang and danhghepbi are assigned in a different order than they
        /// are listed, but each still lands in its own field.
        /// </summary>
        public Record(int win, int total, int giveup, int winconsec, long xp, long totalball, long bestmoney, long achievement, int wtour,
                int totaltour, int numballinhit2, int numballinhit3, int numballinhit4, int numballinturn8,
                int danhgotbi, int danhhoibang, int danhghepbi)
        {
            this.win = win;
            this.total = total;
            this.giveup = giveup;
            this.winconsec = winconsec;
            this.xp = xp;
            this.totalball = totalball;
            this.bestmoney = bestmoney;
            this.achievement = achievement;
            wintour = wtour;
            this.totaltour = totaltour;
            this.numballinhit2 = numballinhit2;
            this.numballinhit3 = numballinhit3;
            this.numballinhit4 = numballinhit4;
            this.numballinturn8 = numballinturn8;
            this.danhgotbi = danhgotbi;
            this.danhghepbi = danhghepbi;
            this.danhhoibang = danhhoibang;
        }
        /// <summary>
        /// The hit and turn counters and the danh* counters each have a plain getter and setter
        /// with no range check, so negative or lowered values are accepted.
        /// </summary>
        public int getNumballinhit2() {
            return numballinhit2;
        }


        public void setNumballinhit2(int numballinhit2) {
            this.numballinhit2 = numballinhit2;
        }


        public int getNumballinhit3() {
            return numballinhit3;
        }


        public void setNumballinhit3(int numballinhit3) {
            this.numballinhit3 = numballinhit3;
        }


        public int getNumballinhit4() {
            return numballinhit4;
        }


        public void setNumballinhit4(int numballinhit4) {
            this.numballinhit4 = numballinhit4;
        }


        public int getNumballinturn8() {
            return numballinturn8;
        }


        public void setNumballinturn8(int numballinturn8) {
            this.numballinturn8 = numballinturn8;
        }


        public int getDanhgotbi() {
            return danhgotbi;
        }


        public void setDanhgotbi(int danhgotbi) {
            this.danhgotbi = danhgotbi;
        }


        public int getDanhhoibang() {
            return danhhoibang;
        }


        public void setDanhhoibang(int danhhoibang) {
            this.danhhoibang = danhhoibang;
        }


        public int getDanhghepbi() {
            return danhghepbi;
        }


        public void setDanhghepbi(int danhghepbi) {
            this.danhghepbi = danhghepbi;
        }
        /// <summary>
        /// wintour and totaltour are a separate tournament pair, kept apart from win and total.
        /// </summary>
        public int getWintour() {
            return wintour;
        }
        public void setWintour(int wintour) {
            this.wintour = wintour;
        }
        public int getTotaltour() {
            return totaltour;
        }
        public void setTotaltour(int totaltour) {
            this.totaltour = totaltour;
        }
        /// <summary>
        /// Setters replace the stored value rather than adding to it, so a caller that records one
        /// more win must read the value, add one and write it back.
        /// </summary>
        public void setWin(int win) {
            this.win = win;
        }
        public void setTotal(int total) {
            this.total = total;
        }
        public void setGiveup(int giveup) {
            this.giveup = giveup;
        }
        public void setWinconsec(int winconsec) {
            this.winconsec = winconsec;
        }
        public void setXp(long xp) {
            this.xp = xp;
        }
        /// <summary>
        /// The parameter is named achi but is stored in achievement as a long.
        /// </summary>
        public void setAchievement(long achi) {
            this.achievement = achi;
        }
        public void setTotalball(long totalball) {
            this.totalball = totalball;
        }
        public void setBestmoney(long bestmoney) {
            this.bestmoney = bestmoney;
        }
        public int getWin() {
            return win;
        }
        public int getTotal() {
            return total;
        }
        public int getGiveup() {
            return giveup;
        }
        public int getWinconsec() {
            return winconsec;
        }
        public long getXp() {
            return xp;
        }
        public long getAchievement() {
            return achievement;
        }
        public long getTotalball() {
            return totalball;
        }
        public long getBestmoney() {
            return bestmoney;
        }
    }
}
