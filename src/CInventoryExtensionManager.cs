using System.Collections.Generic;

// How many inventory slots the user has per category (raised by inventory extension and VIP grades).
public class CInventoryExtensionManager
{
    Dictionary<ITEM_CATEGORY, short> slot_counts = new Dictionary<ITEM_CATEGORY, short>();

    // pops: byte n, then n x (byte ITEM_CATEGORY, short slot count)
    public void pop(CPacketParser parser)
    {
        byte count = (byte)parser.pop();
        for (byte i = 0; i < count; ++i)
        {
            ITEM_CATEGORY category = (ITEM_CATEGORY)(byte)parser.pop();
            overwrite_current(category, (short)parser.pop());
        }
    }

    public void overwrite_current(ITEM_CATEGORY category, short slot_count)
    {
        slot_counts[category] = slot_count;
    }

    public short get_slot_count(ITEM_CATEGORY category)
    {
        short slot_count;
        slot_counts.TryGetValue(category, out slot_count);
        return slot_count;
    }
}
