using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A playable character; its id is the id of its RefItem.
    public class RefCharacter
    {
        public RefCharacter(Dictionary<string, string> param)
        {
            this.id = short.Parse(param["id"]);
            this.resource = param["resource"];
            this.skill = RefSkill.find_skill(this.id, 1);
        }

        public short id { get; private set; }
        public string resource { get; private set; }
        public RefSkill skill { get; private set; } // the active skill at the first grade
    }
}
