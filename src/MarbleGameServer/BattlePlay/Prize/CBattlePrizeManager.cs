/*
 * Reads the list of battle prize slots from a packet and keeps it in slots; each call to
 * parse_prize_items replaces that list.
 */
using System.Collections.Generic;

namespace MarbleGameServer.BattlePlay.Prize
{
    // 배틀이 끝나고 열 수 있는 보상 상자들
    public class CBattlePrizeManager
    {
        public List<CBattlePrizeSlot> slots { get; private set; }

        public CBattlePrizeManager()
        {
            slots = new List<CBattlePrizeSlot>();
        }

        // byte n, n × CBattlePrizeSlot.generate
        public void parse_prize_items(CPacketParser parser)
        {
            // Clearing first means a later packet replaces the slots instead of adding to them.
            slots.Clear();
            byte count = (byte)parser.pop();
            for (byte i = 0; i < count; ++i)
            {
                slots.Add(CBattlePrizeSlot.generate(parser));
            }
        }
    }
}
