/*
 * Holds one chance card's id, name, description and sound, parsed from a row of string fields; the
 * id must fit a short.
 */
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A chance (spell) card of a board.
    public class RefChanceCard
    {
        public RefChanceCard(Dictionary<string, string> param)
        {
            // short.Parse throws on text outside -32768 to 32767.
            this.id = short.Parse(param["id"]);
            this.card_name = param["card_name"];
            this.desc = param["desc"];
            this.sound_id = param["sound_id"];
        }

        public short id { get; private set; }
        public string card_name { get; private set; }
        public string desc { get; private set; }
        public string sound_id { get; private set; } // empty for none
    }
}
