/*
 * Reads a dice skill's index, its price as a long and its resource name from a table row. A
 * missing key or an unparsable number throws in the constructor.
 */
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A dice skill bought in the battle's ready panel.
    public class RefDiceSkill
    {
        public RefDiceSkill(Dictionary<string, string> param)
        {
            this.idx = short.Parse(param["idx"]);
            this.price = long.Parse(param["price"]);
            this.resource = param["resource"];
        }

        public short idx { get; private set; }
        public long price { get; private set; }
        public string resource { get; private set; }
    }
}
