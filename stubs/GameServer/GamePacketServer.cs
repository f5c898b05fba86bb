// Plain stand-in of the game's servers, written for this project: the game server. It reads the
// client's frames with Core's Serializer (the framing of Core's TcpConnection) and answers each
// request on channel 0 with the request's id: login and server time with their data, ping with an
// empty body, and every other request with its type byte and a non-zero result code, unless the
// caller (a test playing the server's part) has given the answer to that request; the caller may
// then read what that request carried. The caller may also push a message to the clients on a
// channel, as the server does.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Core;

namespace GameServer
{
    public class GamePacketServer
    {
        // The client's NetChannels values (001_ILExport/src/HintConst.cs): Ping, Login.
        public const short ChannelPing = 1;
        public const short ChannelLogin = 1001;
        // Request type bytes on the Login channel: RqtLogin.TYPE, ServerTimeRequester.Type.
        public const byte TypeLogin = 1;
        public const byte TypeServerTime = 5;
        // Any non-zero result code is an error the client shows as a tip.
        public const byte CodeError = 1;

        readonly TcpListener _listener;
        readonly PlayerData _player;
        readonly int _openTime;
        readonly Dictionary<int, Queue<byte[]>> _answers = new Dictionary<int, Queue<byte[]>>();
        readonly Dictionary<int, ByteArray> _requests = new Dictionary<int, ByteArray>();
        readonly List<TcpClient> _clients = new List<TcpClient>();

        public int Port { get; private set; }

        public GamePacketServer(int port, PlayerData player, int openTime)
        {
            _player = player;
            _openTime = openTime;
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            StartThread(AcceptLoop);
        }

        /// <summary>
        /// The reply to the next request of that channel and type: the bytes after the type byte,
        /// result code first.
        /// </summary>
        public void Answer(short channel, byte type, byte[] body)
        {
            lock (_answers)
            {
                Queue<byte[]> queue;
                if (!_answers.TryGetValue(channel << 8 | type, out queue))
                {
                    _answers[channel << 8 | type] = queue = new Queue<byte[]>();
                }
                queue.Enqueue(body);
            }
        }

        /// <summary>
        /// The body of the last request of that channel and type answered as given, from after its
        /// type byte; null before one was.
        /// </summary>
        public ByteArray Request(short channel, byte type)
        {
            lock (_answers)
            {
                ByteArray body;
                return _requests.TryGetValue(channel << 8 | type, out body) ? body : null;
            }
        }

        /// <summary>
        /// A push to every client: a frame of id 0 on that channel, with the body as given.
        /// </summary>
        public void Push(short channel, byte[] body)
        {
            ByteArray data = new ByteArray();
            data.CopyBytesFrom(body, body.Length, 0);
            byte[] frame = new Serializer(new Encryption()).Encode(new Packet(0, channel, data));
            lock (_clients)
            {
                foreach (TcpClient client in _clients)
                {
                    lock (client)
                    {
                        client.GetStream().Write(frame, 0, frame.Length);
                    }
                }
            }
        }

        public void Stop()
        {
            _listener.Stop();
            lock (_clients)
            {
                foreach (TcpClient client in _clients)
                {
                    client.Close();
                }
                _clients.Clear();
            }
        }

        void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                lock (_clients)
                {
                    _clients.Add(client);
                }
                StartThread(() => Serve(client));
            }
        }

        void Serve(TcpClient client)
        {
            Serializer serializer = new Serializer(new Encryption());
            try
            {
                NetworkStream stream = client.GetStream();
                Packet packet;
                while ((packet = serializer.Decode(stream)) != null)
                {
                    // Id 0 is a notice that expects no reply.
                    if (packet.Id == 0)
                    {
                        continue;
                    }
                    byte[] frame = serializer.Encode(new Packet(packet.Id, 0, Answer(packet)));
                    lock (client)
                    {
                        stream.Write(frame, 0, frame.Length);
                    }
                }
            }
            catch (Exception)
            {
                // a cut frame or a closed socket ends this client
            }
            lock (_clients)
            {
                _clients.Remove(client);
            }
            client.Close();
        }

        ByteArray Answer(Packet packet)
        {
            ByteArray request = packet.Data;
            ByteArray reply = new ByteArray();
            // RqtPing sends no type byte and reads nothing back.
            if (packet.Channel == ChannelPing)
            {
                return reply;
            }
            if (request.Length == 0)
            {
                reply.WriteUInt8(CodeError);
                return reply;
            }

            byte type = request.ReadUInt8();
            reply.WriteUInt8(type);
            int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            byte[] answer = null;
            lock (_answers)
            {
                Queue<byte[]> queue;
                if (_answers.TryGetValue(packet.Channel << 8 | type, out queue) && queue.Count > 0)
                {
                    answer = queue.Dequeue();
                    _requests[packet.Channel << 8 | type] = request;
                }
            }
            if (answer != null)
            {
                reply.CopyBytesFrom(answer, answer.Length, 0);
            }
            else if (packet.Channel == ChannelLogin && type == TypeLogin)
            {
                reply.WriteUInt8(0);
                LoginEncoder.WriteServerTime(reply, _player.timeZoneHours, now);
                LoginEncoder.WritePlayer(reply, _player, now, _openTime);
            }
            else if (packet.Channel == ChannelLogin && type == TypeServerTime)
            {
                reply.WriteInt8(0);
                LoginEncoder.WriteServerTime(reply, _player.timeZoneHours, now);
            }
            else
            {
                // A refusal carries no data: the flag some replies read after the code is false.
                reply.WriteUInt8(CodeError);
                reply.WriteBoolean(false);
            }
            return reply;
        }

        static void StartThread(ThreadStart start)
        {
            Thread thread = new Thread(start);
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
