using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // An account level: the experience it starts at and what reaching it gives.
    public class RefLevel
    {
        public RefLevel(Dictionary<string, string> param)
        {
            this.level = short.Parse(param["level"]);
            this.exp = int.Parse(param["exp"]);
            this.reward_star = int.Parse(param["reward_star"]);
            this.reward_gamemoney = long.Parse(param["reward_gamemoney"]);
            this.reward_inventory = short.Parse(param["reward_inventory"]);
            this.reward_ranking_point = float.Parse(param["reward_ranking_point"]);
        }

        public short level { get; private set; }
        public int exp { get; private set; }

        // given on reaching the level
        public int reward_star { get; private set; }
        public long reward_gamemoney { get; private set; }
        public short reward_inventory { get; private set; }   // more inventory slots
        public float reward_ranking_point { get; private set; } // percent more ranking points

        // rows are kept in level order
        public static RefLevel find_level(int exp)
        {
            return CSingletonMonobehaviour<CGameReferences>.Instance.ref_levels.FindLast(obj => obj.exp <= exp);
        }

        // how far exp has gone from this level to the next, 0 to 1
        public float calc_current_exp_gage(int exp)
        {
            RefLevel next = CSingletonMonobehaviour<CGameReferences>.Instance.ref_levels.Find(obj => obj.level == this.level + 1);
            if (next == null)
            {
                return 1.0f;
            }
            return (float)(exp - this.exp) / (next.exp - this.exp);
        }
    }
}
