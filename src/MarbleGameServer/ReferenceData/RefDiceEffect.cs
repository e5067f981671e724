using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // An effect a dice fires at a moment of one of its roll motions.
    public class RefDiceEffect
    {
        public RefDiceEffect(Dictionary<string, string> param)
        {
            this.group_id = param["group_id"];
            this.ani_name = param["ani_name"];
            this.fire_time_sec = float.Parse(param["fire_time_sec"]);
            this.effect_id = param["effect_id"];
        }

        public string group_id { get; private set; }
        public string ani_name { get; private set; }
        public float fire_time_sec { get; private set; }
        public string effect_id { get; private set; }
    }
}
