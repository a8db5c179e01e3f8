/*
 * Holds one package's payload in a MemoryStream that is both appended to and read from, with
 * separate positions. Every write first moves to the end, and every read restores its own saved
 * offset, so writes and reads can interleave without disturbing each other. A package built for
 * sending can therefore also be read from the start. The payload array from the wire is copied
 * into the stream at construction.
 */
using System;
using System.IO;
using System.Text;

namespace RSyncLib.DataPackages
{
    /// <summary>
    /// A package as it travels: its type and a payload that is written field by field and read back
    /// in the same order. Strings and byte arrays carry an Int32 length (-1 for null); strings are
    /// UTF-8.
    /// </summary>
    public class RawPackage
    {
        private readonly MemoryStream _payload;
        private readonly BinaryWriter _writer;
        private readonly BinaryReader _reader;
        /// <summary>
        /// Offset of the next unread byte, kept apart from the stream position because writes move
        /// that position to the end.
        /// </summary>
        private long _readPosition;

        public ushort PackageType { get; }

        public RawPackage(ushort packageType) : this(packageType, new byte[0])
        {
        }

        internal RawPackage(ushort packageType, byte[] payload)
        {
            PackageType = packageType;
            _payload = new MemoryStream();
            // Copying the bytes leaves the stream position at the end, ready for appends, while
            // reads still start at zero through _readPosition.
            _payload.Write(payload, 0, payload.Length);
            _writer = new BinaryWriter(_payload, Encoding.UTF8);
            _reader = new BinaryReader(_payload, Encoding.UTF8);
        }

        internal byte[] GetPayload()
        {
            return _payload.ToArray();
        }

        public void WriteString(string value) => WriteBytesArray(value == null ? null : Encoding.UTF8.GetBytes(value));
        public void WriteInt64(long value) => Write(w => w.Write(value));
        public void WriteUInt64(ulong value) => Write(w => w.Write(value));
        public void WriteInt32(int value) => Write(w => w.Write(value));
        public void WriteUInt32(uint value) => Write(w => w.Write(value));
        public void WriteBool(bool value) => Write(w => w.Write(value));
        public void WriteByte(byte value) => Write(w => w.Write(value));

        public void WriteBytesArray(byte[] value)
        {
            Write(w =>
            {
                // A null array is written as length -1 with no bytes (FF FF FF FF in
                // little-endian), while an empty array is written as length 0.
                w.Write(value == null ? -1 : value.Length);
                if (value != null)
                    w.Write(value);
            });
        }

        public string ReadString()
        {
            byte[] bytes = ReadBytesArray();
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        public long ReadInt64() => Read(r => r.ReadInt64());
        public ulong ReadUInt64() => Read(r => r.ReadUInt64());
        public int ReadInt32() => Read(r => r.ReadInt32());
        public uint ReadUInt32() => Read(r => r.ReadUInt32());
        public bool ReadBool() => Read(r => r.ReadBoolean());
        public byte ReadByte() => Read(r => r.ReadByte());

        public byte[] ReadBytesArray()
        {
            return Read(r =>
            {
                int length = r.ReadInt32();
                if (length < 0)
                    return null;
                byte[] bytes = r.ReadBytes(length);
                // ReadBytes returns fewer bytes at the end of the stream instead of throwing, so a
                // short result means a truncated field.
                if (bytes.Length != length)
                    throw new EndOfStreamException("The package ends inside a field.");
                return bytes;
            });
        }

        private void Write(Action<BinaryWriter> write)
        {
            _payload.Position = _payload.Length;
            write(_writer);
            _writer.Flush();
        }

        private T Read<T>(Func<BinaryReader, T> read)
        {
            _payload.Position = _readPosition;
            T value = read(_reader);
            _readPosition = _payload.Position;
            return value;
        }
    }
}
