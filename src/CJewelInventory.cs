/*
 * Keeps the jewel stacks in a plain list. Lookups by jewel idx or by reference jewel idx return
 * the first match or null. remove deletes every entry with that idx and reports whether any went,
 * and add appends without merging.
 */
using System.Collections.Generic;
using MarbleGameServer.Dice;

// The jewels the user keeps outside the dice: one entry a jewel idx, each with its quantity.
public class CJewelInventory
{
    public List<CJewel> jewels { get; private set; }

    public CJewelInventory()
    {
        jewels = new List<CJewel>();
    }

    public void clear()
    {
        jewels.Clear();
    }

    public void add(CJewel jewel)
    {
        jewels.Add(jewel);
    }

    public bool remove(long jewel_idx)
    {
        return jewels.RemoveAll(obj => obj.jewel_idx == jewel_idx) > 0;
    }

    public CJewel get_item(long jewel_idx)
    {
        return jewels.Find(obj => obj.jewel_idx == jewel_idx);
    }

    public CJewel get_item_by_refidx(short refjewel_idx)
    {
        return jewels.Find(obj => obj.refjewel.idx == refjewel_idx);
    }

    public bool has_item(short refjewel_idx)
    {
        return get_item_by_refidx(refjewel_idx) != null;
    }
}
