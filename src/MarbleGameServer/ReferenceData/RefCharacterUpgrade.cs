/*
 * Holds the level cap of one grade; get_maxlevel reads it from the reference upgrade table keyed
 * by grade, and is_maxlevel compares a level against it.
 */
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // The highest level a character of a grade reaches before its class-up.
    public class RefCharacterUpgrade
    {
        public RefCharacterUpgrade(Dictionary<string, string> param)
        {
            this.grade = byte.Parse(param["grade"]);
            this.max_level = short.Parse(param["max_level"]);
        }

        public byte grade { get; private set; }
        public short max_level { get; private set; }

        public static short get_maxlevel(byte grade)
        {
            return CSingletonMonobehaviour<CGameReferences>.Instance.ref_character_upgrade[grade].max_level;
        }

        public static bool is_maxlevel(byte grade, short level)
        {
            // A level above the cap also counts as at the cap.
            return level >= get_maxlevel(grade);
        }
    }
}
