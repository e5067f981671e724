/*
 * Builds a shop pack slot from a row. Both draw indices are resolved through the character gacha
 * table in the game references singleton, which must be loaded before any layout row.
 */
using System;
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A pack slot in the shop: its free draw (0 for none), its paid draw and the text under it.
    public class RefShopLayout
    {
        public RefShopLayout(Dictionary<string, string> param)
        {
            Dictionary<short, RefCharacterGacha> gachas = CSingletonMonobehaviour<CGameReferences>.Instance.ref_character_gachas;
            this.category = (ITEM_CATEGORY)Enum.Parse(typeof(ITEM_CATEGORY), param["category"]);
            short free_gacha = short.Parse(param["free_gacha"]);
            // A free_gacha of 0 means no free draw and stores null. Any other index must be in the
            // table, or the lookup throws KeyNotFoundException.
            this.ref_free_gacha = free_gacha == 0 ? null : gachas[free_gacha];
            // The paid draw has no 0 case, so its index must always be present in the gacha table.
            this.ref_charged_gacha = gachas[short.Parse(param["charged_gacha"])];
            this.textcode = param["textcode"];
        }

        public ITEM_CATEGORY category { get; private set; }
        public RefCharacterGacha ref_free_gacha { get; private set; }
        public RefCharacterGacha ref_charged_gacha { get; private set; }
        public string textcode { get; private set; }
    }
}
