using System;
using System.IO;

namespace Core
{
    /// <summary>
    /// Packs packets into the TCP stream and reads them back. A frame is the byte count of the
    /// rest (Int32), the packet id (Int32), the channel (Int16), then the body; numbers are
    /// big-endian, as in ByteArray.
    /// </summary>
    public class Serializer
    {
        public const int HeaderSize = 4 + 4 + 2;

        /// <summary>
        /// The encryption changes no bytes (see Encryption), so frames are packed as they are.
        /// </summary>
        public Serializer(Encryption encryption)
        {
        }

        /// <summary>
        /// The frame of one packet, ready to send; the body is read from 0 to its Length.
        /// </summary>
        public byte[] Encode(IPacket packet)
        {
            ByteArray body = packet.Data;
            int bodyLength = body == null ? 0 : body.Length;
            ByteArray frame = new ByteArray(HeaderSize + bodyLength);
            frame.WriteInt32(HeaderSize - 4 + bodyLength);
            frame.WriteInt32(packet.Id);
            frame.WriteInt16(packet.Channel);
            if (bodyLength > 0)
            {
                frame.CopyBytesFrom(body.Bytes(), bodyLength, 0);
            }
            byte[] bytes = new byte[frame.Length];
            Buffer.BlockCopy(frame.Bytes(), 0, bytes, 0, frame.Length);
            return bytes;
        }

        /// <summary>
        /// Reads the next whole frame, waiting for its bytes. Null when the stream ends before a
        /// new frame; InvalidDataException when it ends inside one or the size is impossible.
        /// </summary>
        public Packet Decode(Stream stream)
        {
            byte[] sizeBytes = new byte[4];
            if (!ReadFully(stream, sizeBytes, true))
            {
                return null;
            }
            int size = new ByteArray(sizeBytes).ReadInt32();
            if (size < HeaderSize - 4)
            {
                throw new InvalidDataException("frame size " + size + " is smaller than its header");
            }

            byte[] rest = new byte[size];
            ReadFully(stream, rest, false);
            ByteArray frame = new ByteArray(rest);
            int id = frame.ReadInt32();
            short channel = frame.ReadInt16();
            byte[] body = new byte[frame.ByteAvailable];
            Buffer.BlockCopy(rest, frame.Position, body, 0, body.Length);
            return new Packet(id, channel, new ByteArray(body));
        }

        /// <summary>
        /// False when the stream ends before the first byte and that is allowed.
        /// </summary>
        private static bool ReadFully(Stream stream, byte[] buffer, bool mayEndFirst)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                {
                    if (read == 0 && mayEndFirst)
                    {
                        return false;
                    }
                    throw new InvalidDataException("stream ended inside a frame");
                }
                read += n;
            }
            return true;
        }
    }
}
