/*
 * Binary message pair built on BinaryWriter and BinaryReader, so fields must be read back in the
 * same order and types they were written. NetBuffMgr is a lazily created singleton that hands out
 * a fresh outgoing message each call.
 */
using System.IO;

namespace ty
{
    /// <summary>
    /// 二进制消息的写入：按写入顺序排列的int、float、bool、string
    /// </summary>
    public class NetOutgoingMessage
    {
        readonly MemoryStream _stream = new MemoryStream();
        readonly BinaryWriter _writer;

        public NetOutgoingMessage()
        {
            _writer = new BinaryWriter(_stream);
        }

        /// <summary>
        /// Ints and floats take four little-endian bytes each, bools one byte, strings a length
        /// prefix followed by UTF-8 bytes.
        /// </summary>
        public void Write(int source) { _writer.Write(source); }
        public void Write(float source) { _writer.Write(source); }
        public void Write(bool value) { _writer.Write(value); }
        /// <summary>
        /// Null is written as an empty string, so the reader receives "" for both.
        /// </summary>
        public void Write(string source) { _writer.Write(source ?? ""); }

        public byte[] Data
        {
            // Flushing before ToArray makes sure buffered bytes are included; each read returns a
            // new copy of everything written so far, and writing may continue afterwards.
            get { _writer.Flush(); return _stream.ToArray(); }
        }
    }

    /// <summary>
    /// 二进制消息的读取，顺序与写入相同
    /// </summary>
    public class NetIncomingMessage
    {
        readonly BinaryReader _reader;

        public NetIncomingMessage(byte[] data, int offset, int count)
        {
            // Only count bytes starting at offset are readable; reading beyond them throws
            // EndOfStreamException.
            _reader = new BinaryReader(new MemoryStream(data, offset, count));
        }

        public int ReadInt32() { return _reader.ReadInt32(); }
        public float ReadFloat() { return _reader.ReadSingle(); }
        public bool ReadBoolean() { return _reader.ReadBoolean(); }
        public string ReadString() { return _reader.ReadString(); }
    }

    public class NetBuffMgr
    {
        private static NetBuffMgr g_me;
        public static NetBuffMgr getMe()
        {
            if (g_me == null)
            {
                g_me = new NetBuffMgr();
            }
            return g_me;
        }

        public NetOutgoingMessage CreateMessage()
        {
            return new NetOutgoingMessage();
        }
    }
}
