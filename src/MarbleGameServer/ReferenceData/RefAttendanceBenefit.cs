using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // What a day of daily attendance gives.
    public class RefAttendanceBenefit
    {
        public RefAttendanceBenefit(Dictionary<string, string> param)
        {
            this.day = byte.Parse(param["day"]);
            this.title = param["title"];
            this.text = param["text"];
            this.icon = param["icon"];
        }

        public byte day { get; private set; }
        public string title { get; private set; }
        public string text { get; private set; }
        public string icon { get; private set; }
    }
}
