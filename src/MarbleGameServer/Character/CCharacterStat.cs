using System.Collections.Generic;

namespace MarbleGameServer.Character
{
    // Points by stat; a stat that is not listed has no points.
    public class CCharacterStat
    {
        Dictionary<CHARACTER_STAT, short> points = new Dictionary<CHARACTER_STAT, short>();

        // Reads: byte count, then count x (byte CHARACTER_STAT, short point).
        public static CCharacterStat pop_stat(CPacketParser parser)
        {
            CCharacterStat stat = new CCharacterStat();
            byte count = (byte)parser.pop();
            for (byte i = 0; i < count; ++i)
            {
                CHARACTER_STAT type = (CHARACTER_STAT)(byte)parser.pop();
                stat.points[type] = (short)parser.pop();
            }
            return stat;
        }

        public short get_point(CHARACTER_STAT stat)
        {
            short point;
            this.points.TryGetValue(stat, out point);
            return point;
        }
    }
}
