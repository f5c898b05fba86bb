/*
 * Runs a TCP connection whose current socket lives in _socket, which the caller's thread, the
 * connect callback and each socket's reader thread all touch. Whoever takes a socket out of
 * _socket with an interlocked swap is the one that closes it and reports. Any other party finds
 * the field changed and stays quiet, so one socket yields at most one close or failure report.
 * Connect always drops the previous socket first, and each connected socket gets its own reader
 * thread.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Core
{
    /// <summary>
    /// A connection over TCP, framed by its Serializer (see there for the frame). Connecting and
    /// reading run on background threads and sending on the caller's; what they report is raised
    /// by Update. A connection the server closes reports ReceiveErr, so the owner sees it as a
    /// disconnect; one closed by Disconnect reports ConnectClose.
    /// </summary>
    public class TcpConnection : AbstractConnection
    {
        readonly Serializer _serializer;
        readonly object _sendLock = new object();
        /// <summary>
        /// Null when there is no socket. It is only cleared through Interlocked, so Close, a failed
        /// connect and a failed reader cannot all claim the same socket.
        /// </summary>
        Socket _socket;

        public TcpConnection(Serializer serializer)
        {
            _serializer = serializer;
        }

        public override bool IsConnected()
        {
            Socket socket = _socket;
            return socket != null && socket.Connected;
        }

        public override void Connect(IPAddress address, int port)
        {
            // The old socket is closed without a ConnectClose; its callback and reader then see a
            // different _socket and report nothing.
            Close();

            Socket socket;
            try
            {
                socket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            }
            catch (Exception e)
            {
                PostNetworkError(NetworkErrorType.CreateFail, e.Message);
                return;
            }

            // Set before BeginConnect so the callback's CompareExchange can match this very
            // socket.
            _socket = socket;
            try
            {
                socket.BeginConnect(address, port, result =>
                {
                    try
                    {
                        socket.EndConnect(result);
                    }
                    catch (Exception e)
                    {
                        // A socket already replaced or closed by Disconnect reports nothing.
                        if (Interlocked.CompareExchange(ref _socket, null, socket) == socket)
                        {
                            socket.Close();
                            PostNetworkEvent(NetworkEventType.ConnectFail, e.Message);
                        }
                        return;
                    }

                    PostNetworkEvent(NetworkEventType.ConnectComplete, null);
                    // The reader gets the captured socket, not the field, so it later checks
                    // whether it still owns that one.
                    Thread reader = new Thread(() => Receive(socket));
                    reader.IsBackground = true;
                    reader.Start();
                }, null);
            }
            catch (Exception e)
            {
                _socket = null;
                socket.Close();
                PostNetworkError(NetworkErrorType.ConnectErr, e.Message);
            }
        }

        public override void Send(Packet packet)
        {
            // The field is read once into a local, because another thread may set it to null
            // between the check and the send.
            Socket socket = _socket;
            if (socket == null || !socket.Connected)
            {
                PostNetworkError(NetworkErrorType.SendErr, "not connected");
                return;
            }

            byte[] frame;
            try
            {
                frame = _serializer.Encode(packet);
            }
            catch (Exception e)
            {
                PostNetworkError(NetworkErrorType.EncodeErr, e.Message);
                return;
            }

            try
            {
                // Without the lock, frames sent from two threads could interleave their bytes in
                // the stream.
                lock (_sendLock)
                {
                    socket.Send(frame);
                }
            }
            catch (Exception e)
            {
                PostNetworkError(NetworkErrorType.SendErr, e.Message);
            }
        }

        public override void Disconnect()
        {
            if (Close())
            {
                PostNetworkEvent(NetworkEventType.ConnectClose, null);
            }
        }

        bool Close()
        {
            // The swap makes a second Close return false, so Disconnect reports ConnectClose at
            // most once.
            Socket socket = Interlocked.Exchange(ref _socket, null);
            if (socket == null)
            {
                return false;
            }
            try
            {
                if (socket.Connected)
                {
                    // Shutdown can throw on a socket that is already broken; that is ignored so
                    // Close still runs.
                    socket.Shutdown(SocketShutdown.Both);
                }
            }
            catch (SocketException)
            {
            }
            socket.Close();
            return true;
        }

        void Receive(Socket socket)
        {
            // The stream does not own the socket; the socket is closed explicitly, either here on
            // failure or by Close.
            NetworkStream stream = new NetworkStream(socket, false);
            while (true)
            {
                Packet packet;
                // ReceiveErr covers both a clean end from the server and socket errors; only a
                // malformed or cut frame is DecodeErr.
                NetworkErrorType errorType = NetworkErrorType.ReceiveErr;
                string error;
                try
                {
                    packet = _serializer.Decode(stream);
                    error = packet == null ? "closed by the server" : null;
                }
                catch (InvalidDataException e)
                {
                    packet = null;
                    errorType = NetworkErrorType.DecodeErr;
                    error = e.Message;
                }
                catch (Exception e)
                {
                    packet = null;
                    error = e.Message;
                }

                if (packet != null)
                {
                    PostReceive(packet);
                    continue;
                }

                // After Disconnect, or a new Connect, this socket's reader ends quietly.
                if (Interlocked.CompareExchange(ref _socket, null, socket) == socket)
                {
                    socket.Close();
                    PostNetworkError(errorType, error);
                }
                return;
            }
        }
    }
}
