/*
 * Exercises the client network layer through the static state on ShareNetWork and Messenger. Frame
 * builds wire frames that tests push into the raw TCP or UDP queues, then drain with protcpmes,
 * proudpmes and treatmessage, or hand straight to the messenger with Deliver. Reset runs first in
 * the tests that use the session, because the session, packet state, player and Messenger flags
 * are static and would otherwise carry over from earlier tests. The last test opens real loopback
 * TCP and UDP sockets and polls Host until the background readers deliver.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;

// The client network layer: frames, myIO encodings, reliable UDP and the messenger's dispatch.
public class NetworkTests
{
	/// <summary>
	/// Builds a 10-byte header followed by the body: command at offset 0, a compression flag at 1,
	/// the id at 2 to 5 and the body length at 6 to 9. Both ints are written with myIO.int2Bytes.
	/// When compressed, the length counts the QuickLZ output, not the original body.
	/// </summary>
	static byte[] Frame (int cmd, int id, Message body, bool compress = false)
	{
		byte[] b = body.getBuffer ().toArray ();
		if (compress) b = QuickLZ.compress (b);
		byte[] f = new byte[10 + b.Length];
		f[0] = (byte)cmd;
		f[1] = (byte)(compress ? 1 : 0);
		Buffer.BlockCopy (myIO.int2Bytes (id), 0, f, 2, 4);
		Buffer.BlockCopy (myIO.int2Bytes (b.Length), 0, f, 6, 4);
		Buffer.BlockCopy (b, 0, f, 10, b.Length);
		return f;
	}

	/// <summary>
	/// The command 0 here is never sent; Frame supplies the real command byte.
	/// </summary>
	static Message Text (string s)
	{
		Message m = new Message (0);
		myIO.writeString (s, m);
		return m;
	}

	/// <summary>
	/// Copies a[from..to), with 'to' exclusive, so equal bounds give an empty array.
	/// </summary>
	static byte[] Slice (byte[] a, int from, int to)
	{
		byte[] r = new byte[to - from];
		Buffer.BlockCopy (a, from, r, 0, r.Length);
		return r;
	}

	/// <summary>
	/// The session points at loopback port 1 and is never connected here. Clearing the login flags
	/// keeps a pending login or a held 55 from an earlier test out of this one.
	/// </summary>
	static void Reset ()
	{
		ShareNetWork.session = new Session ("127.0.0.1", 1);
		ShareNetWork.resetpck ();
		ShareNetWork.player = null;
		Messenger.resetvalue ();
		Messenger.chuanhangoilogin = Messenger.dangxulygoilogin = false;
	}

	[Fact]
	public void FramesSplitAcrossChunksAndCompressedFramesComeOutWhole ()
	{
		Reset ();
		// Id -1 marks a frame that carries no server id.
		byte[] a = Frame (54, -1, Text ("alice"));
		// 300 repeated characters are compressed, so the second frame also goes through
		// decompression.
		byte[] b = Frame (54, -1, Text (new string ('x', 300)), true);
		byte[] all = new byte[a.Length + b.Length];
		a.CopyTo (all, 0);
		b.CopyTo (all, a.Length);
		// cut inside the first header, inside the first body, and with the second frame's head
		// riding on the end of the first
		int[] cuts = { 0, 4, 12, a.Length + 3, all.Length };
		for (int i = 0; i + 1 < cuts.Length; i++) {
			ShareNetWork.dulieuthotcpqueue.Add (new Dulieutho (Slice (all, cuts[i], cuts[i + 1])));
			ShareNetWork.protcpmes ();
		}
		Assert.Equal (2, ShareNetWork.messagequeue.Count);
		Assert.Equal ("alice", myIO.readString (ShareNetWork.messagequeue[0].message));
		Assert.Equal (new string ('x', 300), myIO.readString (ShareNetWork.messagequeue[1].message));
		// No leftover partial frame stays buffered once both frames are complete.
		Assert.Null (ShareNetWork.vByteMessage);
	}

	[Fact]
	public void EveryMyIOEncodingReadsBackWhatWasWritten ()
	{
		// Values must be read back in exactly the order they were written.
		Message m = new Message (90);
		myIO.writeByte (200, m);
		myIO.writeBoolean (true, m);
		myIO.writeShort (-12345, m);
		myIO.writeInt (-7, m);
		myIO.writeLong (long.MinValue + 3, m);
		myIO.writeDouble (-0.125, m);
		myIO.writeChar ('Đ', m);
		myIO.writeString ("Chơi tốt đấy", m);
		// A null string is written as an empty one and reads back as "".
		myIO.writeString (null, m);
		myIO.writeArrayInt (new[] { 1, -2, int.MaxValue }, m);
		myIO.writeArrayByte (new[] { 0, 255 }, m);
		myIO.writeArrayString (new[] { "a", "" }, m);
		byte[] body = m.getBuffer ().toArray ();
		// Calling getBuffer().toArray() does not consume the buffer, so a message can be
		// serialised twice.
		Assert.Equal (body, m.getBuffer ().toArray ()); // sending again gives the same bytes
		// Builds the message the same way the receiving side does: command, body, id -1 and body
		// length.
		Message r = new Message ((byte)90, body, -1, body.Length);
		Assert.Equal (200, myIO.readByte (r));
		Assert.True (myIO.readBoolean (r));
		Assert.Equal (-12345, myIO.readShort (r));
		Assert.Equal (-7, myIO.readInt (r));
		Assert.Equal (long.MinValue + 3, myIO.readLong (r));
		Assert.Equal (-0.125, myIO.readDouble (r));
		Assert.Equal ('Đ', myIO.readChar (r));
		Assert.Equal ("Chơi tốt đấy", myIO.readString (r));
		Assert.Equal ("", myIO.readString (r));
		Assert.Equal (new[] { 1, -2, int.MaxValue }, myIO.readArrayInt (r));
		Assert.Equal (new[] { 0, 255 }, myIO.readArrayByte (r));
		Assert.Equal (new[] { "a", "" }, myIO.readArrayString (r));
		// Reading past the last value throws instead of returning a default.
		Assert.ThrowsAny<Exception> (() => myIO.readByte (r));
	}

	[Fact]
	public void AcknowledgedReliableUdpLeavesLackAndRepeatedServerIdsAreDropped ()
	{
		Reset ();
		AckControl ackcontrol = new GameObject ("ackcontrol").AddComponent<AckControl> ();
		// One frame lets AckControl run its start code before any ack arrives.
		Host.Frame (); // AckControl starts and listens
		Message a = new Message (52), b = new Message (53);
		ShareNetWork.session.sendMessageUDP (a, 1);
		ShareNetWork.session.sendMessageUDP (b, 1);
		ShareNetWork.session.sendMessageUDP (a, 2); // a resend keeps its id and adds nothing
		// lack holds reliable messages that are waiting for an ack, keyed by id: a got 0 and b got
		// 1.
		Assert.Equal (new[] { 0, 1 }, ShareNetWork.session.lack.Keys);
		Assert.Equal (1, b.ID);

		// An ack is command 126 whose body is the id being acknowledged, here 0.
		Message ack = new Message (0);
		myIO.writeInt (0, ack);
		byte[] ackframe = Frame (126, -1, ack);
		byte[] chat = Frame (54, 5, Text ("bob"));
		foreach (byte[] f in new[] { ackframe, chat, chat })
			ShareNetWork.dulieuthoqueue.Add (new Dulieutho (f));
		ShareNetWork.proudpmes ();
		// The queue holds the ack and one chat; the second frame with server id 5 is recognised as
		// a repeat.
		Assert.Equal (2, ShareNetWork.messagequeue.Count); // the second id 5 is dropped
		while (ShareNetWork.messagequeue.Count > 0) ShareNetWork.treatmessage ();
		// AckControl handles the ack on this frame, which removes id 0 from lack and leaves only
		// 1.
		Host.Frame ();
		Assert.Equal (new[] { 1 }, ShareNetWork.session.lack.Keys);
		Assert.True (ShareNetWork.session.lbytone.ContainsKey (5));
		UnityEngine.Object.Destroy (ackcontrol.gameObject);
	}

	/// <summary>
	/// Records every listener callback as a string in order. doneLogin also sets
	/// ShareNetWork.player, as the real screens expect.
	/// </summary>
	class Screen : loginListener, disvaolaiListner, disconnectListener, ackListener
	{
		public List<string> calls = new List<string> ();
		public Player player;
		public void doneLogin (Player p, string mess) { player = p; ShareNetWork.player = p; calls.Add ("doneLogin " + mess); }
		public void exceptionLogin (string mess) { calls.Add ("exceptionLogin " + mess); }
		public void donevaolai () { calls.Add ("donevaolai"); }
		public void exceptionvaolai () { calls.Add ("exceptionvaolai"); }
		public void playwithuservirtual (int a, int b, long c, bool d, int e, string f, string g, long h, int i, int j, long k,
		                                 int l, string m, string n, long o, int p, int q, long r) { calls.Add ("virtual"); }
		public void donedisconnect (bool dcn) { calls.Add ("donedisconnect " + dcn); }
		public void doneack (int id) { calls.Add ("doneack " + id); }
	}

	// LOGIN r=0 as the server writes it (Messenger.cs table).
	static Message LoginOk (string nick)
	{
		// Fields must follow the exact order in which the messenger reads a login reply. The
		// leading byte 0 is the success code.
		Message m = new Message (0);
		myIO.writeByte (0, m);
		myIO.writeString (nick, m); myIO.writeString ("Guest 7", m); myIO.writeInt (7, m);
		myIO.writeLong (5000, m); myIO.writeLong (3, m); myIO.writeInt (2, m); myIO.writeString ("1&1:4&0", m);
		myIO.writeByte (2, m); myIO.writeLong (0, m);
		for (int i = 0; i < 4; i++) myIO.writeInt (i, m);
		// The first of these four longs, 1200, is the value record.getXp returns (asserted below).
		for (int i = 0; i < 4; i++) myIO.writeLong (1200 + i, m);
		for (int i = 0; i < 9; i++) myIO.writeInt (0, m);
		myIO.writeLong (10, m); myIO.writeLong (20, m);
		// The byte array becomes isdcchoichungkettour, where 1 maps to true.
		myIO.writeArrayInt (new int[5], m); myIO.writeArrayByte (new[] { 0, 1, 0, 0, 0 }, m);
		myIO.writeArrayInt (new int[8], m); myIO.writeArrayInt (new int[5], m);
		// The last string is the message passed to doneLogin.
		myIO.writeString ("welcome", m);
		return m;
	}

	/// <summary>
	/// Skips framing and the queues, and builds the received message the way the readers do.
	/// </summary>
	static void Deliver (int cmd, Message body)
	{
		byte[] b = body.getBuffer ().toArray ();
		ShareNetWork.session.itsMessenger.processMessage (new Message ((byte)cmd, b, -1, b.Length));
	}

	[Fact]
	public void LoginReplyReachesTheLoginListenerAndAnEarly55WaitsForASuccessfulLogin ()
	{
		Reset ();
		Screen screen = new Screen ();
		ShareNetWork.session.itsMessenger.setLoginListener (screen);
		ShareNetWork.session.itsMessenger.setDisVaoLaiListener (screen);
		Message rejoin = new Message (0);
		myIO.writeByte (0, rejoin);

		// a refused login: its early 55 is dropped
		Messenger.chuanhangoilogin = true;
		// With chuanhangoilogin set, a 55 that arrives before the login reply is held rather than
		// handled.
		Deliver (55, rejoin);
		Message refused = new Message (0);
		myIO.writeByte (1, refused);
		myIO.writeString ("wrong password", refused);
		Deliver (1, refused);
		Assert.Equal (new[] { "exceptionLogin wrong password" }, screen.calls);

		// a good one: the 55 kept meanwhile follows the login
		screen.calls.Clear ();
		Messenger.chuanhangoilogin = true;
		// A successful login resets this to 0 (asserted below), so 9 shows that the reply
		// overwrote it.
		ShareNetWork.session.ID = 9;
		Deliver (55, rejoin);
		Assert.True (Messenger.luugoi55lai);
		Deliver (1, LoginOk ("guest7"));
		// doneLogin fires first, then the held 55 is replayed; with its byte 0 it ends in
		// exceptionvaolai.
		Assert.Equal (new[] { "doneLogin welcome", "exceptionvaolai" }, screen.calls);
		Assert.Equal ("guest7", screen.player.nick);
		Assert.Equal (7, screen.player.userid);
		Assert.Equal (2, screen.player.login);
		Assert.Equal (1200, screen.player.record.getXp ());
		Assert.Equal (new[] { false, true, false, false, false }, screen.player.isdcchoichungkettour);
		Assert.Equal (0, ShareNetWork.session.ID);
		Assert.False (Messenger.luugoi55lai);
	}

	[Fact]
	public void FramesFromTheSocketReachTheMainLoopAndALostConnectionIsTold ()
	{
		Reset ();
		// Port 0 lets the OS choose a free port. The UDP socket binds the same number, so the
		// client's datagrams reach it.
		TcpListener server = new TcpListener (IPAddress.Loopback, 0);
		server.Start ();
		int port = ((IPEndPoint)server.LocalEndpoint).Port;
		UdpClient udpserver = new UdpClient (new IPEndPoint (IPAddress.Loopback, port));
		ShareNetWork.defIP = "127.0.0.1";
		ShareNetWork.port = port;
		// disconnect starts true, so connectServer must clear it.
		ShareNetWork.disconnect = true;
		Assert.True (ShareNetWork.connectServer ());
		Assert.True (ShareNetWork.isConnect && !ShareNetWork.disconnect && !ShareNetWork.disconnectudp);
		Screen screen = new Screen ();
		ShareNetWork.session.itsMessenger.setLoginListener (screen);
		ShareNetWork.session.itsMessenger.setDisConnectListener (screen);
		ShareNetWork.session.itsMessenger.setAckListener (screen);
		// a reliable datagram goes out with its id; the server's ACK comes back to the listener
		Message find = new Message (52);
		myIO.writeInt (7, find);
		ShareNetWork.session.sendMessageUDP (find, 1);
		IPEndPoint from = null;
		byte[] got = udpserver.Receive (ref from);
		// Command 52, flag 0, id 0 (the first reliable id), length 4, then the int 7 with its high
		// byte first.
		Assert.Equal (new byte[] { 52, 0, 0, 0, 0, 0, 0, 0, 0, 4, 0, 0, 0, 7 }, got);
		Message ack = new Message (0);
		myIO.writeInt (0, ack);
		byte[] ackframe = Frame (126, -1, ack);
		udpserver.Send (ackframe, ackframe.Length, from);
		// WaitUntil pumps frames for up to 30 seconds until the ack callback arrives.
		Assert.True (Host.WaitUntil (() => screen.calls.Count == 1, 30f));
		Assert.Equal ("doneack 0", screen.calls[0]);
		screen.calls.Clear ();
		udpserver.Close ();
		using (TcpClient peer = server.AcceptTcpClient ()) {
			Message refused = new Message (0);
			myIO.writeByte (1, refused);
			myIO.writeString ("busy", refused);
			byte[] f = Frame (1, -1, refused);
			// The frame is sent as 7 bytes, a pause, then the rest, so the reader probably sees
			// the header split across reads. The reply must still come out whole.
			peer.GetStream ().Write (f, 0, 7);
			peer.GetStream ().Flush ();
			System.Threading.Thread.Sleep (50);
			peer.GetStream ().Write (f, 7, f.Length - 7);
			Assert.True (Host.WaitUntil (() => screen.calls.Count == 1, 30f));
			Assert.Equal ("exceptionLogin busy", screen.calls[0]);
		}
		// With the peer closed and the listener stopped, the client sees the lost connection and
		// reports donedisconnect True as the second call.
		server.Stop ();
		Assert.True (Host.WaitUntil (() => ShareNetWork.disconnect, 30f));
		Assert.Equal ("donedisconnect True", screen.calls[1]);
		Assert.True (ShareNetWork.disconnectudp);
		Assert.False (ShareNetWork.isConnect);
		// The listener is stopped, so reconnecting fails and disconnect stays true.
		Assert.False (ShareNetWork.connectServer ()); // nobody listens any more
		Assert.True (ShareNetWork.disconnect);
	}
}
