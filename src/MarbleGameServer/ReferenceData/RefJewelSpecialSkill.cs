using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A special skill a jewel may carry, shown when it fires in battle.
    public class RefJewelSpecialSkill
    {
        public RefJewelSpecialSkill(Dictionary<string, string> param)
        {
            this.idx = short.Parse(param["idx"]);
            this.name = param["name"];
            this.resource_title = param["resource_title"];
        }

        public short idx { get; private set; }
        public string name { get; private set; }
        public string resource_title { get; private set; }
    }
}
