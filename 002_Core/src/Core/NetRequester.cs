using System;
using System.Reflection;
using UnityEngine;

namespace Core
{
    /// <summary>
    /// One request on a named connection (see NetworkManager). The request body starts with the
    /// request type byte, the subclass's TYPE (or Type) constant, followed by what Encode writes;
    /// the reply starts with the same type byte, which is read off before Decode gets the rest.
    /// A requester without a type constant sends and receives bare bodies.
    /// When the reply is decoded, "cmd_network" is dispatched with the requester and the response.
    /// </summary>
    public abstract class NetRequester
    {
        public const string CMD_NETWORK = "cmd_network";

        protected short _channel;
        protected string _connectionName;

        public string ConnectionName { get { return _connectionName; } }

        protected NetRequester(short channel, string connectionName)
        {
            _channel = channel;
            _connectionName = connectionName;
        }

        /// <summary>
        /// With no such connection open nothing is sent and no reply comes.
        /// </summary>
        public virtual void Exec()
        {
            NetConnection connection = NetworkManager.Instance.GetNetConnection(_connectionName);
            if (connection == null)
            {
                Debug.LogErrorFormat("Request Error => connection {0} is null, {1}({2})", _connectionName, GetType().Name, _channel);
                return;
            }
            ByteArray data = new ByteArray();
            FieldInfo type = RequestTypeField();
            if (type != null)
            {
                data.WriteUInt8(Convert.ToByte(type.GetValue(null)));
            }
            Encode(data);
            connection.Request(_channel, data, HandleResponse);
        }

        /// <summary>
        /// Writes the request's arguments after the type byte, in the order the server reads them.
        /// </summary>
        protected virtual void Encode(ByteArray data)
        {
        }

        protected virtual void HandleResponse(ByteArray data)
        {
            if (RequestTypeField() != null)
            {
                data.ReadUInt8();
            }
            INetResponse response = Decode(data);
            CMDCenter.DispatchCmd(CMD_NETWORK, this, response);
        }

        protected virtual INetResponse Decode(ByteArray data)
        {
            return null;
        }

        private FieldInfo RequestTypeField()
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            Type t = GetType();
            return t.GetField("TYPE", flags) ?? t.GetField("Type", flags);
        }
    }
}
