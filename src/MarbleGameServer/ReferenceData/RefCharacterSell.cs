/*
 * Holds the refund price of one character at one grade; find does a linear search of the reference
 * rows for the first row matching both.
 */
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // The game money a character of a grade is sold for.
    public class RefCharacterSell
    {
        public RefCharacterSell(Dictionary<string, string> param)
        {
            this.char_id = short.Parse(param["char_id"]);
            this.grade = byte.Parse(param["grade"]);
            this.refund_price = long.Parse(param["refund_price"]);
        }

        public short char_id { get; private set; }
        public byte grade { get; private set; }
        public long refund_price { get; private set; }

        public static RefCharacterSell find(short char_id, byte grade)
        {
            // Returns null when no row has that character and grade pair.
            return CSingletonMonobehaviour<CGameReferences>.Instance.ref_character_sells.Find(obj => obj.char_id == char_id && obj.grade == grade);
        }
    }
}
