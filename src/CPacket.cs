/*
 * Builds a request for one protocol. create starts an empty value map, push adds each value under
 * the next key, and send hands the protocol and the map to CNetworkManager.
 */
using System;
using System.Collections.Generic;

// A request: the values in push order, keyed 0, 1, 2, ...; enums go as their underlying type.
public class CPacket
{
    PROTOCOL protocol;
    Dictionary<byte, object> data;

    public static CPacket create(PROTOCOL protocol)
    {
        CPacket packet = new CPacket();
        packet.protocol = protocol;
        packet.data = new Dictionary<byte, object>();
        return packet;
    }

    public void push(object value)
    {
        if (value is Enum)
        {
            // For example, an enum backed by byte is stored as that byte.
            value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
        }
        // The key is the count so far, cast to byte; a 257th push wraps back to key 0, and Add
        // throws because that key already exists.
        data.Add((byte)data.Count, value);
    }

    public void send()
    {
        CSingletonMonobehaviour<CNetworkManager>.Instance.send(protocol, data);
    }
}
