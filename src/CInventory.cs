/*
 * Holds the user's items in one list, plus the slot counts per category in ext_manager. Items
 * arrive from a packet (add_one_item) or directly (add); every lookup scans the whole list, and
 * remove drops all entries that share a DB id.
 */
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

    // pops: an item, as CItem.pop_iteminfo reads it
    public CItem add_one_item(CPacketParser parser)
    {
        CItem item = CItem.pop_iteminfo(parser);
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
        // Matches on the reference id, so any owned copy counts, whatever its DB id.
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
