using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A star card's character skill option: the character whose skill it carries.
    public class RefCharSkillOp
    {
        public RefCharSkillOp(Dictionary<string, string> param)
        {
            this.idx = short.Parse(param["idx"]);
            this.ref_char_id = short.Parse(param["ref_char_id"]);
        }

        public short idx { get; private set; }
        public short ref_char_id { get; private set; }
    }
}
