using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A dice skill bought in the battle's ready panel.
    public class RefDiceSkill
    {
        public RefDiceSkill(Dictionary<string, string> param)
        {
            this.idx = short.Parse(param["idx"]);
        }

        public short idx { get; private set; }
    }
}
