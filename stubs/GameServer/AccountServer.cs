// Plain stand-in of the game's servers, written for this project: the account server. Each HTTP
// request it gets is the client's server-list request (ServerInfoGetter_Default, a GET of
// AppCfg.ServerInfoGetUrl with its query); it answers the JSON that UserInfoResponse.Decode reads:
// the player's uid and one server, this machine's game server. The one other request it knows is
// the update check (UpdateChecker, a GET of AppCfg.UpdateCheckUrl, path /version): it answers no
// update, the version the client sent being the newest.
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

            _reply = Reply(json);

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
                    string path = ReadHead(socket);
                    socket.Send(path.StartsWith("/version?") ? NoUpdate(path) : _reply);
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
        /// The answer GameVersionResponse.Decode reads under "resInfo": no forced update, and the
        /// query's version (the client's) as the newest.
        /// </summary>
        static byte[] NoUpdate(string path)
        {
            string version = "";
            foreach (string pair in path.Substring(path.IndexOf('?') + 1).Split('&'))
            {
                if (pair.StartsWith("version="))
                {
                    version = Uri.UnescapeDataString(pair.Substring("version=".Length));
                }
            }
            JsonData resInfo = new JsonData();
            resInfo["forceUpdate"] = 0;
            resInfo["newVersion"] = version;
            JsonData json = new JsonData();
            json["resInfo"] = resInfo;
            return Reply(json);
        }

        static byte[] Reply(JsonData json)
        {
            byte[] body = Encoding.UTF8.GetBytes(json.ToJson());
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: "
                + body.Length + "\r\nConnection: close\r\n\r\n");
            byte[] reply = new byte[head.Length + body.Length];
            Buffer.BlockCopy(head, 0, reply, 0, head.Length);
            Buffer.BlockCopy(body, 0, reply, head.Length, body.Length);
            return reply;
        }

        /// <summary>
        /// Reads the request line and headers, up to the blank line (a GET has no body); gives the
        /// request line's path.
        /// </summary>
        static string ReadHead(Socket socket)
        {
            byte[] one = new byte[1];
            int matched = 0;
            StringBuilder line = new StringBuilder();
            string path = "";
            while (matched < 4 && socket.Receive(one) == 1)
            {
                if (line != null && one[0] == '\r')
                {
                    string[] parts = line.ToString().Split(' ');
                    path = parts.Length > 1 ? parts[1] : "";
                    line = null;
                }
                line?.Append((char)one[0]);
                bool expected = one[0] == (matched % 2 == 0 ? (byte)'\r' : (byte)'\n');
                matched = expected ? matched + 1 : (one[0] == '\r' ? 1 : 0);
            }
            return path;
        }
    }
}
