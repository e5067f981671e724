using System.Collections.Generic;
using MarbleGameServer.ReferenceData;

namespace MarbleGameServer.Dice
{
    // A stack of one kind of jewel, in the inventory or in a dice slot.
    public class CJewel
    {
        public long jewel_idx { get; private set; }
        public RefJewel refjewel { get; private set; }
        public short quantity { get; private set; }
        public List<short> ref_special_skill_idxes { get; private set; }   // 0: no special skill

        // Reads: long jewel_idx, short refjewel_idx, short quantity,
        // byte special skill count, then count x short ref_special_skill_idx.
        public static CJewel pop_jewelinfo(CPacketParser parser)
        {
            CJewel jewel = new CJewel();
            jewel.jewel_idx = (long)parser.pop();
            short refjewel_idx = (short)parser.pop();
            // The idx read from the packet is used as it stands to look up the reference jewel, so
            // every pop above and below must stay in the sender's order.
            jewel.refjewel = CSingletonMonobehaviour<CGameReferences>.Instance.ref_jewels[refjewel_idx];
            jewel.quantity = (short)parser.pop();

            // The count is one byte, so a jewel carries at most 255 special skills.
            byte skill_count = (byte)parser.pop();
            jewel.ref_special_skill_idxes = new List<short>(skill_count);
            for (byte i = 0; i < skill_count; ++i)
            {
                jewel.ref_special_skill_idxes.Add((short)parser.pop());
            }
            return jewel;
        }

        public void overwrite_quantity(short quantity)
        {
            this.quantity = quantity;
        }

        // How many jewels of this kind the user keeps in the inventory.
        public short get_inventory_quantity(CUser user)
        {
            // Looks up by the reference idx, not jewel_idx, so a jewel in a dice slot reports its
            // kind's inventory stack; with no stack the answer is 0.
            CJewel inven_jewel = user.jewel_inventory.get_item_by_refidx(this.refjewel.idx);
            if (inven_jewel == null)
            {
                return 0;
            }
            return inven_jewel.quantity;
        }
    }
}
