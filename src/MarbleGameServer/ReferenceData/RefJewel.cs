/*
 * Parses a jewel row: its name and art, its refund price, and the main stat with its minimum
 * points. JEWEL_SIZE lists the sizes that RefJewelSlot reads. Its byte values start at 1, so a
 * default JEWEL_SIZE of 0 matches no named size.
 */
using System;
using System.Collections.Generic;
using MarbleGameServer.Character;

namespace MarbleGameServer.ReferenceData
{
    // A jewel: set into a dice for its main stat, or used as stuff of a recipe.
    public class RefJewel
    {
        public enum JEWEL_SIZE : byte
        {
            SMALL = 1,
            MEDIUM = 2,
            LARGE = 3,
        }

        public RefJewel(Dictionary<string, string> param)
        {
            this.idx = short.Parse(param["idx"]);
            this.name = param["name"];
            this.resource = param["resource"];
            this.bg_resource = param["bg_resource"];
            this.refund_price = long.Parse(param["refund_price"]);
            // The stat is read as a CHARACTER_STAT name, or as a number, through Enum.Parse.
            this.main_stat = (CHARACTER_STAT)Enum.Parse(typeof(CHARACTER_STAT), param["main_stat"]);
            this.main_point_min = short.Parse(param["main_point_min"]);
        }

        public short idx { get; private set; }
        public string name { get; private set; }
        public string resource { get; private set; }
        public string bg_resource { get; private set; }
        public long refund_price { get; private set; }
        public CHARACTER_STAT main_stat { get; private set; }
        public short main_point_min { get; private set; }
    }
}
