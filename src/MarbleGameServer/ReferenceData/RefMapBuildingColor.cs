/*
 * Holds one building-color row, keyed by map code, building feature, battle style, player index
 * and alliance index, and finds the row that matches all five. The lookup scans
 * ref_map_building_colors in the game references singleton, so that table must be loaded before
 * find is called.
 */
using BATTLE_STYLE = MarbleGameServer.Enums.SELECTABLES.BATTLE_STYLE;
using System;
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // The material (cities) or texture (islands, resorts) of a player's buildings on a board.
    public class RefMapBuildingColor
    {
        public RefMapBuildingColor(Dictionary<string, string> param)
        {
            this.map_code = param["map_code"];
            this.building_type = (FEATURE)Enum.Parse(typeof(FEATURE), param["building_type"]);
            this.battle_style = (BATTLE_STYLE)Enum.Parse(typeof(BATTLE_STYLE), param["battle_style"]);
            this.player_index = byte.Parse(param["player_index"]);
            this.alliance_index = byte.Parse(param["alliance_index"]);
            this.resource = param["resource"];
        }

        public string map_code { get; private set; }
        public FEATURE building_type { get; private set; }
        public BATTLE_STYLE battle_style { get; private set; }
        public byte player_index { get; private set; }
        public byte alliance_index { get; private set; }
        public string resource { get; private set; }

        public static RefMapBuildingColor find(string map_code, FEATURE feature, BATTLE_STYLE battle_style, byte player_index, byte alliance_index)
        {
            // List.Find returns the first row in list order that matches all five keys, so a
            // duplicate row after it is never returned. It returns null when no row matches.
            // map_code is compared with ==, which is ordinal and case-sensitive.
            return CSingletonMonobehaviour<CGameReferences>.Instance.ref_map_building_colors.Find(obj =>
                obj.map_code == map_code && obj.building_type == feature && obj.battle_style == battle_style &&
                obj.player_index == player_index && obj.alliance_index == alliance_index);
        }
    }
}
