using System;
using System.Collections.Generic;

namespace MarbleGameServer
{
    // A visual effect by its id: its resource, its sound and how long it plays.
    public class RefEffect
    {
        public RefEffect(Dictionary<string, string> param)
        {
            this.id = param["id"];
            this.type = (EFFECT_TYPE)Enum.Parse(typeof(EFFECT_TYPE), param["type"]);
            this.resource = param["resource"];
            this.sound_id = param["sound_id"];
            this.duration = float.Parse(param["duration"]);
        }

        public string id { get; private set; }
        public EFFECT_TYPE type { get; private set; }
        public string resource { get; private set; }
        public string sound_id { get; private set; }
        public float duration { get; private set; }
    }
}
