/*
 * Holds one battle channel's entry cost and slot images, parsed from a row of string fields. The
 * game money cost is meant to be read through get_need_gamemoney_apply_vip, which hands the VIP
 * points, the base cost and the channel-discount benefit code to RefVipData.calc_vip_apply_cost.
 */
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A channel of the game-start screen: what entering costs (hearts and game money) and how its slot looks.
    public class RefBattleChannel
    {
        public RefBattleChannel(Dictionary<string, string> param)
        {
            this.channel_idx = byte.Parse(param["channel_idx"]);
            this.title_textcode = param["title_textcode"];
            // The heart cost is a byte, so the text must be 0 to 255 or byte.Parse throws.
            this.ticket = byte.Parse(param["ticket"]);
            this.need_gamemoney = long.Parse(param["need_gamemoney"]);
            this.resource_bg = param["resource_bg"];
            this.resource_circle = param["resource_circle"];
            this.resource_2 = param["resource_2"];
            this.resource_round = param["resource_round"];
            this.mode_bg = param["mode_bg"];
        }

        public byte channel_idx { get; private set; }
        public string title_textcode { get; private set; }
        public byte ticket { get; private set; } // hearts
        public long need_gamemoney { get; private set; }
        public string resource_bg { get; private set; }
        public string resource_circle { get; private set; }
        public string resource_2 { get; private set; }
        public string resource_round { get; private set; }
        public string mode_bg { get; private set; }

        public long get_need_gamemoney_apply_vip(long vip_point)
        {
            return RefVipData.calc_vip_apply_cost(vip_point, need_gamemoney, RefVipData.VIP_BENEFIT_CODE.DISCOUNT_CHANNEL_COST);
        }

        // channel 0 holds the tutorial's grade; it is not listed
        public bool is_tutorial_channel()
        {
            // Only index 0 is the tutorial channel; nothing else is checked.
            return channel_idx == 0;
        }
    }
}
