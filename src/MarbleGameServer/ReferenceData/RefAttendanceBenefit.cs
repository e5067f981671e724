/*
 * Holds one attendance day's reward, parsed from a row of string fields; the constructor needs
 * every key present and throws if one is missing or will not parse.
 */
using System;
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
            // Enum.Parse takes the enum member's name or its numeric value as text.
            this.currency_type = (CURRENCY_TYPE)Enum.Parse(typeof(CURRENCY_TYPE), param["currency_type"]);
            this.quantity = long.Parse(param["quantity"]);
        }

        public byte day { get; private set; }
        public string title { get; private set; }
        public string text { get; private set; }
        public string icon { get; private set; }
        public CURRENCY_TYPE currency_type { get; private set; } // what the day gives, and how much
        public long quantity { get; private set; }
    }
}
