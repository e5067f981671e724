using System;
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A mission of a board; data1 and data2 mean what mission_type says (VISIT: data1 names the blocks to visit).
    public class RefMission
    {
        // a mission value, read as text or as a number
        public class CMissionData
        {
            public CMissionData(string value)
            {
                this.data_str = value;
                short number;
                short.TryParse(value, out number);
                this.data_short = number;
            }

            public string data_str { get; private set; }
            public short data_short { get; private set; }
        }

        public RefMission(Dictionary<string, string> param)
        {
            this.idx = short.Parse(param["idx"]);
            this.mission_type = (MISSION_TYPE)Enum.Parse(typeof(MISSION_TYPE), param["mission_type"]);
            this.data1 = new CMissionData(param["data1"]);
            this.data2 = new CMissionData(param["data2"]);
            this.text_mission = param["text_mission"];
            this.mark_icon_resource = param["mark_icon_resource"];
            this.option_uistate = param["option_uistate"];
        }

        public short idx { get; private set; }
        public MISSION_TYPE mission_type { get; private set; }
        public CMissionData data1 { get; private set; }
        public CMissionData data2 { get; private set; }
        public string text_mission { get; private set; }
        public string mark_icon_resource { get; private set; }
        public string option_uistate { get; private set; } // a UISTATE name, or empty
    }
}
