/*
 * Holds at most one pending handler, keyed by play data type. sniff reads a packet's leading type
 * byte. On a match, it removes the handler and starts the coroutine it returns, so each handler
 * fires once.
 */
using System.Collections.Generic;
using UnityEngine;

public class CPacketSniffer : CSingletonMonobehaviour<CPacketSniffer>
{

    Dictionary<PLAY_DATA_TYPE, FuncNoParam> handlers;

    public CPacketSniffer()
    {
        handlers = new Dictionary<PLAY_DATA_TYPE, FuncNoParam>();
    }

    public void reset()
    {
        handlers.Clear();
    }

    public void add_handler(PLAY_DATA_TYPE type, FuncNoParam callback)
    {

        // Clearing first means a new handler replaces any earlier one, whatever its type.
        handlers.Clear();
        handlers.Add(type, callback);
    }

    /// <summary>
    /// parser removed!!!!!!!!
    /// </summary>
    /// <param name="data"> parser included.</param>
    public void sniff(Dictionary<byte, object> data)
    {
        CPacketParser parser = CPacketParser.create(data);
        
        PLAY_DATA_TYPE type = (PLAY_DATA_TYPE)parser.pop_as<byte>();
        
        // Only the type byte is read before the parser is destroyed.
        parser.destroy();

        if (handlers.ContainsKey(type))
        {
            var handler = handlers[type];
            handlers.Remove(type);

            StartCoroutine(handler());
        }
    }
}
