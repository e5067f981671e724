/*
 * Holds one board block's kind, display resources and buy and toll prices, parsed from a row of
 * string fields, with both price lists read from comma-separated text. get_buycost and
 * get_tollcost pick one slot's base price and scale it by the price_rate of the room's battle
 * grade, so the final price is worked out per room rather than stored. line_index is not set by
 * the constructor and stays 0 until calc_line_index runs.
 */
using System;
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A block of a board. buycosts and tollcosts hold a value per building slot (4), before the grade's price_rate.
    public class RefBlock
    {
        public RefBlock(Dictionary<string, string> param)
        {
            this.number = short.Parse(param["number"]);
            this.type = (LOAD_TYPE)Enum.Parse(typeof(LOAD_TYPE), param["type"]);
            this.feature_type = (FEATURE)Enum.Parse(typeof(FEATURE), param["feature_type"]);
            this.block_name = param["block_name"];
            this.text = param["text"];
            this.resource = param["resource"];
            this.icon = param["icon"];
            this.info_sprite_name = param["info_sprite_name"];
            this.price_panel_popup = param["price_panel_popup"];
            this.price_panel_selected = param["price_panel_selected"];
            this.gui_zorder = float.Parse(param["gui_zorder"]);
            this.build_limit = byte.Parse(param["build_limit"]);
            this.buycosts = new List<long>();
            // Split(',') keeps empty pieces, so a trailing comma or an empty field makes
            // long.Parse throw.
            foreach (string cost in param["buycosts"].Split(','))
            {
                this.buycosts.Add(long.Parse(cost));
            }
            this.tollcosts = new List<long>();
            foreach (string cost in param["tollcosts"].Split(','))
            {
                this.tollcosts.Add(long.Parse(cost));
            }
        }

        public short number { get; private set; }
        public LOAD_TYPE type { get; private set; }
        public FEATURE feature_type { get; private set; }
        public byte line_index { get; private set; }
        public string block_name { get; private set; }
        public string text { get; private set; }
        public string resource { get; private set; }
        public string icon { get; private set; }
        public string info_sprite_name { get; private set; }
        public string price_panel_popup { get; private set; }
        public string price_panel_selected { get; private set; }
        public float gui_zorder { get; private set; }
        public byte build_limit { get; private set; }
        public List<long> buycosts { get; private set; }
        public List<long> tollcosts { get; private set; }

        // blocks are numbered from 0 at the start, block_count_of_line to a line
        public void calc_line_index(byte block_count_of_line)
        {
            this.line_index = (byte)(number / block_count_of_line);
        }

        public long get_buycost(short room_grade_id, byte index)
        {
            // room_grade_id is narrowed to a byte for the lookup, and the cast to long drops the
            // fraction: a base of 999 at price_rate 1.5 gives 1498.
            return (long)(buycosts[index] * RefBattleGrade.find_battlegrade_by_grade_id((byte)room_grade_id).price_rate);
        }

        public long get_tollcost(short room_grade_id, byte index)
        {
            // Same scaling as get_buycost, applied to the toll list.
            return (long)(tollcosts[index] * RefBattleGrade.find_battlegrade_by_grade_id((byte)room_grade_id).price_rate);
        }
    }
}
