// Stand-in for Unity 5's legacy networking (Network, NetworkView RPCs, MasterServer), in one process.
// The process holds both peers of a match: the server it starts and the client that joins it share
// the one scene, so whatever every peer would do to its copy of an object is done once to the object.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum RPCMode { Server = 0, Others = 1, All = 2, OthersBuffered = 5, AllBuffered = 6 }

    public enum NetworkConnectionError
    {
        NoError = 0, ConnectionFailed = 15, AlreadyConnectedToServer = 16, TooManyConnectedPlayers = 18,
        AlreadyConnectedToAnotherServer = -1
    }

    public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RPC : Attribute { }

    public struct NetworkPlayer
    {
        readonly int index;
        internal NetworkPlayer(int index) { this.index = index; }
        public override string ToString() { return index.ToString(); }
    }

    public sealed class HostData
    {
        public string gameType, gameName, comment;
        public string[] ip;
        public int port;
    }

    public static class Network
    {
        internal const string LocalIp = "127.0.0.1";
        static bool server, client;
        internal static int serverPort;
        static int maxConnections;
        static readonly List<NetworkPlayer> clients = new List<NetworkPlayer>();

        static void ResetState() { server = client = false; serverPort = maxConnections = 0; clients.Clear(); }

        // Both can be true at once here: the one process is the host and the client that joined it.
        public static bool isServer { get { return server; } }
        public static bool isClient { get { return client; } }

        // The clients connected to this process's server (a client only ever joins that server).
        public static NetworkPlayer[] connections { get { return clients.ToArray(); } }

        public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
        {
            if (server || client) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
            server = true;
            serverPort = listenPort;
            maxConnections = connections;
            Host.Broadcast("OnServerInitialized", null);
            return NetworkConnectionError.NoError;
        }

        // Only the server this process runs can answer; its in-process client joins it.
        public static NetworkConnectionError Connect(HostData hostData)
        {
            if (client) return NetworkConnectionError.AlreadyConnectedToServer;
            NetworkConnectionError error = NetworkConnectionError.NoError;
            if (!server || hostData == null || hostData.port != serverPort || Array.IndexOf(hostData.ip, LocalIp) < 0)
                error = NetworkConnectionError.ConnectionFailed;
            else if (clients.Count >= maxConnections)
                error = NetworkConnectionError.TooManyConnectedPlayers;
            if (error != NetworkConnectionError.NoError)
            {
                Host.Broadcast("OnFailedToConnect", error);
                return error;
            }
            client = true;
            NetworkPlayer player = new NetworkPlayer(clients.Count + 1);
            clients.Add(player);
            Host.Broadcast("OnPlayerConnected", player);
            Host.Broadcast("OnConnectedToServer", null);
            return NetworkConnectionError.NoError;
        }

        // Closes every connection of the process, the master server's too (which drops its host).
        public static void Disconnect()
        {
            if (!server && !client) return;
            ResetState();
            MasterServer.UnregisterHost();
            Host.Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
        }

        // Every peer gets the object; in one process that is the one copy.
        public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
        {
            if (!server && !client)
            {
                Debug.LogError("Failed Network.Instantiate because we are not connected.");
                return null;
            }
            return Object.Instantiate(prefab, position, rotation);
        }
    }

    public sealed class NetworkView : Behaviour
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Every addressed peer's copy of this object is this one object, so the [RPC] method runs
        // once here when the mode reaches any peer: All and Server always (while connected), Others
        // only with another peer connected. Buffered calls need no replay: a later peer joins this scene.
        public void RPC(string name, RPCMode mode, params object[] args)
        {
            if (!Network.isServer && !Network.isClient)
            {
                Debug.LogError("Can't send RPC function since no connection was started");
                return;
            }
            if ((mode == RPCMode.Others || mode == RPCMode.OthersBuffered) && Network.connections.Length == 0) return;
            if (args == null) args = new object[0];
            bool found = false;
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
                for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(Flags))
                    {
                        if (m.Name != name || !m.IsDefined(typeof(UnityEngine.RPC), true) || m.GetParameters().Length != args.Length) continue;
                        found = true;
                        Lifecycle.Invoke(m, mb, args);
                    }
            if (!found)
                Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to'" + gameObject.name + "'");
        }
    }

    // The master server: hosts registered per game type; a host list request is answered at once.
    public static class MasterServer
    {
        static readonly List<HostData> hosts = new List<HostData>();
        static readonly List<HostData> received = new List<HostData>();
        static HostData registered;

        static void ResetState() { hosts.Clear(); received.Clear(); registered = null; }

        public static void RegisterHost(string gameTypeName, string gameName, string comment)
        {
            if (!Network.isServer)
            {
                Debug.LogError("It's not possible to register a host until it is running.");
                return;
            }
            if (registered == null) { registered = new HostData(); hosts.Add(registered); }
            registered.gameType = gameTypeName;
            registered.gameName = gameName;
            registered.comment = comment;
            registered.ip = new string[] { Network.LocalIp };
            registered.port = Network.serverPort;
        }

        public static void UnregisterHost()
        {
            if (registered != null) hosts.Remove(registered);
            registered = null;
        }

        public static void RequestHostList(string gameTypeName)
        {
            received.Clear();
            foreach (HostData h in hosts) if (h.gameType == gameTypeName) received.Add(h);
        }

        public static HostData[] PollHostList() { return received.ToArray(); }
        public static void ClearHostList() { received.Clear(); }
    }
}
