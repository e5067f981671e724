using System;
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // How a player's game status is shown: the text over the player and the panel of the 3D status board.
    public class RefSystemMsg
    {
        public RefSystemMsg(Dictionary<string, string> param)
        {
            this.status = (GAME_STATUS)Enum.Parse(typeof(GAME_STATUS), param["status"]);
            this.status_text_code = param["status_text_code"];
            this.panel_resource = param["panel_resource"];
        }

        public GAME_STATUS status { get; private set; }
        public string status_text_code { get; private set; } // may be empty
        public string panel_resource { get; private set; }   // may be empty
    }
}
