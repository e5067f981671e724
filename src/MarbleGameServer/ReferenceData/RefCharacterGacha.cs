/*
 * Holds one shop pack's category, price, card counts and VIP benefit codes, parsed from a row of
 * string fields. calc_apply_cost passes the VIP points, the base cost and the discount code to
 * RefVipData.calc_vip_apply_cost. The fixed jewel id is resolved to a reference jewel when the row
 * is read, so ref_jewels must hold that id at that time.
 */
using System;
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A pack drawn in the shop: characters (category CHARACTER) or jewels (category JEWEL).
    public class RefCharacterGacha
    {
        public RefCharacterGacha(Dictionary<string, string> param)
        {
            this.idx = short.Parse(param["idx"]);
            this.category = (ITEM_CATEGORY)Enum.Parse(typeof(ITEM_CATEGORY), param["category"]);
            this.currency_type = (CURRENCY_TYPE)Enum.Parse(typeof(CURRENCY_TYPE), param["currency_type"]);
            this.cost = long.Parse(param["cost"]);
            this.resource = param["resource"];
            this.normal_card_count = byte.Parse(param["normal_card_count"]);
            this.special_card_count = byte.Parse(param["special_card_count"]);
            this.vipcode_discount = (RefVipData.VIP_BENEFIT_CODE)Enum.Parse(typeof(RefVipData.VIP_BENEFIT_CODE), param["vipcode_discount"]);
            // vipcode_limit_count is only stored here; nothing in this class uses it.
            this.vipcode_limit_count = (RefVipData.VIP_BENEFIT_CODE)Enum.Parse(typeof(RefVipData.VIP_BENEFIT_CODE), param["vipcode_limit_count"]);
            short fixed_jewel = short.Parse(param["fixed_jewel"]);
            // A fixed_jewel of 0 means none and skips the lookup; any other value is used as a key
            // of ref_jewels.
            this.fixed_ref_jewel = fixed_jewel == 0 ? null : CSingletonMonobehaviour<CGameReferences>.Instance.ref_jewels[fixed_jewel];
        }

        public short idx { get; private set; }
        public ITEM_CATEGORY category { get; private set; }
        public CURRENCY_TYPE currency_type { get; private set; }
        public long cost { get; private set; }
        public string resource { get; private set; }
        public byte normal_card_count { get; private set; }
        public byte special_card_count { get; private set; }
        public RefVipData.VIP_BENEFIT_CODE vipcode_discount { get; private set; }
        public RefVipData.VIP_BENEFIT_CODE vipcode_limit_count { get; private set; }
        public RefJewel fixed_ref_jewel { get; private set; } // the jewel every draw gives, or null

        public long calc_apply_cost(long vip_point)
        {
            return RefVipData.calc_vip_apply_cost(vip_point, cost, vipcode_discount);
        }
    }
}
