using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // The character level a passive-skill slot opens at.
    public class RefPassiveSkillCondition
    {
        public RefPassiveSkillCondition(Dictionary<string, string> param)
        {
            this.slot_number = byte.Parse(param["slot_number"]);
            this.minimum_level = short.Parse(param["minimum_level"]);
        }

        public byte slot_number { get; private set; }
        public short minimum_level { get; private set; }

        // whether a character that reaches max_level can open the slot
        public bool is_able_to_open(short max_level)
        {
            return max_level >= minimum_level;
        }
    }
}
