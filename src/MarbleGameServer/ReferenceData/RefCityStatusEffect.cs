using System;
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // The effects a city status shows: one fired when it starts, one docked on the city while it lasts (either may be empty).
    public class RefCityStatusEffect
    {
        public RefCityStatusEffect(Dictionary<string, string> param)
        {
            this.type = (STATUS_TYPE)Enum.Parse(typeof(STATUS_TYPE), param["type"]);
            this.effect_res = param["effect_res"];
            this.docking_res = param["docking_res"];
            this.animation_name = param["animation_name"];
        }

        public STATUS_TYPE type { get; private set; }
        public string effect_res { get; private set; }
        public string docking_res { get; private set; }
        public string animation_name { get; private set; }
    }
}
