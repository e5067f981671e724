/*
 * Reads one jewel-making level row: the level number, its text and its big badge resource name.
 * short.Parse throws on a level that is not a number or is out of range.
 */
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A jewel-making level and its badge.
    public class RefMakingLevel
    {
        public RefMakingLevel(Dictionary<string, string> param)
        {
            this.level = short.Parse(param["level"]);
            this.text = param["text"];
            this.resource_big = param["resource_big"];
        }

        public short level { get; private set; }
        public string text { get; private set; }
        public string resource_big { get; private set; }
    }
}
