/*
 * Parses a VIP level row and turns VIP points into a level and a benefit value. Benefit columns
 * are optional, and only codes whose enum name is a key of the row are stored. find_vip takes the
 * last row whose need_point is at or below the points. The static helpers read a benefit from that
 * row and apply it as a percentage cut to a cost.
 */
using System;
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A VIP level: the VIP points it starts at and its benefits, each an attribute named after its code.
    public class RefVipData
    {
        public enum VIP_BENEFIT_CODE : byte
        {
            NONE,
            BONUS_CHARGE_COIN,
            BONUS_CHARGE_HEART,
            DISCOUNT_ACTIONCARD,
            DISCOUNT_CHANNEL_COST,
            DISCOUNT_CHARACTER_LEVELUP_COST,
            DISCOUNT_DICE_UPGRADE_COST,
            DISCOUNT_JEWEL_RECIPE,
            DISCOUNT_NORMAL_CHARACTER_GACHA_COST,
            DISCOUNT_NORMAL_JEWEL_GACHA_COST,
            DISCOUNT_PREMIUM_CHARACTER_GACHA_COST,
            DISCOUNT_PREMIUN_JEWEL_GACHA_COST,
            DISCOUNT_SPECIAL_DICE_COST,
            INCREASE_CHARACTER_LEVELUP_EXP,
            PLUS_NORMAL_CHARACTER_LIMIT,
            PLUS_NORMAL_JEWEL_LIMIT,
        }

        public RefVipData(Dictionary<string, string> param)
        {
            this.level = short.Parse(param["level"]);
            this.need_point = long.Parse(param["need_point"]);
            this.options = new Dictionary<VIP_BENEFIT_CODE, short>();
            foreach (VIP_BENEFIT_CODE code in Enum.GetValues(typeof(VIP_BENEFIT_CODE)))
            {
                // The column must be named exactly as the VIP_BENEFIT_CODE member. A missing
                // column simply leaves that code out.
                if (param.ContainsKey(code.ToString()))
                {
                    // short.Parse throws on a benefit value that is not a number, and the whole
                    // row then fails to load.
                    this.options.Add(code, short.Parse(param[code.ToString()]));
                }
            }
        }

        public short level { get; private set; }
        public long need_point { get; private set; }
        public Dictionary<VIP_BENEFIT_CODE, short> options { get; private set; }

        // rows are kept in level order; level 0 starts at 0 points
        public static RefVipData find_vip(long vip_point)
        {
            // FindLast returns null when the points are below every row's need_point. For example,
            // negative points give null when level 0 starts at 0.
            return CSingletonMonobehaviour<CGameReferences>.Instance.ref_vip_datas.FindLast(obj => obj.need_point <= vip_point);
        }

        // the benefit's value at this VIP level (a percentage for the discounts), 0 when it has none
        public static short get_vip_option(long vip_point, VIP_BENEFIT_CODE code)
        {
            RefVipData vip = find_vip(vip_point);
            // vip is used directly, so this relies on find_vip finding a row for vip_point.
            if (!vip.options.ContainsKey(code))
            {
                return 0;
            }
            return vip.options[code];
        }

        public static long calc_vip_apply_cost(long vip_point, long cost, VIP_BENEFIT_CODE code)
        {
            // The math is done in long and truncates. Cost 1000 with a benefit of 15 gives 1000 *
            // 85 / 100 = 850, and cost 999 gives 84915 / 100 = 849. With no benefit the option is
            // 0, so the cost comes back unchanged.
            return cost * (100 - get_vip_option(vip_point, code)) / 100;
        }
    }
}
