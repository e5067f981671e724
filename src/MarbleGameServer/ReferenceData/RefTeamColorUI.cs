/*
 * Holds one team-color row for a UI kind, battle style and player and alliance slot, and finds a
 * row in the game references. There, rows are grouped by UI_TYPE in ref_teamcolor_ui.
 */
using BATTLE_STYLE = MarbleGameServer.Enums.SELECTABLES.BATTLE_STYLE;
using System;
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // The sprite or material of a player's color for a kind of UI.
    public class RefTeamColorUI
    {
        public RefTeamColorUI(Dictionary<string, string> param)
        {
            this.ui_type = (UI_TYPE)Enum.Parse(typeof(UI_TYPE), param["ui_type"]);
            this.battle_style = (BATTLE_STYLE)Enum.Parse(typeof(BATTLE_STYLE), param["battle_style"]);
            this.player_index = byte.Parse(param["player_index"]);
            this.alliance_index = byte.Parse(param["alliance_index"]);
            this.resource = param["resource"];
        }

        public UI_TYPE ui_type { get; private set; }
        public BATTLE_STYLE battle_style { get; private set; }
        public byte player_index { get; private set; }
        public byte alliance_index { get; private set; }
        public string resource { get; private set; }

        public static RefTeamColorUI find_teamcolor_ui(UI_TYPE ui_type, byte player_index, byte alliance_index)
        {
            // Indexing by ui_type throws KeyNotFoundException when that kind has no group. After
            // that, the first row with both indices is returned, or null. battle_style is not
            // matched, so if one UI kind has rows for several styles, the first in list order is
            // returned.
            return CSingletonMonobehaviour<CGameReferences>.Instance.ref_teamcolor_ui[ui_type].Find(obj => obj.player_index == player_index && obj.alliance_index == alliance_index);
        }
    }
}
