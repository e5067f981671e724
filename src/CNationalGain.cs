// One country's line in the weekly national ranking: its rank, its flag and the game money its players gained.
public class CNationalGain
{
    public short rank { get; private set; }
    public short national_flag_idx { get; private set; }
    public long gain { get; private set; }

    // Reads: short rank, short national_flag_idx, long gain.
    public static CNationalGain pop_gain(CPacketParser parser)
    {
        CNationalGain gain = new CNationalGain();
        // The fields are read in the packet's order; changing one read shifts everything after it
        // in the answer.
        gain.rank = (short)parser.pop();
        gain.national_flag_idx = (short)parser.pop();
        gain.gain = (long)parser.pop();
        return gain;
    }
}
