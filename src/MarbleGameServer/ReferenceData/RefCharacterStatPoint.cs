/*
 * Holds one character's base point for one stat and its growth per level; calc_statpoint finds
 * that row, turns grade and experience into a level through RefCharacterLevel.find_level, and
 * grows the base point linearly from level 1.
 */
using System;
using System.Collections.Generic;
using MarbleGameServer.Character;

namespace MarbleGameServer.ReferenceData
{
    // A character's stat: its point at level 1 and what each further level adds.
    public class RefCharacterStatPoint
    {
        public RefCharacterStatPoint(Dictionary<string, string> param)
        {
            this.char_id = short.Parse(param["char_id"]);
            this.stat = (CHARACTER_STAT)Enum.Parse(typeof(CHARACTER_STAT), param["stat"]);
            this.point = short.Parse(param["point"]);
            this.point_per_level = short.Parse(param["point_per_level"]);
        }

        public short char_id { get; private set; }
        public CHARACTER_STAT stat { get; private set; }
        public short point { get; private set; }
        public short point_per_level { get; private set; }

        // 0 for a stat the character does not have
        public static short calc_statpoint(short char_id, byte grade, int exp, CHARACTER_STAT stat)
        {
            RefCharacterStatPoint found = CSingletonMonobehaviour<CGameReferences>.Instance.ref_character_statpoints.Find(obj => obj.char_id == char_id && obj.stat == stat);
            if (found == null)
            {
                return 0;
            }
            // The grade and exp must match some level row; otherwise find_level returns null and
            // reading level throws.
            short level = RefCharacterLevel.find_level(grade, exp).level;
            // Example: point 10, 3 per level, level 5 gives 10 + 3 × 4 = 22.
            return (short)(found.point + found.point_per_level * (level - 1));
        }
    }
}
