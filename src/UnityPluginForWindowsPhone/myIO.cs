/*
 * Encodes and decodes primitive values in a Message's buffer in big-endian order, most significant
 * byte first. Readers take single bytes from message.getBuffer() and assemble them by shifting.
 * Writers call ensureAvail on the buffer before emitting bytes. Strings and the typed arrays carry
 * a 16-bit count prefix, and strings travel as 16-bit UTF-16 code units. Nothing in the stream
 * marks field boundaries, so reads must follow exactly the order the writer used. int2Bytes and
 * bytes2Int apply the same 4-byte layout to a plain array.
 */
using System;
using System.Linq;
using System.Text;

namespace UnityPluginForWindowsPhone
{
    public class myIO
    {
        public myIO()
        {
        }
        public static System.Byte readByte(Message message)
        {
            System.Byte ret = message.getBuffer().readByte();
            return ret;
        }

        /// <summary>
        /// Builds the value from two bytes, high byte first, so 0x12 then 0x34 gives 0x1234. The
        /// compound operators compute in int and narrow back to Int16, so 0xFF then 0xFF gives -1.
        /// </summary>
        public static System.Int16 readShort(Message message)
        {
            System.Int16 ret = 0;
            for (int i = 0; i < 2; ++i)
            {
                ret <<= 8;
                ret |= (short)(0xFF & message.getBuffer().readByte());
            }
            return ret;
        }
        /// <summary>
        /// Expects a 4-byte big-endian length, read with readInt, followed by that many raw bytes.
        /// </summary>
        public static System.Byte[] readBytes(Message message)
        {
            int len = myIO.readInt(message);
            return message.getBuffer().readBytes(len);
        }
        /// <summary>
        /// 0xFF &amp; byte yields an int in the range 0–255, which widens to long before the OR, so
        /// no sign bits spread into the upper bytes.
        /// </summary>
        public static System.Int64 readLong(Message message)
        {
            System.Int64 ret = 0;
            for (int i = 0; i < 8; ++i)
            {
                ret <<= 8;
                ret |= (0xFF & message.getBuffer().readByte());
            }
            return ret;
        }
        /// <summary>
        /// Reads the eight bytes exactly as readLong does, then reinterprets the 64-bit pattern as
        /// an IEEE 754 double instead of converting the number. This matches the DoubleToInt64Bits
        /// call in writeDouble.
        /// </summary>
        public static System.Double readDouble(Message message)
        {
            System.Int64 ret = 0;
            for (int i = 0; i < 8; ++i)
            {
                ret <<= 8;
                ret |= (0xFF & message.getBuffer().readByte());
            }
            return System.BitConverter.Int64BitsToDouble(ret);
        }
        /// <summary>
        /// The bytes 00 00 01 00 give 256. A first byte of 0x80 or above makes the result negative.
        /// </summary>
        public static int readInt(Message message)
        {
            int ret = 0;
            for (int i = 0; i < 4; ++i)
            {
                ret <<= 8;
                ret |= (0xFF & message.getBuffer().readByte());
            }

            return ret;
        }
        /// <summary>
        /// Only the byte value 1 gives true. A 0 and every other value, such as 2 or 0xFF, give
        /// false.
        /// </summary>
        public static System.Boolean readBoolean(Message message)
        {
            System.Byte b = message.getBuffer().readByte();
            if (b == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Each char is one UTF-16 code unit, so a character outside the Basic Multilingual Plane
        /// arrives as two chars.
        /// </summary>
        public static System.Char readChar(Message message)
        {
            System.Int16 s = readShort(message);
            return (char)s;
        }
        /// <summary>
        /// The prefix counts chars, not bytes, so a string of n chars uses 2 + 2n bytes. A prefix
        /// of 0x8000 or above reads as negative, and the StringBuilder constructor then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static System.String readString(Message message)
        {
            System.Int16 sLength = readShort(message);

            StringBuilder stringBuilder = new StringBuilder((int)sLength);

            for (int i = 0; i < sLength; i++)
            {
                stringBuilder.Append(readChar(message));
            }

            return stringBuilder.ToString();
        }
        /// <summary>
        /// Each element is itself a length-prefixed string. A count of zero gives an empty array.
        /// </summary>
        public static string[] readArrayString(Message message)
        {
            System.Int16 sLength = readShort(message);

            string[] ret = new string[sLength];
            for (int i = 0; i < sLength; i++)
            {
                ret[i] = readString(message);
            }
            return ret;
        }
        public static int[] readArrayInt(Message message)
        {
            System.Int16 sLength = readShort(message);

            int[] ret = new int[sLength];
            for (int i = 0; i < sLength; i++)
            {
                ret[i] = readInt(message);
            }
            return ret;
        }
        /// <summary>
        /// Each element takes one byte in the stream but is stored widened to int, in the range
        /// 0–255, matching writeArrayByte.
        /// </summary>
        public static int[] readArrayByte(Message message)
        {
            System.Int16 sLength = readShort(message);

            int[] ret = new int[sLength];
            for (int i = 0; i < sLength; i++)
            {
                ret[i] = readByte(message);
            }
            return ret;
        }
        /// <summary>
        /// The count is cast to 16 bits, so a length of 40000 is written as -25536.
        /// </summary>
        public static void writeArrayInt(int[] ai, Message message)
        {
            writeShort((short)ai.Length, message);
            for (int i = 0; i < ai.Length; i++)
            {
                writeInt(ai[i], message);
            }
        }
        public static void writeArrayByte(int[] ai, Message message)
        {
            writeShort((short)ai.Length, message);
            for (int i = 0; i < ai.Length; i++)
            {
                writeByte(ai[i], message);
            }
        }
        /// <summary>
        /// Writes j bytes of abyte0, starting at offset i, after a 16-bit count of j. ensureAvail
        /// reserves room for the count and the data together before either is written.
        /// </summary>
        public static void write(System.Byte[] abyte0, int i, int j, Message message)
        {
            BufferData bufferData = message.getBuffer();
            bufferData.ensureAvail(j + 2);
            myIO.writeShort(j, message);
            message.getBuffer().writeBytes(abyte0, i, j);
        }

        /// <summary>
        /// Only the low 8 bits of i survive the cast, so 300 is written as 44.
        /// </summary>
        public static void writeByte(int i, Message message)
        {
            BufferData bufferData = message.getBuffer();
            bufferData.ensureAvail(1);
            message.getBuffer().writeByte((Byte)i);
        }
        public static void writeBoolean(System.Boolean flag, Message message)
        {
            BufferData bufferData = message.getBuffer();
            bufferData.ensureAvail(1);
            if (flag)
            {
                message.getBuffer().writeByte(1);
            }
            else
            {
                message.getBuffer().writeByte(0);
            }
        }
        /// <summary>
        /// j &lt;&lt; 3 gives shifts of 24, 16, 8 and 0, which emit the high byte first. For 258
        /// the bytes are 00 00 01 02.
        /// </summary>
        public static void writeInt(int i, Message message)
        {
            BufferData bufferData = message.getBuffer();
            bufferData.ensureAvail(4);
            for (int j = 3; j >= 0; j--)
            {
                message.getBuffer().writeByte((Byte)(i >> (j << 3)));
            }
        }
        /// <summary>
        /// Shifts by 8 and then by 0. The value -1 comes out as FF FF, because the right shift
        /// keeps the sign bits and the cast keeps only the low byte.
        /// </summary>
        public static void writeShort(System.Int16 word0, Message message)
        {
            BufferData bufferData = message.getBuffer();
            bufferData.ensureAvail(2);
            for (int i = 1; i >= 0; i--)
            {
                message.getBuffer().writeByte((Byte)(word0 >> (i << 3)));
            }
        }
        /// <summary>
        /// Narrows without a range check, so 70000 is written as 4464.
        /// </summary>
        public static void writeShort(int word0, Message message)
        {
            myIO.writeShort((Int16)word0, message);
        }
        public static void writeLong(System.Int64 l, Message message)
        {
            BufferData bufferData = message.getBuffer();
            bufferData.ensureAvail(8);
            for (int i = 7; i >= 0; i--)
            {
                message.getBuffer().writeByte((Byte)(l >> (i << 3)));
            }
        }
        public static void writeDouble(System.Double d, Message message)
        {
            System.Int64 i = System.BitConverter.DoubleToInt64Bits(d);
            myIO.writeLong(i, message);
        }
        public static void writeChar(System.Char c, Message message)
        {
            Int16 word0 = (Int16)c;
            myIO.writeShort(word0, message);
        }
        /// <summary>
        /// A null string is written as length 0, so readString later returns an empty string, not
        /// null. Room for the prefix and all n chars is reserved before any char is written.
        /// </summary>
        public static void writeString(System.String s, Message message)
        {
            if (s == null)
            {
                s = string.Empty;
            }
            BufferData messageBufferData = message.getBuffer();
            int i = s.Length;
            messageBufferData.ensureAvail(2 + 2 + (2 * i));
            myIO.writeShort((Int16)i, message);
            for (int j = 0; j < i; j++)
            {
                Int16 word0 = (Int16)s[j];
                myIO.writeShort(word0, message);
            }
        }
        /// <summary>
        /// A null element reaches writeString and is written as an empty string.
        /// </summary>
        public static void writeArrayString(string[] a, Message message)
        {
            myIO.writeShort((Int16)a.Length, message);
            for (int i = 0; i < a.Length; i++)
            {
                myIO.writeString(a[i], message);
            }
        }
        /// <summary>
        /// Fills the array from the last index backwards, taking the low byte each time, so 258
        /// gives {0, 0, 1, 2}. bytes2Int reverses this.
        /// </summary>
        public static byte[] int2Bytes(int i)
        {
            byte[] arr = new byte[4];
            for (int j = 3; j >= 0; j--)
            {
                arr[j] = (byte)i;
                i >>= 8;
            }
            return arr;
        }
        /// <summary>
        /// Uses only the first four entries of the array, and an array shorter than four throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static int bytes2Int(byte[] abyte0)
        {
            int ret = 0;
            for (int i = 0; i < 4; ++i)
            {
                ret <<= 8;
                ret |= (0xFF & abyte0[i]);
            }
            return ret;
        }
    }
}
