// Plain stand-in of the game's servers, written for this project: the account server. Each HTTP
// request it gets is the client's server-list request (ServerInfoGetter_Default, a GET of
// AppCfg.ServerInfoGetUrl with its query); it answers the JSON that UserInfoResponse.Decode reads:
// the player's uid and one server, this machine's game server.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;

namespace GameServer
{
    public class AccountServer
    {
        readonly TcpListener _listener;
        readonly byte[] _reply;

        public int Port { get; private set; }

        public AccountServer(int port, PlayerData player, int gamePort)
        {
            JsonData server = new JsonData();
            server["id"] = player.serverId;
            server["name"] = player.serverName;
            server["addr"] = "127.0.0.1";
            server["port"] = gamePort;
            JsonData list = new JsonData();
            list.Add(server);
            JsonData json = new JsonData();
            json["uid"] = player.uid;
            json["serverList"] = list;

            byte[] body = Encoding.UTF8.GetBytes(json.ToJson());
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: "
                + body.Length + "\r\nConnection: close\r\n\r\n");
            _reply = new byte[head.Length + body.Length];
            Buffer.BlockCopy(head, 0, _reply, 0, head.Length);
            Buffer.BlockCopy(body, 0, _reply, head.Length, body.Length);

            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            Thread thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            _listener.Stop();
        }

        void AcceptLoop()
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = _listener.AcceptSocket();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                try
                {
                    ReadHead(socket);
                    socket.Send(_reply);
                    socket.Shutdown(SocketShutdown.Both);
                }
                catch (Exception)
                {
                    // the client went away
                }
                socket.Close();
            }
        }

        /// <summary>
        /// Reads the request line and headers, up to the blank line; a GET has no body.
        /// </summary>
        static void ReadHead(Socket socket)
        {
            byte[] one = new byte[1];
            int matched = 0;
            while (matched < 4 && socket.Receive(one) == 1)
            {
                bool expected = one[0] == (matched % 2 == 0 ? (byte)'\r' : (byte)'\n');
                matched = expected ? matched + 1 : (one[0] == '\r' ? 1 : 0);
            }
        }
    }
}
