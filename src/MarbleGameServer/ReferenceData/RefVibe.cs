using System;
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // Whom an event vibrates: everyone (all), its owner (me) or its victim (other); 1 for yes.
    public class RefVibe
    {
        public RefVibe(Dictionary<string, string> param)
        {
            this.code = (VIBE_CODES)Enum.Parse(typeof(VIBE_CODES), param["code"]);
            this.all = byte.Parse(param["all"]);
            this.me = byte.Parse(param["me"]);
            this.other = byte.Parse(param["other"]);
        }

        public VIBE_CODES code { get; private set; }
        public byte all { get; private set; }
        public byte me { get; private set; }
        public byte other { get; private set; }
    }
}
