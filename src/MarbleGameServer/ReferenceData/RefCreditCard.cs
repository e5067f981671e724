/*
 * Holds one star card's index and the resource names of its background frame and grade image,
 * parsed from a row of string fields.
 */
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A star card: its frame and grade images.
    public class RefCreditCard
    {
        public RefCreditCard(Dictionary<string, string> param)
        {
            this.idx = short.Parse(param["idx"]);
            this.resource_bg = param["resource_bg"];
            this.resource_grade = param["resource_grade"];
        }

        public short idx { get; private set; }
        public string resource_bg { get; private set; }
        public string resource_grade { get; private set; }
    }
}
