/*
 * Maps one character stat to the text code of its name, parsed from a row whose stat column must
 * name a CHARACTER_STAT member or value.
 */
using System;
using System.Collections.Generic;
using MarbleGameServer.Character;

namespace MarbleGameServer.ReferenceData
{
    // The text code of a stat's name.
    public class RefCharacterStat
    {
        public RefCharacterStat(Dictionary<string, string> param)
        {
            this.stat = (CHARACTER_STAT)Enum.Parse(typeof(CHARACTER_STAT), param["stat"]);
            this.code_str = param["code_str"];
        }

        public CHARACTER_STAT stat { get; private set; }
        public string code_str { get; private set; }
    }
}
