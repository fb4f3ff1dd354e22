/*
 * The callbacks through which the Messenger hands server answers to the screens. Each interface
 * holds the methods its implementing screens write (parameter types as they declare them); the
 * screens register themselves with the matching set...Listener method of the Messenger.
 */
namespace UnityPluginForWindowsPhone
{
    /// <summary>
    /// Only an int id comes back here, with no message text.
    /// </summary>
    public interface ackListener
    {
        void doneack(int id);
    }

    public interface addfriendListener
    {
        void doneaddfriend(string mess);
    }

    /// <summary>
    /// Like most pairs in this file, success and failure are separate methods, and the failure side
    /// gets only the server's message.
    /// </summary>
    public interface buyspinListener
    {
        /// <summary>
        /// The new spin value arrives with the message, so the implementer can update its display
        /// from this one call.
        /// </summary>
        void donebuyspin(int spin, string mess);
        void exceptionbuyspin(string mess);
    }

    // In-game cue purchase: carries the buyer's nick, since both players at the table are told.
    public interface buystickgameplayListener
    {
        /// <summary>
        /// A class may implement both this interface and buystickListener, because each
        /// donebuystick here takes a leading string nick and so overloads the other instead of
        /// clashing.
        /// </summary>
        void donebuystick(string nick, int idstick, long money, string shopstick, string mess);
        void donebuystickbyjewel(string nick, int idstick, long jewel, string shopstick, string mess);
        void exceptionbuystick(string mess);
        /// <summary>
        /// Choosing a cue carries no amount, only who chose it, which cue and the shop string.
        /// </summary>
        void doneusingstick(string nick, int idstick, string shopstick);
    }

    // Menu shop: the amounts are the prices to take off the balance.
    public interface buystickListener
    {
        /// <summary>
        /// Same order as the in-game form minus the nick: the cue id, the amount, the shop string,
        /// then the message.
        /// </summary>
        void donebuystick(int id, long money, string shopstick, string mess);
        void donebuystickbyjewel(int id, long jewel, string shopstick, string mess);
        void exceptionbuystick(string mess);
        /// <summary>
        /// doneusingstick(int, string) and the in-game doneusingstick(string, int, string) also
        /// differ in parameters, so both can sit on one class.
        /// </summary>
        void doneusingstick(int id, string shopstick);
    }

    public interface callholeListener
    {
        void donecallhole(int i, int tn);
    }

    public interface chatListener
    {
        void donechatintable(string nick, string mess, short sr);
    }

    public interface checkpoinrankListener
    {
        void donecheckpoinrank();
    }

    /// <summary>
    /// Both outcomes name the player concerned; the failure adds a message.
    /// </summary>
    public interface choilaiListener
    {
        void donechoilai(string nick);
        void exceptionchoilai(string nick, string mess);
    }

    /// <summary>
    /// The virtual-opponent form has a success callback only, with no exception method.
    /// </summary>
    public interface choilaivirtualListener
    {
        void donechoilaivirtual(string nick);
    }

    public interface dangnhaptrungListener
    {
        void donedangnhaptrung(string mess);
    }

    public interface disconnectListener
    {
        /// <summary>
        /// Disconnect and reconnect each report a single bool.
        /// </summary>
        void donedisconnect(bool dcn);
    }

    // Answer to a login or a re-login (58): a game to resume, a game against the virtual user to
    // resume, or nothing to resume.
    public interface disvaolaiListner
    {
        void donevaolai();
        /// <summary>
        /// Each side's fields come in one fixed order (userid, nick, name, xp, login, idstick),
        /// player 1 then player 2, with both vip values last; callers match them by position.
        /// </summary>
        void playwithuservirtual(int tourid, int tableid, long money, bool simple,
                                 int userid1, string nick1, string name1, long xp1, int login1, int idstick1, long vip1,
                                 int userid2, string nick2, string name2, long xp2, int login2, int idstick2, long vip2);
        void exceptionvaolai();
    }

    public interface doimatkhauListener
    {
        void donedoimatkhau(string mess);
        void exceptiondoimatkhau(string mess);
    }

    public interface findplayerListener
    {
        /// <summary>
        /// Three outcomes: a match found, reported only as a bool; a failure; or a wait, each of
        /// the last two with a message.
        /// </summary>
        void donefindplayer(bool isvirtual);
        void exceptionfindplayer(string mess);
        void waitfindplayer(string mess);
    }

    public interface findtour8bongListener
    {
        /// <summary>
        /// A found tournament arrives as a whole Tournament object, while getinfotablejoin below
        /// gives only the two ids.
        /// </summary>
        void donefindtour(Tournament tour);
        void findwaittour(int size, string mess);
        void getinfotablejoin(int tableid, int tourid);
        void getsizeplayerwait(int size);
        void exceptionfindtour(string mess);
    }

    public interface hitpointListener
    {
        void donehitpoint(float var1, float var2);
    }

    public interface huyinvitefriendListner
    {
        void donehuyinvitefriend();
    }

    public interface huytimkiemdoithuListener
    {
        void donehuytimkiemdoithu();
    }

    public interface inviteplayListener
    {
        void onlinefriend();
        void offlinefriend(string deviceid, int simple);
        void exceptioninvitefriend(string mess);
    }

    /// <summary>
    /// Joining hands over a full Player object rather than separate fields.
    /// </summary>
    public interface jointableListener
    {
        void doneJoinTable(Player player);
    }

    public interface levelupListener
    {
        void donelevelup();
        void exceptionlevelup();
    }

    public interface loginListener
    {
        void doneLogin(Player player, string mess);
        void exceptionLogin(string mess);
    }

    public interface logoutListener
    {
        void donelogout();
    }

    /// <summary>
    /// donemoidau carries who invited and the tourid; donedau gives the tourid alone.
    /// </summary>
    public interface moidauListener
    {
        void donemoidau(string nick, string name, int tourid);
        void donedau(int tourid);
        void exceptiondau(string mess);
    }

    public interface moidautattayListener
    {
        void donemoidautattay();
    }

    public interface moidautourListener
    {
        void donemoidautour(byte style, long moeny, int tourid);
    }

    public interface moveballListner
    {
        void doneMoveBall(Point2D point);
    }

    public interface naptheListener
    {
        /// <summary>
        /// A top-up reports a style byte, money and vip amounts and a message together.
        /// </summary>
        void donenapthe(byte style, long money, long vip, string mess);
        void exceptionnapthe(string mess);
    }

    public interface nhanfreegoldListener
    {
        void donefreegold(int id, string mess);
    }

    public interface nhanthuongListener
    {
        void donenhanthuong();
        void exceptionnhanthuong(string mess);
    }

    public interface noreplayListener
    {
        void donenoreplay(string nick);
    }

    public interface outhomeListener
    {
        void doneouthome(bool og);
    }

    public interface profilegameplayListener
    {
        /// <summary>
        /// Seventeen positional values in a fixed order: money totals, ball and achievement counts,
        /// win and tournament counts, vip, then five per-country win counts; an implementation must
        /// keep the order, since arguments bind by position.
        /// </summary>
        void doneprofile(int userid, long moneymax, long moneyearn, long bestmoney, long totalball, long achi, int win, int total,
                         int winconsec, int wtour, int ttour, long vip, int numwinvietnam, int numwinchina, int numwinindia,
                         int numwingerman, int numwinamerica);
    }

    public interface publicsyninvitefriendListner
    {
        /// <summary>
        /// The first two values are a byte and an int, and a name, level and vip follow the money.
        /// </summary>
        void donepublicsyninvitefriend(byte idmoi, int syninvite, int simpleid, long money, string name, long level, long vip);
        void exceptionsyninvitefriend(string mess);
    }

    public interface rankdayListener
    {
        /// <summary>
        /// Day, week and month rankings share one shape: two strings for time and bonus, passed the
        /// same way to the failure method.
        /// </summary>
        void donerankday(string timeday, string bonusday);
        void exceptiondayrank(string timeday, string bonusday);
    }

    public interface rankmonthListener
    {
        void donerankmonth(string timemonth, string bonusmonth);
        void exceptionmonthrank(string timemonth, string bonusmonth);
    }

    public interface rankweekListener
    {
        void donerankweek(string timeweek, string bonusweek);
        void exceptionweekrank(string timeweek, string bonusweek);
    }

    public interface reconnectListener
    {
        void donereconnect(bool drn);
    }

    // The state of a game being resumed, in the three forms the server may send.
    public interface reconnectstartgameListener
    {
        /// <summary>
        /// The fullest resume form: double positions per ball, in-game and small or big ball flags,
        /// pocket and first-touch bookkeeping, the table and both players, the last shot's
        /// direction, hit point, power and cue place, then two vip values.
        /// </summary>
        void donereconnectstartgame(string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, double[] sposx, double[] sposy, int[] singame, bool[] ssmallball, bool[] sbigball, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv,
                                    int snbih, int[] slocalbih, bool sselectballforfirstplayer, bool sselectballforsecondplayer, bool sendgameplayer1, bool sendgameplayer2, bool sisselectball, int slocalballfirsttouch, bool localballfirstcontactinwall, bool localnewballinhole, bool localball0inhole, bool localball8inhole, int localnumberballinwall, bool localsmallballinwall, bool localbigballinwall, bool localselectholehasball, bool localselectholehasbigball, bool localselectholehassmallball,
                                    int tourid, int tableid, long money, bool simple,
                                    int userid1, string nick1, string name1, long xp1, int login1, int idstick1, int userid2, string nick2, string name2, long xp2, int login2, int idstick2,
                                    int isaftershot, double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey,
                                    int hshr, bool ishr, long vip1, long vip2);
    }

    public interface reconnectstartgamecase2Listener
    {
        /// <summary>
        /// Sends no per-ball arrays; instead there is a hasshoted flag, the last shot and newpos
        /// and newarc, which have the same types (int[] and double[]) as donestartgame's newposin
        /// and newarcin.
        /// </summary>
        void donereconnectstartgamecase2(string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, bool hasshoted, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv,
                                         int tourid, int tableid, long money, bool simple,
                                         int userid1, string nick1, string name1, long xp1, int login1, int idstick1, int userid2, string nick2, string name2, long xp2, int login2, int idstick2,
                                         int isaftershot, double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey, int[] newpos, double[] newarc, long vip1, long vip2);
    }

    public interface reconnectstartgamecase4Listener
    {
        /// <summary>
        /// Positions here are float[] rather than double[], and there are no cue ids, vip or
        /// last-shot fields, so the implementer has to get those values some other way.
        /// </summary>
        void donereconnectstartgamecase4(string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, float[] sposx, float[] sposy, int[] singame, bool[] ssmallball, bool[] sbigball, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv,
                                         int snbih, int[] slocalbih, bool sselectballforfirstplayer, bool sselectballforsecondplayer, bool sendgameplayer1, bool sendgameplayer2, bool sisselectball, int slocalballfirsttouch, bool localnewballinhole, bool localball0inhole, bool localball8inhole, int localnumberballinwall, bool localsmallballinwall, bool localbigballinwall,
                                         int tourid, int tableid, long money, bool simple,
                                         int userid1, string nick1, string name1, long xp1, int login1, int userid2, string nick2, string name2, long xp2, int login2);
    }

    public interface registerListener
    {
        /// <summary>
        /// Registration has only a failure callback here.
        /// </summary>
        void exceptionRegister(string mess);
    }

    public interface resultinvitefriendListener
    {
        void doneresult(string mess);
    }

    public interface startgameListener
    {
        /// <summary>
        /// The start of a game gives a name, a bool, the same int[] and double[] pair as the resume
        /// form, and a ratio string.
        /// </summary>
        void donestartgame(string nameplayer, bool sh, int[] newposin, double[] newarcin, string ratio);
        void exceptionstartgame(string strmes);
    }

    public interface statusstartfromListener
    {
        void donestatus(byte style, string name);
    }

    public interface thongbaothuongListener
    {
        void donethongbaothuong(string mess, string icon);
    }

    public interface updateversionListener
    {
        void doneupdateversion(string link);
    }

    public interface viewtourListner
    {
        /// <summary>
        /// viewstatusmatch reports one match by id with its message; doneviewtour takes no
        /// arguments.
        /// </summary>
        void doneviewtour();
        void viewstatusmatch(int idmatch, string mess);
    }
}
