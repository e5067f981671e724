/*
 * Holds one battle-grade row of the reference data, parsed from a dictionary of attribute strings,
 * and finds a row by id in the loaded list. Each value is parsed by its type: a missing key throws
 * KeyNotFoundException, a bad number throws FormatException and a code that names no GRADE_CODE
 * throws ArgumentException.
 */
using System;
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A room of a channel: its board (map_code), players, entry money and prize boxes.
    public class RefBattleGrade
    {
        public const byte SINGLE_CHANNEL_ID = 100;

        public RefBattleGrade(Dictionary<string, string> param)
        {
            // byte.Parse throws OverflowException outside 0 to 255, so "256" or "-1" stops the
            // load.
            this.id = byte.Parse(param["id"]);
            // Enum.Parse here is case-sensitive and also accepts a number string such as "2".
            this.code = (GRADE_CODE)Enum.Parse(typeof(GRADE_CODE), param["code"]);
            this.channel_id = byte.Parse(param["channel_id"]);
            this.map_code = param["map_code"];
            this.map_textcode = param["map_textcode"];
            this.player_count = byte.Parse(param["player_count"]);
            this.need_gamemoney = long.Parse(param["need_gamemonoey"]);
            // float.Parse uses the current culture, so "1.5" gives 1.5 only where the decimal
            // separator is a dot.
            this.price_rate = float.Parse(param["price_rate"]);
            this.prizebox_cost = int.Parse(param["prizebox_cost"]);
            this.resource_map = param["resource_map"];
            this.reward_box_closed_resource = param["reward_box_closed_resource"];
            this.reward_box_opened_resource = param["reward_box_opened_resource"];
        }

        public byte id { get; private set; }
        public GRADE_CODE code { get; private set; }
        public byte channel_id { get; private set; }
        public string map_code { get; private set; }
        public string map_textcode { get; private set; }
        public byte player_count { get; private set; }
        public long need_gamemoney { get; private set; }
        public float price_rate { get; private set; } // the board's prices times this
        public int prizebox_cost { get; private set; }
        public string resource_map { get; private set; }
        public string reward_box_closed_resource { get; private set; }
        public string reward_box_opened_resource { get; private set; }

        public static RefBattleGrade find_battlegrade_by_grade_id(byte id)
        {
            // Linear scan that returns the first row with this id, or null when no row has it.
            return CSingletonMonobehaviour<CGameReferences>.Instance.ref_battlegrade.Find(obj => obj.id == id);
        }
    }
}
