/*
 * Parses an active-skill row and, for a character and grade, picks the row that applies. A
 * character's rows share char_id and differ in level. find_skill takes the last row in ref_skills
 * whose level is at or below the grade, so each character's rows must be in rising level order for
 * that match to be the highest one.
 */
using System;
using System.Collections.Generic;
using MarbleGameServer.Character;

namespace MarbleGameServer.ReferenceData
{
    // A character's active skill; a row per character and the grade from which it applies (level).
    public class RefSkill
    {
        public RefSkill(Dictionary<string, string> param)
        {
            this.id = short.Parse(param["id"]);
            this.char_id = short.Parse(param["char_id"]);
            this.level = byte.Parse(param["level"]);
            this.type = (SKILL_TYPE)Enum.Parse(typeof(SKILL_TYPE), param["type"]);
            this.skill_name = param["skill_name"];
            this.desc = param["desc"];
            this.short_desc = param["short_desc"];
            this.speech = param["speech"];
            this.icon_resource = param["icon_resource"];
            this.cooltime = byte.Parse(param["cooltime"]);
        }

        public short id { get; private set; }
        public short char_id { get; private set; }
        public byte level { get; private set; }
        public SKILL_TYPE type { get; private set; }
        public string skill_name { get; private set; }
        public string desc { get; private set; }
        public string short_desc { get; private set; }
        public string speech { get; private set; }
        public string icon_resource { get; private set; }
        public byte cooltime { get; private set; } // turns

        // the row of the highest level that the grade has reached
        public static RefSkill find_skill(short char_id, byte grade)
        {
            // For example, with rows for char 7 at levels 1, 3 and 5 in that order, grade 4 gives
            // the level 3 row and grade 5 gives the level 5 row. Grade 0 gives null unless a level
            // 0 row exists.
            return CSingletonMonobehaviour<CGameReferences>.Instance.ref_skills.FindLast(obj => obj.char_id == char_id && obj.level <= grade);
        }

        public static RefSkill find_skill(CCharacter character)
        {
            // Passes the character's item id as char_id, so skill rows name characters by their
            // RefItem id.
            return find_skill(character.refitem.id, character.grade);
        }
    }
}
