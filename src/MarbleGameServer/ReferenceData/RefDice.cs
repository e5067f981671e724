/*
 * Holds a dice model's group id and its model and material name prefixes, read from a table row.
 * refdice_effects starts empty and nothing in this class adds to it, so any effects are put in
 * after the row is built.
 */
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A dice model, by the group_id its dice items share.
    public class RefDice
    {
        public RefDice(Dictionary<string, string> param)
        {
            this.group_id = param["group_id"];
            this.model_prefix = param["model_prefix"];
            this.material_prefix = param["material_prefix"];
            this.refdice_effects = new Dictionary<string, List<RefDiceEffect>>();
        }

        public string group_id { get; private set; }
        public string model_prefix { get; private set; }
        public string material_prefix { get; private set; }
        public Dictionary<string, List<RefDiceEffect>> refdice_effects { get; private set; } // by roll motion name
    }
}
