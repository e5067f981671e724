using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A dice level: the game money the level-up from it costs.
    public class RefDiceLevel
    {
        public RefDiceLevel(Dictionary<string, string> param)
        {
            this.level = short.Parse(param["level"]);
            this.cost = int.Parse(param["cost"]);
        }

        public short level { get; private set; }
        public int cost { get; private set; }

        // null at the highest level
        public static RefDiceLevel find_level(short level)
        {
            return CSingletonMonobehaviour<CGameReferences>.Instance.ref_dice_levels.Find(obj => obj.level == level);
        }
    }
}
