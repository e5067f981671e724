using System.Collections.Generic;

// Receives every message of the current screen.
public interface INetworkMsgListener
{
    void on_receive(byte protocol, Dictionary<byte, object> data);
}
