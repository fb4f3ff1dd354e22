/*
 * Holds the client's shared static state and turns raw received bytes into server messages that
 * get processed. Raw chunks wait in dulieuthotcpqueue (TCP) or dulieuthoqueue (UDP). protcpmes and
 * proudpmes append each chunk to that transport's leftover buffer, cut complete frames out of it
 * with getMessage, and push them onto messagequeue; UDP frames are deduplicated by id on the way.
 * treatmessage then passes one queued message per call to the session's messenger and ACKs it when
 * it carries an id. connectServer opens the session, resetpck throws away everything buffered or
 * queued, and the other helpers turn XP, money and win counts into levels, tiers, badges and
 * display strings.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using UnityPluginForWindowsPhone;

namespace UnityPluginForWindowsPhone
{
	/// <summary>
	/// Every member is static, so all callers share one copy. The TCP parse path, the UDP parse
	/// path and messagequeue are each guarded by a lock, while the many plain flags and counters
	/// are read and written here without any lock.
	/// </summary>
	public class ShareNetWork
	{
        public static readonly object _lockertcp = new object();
        public static readonly object _lockerudp = new object();
        /// <summary>
        /// Guards dulieuthotcpqueue, vByteMessage and the TCP parse counters, both in protcpmes and
        /// in resetpck, so a reset cannot run partway through a parse.
        /// </summary>
        public static readonly object _lockerrevicemessage = new object();
        /// <summary>
        /// Plays the same role as the TCP locker, covering dulieuthoqueue, vByteMessageUDP, the UDP
        /// counters and session.lbytone.
        /// </summary>
        public static readonly object _lockerrevicemessageudp = new object();
        public static List<rankdailytournament> rankdaily;
        /// <summary>
        /// resetpck sets this back to 1 together with countReceived, b1, lendata and data, as part
        /// of clearing the TCP receive state.
        /// </summary>
        public static int numsize = 1;
        /// <summary>
        /// resetpck resets this UDP counterpart of numsize at the same point.
        /// </summary>
        public static int numsizeUDP = 1;
        public static int countReceived = 0;//So byte da doc dc.
        public static int countReceivedUDP = 0;//So byte da doc dc.
        public static byte b1 = (byte)0;
        public static byte b1UDP = (byte)0;
        public static byte quicklztcp = (byte)0;
        public static byte quicklzudp = (byte)0;
        public static byte[] lendata = new byte[4];
        public static byte[] lendataUDP = new byte[4];
        public static byte[] lenackTCP = new byte[4];
        public static byte[] lenackUDP = new byte[4];
        public static int iclickchat = 0;
        public static bool isvuacongtieninvite = false;
        public static bool isclickchat = false;
        public static int minfreegold = 0;//thoi gian bat dau nhan freegold
        public static int secfreegold = 0;
        public static string nickviewthongtinfriend;
        public static string nameviewthongtinfriend;
        public static int useridfriendinvite = 0;
        public static long xpfriendinvite = 0;
        public static bool isdoccongxong = false;
        public static bool isshowdialogpublic = false;
        public static string iscontentdialognotification;
        public static string linkdialognotification;
		// 0 thi tu code ntn 1 thi call notie ve man hinh shop 
		
		public static int iCallShop = 0;

        //--------------------chay logic match
        public static int holewillbecall = 0;
        public static bool shootball = false;
        public static DateTime last_time_revdata_tour;
        public static float timevaogameplay = 0.0f;
        public static int sizewaittour;
        public static int sizeplayerwait;
        public static bool isdonefind = false;
        public static bool isnextmatch = false;
        public static bool gameovertour = false;
        public static bool dangdautranfinaltour = false;
        public static int istepnextmatch = 0;
        public static bool drawtournament = false;
        public static bool vaoscenetournament = false;
        public static bool thangluon = false;
        public static bool laydulieubandau;
        /// <summary>
        /// Copied once from channelCode.channel when the type is first initialised; later changes
        /// to that source are not picked up here.
        /// </summary>
        public static string channel = channelCode.channel; 
 
	
        /// <summary>
        /// Bytes left over from a TCP chunk that did not yet form a whole frame. Null means nothing
        /// is pending, which addAll treats as an empty prefix.
        /// </summary>
        public static byte[] vByteMessage;
        /// <summary>
        /// UDP counterpart of vByteMessage. proudpmes and resetpck set it back to null once it is
        /// fully consumed or discarded.
        /// </summary>
        public static byte[] vByteMessageUDP;

        public static float last_udpdisconnect = 0.0f;

        public static byte[] data;
        public static byte[] dataUDP;
        public static string paramlanguage = "VNI";
        public static string paramnamelanguage = "namevni";

        
		
        public static bool send110 = false;
        public static bool send115 = false;
        public static bool send112 = false;
        public static bool send111 = false;
        public static bool send113 = false;
        public static bool isshowinvitefriend = false;
        public static bool isinvitecommit = false;
        public static string datainvitefriend;
        public static bool resizeroot = true;
        public static bool goi87id0type4=false;
        public static bool isConnect = false;
        public static bool disconnect = false;
        public static bool isdangogameovertattay = false;
        public static bool isLogin = false;
        public static int baotri = 0;
        public static int timebaotri = 0;
        public static string messbaotri = string.Empty;
        public static string nickchoilai;
        public static int numrate=0;
        public static string billlonggooglegold=string.Empty;
        public static string billinggooglejewel=string.Empty;
        public static int iApps=0;
        public static int iGameOver=0;
        public static int iSettingLogin=0;
        public static bool disconnectudp = true; 
        public static bool iscallrank=false;
        public static bool iscalldrawiconpublicinvite = false;
        public static bool isBackLogin=false;

        public static string oldkhuyenmai;
        public static string oldthongtin;
        /// <summary>
        /// Read from the GAME_SERVER_IP environment variable when the type initialises; the literal
        /// is used only if that variable is unset. connectServer pairs it with port.
        /// </summary>
        public static string defIP=Environment.GetEnvironmentVariable("GAME_SERVER_IP") ?? "203.0.113.10";
	    public static int port=2222;
        public static bool statusnetwork = true;
        /// <summary>
        /// Stays null until connectServer builds it. proudpmes, treatmessage and resetpck use it
        /// for the duplicate map, ACKs and message dispatch.
        /// </summary>
        public static Session session=null;
        public static Player player;
        public static bool shoot;
        public static bool hasshoted=false;
        public static bool isreconnecttimeout=false;
        public static bool isplaywithvirtual=false;
        public static bool guigoitin5roi=false;
        public static bool matchinvite=false;
        public static bool ischoilai=false;

        public static bool virtualuser=false;
        public static bool isdonefindplayer=false;
        public static bool isdonefindplayervirtual=false;

        public static int bonusspin=0;

        public static int numplayofflinenotlogin=0;
        public static long moneyusingplayoffline=0;
        public static bool isloadcompleteluatchoi=false;

        public static bool isMusic=true;
        public static bool iscothemoidau=false;

        public static bool iskhongdongbomoichoibanbenua=false;
        public static bool isdangmanhinhdongbodoithu=false;
        public static bool isclickfindtour=false;
        public static bool isclickdongytimtourvongloai=false;
        public static bool isclickdongytimtourchungket=false;
        public static bool issetnumwintour=false;
        public static bool thuadohetthoigiantong=false;

        public static bool isshowlandauquangcao=true;
        public static bool isshowdialogprofile = false;
        public static byte icothechoitiepgiaidau = 0;
        public static int clickxinchoivodichgiaidau=0;
        public static int numbuttonanimetion=-1;
        public static int numthuonganimation=0;


        public static bool iscallfreegold=false;
        public static bool isdonefreegold=false;
        public static bool ischuyentumenuvaofriend=false;
        /// <summary>
        /// A list of scene numbers. It starts empty, and nothing in this class adds to it.
        /// </summary>
        public static List<int> iscene=new List<int>();
        public static int icurrscene=0;
        public static bool iscallviewthongtinfriend=false;
        public static int useridviewthongtinfriend=0;
        public static int viewrank=0;//0 xem theo xu,1 xem theo cup
        public static int useridviewplayer=0;
        public static int idstickviewplayer=1;
        public static int iloginviewthongtinfriend=0;
        public static long levelviewthongtinfriend=0;
        public static int idstickviewfriend=0;
        public static int iloginviewrank=0;

        public static string devicepush=string.Empty;

        public static bool issreadyhowinvitefriend=false;
        public static bool iscallsendinvite=false;
        public static bool isloadfriend=false;
        public static bool isshowadsinterinbox=true;
        public static bool isshowdialognotification=false;

        //------------call giail new
        public static int vuachoidon = 0;
        public static int steptournament = 0;
        public static int stagetournament = 0;
        //-----------end
        public static long[] moneysimple={1000,5000,10000,20000,50000,250000,1000000};
        /// <summary>
        /// moneytour, moneyresultchungkettour and jeweltour each hold five entries, the same count
        /// as numwin and the badge tables.
        /// </summary>
        public static long[] moneytour={2000,5000,10000,20000,25000};
        public static long[] moneyresultchungkettour={12000,80000,160000,320000,400000};
        public static long[] jeweltour={0,10,20,40,50};

        //------------
        public static long[] levelrequire={0, 2, 4, 8, 12, 16, 20};
        public static int[] numwin=new int[5];//0 la tournamnet7 phut
        /// <summary>
        /// Per-tier win counts used by getsohuyhieu and getsohuyhieumodeplayer for tourid 0 and 1;
        /// the second table serves every other tourid. Each tier is checked only after the one
        /// before it is paid for, so these values must stay non-decreasing. Otherwise a later tier
        /// could be granted after an earlier one failed.
        /// </summary>
        public static int[] solanvodichdatdanhhieu1={5,5,8,8,10};
        public static int[] solanvodichdatdanhhieu2={3,3,5,5,8};

        /// <summary>
        /// Returns a new array holding array1 followed by array2; for example, [1,2] and [3] give
        /// [1,2,3]. When array1 is null, array2 itself is returned without copying, which is how
        /// the parsers start from an empty buffer.
        /// </summary>
        public static byte[] addAll(byte[] array1,byte[] array2)
        {
            
            if(array1==null)
            {
                return array2;
            }
            byte[] joinedArray = new byte[array1.Length + array2.Length];
            System.Array.Copy(array1, 0, joinedArray, 0, array1.Length);
            System.Array.Copy(array2, 0, joinedArray, array1.Length, array2.Length);
            return joinedArray;
        }

        /// <summary>
        /// Delegates straight to addAll, so the UDP and TCP paths join bytes in the same way.
        /// </summary>
        public static byte[] addAllUDP(byte[] array1,byte[] array2)
        {
            return addAll(array1, array2);
        }

        /// <summary>
        /// Resets the per-match shot state before a connection. The hit, turn and 105 counters go
        /// to 0, expectid and isaftershot go to -1, ssl is cleared, and hasshoted is set to true.
        /// </summary>
        public static void init()
        {
            hitnum = gui105 = nhan105 = turnnum = 0;
            hasshoted = true;
            ssl = null;
            isaftershot = -1;
            expectid = -1;
        }

	    /// <summary>
	    /// Builds a new session only when none exists or the disconnect flag is set, connecting TCP
	    /// before UDP. It returns true in that case, and also when an existing session is kept. Any
	    /// exception during setup sets disconnect and returns false, leaving session pointing at
	    /// whatever was last assigned.
	    /// </summary>
	    public static bool connectServer()
        {
            // init runs on every call, even when the existing session is reused and no new
            // connection is made.
            init();
	        try
		    {
                if(session==null || disconnect)
                {
				    session=new Session(defIP,port);
				    session.ConnectTCP(false);
                    session.ConnectUDP();
				    return true;
    			
                }
	        }
            catch (Exception e)
            { 
			    disconnect=true;
			    return false;
		    }
            return true;
             
        }
	
        /// <summary>
        /// resetpck clears these two lists without taking any lock.
        /// </summary>
        public static List<Message> mainqueue=new List<Message>();
        public static List<Message> secondqueue=new List<Message>();
        /// <summary>
        /// Complete messages waiting for treatmessage. Code locks on the list object itself before
        /// every access.
        /// </summary>
        public static List<MessageObj> messagequeue = new List<MessageObj>();
	    
        /// <summary>
        /// Raw UDP chunks in arrival order. proudpmes drains them from the front.
        /// </summary>
        public static List<Dulieutho> dulieuthoqueue=new List<Dulieutho>();
	    /// <summary>
	    /// Raw TCP chunks in arrival order. protcpmes drains them from the front.
	    /// </summary>
	    public static List<Dulieutho> dulieuthotcpqueue=new List<Dulieutho>();
	    /// <summary>
	    /// Asks the current Android activity through Unity's Java bridge to run getStatusNetWork,
	    /// then returns whatever statusnetwork holds at that moment. The Java call's own return
	    /// value is not used.
	    /// </summary>
	    public static bool IsConnected()
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("getStatusNetWork");
            return statusnetwork;
        }

        /// <summary>
        /// Level 1 covers XP up to 1000. After that, the cap for level n is ((5n + n(n+1)/2) - 1) *
        /// 200, and the loop raises the level until the cap reaches xp. For example, xp 1001 goes
        /// to level 2 with cap (10+3-1)*200 = 2400 and stops there, while xp 3000 passes 2400 and
        /// stops at level 3 with cap 4000.
        /// </summary>
        public static int getLevel(long xp)
        {
            int lvl = 1;
            long maxxp = 1000;//1000xu

            while (xp > maxxp)
            {
                lvl++;
                maxxp = ((lvl * 5 + lvl * (lvl + 1) / 2) - 1) * 200;
            }
            return lvl;
        }
        
        /// <summary>
        /// Shortens a display name to its first space-separated word. Names starting with the word
        /// Guest or Khách come back whole. A word of up to 12 characters is returned as it is, and
        /// a longer one is cut to 10 characters plus "...": "Christopherson Lee" becomes
        /// "Christophe...". name must not be null.
        /// </summary>
        public static string thugonten(string name)
        {
            string name1 = name.Split(' ')[0];
            if(name1.Equals("Guest") || name1.Equals("Khách"))
                return name;
            if (name1.Length <= 12) return name1;
            return (name1.Substring(0, 10) + "...");
        }

      
        /// <summary>
        /// Integer-divides by 10000 and then picks a tier: under 25 gives 0, 25-199 gives 1,
        /// 200-999 gives 2, 1000-1999 gives 3, 2000-4999 gives 4, and 5000 or more gives 5. For
        /// example, 2,500,000 gives 250, which is tier 2. Negative input falls into tier 0.
        /// </summary>
        public static int getVip(long vip)
        {
            long cl = vip / 10000;
            if (cl < 25)
                return 0;
            if (cl >= 25 && cl < 200)
                return 1;
            if (cl >= 200 && cl < 1000)
                return 2;
            if (cl >= 1000 && cl < 2000)
                return 3;
            if (cl >= 2000 && cl < 5000)
                return 4;
            return 5;
        }

        /// <summary>
        /// Maps tiers 0 to 4 to their VN label. Any other value, including 5 or a negative number,
        /// falls through to vipbachkim.
        /// </summary>
        public static string getNameVip(int vip)
        {
            if (vip == 0)
                return VN.vipbinhthuong;
            if (vip == 1)
                return VN.vipdong;
            if (vip == 2)
                return VN.vipbac;
            if (vip == 3)
                return VN.vipvang;
            if (vip == 4)
                return VN.vipkimcuong;
            return VN.vipbachkim;
        }
        
    
        /// <summary>
        /// Spends the player's wins for this tournament tier by tier, then keeps adding one badge
        /// for every further data[4] wins. It stores the badge count, the wins the next badge
        /// needs, and the wins already banked toward it. For example, tourid 0 with 30 wins uses
        /// 5,5,8,8 and leaves 4, so the result is 4 badges with 4 of 10 toward the next. Once past
        /// tier 5, ilevel stays at 5, and the Math.Min keeps the index on data[4].
        /// </summary>
        public static void getsohuyhieu(Player player, int tourid)
        {
            int danhhieu=0;
            int ilevel=0;
            int solan=player.numwin[tourid];
            int[] data={};
            if(tourid<2)
            {
                data=solanvodichdatdanhhieu1;
            }
            else
            {
                data=solanvodichdatdanhhieu2;
            }
            if(solan>=data[0])
            {
                danhhieu=1;
                ilevel=1;
                solan-=data[0];
            }
            if(solan>=data[1])
            {
                danhhieu=2;
                ilevel=2;
                solan-=data[1];
            }
            if(solan>=data[2])
            {
                danhhieu=3;
                ilevel=3;
                solan-=data[2];
            }
            if(solan>=data[3])
            {
                danhhieu=4;
                ilevel=4;
                solan-=data[3];
            }
            if(solan>=data[4])
            {
                danhhieu=5;
                ilevel=5;
                solan-=data[4];
            }
            // After the fifth tier, every further full data[4] wins adds one badge and carries the
            // remainder forward.
            while(solan>=data[4])
            {
                danhhieu++;
                solan-=data[4];
            }
            player.sohuyhieutour[tourid] = danhhieu;
            player.sotrancanthangdedatdanhhieu[tourid] = data[Math.Min(ilevel, data.Length - 1)];
            player.sotrandanthangdatdanhhieu[tourid]=solan;
        }
        /// <summary>
        /// Uses the same tier walk as getsohuyhieu on a given win count, but returns only the badge
        /// count and writes nothing to any player. For example, tourid 3 with 20 wins spends
        /// 3,3,5,5, leaving 4, which is less than 8, so it returns 4.
        /// </summary>
        public static int getsohuyhieumodeplayer(int tourid,int numwin)
        {
            int danhhieu=0;
            int solan=numwin;
            int[] data={};
            if(tourid<2)
            {
                data=solanvodichdatdanhhieu1;
            }
            else
            {
                data=solanvodichdatdanhhieu2;
            }
            if(solan>=data[0])
            {
                danhhieu=1;
                solan-=data[0];
            }
            if(solan>=data[1])
            {
                danhhieu=2;
                solan-=data[1];
            }
            if(solan>=data[2])
            {
                danhhieu=3;
                solan-=data[2];
            }
            if(solan>=data[3])
            {
                danhhieu=4;
                solan-=data[3];
            }
            if(solan>=data[4])
            {
                danhhieu=5;
                solan-=data[4];
            }
            while(solan>=data[4])
            {
                danhhieu++;
                solan-=data[4];
            }
            return danhhieu;
        }

        /// <summary>
        /// Tests the thresholds from highest to lowest, and the first one met decides the title.
        /// For example, 25000 gives achiChampion because it is at least 24000 but below 30000.
        /// Anything under 300, negatives included, gives achiNewbie.
        /// </summary>
        public static string getAchievement(long achi)
        {
            if (achi >= 105000)
                return VN.achiPoolGod;
            if (achi >= 75000)
                return VN.achiTitan;
            if (achi >= 45000)
                return VN.achiKing;
            if (achi >= 30000)
                return VN.achiHero;
            if (achi >= 24000)
                return VN.achiChampion;
            if (achi >= 21000)
                return VN.achiGrandMaster;
            if (achi >= 18000)
                return VN.achiSuperMaster;
            if (achi >= 15000)
                return VN.achiMaster;
            if (achi >= 12000)
                return VN.achiWarrior;
            if (achi >= 9000)
                return VN.achiExpert;
            if (achi >= 6000)
                return VN.achiProfessional;
            if (achi >= 3500)
                return VN.achiStaff;
            if (achi >= 1500)
                return VN.achiBeginner;
            if (achi >= 300)
                return VN.achiTraining;
            return VN.achiNewbie;
        }

        /// <summary>
        /// Drains every queued TCP chunk under the TCP locker, appending each to vByteMessage and
        /// then cutting out as many whole frames as it holds. A partial frame makes getMessage
        /// return null, and its bytes stay in vByteMessage until the next chunk arrives. TCP
        /// messages are queued with id -1, so treatmessage never ACKs them.
        /// </summary>
        public static void protcpmes()
        {
            lock (_lockerrevicemessage)
            {
                while (dulieuthotcpqueue.Count > 0)
                {
                    Dulieutho item = dulieuthotcpqueue[0];
                    dulieuthotcpqueue.RemoveAt(0);
                    if (item == null)
                        continue;
                    vByteMessage = addAll(vByteMessage, item.dulieu);
                    bool hasmore = true;
                    while (hasmore)
                    {
                        Message msg = getMessage(vByteMessage);
                        if (msg == null)
                            break;
                        // Frame size is the 10-byte header that getMessage reads (cmd, flag,
                        // 4-byte id, 4-byte length) plus dodaidata. getMessage fills dodaidata
                        // from the on-wire body length, before any decompression.
                        int used = 10 + msg.dodaidata;
                        // When bytes remain past this frame, they are copied into a fresh array so
                        // the next loop pass can parse them. When nothing remains, the buffer goes
                        // back to null and the loop ends.
                        if (vByteMessage.Length > used)
                        {
                            byte[] rest = new byte[vByteMessage.Length - used];
                            Buffer.BlockCopy(vByteMessage, used, rest, 0, rest.Length);
                            vByteMessage = rest;
                        }
                        else
                        {
                            hasmore = false;
                            vByteMessage = null;
                        }
                        // An exception while queuing drops only this message; parsing of the
                        // remaining buffer still goes on.
                        try
                        {
                            msg.isudp = false;
                            MessageObj obj = new MessageObj(msg, -1);
                            lock (messagequeue)
                            {
                                messagequeue.Add(obj);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like protcpmes for UDP, but also deduplicates by message id using session.lbytone.
        /// A frame with a negative id, or an id not seen before, is queued with its id so
        /// treatmessage can ACK it. A repeated id is not queued again; instead the ACK is sent a
        /// second time.
        /// </summary>
        public static void proudpmes()
        {
            lock (_lockerrevicemessageudp)
            {
                while (dulieuthoqueue.Count > 0)
                {
                    Dulieutho item = dulieuthoqueue[0];
                    dulieuthoqueue.RemoveAt(0);
                    if (item == null)
                        continue;
                    vByteMessageUDP = addAll(vByteMessageUDP, item.dulieu);
                    bool hasmore = true;
                    while (hasmore)
                    {
                        Message msg = getMessage(vByteMessageUDP);
                        if (msg == null)
                            break;
                        int used = 10 + msg.dodaidata;
                        if (vByteMessageUDP.Length > used)
                        {
                            byte[] rest = new byte[vByteMessageUDP.Length - used];
                            Buffer.BlockCopy(vByteMessageUDP, used, rest, 0, rest.Length);
                            vByteMessageUDP = rest;
                        }
                        else
                        {
                            hasmore = false;
                            vByteMessageUDP = null;
                        }
                        try
                        {
                            int id = msg.ID;
                            // Frames with a negative id skip the duplicate check and are never
                            // recorded, so every copy of them gets through.
                            if (id < 0 || !session.lbytone.ContainsKey(id))
                            {
                                msg.isudp = true;
                                // Runs for every frame that passes the duplicate check, command
                                // 127 included.
                                gui105 = nhan105;
                                // Command 127 is dropped here: it is not queued, not recorded in
                                // lbytone, and therefore never ACKed by treatmessage.
                                if (msg.getCmd() != 127)
                                {
                                    if (id >= 0)
                                    {
                                        session.lbytone.Add(id, id);
                                    }
                                    MessageObj obj = new MessageObj(msg, id);
                                    lock (messagequeue)
                                    {
                                        messagequeue.Add(obj);
                                    }
                                }
                            }
                            else
                            {
                                // A resent duplicate means the earlier ACK was lost, so acknowledge it again.
                                session.itsMessenger.sendACKtoServer(session, id);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles at most one queued message per call, oldest first, so it is meant to be called
        /// repeatedly. The messenger runs while the messagequeue lock is held, which blocks both
        /// parsers from queuing new messages until it returns. The ACK is sent only after
        /// processing, and only for ids of zero or more, which in practice means UDP frames.
        /// </summary>
        public static void treatmessage()
        {
            lock (messagequeue)
            {
                if (messagequeue.Count > 0)
                {
                    MessageObj obj = messagequeue[0];
                    messagequeue.RemoveAt(0);
                    session.itsMessenger.processMessage(obj.message);
                    if (obj.id >= 0)
                    {
                        session.itsMessenger.sendACKtoServer(session, obj.id);
                    }
                }
            }
        }

        /// <summary>
        /// Parses a single frame from the start of array: a 1-byte cmd, a 1-byte compression flag,
        /// a 4-byte id and a 4-byte body length, each converted by myIO.bytes2Int, followed by the
        /// body. It returns null when the bytes run out, when the length is negative or over 66000,
        /// when decompression yields null, or when any exception occurs. Callers treat null as
        /// "wait for more data".
        /// </summary>
        public static Message getMessage(byte[] array)
        {
            try
            {
                int offset = 0;
                if (array.Length < offset + 1)
                    return null;
                byte cmd = array[offset];
                offset++;
                if (array.Length < offset + 1)
                    return null;
                byte compressed = array[offset];
                offset++;
                if (array.Length < offset + 4)
                    return null;
                byte[] idbytes = new byte[4];
                for (int i = 0; i < 4; i++)
                {
                    idbytes[i] = array[offset];
                    offset++;
                }
                int id = myIO.bytes2Int(idbytes);
                if (array.Length < offset + 4)
                    return null;
                byte[] lenbytes = new byte[4];
                for (int i = 0; i < 4; i++)
                {
                    lenbytes[i] = array[offset];
                    offset++;
                }
                int length = myIO.bytes2Int(lenbytes);
                if (array.Length < offset + length || length < 0 || length > 66000)
                    return null;
                byte[] body = new byte[length];
                Buffer.BlockCopy(array, offset, body, 0, length);
                // A flag value of exactly 1 means the body goes through QuickLZ.decompress; any
                // other value passes the body through unchanged.
                byte[] content = compressed == 1 ? QuickLZ.decompress(body) : body;
                if (content == null)
                    return null;
                // The last argument is the compressed body length, not the content length, because
                // callers use it to work out how many wire bytes to skip.
                return new Message(cmd, content, id, body.Length);
            }
            catch (Exception)
            {
                return null;
            }
        }

		public static string ratio="0:0";
        /// <summary>
        /// Throws away all pending network data before a fresh start. It clears the raw and parsed
        /// queues, both leftover buffers and their counters, the UDP duplicate map, and the
        /// session's lack and lid collections. Clearing lbytone matters because ids from a new
        /// stream would otherwise be taken for duplicates and only re-ACKed. Each parse path is
        /// cleared under its own locker so a running protcpmes or proudpmes cannot mix old and new
        /// bytes.
        /// </summary>
        public static void resetpck()
        {
            
            if (mainqueue != null)
            {
                mainqueue.Clear();
            }
            if (secondqueue != null)
            {
                secondqueue.Clear();
            }
            lock (_lockerrevicemessage)
            {
                if (dulieuthotcpqueue != null)
                {
                    dulieuthotcpqueue.Clear();
                }
                vByteMessage = null;
                numsize = 1;
                countReceived = 0;
                b1 = (byte)0;
                lendata = new byte[4];
                data = null;
            }
            lock (_lockerrevicemessageudp)
            {
                if (dulieuthoqueue != null)
                {
                    dulieuthoqueue.Clear();
                }
                if (session != null && session.lbytone != null)
                {
                    session.lbytone.Clear();
                }
                vByteMessageUDP = null;
                numsizeUDP = 1;
                countReceivedUDP = 0;
                b1UDP = (byte)0;
                lendataUDP = new byte[4];
                dataUDP = null;
            }
            if (messagequeue != null)
            {
                lock (messagequeue)
                {
                    messagequeue.Clear();
                }
            }
            // Matches init, which also resets expectid to -1 and the 105 counters to 0.
            expectid=-1;
            nhan105 = gui105 = 0;
            if (session!=null && session.lack != null)
            {
                session.lack.Clear();
            }
            if (session != null && session.lid != null)
            {
                session.lid.Clear();
            }
        }
        public static string dstr1 = string.Empty;
        public static string dstr2 = string.Empty;
        public static string dstr3 = string.Empty;
        public static string dstr4 = string.Empty;
        public static string dstr5 = string.Empty;
        public static string dstr6 = string.Empty;
        /// <summary>
        /// Zeroed by init and resetpck. proudpmes copies this value into gui105 each time a UDP
        /// frame passes the duplicate check.
        /// </summary>
        public static int nhan105 = 0;
        public static int gui105 = 0;

        public static bool[] ssmallball;
        public static bool[] sbigball;
        public static int tourmaster=0;
        public static bool donboudpxong=false;
        public static int totaltime1;
        public static int totaltime2;
        public static int startgamenum;
        public static int[] newpos;
        public static int[] reconnewpos;
        public static double[] newarc;
        public static double[] reconnewarc;
        //
        public static bool sishootable=false;
        public static bool sisnewshot=false;
        public static bool spenalty=false;
        public static bool spenaltyadv=false;
        public static bool sselectballforfirstplayer=false;
        public static bool sselectballforsecondplayer=false;
        public static bool sendgameplayer1=false;
        public static bool sendgameplayer2=false;
        public static bool sisselectball=false;
        public static bool localnewballinhole=false;
        public static bool localball0inhole=false;
        public static bool localball8inhole=false;
        public static bool localsmallballinwall=false;
        public static bool localbigballinwall=false;
        //
        public static int isaftershot;
        //
        public static int hostplayerin = 0;
        public static int sfirstmove=0;
        public static int sfirstmoveadv=0;
        public static int snbih=0;
        public static int slocalballfirsttouch=0;
        public static int localnumberballinwall=0;
        //
        public static bool localselectholehasball=false;
        public static bool localselectholehasbigball=false;
        public static bool localselectholehassmallball=false;
        public static bool localfirstcontactinwall=false;
        //
        public static float sxtimeline;
        public static double dx;
        public static double dy;
        public static double dz;
        public static double hitx;
        public static double hity;
        public static double power;
        public static double cuex;
        public static double cuey;
        public static double[] sposx;
        public static double[] sposy;
        public static int[] singame;
        public static int[] slocalbih;

        public static string sml = null;
        public static string ssl = null;	// Serialized South Lock
        public static string ml = null;
        public static string sl = null;
        public static string tc = null;	// Tick Checksum
        
        public static Player tempplayer1=null;
        public static Player tempplayer2=null;
        public static Table temptable=null;


        public static bool isselectholerecv=false;
        public static bool islencaproikia = false;
        public static bool iskhonglencapdau=false;
        public static int hasselectholerecv=0;
        
        public static bool ischoilairoi=false;

        
        public static bool isstartgame = false;

        public static List<ThanhTich> arrthanhtich;
        public static List<OStick> arrStick;

        
        
        public static string nick81;
		public static string shopstick81;
		public static string mess81;
		public static int idstick81 = 0;
		public static long money81 = 0;
		public static bool isbuystickexception=false;
        public static bool isdonebuystickmoney = false;

		
        public static bool isdoneusingstick = false;
        public static bool isdonebuystickjewel = false;
		
        //
		public static int virratio1 = 0;
		public static int virratio2 = 0;
		public static int turnnum=0;
		public static int hitnum = 0;
		public static bool virfirstturn;
		public static float recalcultime;
		
		/// <summary>
		/// Set to -1 by both init and resetpck.
		/// </summary>
		public static int expectid;
        public static long addxp;

        public static int goi87id0type4tableid;
        public static int goi87id0type4tourId;
        public static int goi87id0type4idtournamentpref;
        public static bool huytimkiemtour;
        public static bool roitour;
	}

    /// <summary>
    /// Pairs a parsed message with the id to ACK after processing. protcpmes uses -1, which means
    /// treatmessage sends no ACK. proudpmes passes the frame's own id, which may also be negative.
    /// </summary>
    public class MessageObj
    {
        public int id;
        public Message message;
        public MessageObj(Message m, int i)
        {
            id = i;
            message = m;
        }
    }
    
    /// <summary>
    /// Wraps one raw received chunk. The parsers append its dulieu to their leftover buffer exactly
    /// as it is, and skip null entries in the queue.
    /// </summary>
    public class Dulieutho
    {
        public byte[] dulieu;

        public Dulieutho(byte[] a)
        {
            dulieu = a;
        }
    }
    
}
