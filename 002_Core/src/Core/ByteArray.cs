using System;
using System.Text;

namespace Core
{
    /// <summary>
    /// The protocol's binary buffer. One position serves reads and writes: a write puts its bytes
    /// at the position and moves it on, growing Length as needed; a read takes bytes from the
    /// position. Every number is big-endian. A string is its UTF-8 byte count as a UInt16, then
    /// the bytes. A received packet's buffer starts at position 0 with all of it to read.
    /// </summary>
    public class ByteArray
    {
        byte[] _buffer;
        int _length;
        int _position;

        public ByteArray() : this(64)
        {
        }

        public ByteArray(int capacity)
        {
            _buffer = new byte[Math.Max(capacity, 1)];
        }

        public ByteArray(byte[] bytes)
        {
            _buffer = bytes;
            _length = bytes.Length;
        }

        public int Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public int Length
        {
            get { return _length; }
        }

        public int ByteAvailable
        {
            get { return _length - _position; }
        }

        /// <summary>
        /// The storage itself, valid from 0 to Length.
        /// </summary>
        public byte[] Bytes()
        {
            return _buffer;
        }

        public void Clear()
        {
            _length = 0;
            _position = 0;
        }

        /// <summary>
        /// A copy with the same content and position, so reading one leaves the other unread.
        /// </summary>
        public ByteArray Clone()
        {
            byte[] bytes = new byte[_length];
            Buffer.BlockCopy(_buffer, 0, bytes, 0, _length);
            ByteArray clone = new ByteArray(bytes);
            clone._position = _position;
            return clone;
        }

        /// <summary>
        /// Writes count bytes of source, from offset on.
        /// </summary>
        public ByteArray CopyBytesFrom(byte[] source, int count, int offset)
        {
            Reserve(count);
            Buffer.BlockCopy(source, offset, _buffer, _position, count);
            Advance(count);
            return this;
        }

        #region write
        public ByteArray WriteInt8(int value)
        {
            Reserve(1);
            _buffer[_position] = (byte)value;
            Advance(1);
            return this;
        }

        public ByteArray WriteUInt8(byte value)
        {
            return WriteInt8(value);
        }

        public ByteArray WriteBoolean(bool value)
        {
            return WriteInt8(value ? 1 : 0);
        }

        public ByteArray WriteInt16(short value)
        {
            return WriteBigEndian(value, 2);
        }

        public ByteArray WriteUInt16(ushort value)
        {
            return WriteBigEndian(value, 2);
        }

        public ByteArray WriteInt32(int value)
        {
            return WriteBigEndian(value, 4);
        }

        public ByteArray WriteUInt32(uint value)
        {
            return WriteBigEndian(value, 4);
        }

        public ByteArray WriteInt64(long value)
        {
            return WriteBigEndian(value, 8);
        }

        /// <summary>
        /// A null string is written as an empty one.
        /// </summary>
        public ByteArray WriteUTF8(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            if (bytes.Length > ushort.MaxValue)
            {
                throw new ArgumentException("string longer than 65535 bytes");
            }
            WriteUInt16((ushort)bytes.Length);
            return CopyBytesFrom(bytes, bytes.Length, 0);
        }

        ByteArray WriteBigEndian(long value, int size)
        {
            Reserve(size);
            for (int i = size - 1; i >= 0; i--)
            {
                _buffer[_position + i] = (byte)value;
                value >>= 8;
            }
            Advance(size);
            return this;
        }

        void Reserve(int count)
        {
            int need = _position + count;
            if (need > _buffer.Length)
            {
                byte[] bytes = new byte[Math.Max(need, _buffer.Length * 2)];
                Buffer.BlockCopy(_buffer, 0, bytes, 0, _length);
                _buffer = bytes;
            }
        }

        void Advance(int count)
        {
            _position += count;
            if (_position > _length)
            {
                _length = _position;
            }
        }
        #endregion

        #region read
        public sbyte ReadInt8()
        {
            return (sbyte)ReadUInt8();
        }

        public byte ReadUInt8()
        {
            Require(1);
            return _buffer[_position++];
        }

        public bool ReadBoolean()
        {
            return ReadUInt8() != 0;
        }

        public short ReadInt16()
        {
            return (short)ReadBigEndian(2);
        }

        public ushort ReadUInt16()
        {
            return (ushort)ReadBigEndian(2);
        }

        public int ReadInt32()
        {
            return (int)ReadBigEndian(4);
        }

        public uint ReadUInt32()
        {
            return (uint)ReadBigEndian(4);
        }

        public long ReadInt64()
        {
            return ReadBigEndian(8);
        }

        public string ReadUTF8()
        {
            int count = ReadUInt16();
            Require(count);
            string value = Encoding.UTF8.GetString(_buffer, _position, count);
            _position += count;
            return value;
        }

        long ReadBigEndian(int size)
        {
            Require(size);
            long value = 0;
            for (int i = 0; i < size; i++)
            {
                value = (value << 8) | _buffer[_position++];
            }
            return value;
        }

        /// <summary>
        /// Reading past Length throws rather than answering zeros, so a reply shorter than its
        /// decoder expects shows up as an error.
        /// </summary>
        void Require(int count)
        {
            if (count > _length - _position)
            {
                throw new IndexOutOfRangeException(string.Format("ByteArray read of {0} bytes at {1}, length {2}", count, _position, _length));
            }
        }
        #endregion
    }

    public static class ByteArrayEx
    {
        public static byte ReadUInt8(ByteArray data)
        {
            return data.ReadUInt8();
        }
    }
}
