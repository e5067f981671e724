/*
 * Maps a dice jewel slot number to the size of jewel it takes. The size is read by name (SMALL,
 * MEDIUM, LARGE) or by number through Enum.Parse.
 */
using System;
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A jewel slot of a dice, by its number.
    public class RefJewelSlot
    {
        public RefJewelSlot(Dictionary<string, string> param)
        {
            this.slot_number = short.Parse(param["slot_number"]);
            this.size = (RefJewel.JEWEL_SIZE)Enum.Parse(typeof(RefJewel.JEWEL_SIZE), param["size"]);
        }

        public short slot_number { get; private set; }
        public RefJewel.JEWEL_SIZE size { get; private set; }
    }
}
