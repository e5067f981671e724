/*
 * Implements IClientNet with a Photon peer over UDP. initialize must run before connect or any
 * send, since those use the peer directly. Update calls Service every frame, and that is when the
 * peer sends queued operations and calls the listener methods here. The listener methods forward
 * to the three callbacks set through IClientNet, so the callbacks must be set before the peer gets
 * any reply.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;

// IClientNet over a Photon peer; sits on CNetworkManager's object and services the peer every frame.
public class CPhotonClientNet : MonoBehaviour, IClientNet, IPhotonPeerListener
{
    PhotonPeer peer;
    DefaultCallback fn_status_changed;
    ResponseCallback fn_operation_response;
    EventCallback fn_event_notify;

    void Update()
    {
        if (peer != null)
        {
            peer.Service();
        }
    }

    void IClientNet.initialize()
    {
        peer = new PhotonPeer(this, ConnectionProtocol.Udp);
    }

    void IClientNet.connect(string ip, string port)
    {
        // The address is "ip:port"; the second argument names the server application.
        peer.Connect(ip + ":" + port, "MarbleGameServer");
    }

    void IClientNet.disconnect()
    {
        peer.Disconnect();
    }

    bool IClientNet.send(PROTOCOL protocol_id, string data)
    {
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(0, data);
        // A string payload travels as parameter 0, and operations are always sent reliably.
        return peer.OpCustom((byte)protocol_id, parameters, true);
    }

    bool IClientNet.send(PROTOCOL protocol_id, Dictionary<byte, object> parameters)
    {
        return peer.OpCustom((byte)protocol_id, parameters, true);
    }

    void IClientNet.set_status_changed(DefaultCallback fn)
    {
        fn_status_changed = fn;
    }

    void IClientNet.set_operation_response(ResponseCallback fn)
    {
        fn_operation_response = fn;
    }

    void IClientNet.set_event_notify(EventCallback fn)
    {
        fn_event_notify = fn;
    }

    void IClientNet.establish_encryption()
    {
        peer.EstablishEncryption();
    }

    void IPhotonPeerListener.OnOperationResponse(OperationResponse response)
    {
        fn_operation_response(response);
    }

    void IPhotonPeerListener.OnStatusChanged(StatusCode status)
    {
        fn_status_changed((int)status);
    }

    void IPhotonPeerListener.OnEvent(EventData data)
    {
        fn_event_notify(data.Code, data.Parameters);
    }
}
