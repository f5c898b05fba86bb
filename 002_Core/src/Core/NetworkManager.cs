using System.Collections.Generic;
using UnityEngine;

namespace Core
{
    /// <summary>
    /// Holds the open connections by name and updates each of them once per frame. Created on first
    /// use and kept across scenes.
    /// </summary>
    public class NetworkManager : MonoBehaviour
    {
        private static NetworkManager sInstance;
        public static NetworkManager Instance
        {
            get
            {
                if (sInstance == null)
                {
                    var go = new GameObject(typeof(NetworkManager).Name);
                    DontDestroyOnLoad(go);
                    sInstance = go.AddComponent<NetworkManager>();
                }
                return sInstance;
            }
        }

        protected Dictionary<string, NetConnection> _connections = new Dictionary<string, NetConnection>();
        private readonly List<NetConnection> _updating = new List<NetConnection>();

        /// <summary>
        /// A connection with the same name is replaced.
        /// </summary>
        public void AddNetConnection(NetConnection connection)
        {
            _connections[connection.Name] = connection;
        }

        public void RmvNetConnection(string name)
        {
            _connections.Remove(name);
        }

        public NetConnection GetNetConnection(string name)
        {
            NetConnection connection;
            _connections.TryGetValue(name, out connection);
            return connection;
        }

        private void Update()
        {
            // Copied first: handlers run by an update may add or remove connections.
            _updating.AddRange(_connections.Values);
            for (int i = 0; i < _updating.Count; i++)
            {
                _updating[i].Update(Time.deltaTime);
            }
            _updating.Clear();
        }
    }
}
