using System;
using MarbleGameServer.ReferenceData;

namespace MarbleGameServer.Item
{
    // One item of the user's inventory.
    public class CItem
    {
        public long ItemDBID { get; private set; }
        public RefItem Refitem { get; private set; }
        public int quantity { get; private set; }
        public TimeSpan remain_time { get; private set; }   // TimeSpan.MinValue: the item never expires

        public CItem(long item_idx, int quantity, short refitem_id, TimeSpan remain_time)
        {
            this.ItemDBID = item_idx;
            this.quantity = quantity;
            this.Refitem = CSingletonMonobehaviour<CGameReferences>.Instance.ref_items[refitem_id];
            this.remain_time = remain_time;
        }

        // Reads: long item_idx, int quantity, short refitem_id,
        // long remain time in TimeSpan ticks (TimeSpan.MinValue.Ticks: never expires).
        public static CItem pop_iteminfo(CPacketParser parser)
        {
            long item_idx = (long)parser.pop();
            int quantity = (int)parser.pop();
            short refitem_id = (short)parser.pop();
            long remain_ticks = (long)parser.pop();
            return new CItem(item_idx, quantity, refitem_id, new TimeSpan(remain_ticks));
        }

        public void overwrite_quantity(int quantity)
        {
            this.quantity = quantity;
        }
    }
}
