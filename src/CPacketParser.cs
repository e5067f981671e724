using System.Collections.Generic;

// Reads a message's values in the order they were pushed.
public class CPacketParser
{
    Dictionary<byte, object> data;
    byte position;

    public static CPacketParser create(Dictionary<byte, object> data)
    {
        CPacketParser parser = new CPacketParser();
        parser.data = data;
        return parser;
    }

    // The next value; it converts to the type the reader assigns it to.
    public dynamic pop()
    {
        return data[position++];
    }

    public T pop_as<T>()
    {
        return (T)data[position++];
    }

    public void destroy()
    {
        data = null;
    }
}
