/*
 * Builds one prize slot from a packet: the mail type byte decides which of the following fields
 * are read and which reference data is looked up. Fields that the type does not use keep their
 * defaults (0 or null).
 */
using MarbleGameServer.ReferenceData;

namespace MarbleGameServer.BattlePlay.Prize
{
    // 배틀 보상 상자 하나의 내용 (메일로 받는 것과 같은 종류)
    public class CBattlePrizeSlot
    {
        public MAIL_TYPE mail_type { get; private set; }
        public long money { get; private set; }
        public RefItem refitem { get; private set; }
        public short item_quantity { get; private set; }
        public RefCharacterCoupon ref_character_coupon { get; private set; }

        // MAIL_TYPE(byte), 그리고
        //   CURRENCY: long money
        //   ITEM: short ref_item_id, short quantity
        //   CHARACTER_COUPON, JEWEL_COUPON: short ref_character_coupon_idx
        public static CBattlePrizeSlot generate(CPacketParser parser)
        {
            CBattlePrizeSlot slot = new CBattlePrizeSlot();
            slot.mail_type = (MAIL_TYPE)(byte)parser.pop();
            // A type not listed here reads nothing more, so its slot carries only mail_type.
            switch (slot.mail_type)
            {
                case MAIL_TYPE.CURRENCY:
                    slot.money = (long)parser.pop();
                    break;
                case MAIL_TYPE.ITEM:
                    // The item id is a key into the reference item table, and it is popped before
                    // the quantity, keeping the wire order.
                    slot.refitem = CSingletonMonobehaviour<CGameReferences>.Instance.ref_items[(short)parser.pop()];
                    slot.item_quantity = (short)parser.pop();
                    break;
                case MAIL_TYPE.CHARACTER_COUPON:
                case MAIL_TYPE.JEWEL_COUPON:
                    slot.ref_character_coupon = CSingletonMonobehaviour<CGameReferences>.Instance.ref_character_coupons[(short)parser.pop()];
                    break;
            }
            return slot;
        }
    }
}
