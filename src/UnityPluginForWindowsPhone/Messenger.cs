/*
 * Reads each message the server sends and hands it to the screen registered for it (one listener
 * per kind, the last one registered wins), or sets the ShareNetWork / Player state the screens
 * poll. Runs on the main loop (Session pumps the received frames there), one message at a time.
 *
 * Server -> client commands and bodies (u8/i16/i32/i64/f64 big-endian, str = i16 length + UTF-16
 * units, arr<int> = i16 count + i32s, arr<u8> = i16 count + bytes, bool = u8 1/0). Frame id -1 =
 * not acknowledged; a UDP frame with id >= 0 is acknowledged by sendACKtoServer.
 *
 * cmd  on   body                                                 goes to
 * 126  UDP  i32 ackedId                                          ackListener.doneack
 *           (client -> server ACK: cmd 126, UDP mode 0, i32 userid; i32 id)
 * 105  UDP  u8 1                                                 nothing (keeps the UDP link counted alive)
 * 1    TCP  u8 r; r=0: str nick; str name; i32 userid; i64 moneys; i64 jewel; i32 numspin;
 *           str shopstick; u8 ilogin; i64 vip; i32 win; i32 total; i32 giveup; i32 winconsec;
 *           i64 xp; i64 totalball; i64 bestmoney; i64 achievement; i32 wintour; i32 totaltour;
 *           i32 hit2; i32 hit3; i32 hit4; i32 turn8; i32 gotbi; i32 hoibang; i32 ghepbi;
 *           i64 moneyearn; i64 moneymax; arr<int> numwin(5); arr<u8> finalAccess(5);
 *           arr<int> roomOnline(8); arr<int> tourOnline(5); str mess   loginListener.doneLogin
 *           r=1 str mess  exceptionLogin | r=2 str link  updateversionListener | r=3 str mess
 *           dangnhaptrungListener | r=4 str mess  registerListener | r=5 i32 minutes; str mess
 *           maintenance (ShareNetWork.baotri = 1, timebaotri, messbaotri)
 * 55   TCP  u8 k; k=0 nothing to resume  exceptionvaolai | k=1 a game waits (17/19 follow)
 *           player.iswaitvaolai, donevaolai | k=2 i32 tourid; i32 tableid; i64 money; u8 simple;
 *           2 x (i32 userid; str nick; str name; i64 xp; i32 login; i32 idstick; i64 vip)
 *           playwithuservirtual. A 55 that comes before the login reply is handled is kept and
 *           handled right after a successful one (luugoi55lai).
 * 17   TCP  i32 turnnum; i32 hitnum; i32 totaltime1; i32 totaltime2; then the 65 arguments of
 *           donereconnectstartgame in order (float as f64, double[] as i16 count + f64s, int[] as
 *           arr<int>, bool[] as i16 count + bools)                reconnectstartgameListener
 * 19   TCP  the same four i32, then the 43 arguments of donereconnectstartgamecase2
 * 52   UDP  u8 k; k=0 str mess  waitfindplayer | k=1 str mess  exceptionfindplayer | k=2 Table:
 *           i32 tableId; i32 room; i64 pot; u8 simple; u8 n; n x PlayerT; u8 isvirtual
 *           player.table, isdonefindplayer(virtual), isplaywithvirtual, donefindplayer
 *           PlayerT = i32 userid; str nick; str name; i64 xp; i32 login; i32 idstick; i64 vip; u8 ishero
 * 5    UDP  str nameplayer; u8 shoot (1: Listlayer[0] breaks; the same to both players, playcontrol
 *           turns it per seat); arr<int> newpos (the ball in each of the 15 rack slots, apex first);
 *           i16 n + n x f64 newarc (direction of a 0.0001 shift of each slot); str ratio
 *           shoot/newpos/newarc/ratio, guigoitin5roi, isstartgame, startgameListener
 * 56   UDP  (empty)                                              huytimkiemdoithuListener
 * In a match (EightBallClientGamePlay judges every shot the same way on both clients; the server
 * orders the turns and moves the gold):
 * 7    UDP  to BOTH players (the shooter plays its own shot from this echo too): the shooter's cmd 7
 *           body as sent, then i32 turnnum (the server's count of turns, shots and time-outs)
 *           hitnumber, hitx.., alpharecv, turnnum; ShareNetWork.holewillbecall, shootball
 * 21   UDP  i32 turnnum; i32 hole (to the opponent)              callholeListener
 * 23   UDP  str x; str y (to the opponent)                       hitpointListener
 * 4    UDP  f64 x; f64 y (to the opponent, id -1)                moveballListner
 * 11   UDP  i32 tt1; i32 tt2; i32 code: the shot clock ran out (code 6 on the break, 7 later; tt1 /
 *           tt2 the total times of Listlayer[0] / [1])  tt1, tt2, code, isrecvforendtimeline
 * 12   UDP  i32 winnerUserid; i64 moneys (gold with the stake taken, before the winner's pot is
 *           paid: the result screen adds it); i64 addxp; u8 levelUp; i64 jewel; i32 turnnum (the
 *           last turn played)   table.iwin (0 = won), moneys, jewel, record xp, addxp,
 *           islencaproikia / iskhonglencapdau, isrecvforgameover, turnnumgameover
 *           Client -> server in a match (UDP mode 1): 110 i32 userid; i32 turnnum; i32 nextShooter
 *           (-1 when decided); i32 winner (-1 while the match goes on), the result of a shot as the
 *           client judged it, sent by both · 111 i32 userid; i32 turnnum: the shot clock ran out
 * 53   UDP  u8 ok; str nick; str mess                            choilaiListener
 * 54   UDP  str nick                                             noreplayListener
 * 121  UDP  str virtualNick                                      choilaivirtualListener
 * 100  UDP  str nick; i32 code                                   chatListener (text: phrase [code] of ChatText.dschat)
 * 81   UDP  u8 k (0 equip, 1 gold buy, 2 jewel buy, 3 error); str nick; i32 idstick; i64 price;
 *           str shopstick; str mess    buystickgameplayListener, or with none the *81 flags
 * 70   TCP  as 81 without the nick                               buystickListener
 * 80, 94 UDP i32 userid; i64 moneymax; i64 moneyearn; i64 bestmoney; i64 totalball; i64 achi;
 *           i32 win; i32 total; i32 winconsec; i32 wtour; i32 ttour; i64 vip; 5 x i32 tour wins;
 *           i32 idstick (0 = offline); i32 ilogin    idstickviewfriend, iloginviewrank, doneprofile
 * 90   UDP  u8 added; i32 userid; str nick; str mess             player.vFriends, addfriendListener
 * 88   UDP  u8 k (0 online, 1 offline, 2 error); str deviceIdOrMess; i32 room   inviteplayListener
 * 89   UDP  i32 fromUserid; str name; i32 room                   player.vRevInvite
 * 91   UDP  u8 ok; ok: u8 idmoi; i32 syninvite; i32 room; i64 money; str name; i64 level; i64 vip;
 *           else str mess                                        publicsyninvitefriendListner
 * 92   UDP  str mess                                             resultinvitefriendListener
 * 93   UDP  (empty)                                              huyinvitefriendListner
 * 120  UDP  u8 k; k=1 i32 room  donedau | k=0 str mess  exceptiondau | k=2 str nick; str name;
 *           i32 tourid  donemoidau | k=3 donemoidautattay | k=4 u8 style; i64 money; i32 tourid
 *           donemoidautour    (k=2..4, the invitation pushes, are this messenger's choice)
 * 61   TCP  u8 ok; str mess                                      doimatkhauListener
 * 99   TCP  u8 ok; str mess                                      logoutListener (ok only)
 * 71   UDP  u8 ok; str mess; ok: i32 spins; i64 newJewel         buyspinListener
 * 95   UDP  u8 ok; str mess; ok: i64 newMoneys                   nhanfreegoldListener (id = ok)
 * 68   UDP  u8 ok; str mess; ok: i64 newMoneys; i64 newJewel     nhanthuongListener
 * 77   TCP  u8 ok; ok: u8 style (0 gold, 1 jewels); i64 amount added; i64 vip; str mess
 *           naptheListener.donenapthe | else str mess  exceptionnapthe
 *           (client -> server 77, TCP: str itemId; str transactionId, a purchase the store
 *           completed, forwarded by the Shop's gold and jewel tabs)
 * 87   UDP  u8 type; 0 i32 size; str mess  findwaittour | 1 str mess  exceptionfindtour | 2 i32
 *           idtournament; i64 money; u8 final; u8 n(8); n x PlayerT  donefindtour | 4 i32 tableid;
 *           i32 tourId; i32 idtournament  goi87id0type4* | 5 i32 size  getsizeplayerwait | 6 7 x
 *           i32 iwin (4 quarter-finals, 2 semi-finals, final)  doneviewtour | 7 i32 idmatch;
 *           str mess  viewstatusmatch | 8 i32 step  istepnextmatch, isnextmatch | 9 u8 finalAccess
 *           (the player's free entry to the final of this tour, now) gameovertour |
 *           10 huytimkiemtour | 11 roitour | 12 u8 style; str name  donestatus | 13 str nick;
 *           i32 code  donechatintable; every type sets last_time_revdata_tour
 * 10   UDP  u8 what (0 outhome, 1 disconnect, 2 reconnect); u8 flag   the opponent's presence
 * 67   UDP  u8 kind; i16 n; n items: kind 0 the messages (i32 id; i32 hot; str title; str content)
 *           replace player.vThongtin | 1 the rewards (i32 id; i64 money; i64 jewel; str title;
 *           str idimage) replace player.vThuong | 3 scrolling notices (str content; i32 numscroll)
 *           are added to player.vNotificationOnGame
 * A lost TCP connection (Session) is told to disconnectListener.donedisconnect(true).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityPluginForWindowsPhone
{
    public class Messenger
    {
        // Login reply not handled yet / being handled; a 55 arriving meanwhile is kept for later.
        public static bool chuanhangoilogin = false;
        public static bool dangxulygoilogin = false;
        public static bool luugoi55lai = false;
        public static float thoigianluulai55 = -1f;
        private static Message goi55;

        // The in-game mailbox the game screens poll.
        public static bool isrecv17 = false;
        public static bool isrecvforshootball = false;
        public static bool isrecvforcallhole = false;
        public static bool isrecvforxinthua = false;
        public static bool isrecvforendtimeline = false;
        public static int hitnumber = 0;
        public static int turnnum = 0;
        public static double alpharecv, hitx, hity, power, cuex, cuey;
        public static int tt1, tt2, code;
        // The server's end of the match (12) and the turn it came after.
        public static bool isrecvforgameover = false;
        public static int turnnumgameover = 0;

        private ackListener ack;
        private addfriendListener addfriend;
        private buyspinListener buyspin;
        private buystickgameplayListener buystickgameplay;
        private buystickListener buystick;
        private callholeListener callhole;
        private chatListener chat;
        private checkpoinrankListener checkpoinrank;
        private choilaiListener choilai;
        private choilaivirtualListener choilaivirtual;
        private dangnhaptrungListener dangnhaptrung;
        private disconnectListener disconnect;
        private disvaolaiListner disvaolai;
        private doimatkhauListener doimatkhau;
        private findplayerListener findplayer;
        private findtour8bongListener findtour;
        private hitpointListener hitpoint;
        private huyinvitefriendListner huyinvitefriend;
        private huytimkiemdoithuListener huytimkiem;
        private inviteplayListener inviteplay;
        private jointableListener jointable;
        private levelupListener levelup;
        private loginListener login;
        private logoutListener logout;
        private moidauListener moidau;
        private moidautattayListener moidautattay;
        private moidautourListener moidautour;
        private moveballListner moveball;
        private naptheListener napthe;
        private nhanfreegoldListener freegold;
        private nhanthuongListener nhanthuong;
        private noreplayListener noreplay;
        private outhomeListener outhome;
        private profilegameplayListener profile;
        private publicsyninvitefriendListner syninvite;
        private reconnectListener reconnect;
        private reconnectstartgamecase2Listener reconnectcase2;
        private reconnectstartgamecase4Listener reconnectcase4;
        private reconnectstartgameListener reconnectstartgame;
        private registerListener register;
        private resultinvitefriendListener resultinvite;
        private startgameListener startgame;
        private statusstartfromListener statusstartfrom;
        private thongbaothuongListener thongbaothuong;
        private updateversionListener updateversion;
        private viewtourListner viewtour;

        /// <summary>
        /// Clears the in-game mailbox and any kept 55, before a new login or match.
        /// </summary>
        public static void resetvalue()
        {
            resetstaticvar();
            luugoi55lai = false;
            thoigianluulai55 = -1f;
            goi55 = null;
        }

        /// <summary>
        /// Clears the in-game mailbox only (what the last shot, end of turn and resume carried).
        /// </summary>
        public static void resetstaticvar()
        {
            isrecv17 = isrecvforshootball = isrecvforcallhole = isrecvforxinthua = isrecvforendtimeline = false;
            hitnumber = turnnum = 0;
            alpharecv = hitx = hity = power = cuex = cuey = 0;
            tt1 = tt2 = code = 0;
            isrecvforgameover = false;
            turnnumgameover = 0;
        }

        public void sendACKtoServer(Session session, int id)
        {
            Message m = new Message(126);
            myIO.writeInt(ShareNetWork.player != null ? ShareNetWork.player.userid : -1, m);
            myIO.writeInt(id, m);
            session.sendMessageUDP(m, 0);
        }

        // The session's TCP connection is gone.
        public void tcplost()
        {
            if (disconnect != null)
            {
                disconnect.donedisconnect(true);
            }
        }

        public void processMessage(Message m)
        {
            switch (m.getCmd())
            {
                case 126:
                    {
                        int id = myIO.readInt(m);
                        if (ack != null) ack.doneack(id);
                        break;
                    }
                case 105:
                    break;
                case 1:
                    loginreply(m);
                    break;
                case 55:
                    if (chuanhangoilogin || dangxulygoilogin)
                    {
                        goi55 = m;
                        luugoi55lai = true;
                        thoigianluulai55 = Time.time;
                    }
                    else
                    {
                        rejoin(m);
                    }
                    break;
                case 17:
                    recon17(m);
                    break;
                case 19:
                    recon19(m);
                    break;
                case 52:
                    findplayerreply(m);
                    break;
                case 5:
                    {
                        string nameplayer = myIO.readString(m);
                        bool shoot = myIO.readBoolean(m);
                        int[] newpos = myIO.readArrayInt(m);
                        double[] newarc = readArrayDouble(m);
                        string ratio = myIO.readString(m);
                        ShareNetWork.shoot = shoot;
                        ShareNetWork.newpos = newpos;
                        ShareNetWork.newarc = newarc;
                        ShareNetWork.ratio = ratio;
                        ShareNetWork.guigoitin5roi = true;
                        ShareNetWork.isstartgame = true;
                        if (startgame != null) startgame.donestartgame(nameplayer, shoot, newpos, newarc, ratio);
                        break;
                    }
                case 56:
                    if (huytimkiem != null) huytimkiem.donehuytimkiemdoithu();
                    break;
                case 7:
                    {
                        myIO.readInt(m);
                        hitnumber = myIO.readInt(m);
                        hitx = myIO.readShort(m) / 1e4;
                        hity = myIO.readShort(m) / 1e4;
                        power = myIO.readShort(m) / 1e4;
                        cuex = myIO.readShort(m) / 1e4;
                        cuey = myIO.readShort(m) / 1e4;
                        alpharecv = myIO.readInt(m) / 1e6;
                        int hole = myIO.readShort(m);
                        myIO.readByte(m);
                        myIO.readByte(m);
                        turnnum = myIO.readInt(m);
                        ShareNetWork.holewillbecall = hole;
                        ShareNetWork.shootball = true;
                        break;
                    }
                case 21:
                    {
                        int tn = myIO.readInt(m);
                        int hole = myIO.readInt(m);
                        isrecvforcallhole = true;
                        if (callhole != null) callhole.donecallhole(hole, tn);
                        break;
                    }
                case 23:
                    {
                        float x = parsefloat(myIO.readString(m));
                        float y = parsefloat(myIO.readString(m));
                        if (hitpoint != null) hitpoint.donehitpoint(x, y);
                        break;
                    }
                case 4:
                    {
                        double x = myIO.readDouble(m);
                        double y = myIO.readDouble(m);
                        if (moveball != null) moveball.doneMoveBall(new Point2D(x, y));
                        break;
                    }
                case 11:
                    tt1 = myIO.readInt(m);
                    tt2 = myIO.readInt(m);
                    code = myIO.readInt(m);
                    isrecvforendtimeline = true;
                    break;
                case 12:
                    {
                        int winner = myIO.readInt(m);
                        long moneys = myIO.readLong(m);
                        long addxp = myIO.readLong(m);
                        bool levelUp = myIO.readBoolean(m);
                        long jewel = myIO.readLong(m);
                        int tn = myIO.readInt(m);
                        Player me = ShareNetWork.player;
                        if (me != null)
                        {
                            if (me.table != null) me.table.iwin = winner == me.userid ? 0 : 1;
                            me.moneys = moneys;
                            me.jewel = jewel;
                            if (me.record != null) me.record.setXp(me.record.getXp() + addxp);
                        }
                        ShareNetWork.addxp = addxp;
                        ShareNetWork.islencaproikia = levelUp;
                        ShareNetWork.iskhonglencapdau = !levelUp;
                        turnnumgameover = tn;
                        isrecvforgameover = true;
                        break;
                    }
                case 53:
                    {
                        bool ok = myIO.readBoolean(m);
                        string nick = myIO.readString(m);
                        string mess = myIO.readString(m);
                        if (choilai == null) break;
                        if (ok) choilai.donechoilai(nick);
                        else choilai.exceptionchoilai(nick, mess);
                        break;
                    }
                case 54:
                    {
                        string nick = myIO.readString(m);
                        if (noreplay != null) noreplay.donenoreplay(nick);
                        break;
                    }
                case 121:
                    {
                        string nick = myIO.readString(m);
                        if (choilaivirtual != null) choilaivirtual.donechoilaivirtual(nick);
                        break;
                    }
                case 100:
                    {
                        string nick = myIO.readString(m);
                        int c = myIO.readInt(m);
                        if (chat != null) chat.donechatintable(nick, chattext(c), (short)c);
                        break;
                    }
                case 81:
                    stickgameplay(m);
                    break;
                case 70:
                    stickshop(m);
                    break;
                case 80:
                case 94:
                    profilereply(m);
                    break;
                case 90:
                    friendreply(m);
                    break;
                case 88:
                    {
                        int k = myIO.readByte(m);
                        string s = myIO.readString(m);
                        int room = myIO.readInt(m);
                        if (inviteplay == null) break;
                        if (k == 0) inviteplay.onlinefriend();
                        else if (k == 1) inviteplay.offlinefriend(s, room);
                        else inviteplay.exceptioninvitefriend(s);
                        break;
                    }
                case 89:
                    {
                        int from = myIO.readInt(m);
                        string name = myIO.readString(m);
                        int room = myIO.readInt(m);
                        if (ShareNetWork.player != null && ShareNetWork.player.vRevInvite != null)
                        {
                            ShareNetWork.player.vRevInvite.Add(new RevInvite(from, name, room));
                        }
                        break;
                    }
                case 91:
                    if (myIO.readBoolean(m))
                    {
                        byte idmoi = myIO.readByte(m);
                        int syn = myIO.readInt(m);
                        int room = myIO.readInt(m);
                        long money = myIO.readLong(m);
                        string name = myIO.readString(m);
                        long level = myIO.readLong(m);
                        long vip = myIO.readLong(m);
                        if (syninvite != null) syninvite.donepublicsyninvitefriend(idmoi, syn, room, money, name, level, vip);
                    }
                    else
                    {
                        string mess = myIO.readString(m);
                        if (syninvite != null) syninvite.exceptionsyninvitefriend(mess);
                    }
                    break;
                case 92:
                    {
                        string mess = myIO.readString(m);
                        if (resultinvite != null) resultinvite.doneresult(mess);
                        break;
                    }
                case 93:
                    if (huyinvitefriend != null) huyinvitefriend.donehuyinvitefriend();
                    break;
                case 120:
                    dau(m);
                    break;
                case 61:
                    {
                        bool ok = myIO.readBoolean(m);
                        string mess = myIO.readString(m);
                        if (doimatkhau == null) break;
                        if (ok) doimatkhau.donedoimatkhau(mess);
                        else doimatkhau.exceptiondoimatkhau(mess);
                        break;
                    }
                case 99:
                    {
                        bool ok = myIO.readBoolean(m);
                        myIO.readString(m);
                        if (ok && logout != null) logout.donelogout();
                        break;
                    }
                case 71:
                    {
                        bool ok = myIO.readBoolean(m);
                        string mess = myIO.readString(m);
                        if (!ok)
                        {
                            if (buyspin != null) buyspin.exceptionbuyspin(mess);
                            break;
                        }
                        int spins = myIO.readInt(m);
                        long jewel = myIO.readLong(m);
                        if (ShareNetWork.player != null) ShareNetWork.player.jewel = jewel;
                        if (buyspin != null) buyspin.donebuyspin(spins, mess);
                        break;
                    }
                case 95:
                    {
                        int ok = myIO.readByte(m);
                        string mess = myIO.readString(m);
                        if (ok == 1)
                        {
                            long moneys = myIO.readLong(m);
                            if (ShareNetWork.player != null) ShareNetWork.player.moneys = moneys;
                        }
                        if (freegold != null) freegold.donefreegold(ok, mess);
                        break;
                    }
                case 68:
                    {
                        bool ok = myIO.readBoolean(m);
                        string mess = myIO.readString(m);
                        if (ok && ShareNetWork.player != null)
                        {
                            ShareNetWork.player.moneys = myIO.readLong(m);
                            ShareNetWork.player.jewel = myIO.readLong(m);
                        }
                        if (nhanthuong == null) break;
                        if (ok) nhanthuong.donenhanthuong();
                        else nhanthuong.exceptionnhanthuong(mess);
                        break;
                    }
                case 77:
                    if (myIO.readBoolean(m))
                    {
                        byte style = myIO.readByte(m);
                        long money = myIO.readLong(m);
                        long vip = myIO.readLong(m);
                        string mess = myIO.readString(m);
                        if (napthe != null) napthe.donenapthe(style, money, vip, mess);
                    }
                    else
                    {
                        string mess = myIO.readString(m);
                        if (napthe != null) napthe.exceptionnapthe(mess);
                    }
                    break;
                case 87:
                    tour(m);
                    break;
                case 67:
                    lists(m);
                    break;
                case 10:
                    {
                        int what = myIO.readByte(m);
                        bool flag = myIO.readBoolean(m);
                        if (what == 0 && outhome != null) outhome.doneouthome(flag);
                        else if (what == 1 && disconnect != null) disconnect.donedisconnect(flag);
                        else if (what == 2 && reconnect != null) reconnect.donereconnect(flag);
                        break;
                    }
            }
        }

        private void loginreply(Message m)
        {
            chuanhangoilogin = false;
            dangxulygoilogin = true;
            int r = myIO.readByte(m);
            try
            {
                if (r == 0)
                {
                    Player p = readself(m);
                    string mess = myIO.readString(m);
                    // A new session shows the friends' invitations from the first one on.
                    ShareNetWork.issreadyhowinvitefriend = true;
                    if (login != null) login.doneLogin(p, mess);
                }
                else if (r == 5)
                {
                    ShareNetWork.timebaotri = myIO.readInt(m);
                    ShareNetWork.messbaotri = myIO.readString(m);
                    ShareNetWork.baotri = 1;
                }
                else
                {
                    string mess = myIO.readString(m);
                    if (r == 1 && login != null) login.exceptionLogin(mess);
                    else if (r == 2 && updateversion != null) updateversion.doneupdateversion(mess);
                    else if (r == 3 && dangnhaptrung != null) dangnhaptrung.donedangnhaptrung(mess);
                    else if (r == 4 && register != null) register.exceptionRegister(mess);
                }
            }
            finally
            {
                dangxulygoilogin = false;
            }
            // A 55 that came while the reply was pending belongs to this login: it counts only
            // when the login went through.
            Message kept = goi55;
            goi55 = null;
            if (luugoi55lai)
            {
                luugoi55lai = false;
                thoigianluulai55 = -1f;
                if (r == 0) rejoin(kept);
            }
        }

        // The own player as the login reply carries it.
        private static Player readself(Message m)
        {
            string nick = myIO.readString(m);
            string name = myIO.readString(m);
            int userid = myIO.readInt(m);
            long moneys = myIO.readLong(m);
            long jewel = myIO.readLong(m);
            int numspin = myIO.readInt(m);
            string shopstick = myIO.readString(m);
            int ilogin = myIO.readByte(m);
            long vip = myIO.readLong(m);
            Player p = new Player(nick, name, string.Empty, userid, moneys, jewel, numspin, shopstick, ilogin, vip);
            // The own avatar is looked up by login too (0 = Facebook), as for other players.
            p.login = ilogin;
            int win = myIO.readInt(m);
            int total = myIO.readInt(m);
            int giveup = myIO.readInt(m);
            int winconsec = myIO.readInt(m);
            long xp = myIO.readLong(m);
            long totalball = myIO.readLong(m);
            long bestmoney = myIO.readLong(m);
            long achievement = myIO.readLong(m);
            int wintour = myIO.readInt(m);
            int totaltour = myIO.readInt(m);
            int hit2 = myIO.readInt(m);
            int hit3 = myIO.readInt(m);
            int hit4 = myIO.readInt(m);
            int turn8 = myIO.readInt(m);
            int gotbi = myIO.readInt(m);
            int hoibang = myIO.readInt(m);
            int ghepbi = myIO.readInt(m);
            p.record = new Record(win, total, giveup, winconsec, xp, totalball, bestmoney, achievement, wintour, totaltour,
                                  hit2, hit3, hit4, turn8, gotbi, hoibang, ghepbi);
            p.moneyearn = myIO.readLong(m);
            p.moneymax = myIO.readLong(m);
            p.numwin = myIO.readArrayInt(m);
            int[] finals = myIO.readArrayByte(m);
            for (int i = 0; i < finals.Length && i < p.isdcchoichungkettour.Length; i++)
            {
                p.isdcchoichungkettour[i] = finals[i] == 1;
            }
            p._simplenumberplayer = myIO.readArrayInt(m);
            p._tournumberplayer = myIO.readArrayInt(m);
            return p;
        }

        private void rejoin(Message m)
        {
            int k = myIO.readByte(m);
            if (k == 0)
            {
                if (disvaolai != null) disvaolai.exceptionvaolai();
            }
            else if (k == 1)
            {
                if (ShareNetWork.player != null) ShareNetWork.player.iswaitvaolai = true;
                if (disvaolai != null) disvaolai.donevaolai();
            }
            else if (k == 2)
            {
                int tourid = myIO.readInt(m);
                int tableid = myIO.readInt(m);
                long money = myIO.readLong(m);
                bool simple = myIO.readBoolean(m);
                int userid1 = myIO.readInt(m);
                string nick1 = myIO.readString(m);
                string name1 = myIO.readString(m);
                long xp1 = myIO.readLong(m);
                int login1 = myIO.readInt(m);
                int idstick1 = myIO.readInt(m);
                long vip1 = myIO.readLong(m);
                int userid2 = myIO.readInt(m);
                string nick2 = myIO.readString(m);
                string name2 = myIO.readString(m);
                long xp2 = myIO.readLong(m);
                int login2 = myIO.readInt(m);
                int idstick2 = myIO.readInt(m);
                long vip2 = myIO.readLong(m);
                if (disvaolai != null) disvaolai.playwithuservirtual(tourid, tableid, money, simple, userid1, nick1, name1, xp1, login1, idstick1, vip1,
                                                                     userid2, nick2, name2, xp2, login2, idstick2, vip2);
            }
        }

        private static void reconstate(Message m)
        {
            ShareNetWork.turnnum = myIO.readInt(m);
            ShareNetWork.hitnum = myIO.readInt(m);
            ShareNetWork.totaltime1 = myIO.readInt(m);
            ShareNetWork.totaltime2 = myIO.readInt(m);
            isrecv17 = true;
        }

        private void recon17(Message m)
        {
            reconstate(m);
            string sml = myIO.readString(m), ssl = myIO.readString(m), ml = myIO.readString(m), sl = myIO.readString(m), tc = myIO.readString(m);
            bool sishootable = myIO.readBoolean(m), sisnewshot = myIO.readBoolean(m);
            int hostplayerin = myIO.readInt(m);
            float sxtimeline = (float)myIO.readDouble(m);
            double[] sposx = readArrayDouble(m), sposy = readArrayDouble(m);
            int[] singame = myIO.readArrayInt(m);
            bool[] ssmallball = readArrayBool(m), sbigball = readArrayBool(m);
            bool spenalty = myIO.readBoolean(m);
            int sfirstmove = myIO.readInt(m);
            bool spenaltyadv = myIO.readBoolean(m);
            int sfirstmoveadv = myIO.readInt(m);
            int snbih = myIO.readInt(m);
            int[] slocalbih = myIO.readArrayInt(m);
            bool sselectballforfirstplayer = myIO.readBoolean(m), sselectballforsecondplayer = myIO.readBoolean(m);
            bool sendgameplayer1 = myIO.readBoolean(m), sendgameplayer2 = myIO.readBoolean(m), sisselectball = myIO.readBoolean(m);
            int slocalballfirsttouch = myIO.readInt(m);
            bool localfirstcontactinwall = myIO.readBoolean(m), localnewballinhole = myIO.readBoolean(m);
            bool localball0inhole = myIO.readBoolean(m), localball8inhole = myIO.readBoolean(m);
            int localnumberballinwall = myIO.readInt(m);
            bool localsmallballinwall = myIO.readBoolean(m), localbigballinwall = myIO.readBoolean(m);
            bool localselectholehasball = myIO.readBoolean(m), localselectholehasbigball = myIO.readBoolean(m), localselectholehassmallball = myIO.readBoolean(m);
            int tourid = myIO.readInt(m), tableid = myIO.readInt(m);
            long money = myIO.readLong(m);
            bool simple = myIO.readBoolean(m);
            int userid1 = myIO.readInt(m);
            string nick1 = myIO.readString(m), name1 = myIO.readString(m);
            long xp1 = myIO.readLong(m);
            int login1 = myIO.readInt(m), idstick1 = myIO.readInt(m);
            int userid2 = myIO.readInt(m);
            string nick2 = myIO.readString(m), name2 = myIO.readString(m);
            long xp2 = myIO.readLong(m);
            int login2 = myIO.readInt(m), idstick2 = myIO.readInt(m);
            int isaftershot = myIO.readInt(m);
            double dx = myIO.readDouble(m), dy = myIO.readDouble(m), dz = myIO.readDouble(m);
            double hx = myIO.readDouble(m), hy = myIO.readDouble(m), pw = myIO.readDouble(m), cx = myIO.readDouble(m), cy = myIO.readDouble(m);
            int hshr = myIO.readInt(m);
            bool ishr = myIO.readBoolean(m);
            long vip1 = myIO.readLong(m), vip2 = myIO.readLong(m);
            if (reconnectstartgame != null)
            {
                reconnectstartgame.donereconnectstartgame(sml, ssl, ml, sl, tc, sishootable, sisnewshot, hostplayerin, sxtimeline, sposx, sposy, singame, ssmallball, sbigball, spenalty, sfirstmove, spenaltyadv, sfirstmoveadv,
                    snbih, slocalbih, sselectballforfirstplayer, sselectballforsecondplayer, sendgameplayer1, sendgameplayer2, sisselectball, slocalballfirsttouch, localfirstcontactinwall, localnewballinhole, localball0inhole, localball8inhole, localnumberballinwall, localsmallballinwall, localbigballinwall, localselectholehasball, localselectholehasbigball, localselectholehassmallball,
                    tourid, tableid, money, simple, userid1, nick1, name1, xp1, login1, idstick1, userid2, nick2, name2, xp2, login2, idstick2,
                    isaftershot, dx, dy, dz, hx, hy, pw, cx, cy, hshr, ishr, vip1, vip2);
            }
        }

        private void recon19(Message m)
        {
            reconstate(m);
            string sml = myIO.readString(m), ssl = myIO.readString(m), ml = myIO.readString(m), sl = myIO.readString(m), tc = myIO.readString(m);
            bool sishootable = myIO.readBoolean(m), sisnewshot = myIO.readBoolean(m);
            int hostplayerin = myIO.readInt(m);
            float sxtimeline = (float)myIO.readDouble(m);
            bool hasshoted = myIO.readBoolean(m), spenalty = myIO.readBoolean(m);
            int sfirstmove = myIO.readInt(m);
            bool spenaltyadv = myIO.readBoolean(m);
            int sfirstmoveadv = myIO.readInt(m);
            int tourid = myIO.readInt(m), tableid = myIO.readInt(m);
            long money = myIO.readLong(m);
            bool simple = myIO.readBoolean(m);
            int userid1 = myIO.readInt(m);
            string nick1 = myIO.readString(m), name1 = myIO.readString(m);
            long xp1 = myIO.readLong(m);
            int login1 = myIO.readInt(m), idstick1 = myIO.readInt(m);
            int userid2 = myIO.readInt(m);
            string nick2 = myIO.readString(m), name2 = myIO.readString(m);
            long xp2 = myIO.readLong(m);
            int login2 = myIO.readInt(m), idstick2 = myIO.readInt(m);
            int isaftershot = myIO.readInt(m);
            double dx = myIO.readDouble(m), dy = myIO.readDouble(m), dz = myIO.readDouble(m);
            double hx = myIO.readDouble(m), hy = myIO.readDouble(m), pw = myIO.readDouble(m), cx = myIO.readDouble(m), cy = myIO.readDouble(m);
            int[] newpos = myIO.readArrayInt(m);
            double[] newarc = readArrayDouble(m);
            long vip1 = myIO.readLong(m), vip2 = myIO.readLong(m);
            if (reconnectcase2 != null)
            {
                reconnectcase2.donereconnectstartgamecase2(sml, ssl, ml, sl, tc, sishootable, sisnewshot, hostplayerin, sxtimeline, hasshoted, spenalty, sfirstmove, spenaltyadv, sfirstmoveadv,
                    tourid, tableid, money, simple, userid1, nick1, name1, xp1, login1, idstick1, userid2, nick2, name2, xp2, login2, idstick2,
                    isaftershot, dx, dy, dz, hx, hy, pw, cx, cy, newpos, newarc, vip1, vip2);
            }
        }

        // PlayerT: a player at a table or in a tournament.
        private static Player readplayer(Message m)
        {
            int userid = myIO.readInt(m);
            string nick = myIO.readString(m);
            string name = myIO.readString(m);
            long xp = myIO.readLong(m);
            int login = myIO.readInt(m);
            int idstick = myIO.readInt(m);
            long vip = myIO.readLong(m);
            bool ishero = myIO.readBoolean(m);
            return new Player(userid, nick, name, ishero, xp, login, idstick, vip);
        }

        private void findplayerreply(Message m)
        {
            int k = myIO.readByte(m);
            if (k == 0 || k == 1)
            {
                string mess = myIO.readString(m);
                if (findplayer == null) return;
                if (k == 0) findplayer.waitfindplayer(mess);
                else findplayer.exceptionfindplayer(mess);
                return;
            }
            Table table = new Table();
            table.tableId = myIO.readInt(m);
            table.tourid = myIO.readInt(m);
            table.money = myIO.readLong(m);
            table.simple = myIO.readBoolean(m);
            int n = myIO.readByte(m);
            for (int i = 0; i < n; i++)
            {
                table.Listlayer.Add(readplayer(m));
            }
            bool isvirtual = myIO.readBoolean(m);
            Player me = ShareNetWork.player;
            foreach (Player p in table.Listlayer)
            {
                if (me != null && p.nick == me.nick) table.you = p;
                else table.sale = p;
            }
            if (me != null) me.table = table;
            ShareNetWork.isdonefindplayer = true;
            ShareNetWork.isdonefindplayervirtual = isvirtual;
            ShareNetWork.isplaywithvirtual = isvirtual;
            if (findplayer != null) findplayer.donefindplayer(isvirtual);
        }

        private void stickgameplay(Message m)
        {
            int k = myIO.readByte(m);
            string nick = myIO.readString(m);
            int idstick = myIO.readInt(m);
            long price = myIO.readLong(m);
            string shopstick = myIO.readString(m);
            string mess = myIO.readString(m);
            if (buystickgameplay != null)
            {
                if (k == 0) buystickgameplay.doneusingstick(nick, idstick, shopstick);
                else if (k == 1) buystickgameplay.donebuystick(nick, idstick, price, shopstick, mess);
                else if (k == 2) buystickgameplay.donebuystickbyjewel(nick, idstick, price, shopstick, mess);
                else buystickgameplay.exceptionbuystick(mess);
                return;
            }
            // No screen listens: the buy-stick screens read the same result from these fields.
            // (Setting both would take the price off twice.)
            ShareNetWork.nick81 = nick;
            ShareNetWork.idstick81 = idstick;
            ShareNetWork.money81 = price;
            ShareNetWork.shopstick81 = shopstick;
            ShareNetWork.mess81 = mess;
            if (k == 0) ShareNetWork.isdoneusingstick = true;
            else if (k == 1) ShareNetWork.isdonebuystickmoney = true;
            else if (k == 2) ShareNetWork.isdonebuystickjewel = true;
            else ShareNetWork.isbuystickexception = true;
        }

        private void stickshop(Message m)
        {
            int k = myIO.readByte(m);
            int idstick = myIO.readInt(m);
            long price = myIO.readLong(m);
            string shopstick = myIO.readString(m);
            string mess = myIO.readString(m);
            if (buystick == null) return;
            if (k == 0) buystick.doneusingstick(idstick, shopstick);
            else if (k == 1) buystick.donebuystick(idstick, price, shopstick, mess);
            else if (k == 2) buystick.donebuystickbyjewel(idstick, price, shopstick, mess);
            else buystick.exceptionbuystick(mess);
        }

        private void profilereply(Message m)
        {
            int userid = myIO.readInt(m);
            long moneymax = myIO.readLong(m), moneyearn = myIO.readLong(m), bestmoney = myIO.readLong(m);
            long totalball = myIO.readLong(m), achi = myIO.readLong(m);
            int win = myIO.readInt(m), total = myIO.readInt(m), winconsec = myIO.readInt(m), wtour = myIO.readInt(m), ttour = myIO.readInt(m);
            long vip = myIO.readLong(m);
            int[] tourwins = new int[5];
            for (int i = 0; i < 5; i++)
            {
                tourwins[i] = myIO.readInt(m);
            }
            ShareNetWork.idstickviewfriend = myIO.readInt(m);
            ShareNetWork.iloginviewrank = myIO.readInt(m);
            if (profile != null)
            {
                profile.doneprofile(userid, moneymax, moneyearn, bestmoney, totalball, achi, win, total, winconsec, wtour, ttour, vip,
                                    tourwins[0], tourwins[1], tourwins[2], tourwins[3], tourwins[4]);
            }
        }

        private void friendreply(Message m)
        {
            bool added = myIO.readBoolean(m);
            int userid = myIO.readInt(m);
            string nick = myIO.readString(m);
            string mess = myIO.readString(m);
            Player me = ShareNetWork.player;
            if (me != null && me.vFriends != null)
            {
                me.vFriends.RemoveAll(f => f.userid == userid);
                if (added)
                {
                    me.vFriends.Add(new friends(userid, nick, nick, 0, 0, 0, 0));
                }
            }
            if (addfriend != null) addfriend.doneaddfriend(mess);
        }

        private void dau(Message m)
        {
            int k = myIO.readByte(m);
            if (k == 1)
            {
                int room = myIO.readInt(m);
                if (moidau != null) moidau.donedau(room);
            }
            else if (k == 0)
            {
                string mess = myIO.readString(m);
                if (moidau != null) moidau.exceptiondau(mess);
            }
            else if (k == 2)
            {
                string nick = myIO.readString(m);
                string name = myIO.readString(m);
                int tourid = myIO.readInt(m);
                if (moidau != null) moidau.donemoidau(nick, name, tourid);
            }
            else if (k == 3)
            {
                if (moidautattay != null) moidautattay.donemoidautattay();
            }
            else if (k == 4)
            {
                byte style = myIO.readByte(m);
                long money = myIO.readLong(m);
                int tourid = myIO.readInt(m);
                if (moidautour != null) moidautour.donemoidautour(style, money, tourid);
            }
        }

        private void tour(Message m)
        {
            ShareNetWork.last_time_revdata_tour = DateTime.Now;
            int type = myIO.readByte(m);
            Player me = ShareNetWork.player;
            switch (type)
            {
                case 0:
                    {
                        int size = myIO.readInt(m);
                        string mess = myIO.readString(m);
                        if (findtour != null) findtour.findwaittour(size, mess);
                        break;
                    }
                case 1:
                    {
                        string mess = myIO.readString(m);
                        if (findtour != null) findtour.exceptionfindtour(mess);
                        break;
                    }
                case 2:
                    {
                        int idtournament = myIO.readInt(m);
                        long money = myIO.readLong(m);
                        bool final = myIO.readBoolean(m);
                        int n = myIO.readByte(m);
                        Player[] players = new Player[n];
                        for (int i = 0; i < n; i++)
                        {
                            players[i] = readplayer(m);
                        }
                        if (me != null) me.table = new Table();
                        if (findtour != null)
                        {
                            if (me != null) findtour.getinfotablejoin(me.table.tableId, me.tourId);
                            findtour.donefindtour(new Tournament(players, idtournament, money, final));
                        }
                        break;
                    }
                case 4:
                    ShareNetWork.goi87id0type4tableid = myIO.readInt(m);
                    ShareNetWork.goi87id0type4tourId = myIO.readInt(m);
                    ShareNetWork.goi87id0type4idtournamentpref = myIO.readInt(m);
                    ShareNetWork.goi87id0type4 = true;
                    break;
                case 5:
                    {
                        int size = myIO.readInt(m);
                        if (findtour != null) findtour.getsizeplayerwait(size);
                        break;
                    }
                case 6:
                    {
                        int[] iwin = new int[7];
                        for (int i = 0; i < 7; i++)
                        {
                            iwin[i] = myIO.readInt(m);
                        }
                        if (me != null && me.tournament != null) bracket(me.tournament, iwin);
                        if (viewtour != null) viewtour.doneviewtour();
                        break;
                    }
                case 7:
                    {
                        int idmatch = myIO.readInt(m);
                        string mess = myIO.readString(m);
                        if (viewtour != null) viewtour.viewstatusmatch(idmatch, mess);
                        break;
                    }
                case 8:
                    ShareNetWork.istepnextmatch = myIO.readInt(m);
                    ShareNetWork.isnextmatch = true;
                    break;
                case 9:
                    if (me != null && me.tourId >= 0 && me.tourId < me.isdcchoichungkettour.Length)
                    {
                        me.isdcchoichungkettour[me.tourId] = myIO.readBoolean(m);
                    }
                    ShareNetWork.gameovertour = true;
                    break;
                case 10:
                    ShareNetWork.huytimkiemtour = true;
                    break;
                case 11:
                    ShareNetWork.roitour = true;
                    break;
                case 12:
                    {
                        byte style = myIO.readByte(m);
                        string name = myIO.readString(m);
                        if (statusstartfrom != null) statusstartfrom.donestatus(style, name);
                        break;
                    }
                case 13:
                    {
                        string nick = myIO.readString(m);
                        int c = myIO.readInt(m);
                        if (chat != null) chat.donechatintable(nick, chattext(c), (short)c);
                        break;
                    }
            }
        }

        private static void lists(Message m)
        {
            int kind = myIO.readByte(m);
            int n = myIO.readShort(m);
            Player me = ShareNetWork.player;
            if (me == null) return;
            if (kind == 0) me.vThongtin.Clear();
            else if (kind == 1) me.vThuong.Clear();
            for (int i = 0; i < n; i++)
            {
                if (kind == 0)
                {
                    int id = myIO.readInt(m);
                    int hot = myIO.readInt(m);
                    string title = myIO.readString(m);
                    me.vThongtin.Add(new ThongTin(id, hot, title, myIO.readString(m)));
                }
                else if (kind == 1)
                {
                    int id = myIO.readInt(m);
                    long money = myIO.readLong(m);
                    long jewel = myIO.readLong(m);
                    string title = myIO.readString(m);
                    me.vThuong.Add(new Thuong(id, money, jewel, title, myIO.readString(m)));
                }
                else if (kind == 3)
                {
                    string content = myIO.readString(m);
                    me.vNotificationOnGame.Add(new notificationongame(content, myIO.readInt(m)));
                }
            }
            // The menu's reward button is drawn again from the new rewards.
            if (kind == 1) ShareNetWork.iscalldrawiconpublicinvite = true;
        }

        // Results of the seven matches (0 open, 1 first player won, 2 second player won); a
        // semi-final or the final is drawn up once both matches before it have a winner.
        private static void bracket(Tournament t, int[] iwin)
        {
            MatchTour[] quarters = { t.quarterfinal01, t.quarterfinal02, t.quarterfinal03, t.quarterfinal04 };
            for (int i = 0; i < 4; i++)
            {
                if (quarters[i] != null) quarters[i].iwin = iwin[i];
            }
            t.semifinal01 = nextmatch(t.semifinal01, t.quarterfinal01, t.quarterfinal02, iwin[4]);
            t.semifinal02 = nextmatch(t.semifinal02, t.quarterfinal03, t.quarterfinal04, iwin[5]);
            t.finalmatch = nextmatch(t.finalmatch, t.semifinal01, t.semifinal02, iwin[6]);
        }

        private static MatchTour nextmatch(MatchTour match, MatchTour a, MatchTour b, int iwin)
        {
            if (match == null)
            {
                Player p1 = winner(a), p2 = winner(b);
                if (p1 == null || p2 == null) return null;
                match = new MatchTour(p1, p2, string.Empty, 0);
            }
            match.iwin = iwin;
            return match;
        }

        private static Player winner(MatchTour match)
        {
            if (match == null) return null;
            if (match.iwin == 1) return match.player1;
            if (match.iwin == 2) return match.player2;
            return null;
        }

        // The chat phrases by code: ChatText.dschat, the order the phrase buttons send.
        private static string chattext(int c)
        {
            return c >= 0 && c < ChatText.dschat.Length ? ChatText.dschat[c] : string.Empty;
        }

        // Floats sent as text by the other client, written with either decimal mark.
        private static float parsefloat(string s)
        {
            float f;
            if (float.TryParse(s.Replace(',', '.'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f))
            {
                return f;
            }
            return 0f;
        }

        private static double[] readArrayDouble(Message m)
        {
            double[] ret = new double[myIO.readShort(m)];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = myIO.readDouble(m);
            }
            return ret;
        }

        private static bool[] readArrayBool(Message m)
        {
            bool[] ret = new bool[myIO.readShort(m)];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = myIO.readBoolean(m);
            }
            return ret;
        }

        public void setAckListener(ackListener l) { ack = l; }
        public void setAddFriendListener(addfriendListener l) { addfriend = l; }
        public void setBuySpinListener(buyspinListener l) { buyspin = l; }
        public void setBuyStickGamePlayListener(buystickgameplayListener l) { buystickgameplay = l; }
        public void setBuyStickListener(buystickListener l) { buystick = l; }
        public void setCallholeListener(callholeListener l) { callhole = l; }
        public void setChatListener(chatListener l) { chat = l; }
        public void setRankPoinListener(checkpoinrankListener l) { checkpoinrank = l; }
        public void setChoilaiListener(choilaiListener l) { choilai = l; }
        public void setChoiLaiVirtualListener(choilaivirtualListener l) { choilaivirtual = l; }
        public void setDangNhapTrungListener(dangnhaptrungListener l) { dangnhaptrung = l; }
        public void setDisConnectListener(disconnectListener l) { disconnect = l; }
        public void setDisVaoLaiListener(disvaolaiListner l) { disvaolai = l; }
        public void setDoiMatKhauListener(doimatkhauListener l) { doimatkhau = l; }
        public void setFindPlayerListener(findplayerListener l) { findplayer = l; }
        public void setFindTour(findtour8bongListener l) { findtour = l; }
        public void setHitpointListener(hitpointListener l) { hitpoint = l; }
        public void setHuyInviteFriendListener(huyinvitefriendListner l) { huyinvitefriend = l; }
        public void setHuyTimKiemListener(huytimkiemdoithuListener l) { huytimkiem = l; }
        public void setInvitedPlayListener(inviteplayListener l) { inviteplay = l; }
        public void setJoinTableListener(jointableListener l) { jointable = l; }
        public void setLevelUpListener(levelupListener l) { levelup = l; }
        public void setLoginListener(loginListener l) { login = l; }
        public void setLogoutListner(logoutListener l) { logout = l; }
        public void moidauListener(moidauListener l) { moidau = l; }
        public void setMoiDauTatTayListener(moidautattayListener l) { moidautattay = l; }
        public void setmoidautourListner(moidautourListener l) { moidautour = l; }
        public void setMoveBallListener(moveballListner l) { moveball = l; }
        public void setDoneFreeGoldListener(nhanfreegoldListener l) { freegold = l; }
        public void setNapTheListener(naptheListener l) { napthe = l; }
        public void setNhanThuongListener(nhanthuongListener l) { nhanthuong = l; }
        public void setNoreplayListener(noreplayListener l) { noreplay = l; }
        public void setOutHomeListener(outhomeListener l) { outhome = l; }
        public void setGetProfileGamePlayListener(profilegameplayListener l) { profile = l; }
        public void setPublicInviteFriend(publicsyninvitefriendListner l) { syninvite = l; }
        public void setReConnectListener(reconnectListener l) { reconnect = l; }
        public void setReConnectStartGameCase2Listener(reconnectstartgamecase2Listener l) { reconnectcase2 = l; }
        public void setReConnectStartGameCase4Listener(reconnectstartgamecase4Listener l) { reconnectcase4 = l; }
        public void setReConnectStartGameListener(reconnectstartgameListener l) { reconnectstartgame = l; }
        public void setRegisterListener(registerListener l) { register = l; }
        public void setResultInviteFriend(resultinvitefriendListener l) { resultinvite = l; }
        public void setStartGameListener(startgameListener l) { startgame = l; }
        public void setStatusStartFromListener(statusstartfromListener l) { statusstartfrom = l; }
        public void setThongBaoThuongListener(thongbaothuongListener l) { thongbaothuong = l; }
        public void setUpdateVersionListener(updateversionListener l) { updateversion = l; }
        public void setViewTour(viewtourListner l) { viewtour = l; }
    }
}
