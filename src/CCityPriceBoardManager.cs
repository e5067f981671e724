using System.Collections.Generic;

// The price boards shown over the blocks, by block number.
public class CCityPriceBoardManager : CSingletonMonobehaviour<CCityPriceBoardManager>
{
    Dictionary<short, IPriceBoardSlot> slots = new Dictionary<short, IPriceBoardSlot>();

    public void add(short block_number, IPriceBoardSlot slot)
    {
        slot.set_blocknumber(block_number);
        slots[block_number] = slot;
    }
}
