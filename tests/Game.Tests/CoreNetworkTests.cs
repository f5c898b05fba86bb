/*
 * Drives Core's NetConnection against a real loopback socket. LoopbackServer builds the same
 * Serializer and Encryption pair as NewConnection, so the test end decodes the client's frames and
 * encodes replies and pushes the client can read. The tests see the client's events and handlers
 * by calling Update: Pump repeats it until a condition holds or five seconds pass. Requests carry
 * an id starting at 1, and replies echo that id on channel 0. Pushes and notices carry id 0 and a
 * channel.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Core;
using Xunit;

namespace Game.Tests
{
    public class CoreNetworkTests
    {
        /// <summary>
        /// The test's end of a loopback connection, speaking Core's frames.
        /// </summary>
        sealed class LoopbackServer : IDisposable
        {
            /// <summary>
            /// Port 0 lets the OS choose a free port, which Port reads back.
            /// </summary>
            readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            readonly Serializer serializer = new Serializer(new Encryption());
            Socket socket;
            NetworkStream stream;

            public LoopbackServer()
            {
                listener.Start();
            }

            public int Port
            {
                get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
            }

            public void Accept()
            {
                socket = listener.AcceptSocket();
                // Passing true makes the stream own the socket, so disposing the stream closes the
                // connection; CloseClient depends on this.
                stream = new NetworkStream(socket, true);
                // A read that gets no data within 5000 ms fails the test with an IOException
                // instead of hanging it.
                stream.ReadTimeout = 5000;
            }

            public Packet Read()
            {
                // Decode reads from the blocking stream, so this waits for the client's bytes or
                // the read timeout.
                return serializer.Decode(stream);
            }

            public void Send(Packet packet)
            {
                byte[] frame = serializer.Encode(packet);
                stream.Write(frame, 0, frame.Length);
            }

            public void CloseClient()
            {
                stream.Dispose();
            }

            public void Dispose()
            {
                // The stream is null if Accept never ran.
                stream?.Dispose();
                listener.Stop();
            }
        }

        static NetConnection NewConnection()
        {
            return new NetConnection("test", new TcpConnection(new Serializer(new Encryption())));
        }

        /// <summary>
        /// Polls every 5 ms, and the assertion ends a wait that would otherwise never stop.
        /// </summary>
        static void Pump(NetConnection connection, Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(5), "timed out waiting for the connection");
                connection.Update(0);
                Thread.Sleep(5);
            }
        }

        static NetConnection Connect(LoopbackServer server)
        {
            NetConnection connection = NewConnection();
            bool connected = false;
            connection.NetworkConnectedEvent += c => connected = true;
            // Connect runs before Accept; Accept then blocks until the client's attempt reaches
            // the listener. The connected event itself only shows once Update is pumped.
            connection.Connect("127.0.0.1", server.Port);
            server.Accept();
            Pump(connection, () => connected);
            Assert.True(connection.Connection.IsConnected());
            return connection;
        }

        [Fact]
        public void Request_IsFramedToTheServerAndItsReplyReachesTheHandler()
        {
            using (var server = new LoopbackServer())
            {
                NetConnection connection = Connect(server);
                ByteArray reply = null;

                // Channel 7, a payload of int32 41 then "ping", and the handler for the reply.
                connection.Request(7, new ByteArray().WriteInt32(41).WriteUTF8("ping"), data => reply = data);
                Packet request = server.Read();
                // The first request on a new connection carries id 1.
                Assert.Equal(1, request.Id);
                Assert.Equal(7, request.Channel);
                Assert.Equal(41, request.Data.ReadInt32());
                Assert.Equal("ping", request.Data.ReadUTF8());

                // The reply echoes the request's id on channel 0, which is how it finds its
                // handler.
                server.Send(new Packet(request.Id, 0, new ByteArray().WriteInt32(42).WriteUTF8("pong")));
                Pump(connection, () => reply != null);
                Assert.Equal(42, reply.ReadInt32());
                Assert.Equal("pong", reply.ReadUTF8());
                connection.Disconnect();
            }
        }

        [Fact]
        public void PushReachesItsChannelListener_AndANoticeGoesOutWithIdZero()
        {
            using (var server = new LoopbackServer())
            {
                NetConnection connection = Connect(server);
                int pushes = 0;
                string last = null;
                // Pushes on channel 9, sent with id 0, reach this listener.
                connection.AddListener(9, data => { pushes++; last = data.ReadUTF8(); });

                server.Send(new Packet(0, 9, new ByteArray().WriteUTF8("first")));
                server.Send(new Packet(0, 9, new ByteArray().WriteUTF8("second")));
                Pump(connection, () => pushes == 2);
                Assert.Equal("second", last);

                // A notice expects no reply, so it goes out with id 0.
                connection.SendNotice(3, new ByteArray().WriteInt16(-2));
                Packet notice = server.Read();
                Assert.Equal(0, notice.Id);
                Assert.Equal(3, notice.Channel);
                Assert.Equal(-2, notice.Data.ReadInt16());
                connection.Disconnect();
            }
        }

        [Fact]
        public void Connect_ToAClosedPortRaisesConnectFail()
        {
            // The listener starts and stops only to learn a port that nothing listens on
            // afterwards.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            NetConnection connection = NewConnection();
            bool failed = false;
            bool connected = false;
            connection.NetworkConnectFailEvent += c => failed = true;
            connection.NetworkConnectedEvent += c => connected = true;
            connection.Connect("127.0.0.1", port);

            // The failure shows only through Update as well.
            Pump(connection, () => failed);
            Assert.False(connected);
            Assert.False(connection.Connection.IsConnected());
        }

        [Fact]
        public void Reply_RunsItsHandlerOnce_AndAReplyToNoRequestIsDropped()
        {
            using (var server = new LoopbackServer())
            {
                NetConnection connection = Connect(server);
                int calls = 0;
                int pushes = 0;
                // The listener shares channel 5 with the request, but replies come on channel 0
                // and must not reach it.
                connection.AddListener(5, data => pushes++);
                connection.Request(5, new ByteArray(), data => calls++);
                Packet request = server.Read();

                // Two replies with the same id: the handler must run once, so the first reply ends
                // the pending request.
                server.Send(new Packet(request.Id, 0, new ByteArray()));
                server.Send(new Packet(request.Id, 0, new ByteArray()));
                // No request has this id, so the reply is dropped without reaching any handler.
                server.Send(new Packet(request.Id + 1, 0, new ByteArray()));
                // The push goes last as a marker. If frames are handled in order, its listener
                // running means every earlier frame was handled first.
                server.Send(new Packet(0, 5, new ByteArray()));
                Pump(connection, () => pushes == 1);

                Assert.Equal(1, calls);
                connection.Disconnect();
            }
        }

        [Fact]
        public void HandlerException_IsReportedWithThePacketId()
        {
            using (var server = new LoopbackServer())
            {
                NetConnection connection = Connect(server);
                DataHandleErrEventArgs error = null;
                connection.DataHandleErrEvent += (c, e) => error = e;
                // The payload is empty, so reading an int32 throws. The test expects the exception
                // to be caught and reported through DataHandleErrEvent, with the reply's id.
                connection.Request(2, new ByteArray(), data => data.ReadInt32());
                Packet request = server.Read();

                server.Send(new Packet(request.Id, 0, new ByteArray()));
                Pump(connection, () => error != null);

                Assert.Equal(request.Id, error.PacketId);
                Assert.Contains("IndexOutOfRange", error.ErrMessage);
                connection.Disconnect();
            }
        }

        [Fact]
        public void ServerClosingTheConnectionRaisesDisconnected_ButDisconnectDoesNot()
        {
            using (var server = new LoopbackServer())
            {
                NetConnection connection = Connect(server);
                int disconnects = 0;
                connection.NetworkDisconnectedEvent += c => disconnects++;

                // Disposing the server's stream closes its socket, which the client notices while
                // it is pumped.
                server.CloseClient();
                Pump(connection, () => disconnects == 1);
                Assert.False(connection.Connection.IsConnected());
            }

            using (var server = new LoopbackServer())
            {
                NetConnection connection = Connect(server);
                int disconnects = 0;
                connection.NetworkDisconnectedEvent += c => disconnects++;

                // After a local Disconnect, about 100 ms of pumping must raise no disconnected
                // event.
                connection.Disconnect();
                for (int i = 0; i < 20; i++)
                {
                    connection.Update(0);
                    Thread.Sleep(5);
                }
                Assert.Equal(0, disconnects);
            }
        }

        [Fact]
        public void ByteArray_WritesBigEndianAndReadsBackEverySize()
        {
            var data = new ByteArray(2);
            data.WriteInt8(-3).WriteUInt8(250).WriteBoolean(true).WriteInt16(-2).WriteUInt16(65000)
                .WriteInt32(0x01020304).WriteUInt32(4000000000).WriteInt64(-5).WriteUTF8("兵a");

            byte[] bytes = data.Bytes();
            // Big-endian bytes: -3 is FD, 250 is FA, true is 01, -2 as int16 is FF FE, 65000 is FD
            // E8, then 01 02 03 04, so 11 bytes.
            Assert.Equal(new byte[] { 0xFD, 0xFA, 0x01, 0xFF, 0xFE, 0xFD, 0xE8, 0x01, 0x02, 0x03, 0x04 }, Slice(bytes, 0, 11));
            // The string's prefix is a 2-byte length of 4, counting UTF-8 bytes rather than
            // characters: E5 85 B5 for 兵 and 61 for a.
            Assert.Equal(new byte[] { 0x00, 0x04, 0xE5, 0x85, 0xB5, 0x61 }, Slice(bytes, data.Length - 6, 6));

            var read = data.Clone();
            // Position goes back to 0 so the reads start at the first written byte.
            read.Position = 0;
            Assert.Equal(-3, read.ReadInt8());
            Assert.Equal(250, read.ReadUInt8());
            Assert.True(read.ReadBoolean());
            Assert.Equal(-2, read.ReadInt16());
            Assert.Equal(65000, read.ReadUInt16());
            Assert.Equal(0x01020304, read.ReadInt32());
            Assert.Equal(4000000000u, read.ReadUInt32());
            Assert.Equal(-5L, read.ReadInt64());
            Assert.Equal("兵a", read.ReadUTF8());
            Assert.Equal(0, read.ByteAvailable);
            // Reading past the end throws IndexOutOfRangeException, the type the handler-error
            // test looks for.
            Assert.Throws<IndexOutOfRangeException>(() => read.ReadUInt8());
        }

        static byte[] Slice(byte[] bytes, int offset, int count)
        {
            byte[] slice = new byte[count];
            Array.Copy(bytes, offset, slice, 0, count);
            return slice;
        }
    }
}
