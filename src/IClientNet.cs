/*
 * Declares the callback shapes and the operations a network transport offers. These are
 * connecting, two forms of send that report success as bool, encryption setup, and three setters
 * that register the handlers for status changes, operation responses and event notifications.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;

public delegate void DefaultCallback(int code);
public delegate void ResponseCallback(OperationResponse response);
public delegate void EventCallback(byte protocol, Dictionary<byte, object> data);

// The transport under CNetworkManager.
public interface IClientNet
{
    void initialize();
    void connect(string ip, string port);
    void disconnect();
    bool send(PROTOCOL protocol_id, string data);
    bool send(PROTOCOL protocol_id, Dictionary<byte, object> parameters);
    void set_status_changed(DefaultCallback fn);
    void set_operation_response(ResponseCallback fn);
    void set_event_notify(EventCallback fn);
    void establish_encryption();
}
