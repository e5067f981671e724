using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A gift a player buys with game money and gives to another during a battle.
    public class RefBattleGift
    {
        public RefBattleGift(Dictionary<string, string> param)
        {
            this.idx = short.Parse(param["idx"]);
            this.price = long.Parse(param["price"]);
            this.resource = param["resource"];
        }

        public short idx { get; private set; }
        public long price { get; private set; }
        public string resource { get; private set; }
    }
}
