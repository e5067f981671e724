// Stand-in for the Photon client library (ExitGames.Client.Photon): no socket. A peer reaches the
// server stand-in registered under the address it connects to (PhotonPeer.network, filled by the
// host), and delivers that server's answers and status changes in Service(), in order.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public enum StatusCode
    {
        Connect = 1024,
        Disconnect = 1025,
        ExceptionOnConnect = 1023,
        EncryptionEstablished = 1048,
        EncryptionFailedToEstablish = 1049,
    }

    public enum ConnectionProtocol { Udp = 0, Tcp = 1 }

    public class OperationResponse
    {
        public byte OperationCode;
        public Dictionary<byte, object> Parameters;
    }

    public class EventData
    {
        public byte Code;
        public Dictionary<byte, object> Parameters;
    }

    public interface IPhotonPeerListener
    {
        void OnOperationResponse(OperationResponse operationResponse);
        void OnStatusChanged(StatusCode statusCode);
        void OnEvent(EventData eventData);
    }

    // What a server stand-in does with a peer's connection and requests.
    public interface IPeerServer
    {
        void on_connect(PhotonPeer peer, string address);
        void on_operation(PhotonPeer peer, byte code, Dictionary<byte, object> parameters);
        void on_disconnect(PhotonPeer peer);
    }

    public class PhotonPeer
    {
        // The reachable servers by "ip:port".
        public static Dictionary<string, IPeerServer> network = new Dictionary<string, IPeerServer>();

        IPhotonPeerListener listener;
        IPeerServer server;
        Queue<System.Action> incoming = new Queue<System.Action>();

        public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType)
        {
            this.listener = listener;
        }

        public bool Connect(string serverAddress, string applicationName)
        {
            if (!network.TryGetValue(serverAddress, out server))
            {
                incoming.Enqueue(() => listener.OnStatusChanged(StatusCode.ExceptionOnConnect));
                return false;
            }
            incoming.Enqueue(() => listener.OnStatusChanged(StatusCode.Connect));
            server.on_connect(this, serverAddress);
            return true;
        }

        public void Disconnect()
        {
            if (server == null) return;
            server.on_disconnect(this);
            drop();
        }

        public bool EstablishEncryption()
        {
            if (server == null) return false;
            incoming.Enqueue(() => listener.OnStatusChanged(StatusCode.EncryptionEstablished));
            return true;
        }

        public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
        {
            if (server == null) return false;
            server.on_operation(this, customOpCode, customOpParameters);
            return true;
        }

        // Hands what had arrived before this call to the listener.
        public void Service()
        {
            for (int n = incoming.Count; n > 0; --n) incoming.Dequeue()();
        }

        // The server's side of the line.
        public void answer(byte code, Dictionary<byte, object> parameters)
        {
            OperationResponse response = new OperationResponse { OperationCode = code, Parameters = parameters };
            incoming.Enqueue(() => listener.OnOperationResponse(response));
        }

        public void notify(byte code, Dictionary<byte, object> parameters)
        {
            EventData data = new EventData { Code = code, Parameters = parameters };
            incoming.Enqueue(() => listener.OnEvent(data));
        }

        // The line is cut (by either side).
        public void drop()
        {
            server = null;
            incoming.Enqueue(() => listener.OnStatusChanged(StatusCode.Disconnect));
        }
    }
}
