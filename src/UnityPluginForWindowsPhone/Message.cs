/*
 * One framed message: the command byte, the frame id and a body held in a BufferData. An outgoing
 * message starts empty and myIO appends to it; a received one (built by ShareNetWork.getMessage)
 * wraps the body and myIO reads it from the front. Sending copies the body, so a stored message
 * can be sent again (AckControl resends it) without being used up.
 */
namespace UnityPluginForWindowsPhone
{
    public class Message
    {
        private byte cmd;
        private BufferData buffer;
        // Frame id: the reliable UDP id given by Session.sendMessageUDP, -1 when there is none.
        public int ID = -1;
        // Raw body length of a received frame (compressed size when the frame was compressed).
        public int dodaidata;
        public bool isudp;

        public Message(int cmd)
        {
            this.cmd = (byte)cmd;
            buffer = new BufferData();
        }

        public Message(byte cmd, byte[] content, int id, int len)
        {
            this.cmd = cmd;
            buffer = new BufferData(content);
            ID = id;
            dodaidata = len;
        }

        public int getCmd()
        {
            return cmd;
        }

        public BufferData getBuffer()
        {
            return buffer;
        }
    }

    /// <summary>
    /// A growing byte buffer: writes append at the end, reads take bytes from a cursor that starts
    /// at the front. Reading past the end throws, so a short body fails instead of giving zeros.
    /// </summary>
    public class BufferData
    {
        private byte[] data;
        private int length;
        private int position;

        public BufferData()
        {
            data = new byte[32];
        }

        public BufferData(byte[] content)
        {
            data = content;
            length = content.Length;
        }

        public void ensureAvail(int n)
        {
            if (length + n <= data.Length)
                return;
            byte[] bigger = new byte[System.Math.Max(data.Length * 2, length + n)];
            System.Buffer.BlockCopy(data, 0, bigger, 0, length);
            data = bigger;
        }

        public void writeByte(byte b)
        {
            ensureAvail(1);
            data[length++] = b;
        }

        public void writeBytes(byte[] src, int offset, int len)
        {
            ensureAvail(len);
            System.Buffer.BlockCopy(src, offset, data, length, len);
            length += len;
        }

        public byte readByte()
        {
            if (position >= length)
                throw new System.IndexOutOfRangeException("read past the end of the message");
            return data[position++];
        }

        public byte[] readBytes(int len)
        {
            if (len < 0 || position + len > length)
                throw new System.IndexOutOfRangeException("read past the end of the message");
            byte[] ret = new byte[len];
            System.Buffer.BlockCopy(data, position, ret, 0, len);
            position += len;
            return ret;
        }

        public byte[] toArray()
        {
            byte[] ret = new byte[length];
            System.Buffer.BlockCopy(data, 0, ret, 0, length);
            return ret;
        }
    }
}
