using System;
using System.Collections.Generic;
using MarbleGameServer.Item;
using MarbleGameServer.ReferenceData;

// The user's items (characters, dice, emoticons, star cards, stuffs), as the server sends them.
public class CInventory
{
    List<CItem> items;

    public CInventoryExtensionManager ext_manager { get; private set; }

    public CInventory()
    {
        items = new List<CItem>();
        ext_manager = new CInventoryExtensionManager();
    }

    // pops: long item dbid, int quantity, short refitem id, long remaining time in ticks
    public CItem add_one_item(CPacketParser parser)
    {
        long dbid = (long)parser.pop();
        int quantity = (int)parser.pop();
        short refitem_id = (short)parser.pop();
        long remain_ticks = (long)parser.pop();

        CItem item = new CItem(dbid, quantity, refitem_id, new TimeSpan(remain_ticks));
        add(item);
        return item;
    }

    public void add(CItem item)
    {
        items.Add(item);
    }

    public void remove(long item_dbid)
    {
        items.RemoveAll(obj => obj.ItemDBID == item_dbid);
    }

    public bool has_item(RefItem refitem)
    {
        return items.Exists(obj => obj.Refitem.id == refitem.id);
    }

    public CItem find_item_by_dbid(long item_dbid)
    {
        return items.Find(obj => obj.ItemDBID == item_dbid);
    }

    public List<CItem> find_item_by_category(ITEM_CATEGORY category)
    {
        return items.FindAll(obj => obj.Refitem.category == category);
    }
}
