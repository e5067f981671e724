using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // An item that is jewel stuff; idx is its RefItem id.
    public class RefStuff
    {
        public RefStuff(Dictionary<string, string> param)
        {
            this.idx = short.Parse(param["idx"]);
        }

        public short idx { get; private set; }
    }
}
