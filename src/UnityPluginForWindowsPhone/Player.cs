/*
 * Holds one player's profile, currencies, preferences, ranking lists and counters, built through
 * one of three constructors. The ten-argument constructor sets up a full local player: it resets
 * preferences, creates five of the lists, and sets the shared ShareNetWork.session.ID to 0. The
 * other two constructors fill only identity, xp, login, idstick and vip. getLevel and
 * getLevelOther turn an experience total into a level with the same threshold formula, and both
 * overwrite MaxXp as they run.
 */
using System.Collections.Generic; //For Lists.
using UnityEngine;
namespace UnityPluginForWindowsPhone
{
    public class Player
    {
        public SynFriendInvite syninvite;
        public List<RevInvite> vRevInvite;
        public List<friends> vFriends;
        public List<ThongTin> vThongtin;
        public List<Thuong> vThuong;
        public List<KhuyenMai> vKhuyenMai;
        public List<notificationongame> vNotificationOnGame;
        public Table table;
        public string nick, name;
        /// <summary>
        /// Five-slot counters that start at zero. sohuyhieutour and the two arrays after it have
        /// the same length, as do isdcchoichungkettour and _tournumberplayer.
        /// </summary>
        public int[] numwin = new int[5] { 0, 0, 0, 0, 0 };
        public bool ishero;
        public string status;
        public int userid;
        public long moneys, jewel;
        public int numspin;
        public string shopstick;
        public long moneyearn, moneymax;
        public int ilogin;
        public Record record;
        public long MaxXp, MaxOldXp;
        public int[] _simplenumberplayer, _tournumberplayer;
        public int tableidpref, touridpref, idtournamentpref;
        public bool simplepref;
        public int[] sohuyhieutour = new int[5] { 0, 0, 0, 0, 0 };
        public int[] sotrancanthangdedatdanhhieu = new int[5] { 0, 0, 0, 0, 0 };
        public int[] sotrandanthangdatdanhhieu = new int[5] { 0, 0, 0, 0, 0 };
        public List<Rank> vrankday, vrankweek, vrankmonth;
        public int myrankday, myrankweek, myrankmonth;
        public long xp, vip;
        public int login;
        public int idstick;
        public string thanhtich = "";
        public int simpleplayId;
        public int tourId;
        public Tournament tournament;
        public bool iswaitvaolai;
        public int numvaolai;
        public bool[] isdcchoichungkettour;
        public string messthongbaothuong="";
        public string iconthongbaothuong="";
        public Player(string nick, string name, string status, int userid, long moneys,long jewel, int numspin, string shopstick,int login,long vip)
        {
            this.ishero = false;
            // Five flags, one for each slot of the five-element arrays, all set to false.
            isdcchoichungkettour = new bool[5];
            for (int i = 0; i < isdcchoichungkettour.Length; i++)
            {
                isdcchoichungkettour[i] = false;
            }
            // -1 marks that no table or tour preference has been chosen yet; idtournamentpref
            // keeps its default of 0.
            tableidpref = touridpref = -1;
            // This reaches outside the object: the shared session ID is set to 0 every time this
            // constructor runs.
            ShareNetWork.session.ID = 0;
            this.simplepref = true;
            this.nick = nick;
            this.name = name;
            this.status = status;
            this.vip = vip;
            this.userid = userid;
            this.moneys = moneys;
            this.jewel = jewel;
            this.numspin = numspin;
            this.shopstick = shopstick;
            this.ilogin = login;
            simpleplayId = -1;
            this.tourId = -1;
            this.iswaitvaolai = false;
            this.numvaolai = 0;
            // Eight simple-play slots and five tour slots, all starting at zero.
            _simplenumberplayer = new int[8];
            _tournumberplayer = new int[5];
            this.messthongbaothuong = "";
            this.vNotificationOnGame = new List<notificationongame>();
            this.vThongtin = new List<ThongTin>();
            this.vThuong = new List<Thuong>();
            this.vKhuyenMai = new List<KhuyenMai>();
            this.vRevInvite = new List<RevInvite>();
        }
        /// <summary>
        /// Lighter constructor that sets only identity, xp, login, idstick and vip. Every list,
        /// including record, stays null, while the field-initialized arrays keep their zeros.
        /// </summary>
        public Player(int userid, string nick, string name, long xp,int login,int idstick,long vip)
        {
            this.ishero = false;
            this.nick = nick;
            this.name = name;
            this.userid = userid;
            this.xp = xp;
            this.login = login;
            this.idstick = idstick;
            this.vip = vip;
        }
        /// <summary>
        /// Same as the constructor above, except that ishero is passed in rather than forced to
        /// false.
        /// </summary>
        public Player(int userid, string nick, string name, bool ishero, long xp, int login,int idstick,long vip)
        {
            this.userid = userid;
            this.ishero = ishero;
            this.nick = nick;
            this.name = name;
            this.xp = xp;
            this.login = login;
            this.idstick = idstick;
            this.vip = vip;
        }
        /// <summary>
        /// Reads record.getXp(), and no constructor sets record, so it must be assigned before this
        /// call. Level 1 covers xp up to and including 1000. For level i from 2 on, the cap is (5i
        /// + i(i+1)/2 - 1) * 200. For example, xp 2500 passes 1000, then the level 2 cap of 2400,
        /// and stops at i=3 with cap 4000. It returns 3 and leaves MaxOldXp at 2400 and MaxXp at
        /// 4000.
        /// </summary>
        public int getLevel()
        {
            int i = 1;
            MaxXp = 1000;
            MaxOldXp = 0;
            while (record.getXp() > MaxXp)
            {
                i++;
                MaxOldXp = MaxXp;
                MaxXp = (i * 5 + ((i * (i + 1) / 2) - 1)) * 200;
            }
            return i;
        }
        /// <summary>
        /// Uses the same thresholds on the xp field filled by the shorter constructors. It resets
        /// MaxXp but never touches MaxOldXp.
        /// </summary>
        public int getLevelOther()
        {
            int i = 1;
            MaxXp = 1000;
            while (xp > MaxXp)
            {
                i++;
                MaxXp = (i * 5 + ((i * (i + 1) / 2) - 1)) * 200;
            }
            return i;
        }
    }
}
