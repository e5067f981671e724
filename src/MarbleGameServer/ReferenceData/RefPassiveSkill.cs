/*
 * Reads a passive skill's index, title, text format and icon resource from a table row. Each field
 * is taken as given, except idx, which must parse as a short or the constructor throws.
 */
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A passive skill a character opens; text formats its point ({0}).
    public class RefPassiveSkill
    {
        /// <summary>
        /// A compile-time constant of 3, typed as byte.
        /// </summary>
        public const byte MAX_PASSIVESKILL_COUNT = 3;

        public RefPassiveSkill(Dictionary<string, string> param)
        {
            this.idx = short.Parse(param["idx"]);
            this.title = param["title"];
            this.text = param["text"];
            this.icon_resource = param["icon_resource"];
        }

        public short idx { get; private set; }
        public string title { get; private set; }
        public string text { get; private set; }
        public string icon_resource { get; private set; }
    }
}
