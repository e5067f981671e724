using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A character level of a grade: the experience it starts at and the game money a level-up costs there.
    public class RefCharacterLevel
    {
        public RefCharacterLevel(Dictionary<string, string> param)
        {
            this.grade = byte.Parse(param["grade"]);
            this.level = short.Parse(param["level"]);
            this.exp = int.Parse(param["exp"]);
            this.cost = int.Parse(param["cost"]);
            this.stuff_exp = int.Parse(param["stuff_exp"]);
        }

        public byte grade { get; private set; }
        public short level { get; private set; }
        public int exp { get; private set; }
        public int cost { get; private set; }
        public int stuff_exp { get; private set; }   // what a card at this level gives as level-up material

        // rows are kept in level order per grade
        public static RefCharacterLevel find_level(byte grade, int exp)
        {
            return CSingletonMonobehaviour<CGameReferences>.Instance.ref_character_levels.FindLast(obj => obj.grade == grade && obj.exp <= exp);
        }

        // how far exp has gone from this level to the next, 0 to 1
        public float calc_current_exp_gage(int exp)
        {
            RefCharacterLevel next = CSingletonMonobehaviour<CGameReferences>.Instance.ref_character_levels.Find(obj => obj.grade == this.grade && obj.level == this.level + 1);
            if (next == null)
            {
                return 1.0f;
            }
            return (float)(exp - this.exp) / (next.exp - this.exp);
        }
    }
}
