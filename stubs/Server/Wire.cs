// Stand-in game server (not the game's server, which is not rebuilt): the wire format the game's
// client reads and writes. A frame is u8 cmd, u8 compressed flag (1 = QuickLZ), i32 id, i32 body
// length, then the body; the body uses the client's myIO encodings: big-endian integers, doubles as
// their 8 IEEE bytes big-endian, strings as an i16 count of UTF-16 code units then each unit
// big-endian, arrays as an i16 count then the items.
using System;
using System.IO;
using System.Text;

namespace ServerStandIn
{
	public sealed class Frame
	{
		public byte Cmd;
		public int Id;
		public byte[] Body;
	}

	public static class Wire
	{
		public const int Header = 10;
		public const int MaxBody = 66000;

		public static byte[] Encode (byte cmd, int id, byte[] body)
		{
			byte[] f = new byte[Header + body.Length];
			f[0] = cmd;
			f[1] = 0;
			PutInt (f, 2, id);
			PutInt (f, 6, body.Length);
			Buffer.BlockCopy (body, 0, f, Header, body.Length);
			return f;
		}

		// Cuts the frame that starts at buf[off] (buf holds end bytes). Returns false while the frame
		// is not complete; bad is set when its length can never be valid (the stream is then broken).
		public static bool TryCut (byte[] buf, ref int off, int end, out Frame frame, out bool bad)
		{
			frame = null;
			bad = false;
			if (end - off < Header) return false;
			int len = GetInt (buf, off + 6);
			if (len < 0 || len > MaxBody) { bad = true; return false; }
			if (end - off < Header + len) return false;
			frame = new Frame { Cmd = buf[off], Id = GetInt (buf, off + 2), Body = new byte[len] };
			Buffer.BlockCopy (buf, off + Header, frame.Body, 0, len);
			// The client never compresses; a flag-1 frame cannot be read here and is passed on empty.
			if (buf[off + 1] == 1) frame.Body = null;
			off += Header + len;
			return true;
		}

		static void PutInt (byte[] b, int at, int v)
		{
			for (int i = 0; i < 4; i++) b[at + i] = (byte)(v >> (24 - 8 * i));
		}

		static int GetInt (byte[] b, int at)
		{
			return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
		}
	}

	// Builds a body the way the client's myIO writes.
	public sealed class Writer
	{
		readonly MemoryStream s = new MemoryStream ();

		public Writer Byte (int v) { s.WriteByte ((byte)v); return this; }
		public Writer Short (int v) { return Byte (v >> 8).Byte (v); }
		public Writer Int (int v) { return Short (v >> 16).Short (v); }
		public Writer Long (long v) { return Int ((int)(v >> 32)).Int ((int)v); }
		public Writer Double (double v) { return Long (BitConverter.DoubleToInt64Bits (v)); }

		public Writer Str (string v)
		{
			v = v ?? string.Empty;
			Short (v.Length);
			foreach (char c in v) Short (c);
			return this;
		}

		public Writer Raw (byte[] b) { s.Write (b, 0, b.Length); return this; }

		public Writer ArrInt (int[] a)
		{
			Short (a.Length);
			foreach (int v in a) Int (v);
			return this;
		}

		public Writer ArrByte (int[] a)
		{
			Short (a.Length);
			foreach (int v in a) Byte (v);
			return this;
		}

		public byte[] ToArray () { return s.ToArray (); }
	}

	// Reads a body the way the client's myIO reads; running past the end throws.
	public sealed class Reader
	{
		readonly byte[] b;
		int pos;

		public Reader (byte[] body, int start = 0) { b = body; pos = start; }

		public int Left { get { return b.Length - pos; } }

		public int Byte ()
		{
			if (pos >= b.Length) throw new EndOfStreamException ("body too short");
			return b[pos++];
		}

		public short Short () { return (short)((Byte () << 8) | Byte ()); }
		public int Int () { return (Short () << 16) | (ushort)Short (); }
		public long Long () { return ((long)Int () << 32) | (uint)Int (); }
		public double Double () { return BitConverter.Int64BitsToDouble (Long ()); }

		public string Str ()
		{
			int n = Short ();
			StringBuilder sb = new StringBuilder ();
			for (int i = 0; i < n; i++) sb.Append ((char)Short ());
			return sb.ToString ();
		}
	}
}
