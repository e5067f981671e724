using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A text of the game by its code; some are formats with {0}, {1}, ...
    public class RefTextData
    {
        public RefTextData(Dictionary<string, string> param)
        {
            this.code = param["code"];
            this.text_format = param["text"];
        }

        public string code { get; private set; }
        public string text_format { get; private set; }
    }
}
