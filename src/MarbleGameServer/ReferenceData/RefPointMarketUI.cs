using System;
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // The atlas of the images of a category in the game-point market.
    public class RefPointMarketUI
    {
        public RefPointMarketUI(Dictionary<string, string> param)
        {
            this.category = (ITEM_CATEGORY)Enum.Parse(typeof(ITEM_CATEGORY), param["category"]);
            this.atlas_name = param["atlas_name"];
        }

        public ITEM_CATEGORY category { get; private set; }
        public string atlas_name { get; private set; }
    }
}
