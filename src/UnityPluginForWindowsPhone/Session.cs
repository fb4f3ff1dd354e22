/*
 * The connection to the game server: one TCP stream and one UDP socket to the same address and
 * port, both framed like the server's frames (cmd, flag 0, i32 id, i32 length, body). Reliable
 * UDP messages get an id and stay in lack until the server acknowledges them (AckControl resends
 * them meanwhile). Reading threads only queue the raw bytes (ShareNetWork.dulieuthotcpqueue /
 * dulieuthoqueue); cutting them into messages and handing those to the Messenger runs on the
 * main loop, because the listeners touch the screens.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace UnityPluginForWindowsPhone
{
    public class Session
    {
        public Messenger itsMessenger;
        // Next id of a reliable UDP message; the login Player's constructor sets it back to 0.
        public int ID = 0;
        // Reliable UDP messages not acknowledged yet, by id.
        public Dictionary<int, Ack> lack = new Dictionary<int, Ack>();
        // Ids the server acknowledged, for AckControl to take out of lack.
        public List<int> lid = new List<int>();
        // Ids of the server's reliable UDP messages already taken, so a repeat is dropped.
        public Dictionary<int, int> lbytone = new Dictionary<int, int>();

        private string ip;
        private int port;
        private TcpClient tcp;
        private NetworkStream stream;
        private volatile UdpClient udp;
        private volatile bool closedtcp;

        public Session(string ip, int port)
        {
            this.ip = ip;
            this.port = port;
            itsMessenger = new Messenger();
        }

        /// <summary>
        /// Connects (waiting up to 5 s) and starts reading; throws when the server can't be
        /// reached. nodelay sends each message at once instead of letting small writes gather.
        /// </summary>
        public void ConnectTCP(bool nodelay)
        {
            TcpClient client = new TcpClient();
            client.NoDelay = nodelay;
            try
            {
                if (!client.ConnectAsync(ip, port).Wait(5000))
                {
                    throw new SocketException((int)SocketError.TimedOut);
                }
            }
            catch (Exception)
            {
                client.Close();
                throw;
            }
            tcp = client;
            stream = client.GetStream();
            // A new stream: nothing left over from the last one may be joined to it.
            lock (ShareNetWork._lockerrevicemessage)
            {
                ShareNetWork.dulieuthotcpqueue.Clear();
                ShareNetWork.vByteMessage = null;
            }
            ShareNetWork.disconnect = false;
            ShareNetWork.isConnect = true;
            Thread reader = new Thread(ReadTCP);
            reader.IsBackground = true;
            reader.Start(client);
        }

        public void ConnectUDP()
        {
            OpenUDP();
            ShareNetWork.disconnectudp = false;
        }

        // Closes and reopens the UDP socket without counting it as lost.
        public void RefreshCloseUDP()
        {
            CloseUDP();
        }

        public void RefreshConnectUDP()
        {
            OpenUDP();
        }

        public void setnullTCP()
        {
            closedtcp = true;
            if (tcp != null)
            {
                tcp.Close();
            }
            CloseUDP();
            ShareNetWork.isConnect = false;
            ShareNetWork.disconnect = true;
            ShareNetWork.disconnectudp = true;
        }

        public void setnullUDP()
        {
            CloseUDP();
            ShareNetWork.disconnectudp = true;
        }

        public void sendMessageTCP(Message m)
        {
            if (stream == null || closedtcp)
            {
                return;
            }
            byte[] frame = Frame(m, -1);
            try
            {
                lock (ShareNetWork._lockertcp)
                {
                    stream.Write(frame, 0, frame.Length);
                }
            }
            catch (Exception)
            {
                LostTCP(tcp);
            }
        }

        public void sendMessageUDP(Message m)
        {
            sendMessageUDP(m, 0);
        }

        /// <summary>
        /// mode 0: sent once, id -1. mode 1: reliable, takes the next id and is kept in lack until
        /// acknowledged. mode 2: sends again a message kept in lack, with its id, leaving lack
        /// as it is.
        /// </summary>
        public void sendMessageUDP(Message m, int mode)
        {
            int id = -1;
            if (mode == 1)
            {
                id = ID++;
                m.ID = id;
                lack[id] = new Ack(m, DateTime.Now, id);
            }
            else if (mode == 2)
            {
                id = m.ID;
            }
            UdpClient client = udp;
            if (client == null)
            {
                return;
            }
            byte[] frame = Frame(m, id);
            try
            {
                lock (ShareNetWork._lockerudp)
                {
                    client.Send(frame, frame.Length);
                }
            }
            catch (Exception)
            {
                // A lost datagram; the heartbeat count notices a link that stays down.
            }
        }

        private static byte[] Frame(Message m, int id)
        {
            byte[] body = m.getBuffer().toArray();
            byte[] frame = new byte[10 + body.Length];
            frame[0] = (byte)m.getCmd();
            frame[1] = 0;
            Buffer.BlockCopy(myIO.int2Bytes(id), 0, frame, 2, 4);
            Buffer.BlockCopy(myIO.int2Bytes(body.Length), 0, frame, 6, 4);
            Buffer.BlockCopy(body, 0, frame, 10, body.Length);
            return frame;
        }

        private void OpenUDP()
        {
            CloseUDP();
            UdpClient client = new UdpClient(AddressFamily.InterNetwork);
            client.Connect(ip, port);
            lock (ShareNetWork._lockerrevicemessageudp)
            {
                ShareNetWork.dulieuthoqueue.Clear();
                ShareNetWork.vByteMessageUDP = null;
            }
            udp = client;
            Thread reader = new Thread(ReadUDP);
            reader.IsBackground = true;
            reader.Start(client);
        }

        private void CloseUDP()
        {
            UdpClient client = udp;
            udp = null;
            if (client != null)
            {
                client.Close();
            }
        }

        private void ReadTCP(object o)
        {
            TcpClient client = (TcpClient)o;
            byte[] buf = new byte[8192];
            try
            {
                NetworkStream s = client.GetStream();
                int n;
                while ((n = s.Read(buf, 0, buf.Length)) > 0)
                {
                    byte[] chunk = new byte[n];
                    Buffer.BlockCopy(buf, 0, chunk, 0, n);
                    lock (ShareNetWork._lockerrevicemessage)
                    {
                        if (closedtcp || ShareNetWork.session != this)
                        {
                            return;
                        }
                        ShareNetWork.dulieuthotcpqueue.Add(new Dulieutho(chunk));
                    }
                    Host.RunOnMainThread(Pump);
                }
            }
            catch (Exception)
            {
            }
            Host.RunOnMainThread(() => LostTCP(client));
        }

        private void ReadUDP(object o)
        {
            UdpClient client = (UdpClient)o;
            IPEndPoint from = null;
            while (udp == client)
            {
                byte[] d;
                try
                {
                    d = client.Receive(ref from);
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (SocketException)
                {
                    // Closed, or the server's port answered unreachable to a datagram: the
                    // socket itself is still good unless it was closed.
                    Thread.Sleep(10);
                    continue;
                }
                lock (ShareNetWork._lockerrevicemessageudp)
                {
                    if (udp != client || ShareNetWork.session != this)
                    {
                        return;
                    }
                    ShareNetWork.dulieuthoqueue.Add(new Dulieutho(d));
                }
                Host.RunOnMainThread(Pump);
            }
        }

        // On the main loop: the connection dropped without setnullTCP.
        private void LostTCP(TcpClient client)
        {
            if (closedtcp || client != tcp || ShareNetWork.session != this)
            {
                return;
            }
            setnullTCP();
            itsMessenger.tcplost();
        }

        // On the main loop: cut the queued bytes into messages and handle them all, in order.
        private static void Pump()
        {
            ShareNetWork.protcpmes();
            ShareNetWork.proudpmes();
            while (ShareNetWork.messagequeue.Count > 0)
            {
                try
                {
                    ShareNetWork.treatmessage();
                }
                catch (Exception)
                {
                    // The host reports it; the messages behind this one go on at the next frame.
                    Host.RunOnMainThread(Pump);
                    throw;
                }
            }
        }
    }
}
