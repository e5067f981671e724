using System;
using System.Collections.Generic;
using MarbleGameServer.BattlePlay.MiniGame;

namespace MarbleGameServer.ReferenceData
{
    // A prize rank of the lucky dice mini game; the game manager holds what it pays.
    public class RefDiceGamePrize
    {
        public RefDiceGamePrize(Dictionary<string, string> param)
        {
            this.prize_type = (CDiceGameManager.PRIZE_TYPE)Enum.Parse(typeof(CDiceGameManager.PRIZE_TYPE), param["prize_type"]);
            this.rate = float.Parse(param["rate"]);
        }

        public CDiceGameManager.PRIZE_TYPE prize_type { get; private set; }
        public float rate { get; private set; }     // the prize: the game's cost times this
    }
}
