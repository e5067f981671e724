using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // An action card bought in the ready panel and used when the battle asks.
    public class RefActionCard
    {
        public RefActionCard(Dictionary<string, string> param)
        {
            this.id = short.Parse(param["id"]);
            this.card_name = param["card_name"];
            this.text = param["text"];
            this.resource_prefix = param["resource_prefix"];
        }

        public short id { get; private set; }
        public string card_name { get; private set; }
        public string text { get; private set; }
        public string resource_prefix { get; private set; }
    }
}
