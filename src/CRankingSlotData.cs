// One user's row in a ranking or a band: name, picture, rank, score, level and national flag.
public class CRankingSlotData
{
    /// <summary>
    /// Holds the user type as the server sent it: the owner, someone in the owner's circle, or
    /// someone outside it.
    /// </summary>
    public enum SLOT_USER_TYPE : byte
    {
        ME,
        IN_MY_CIRCLE,
        NOT_IN_MY_CIRCLE,
    }

    public string user_id { get; private set; }
    public string user_name { get; private set; }
    public string profile_image_url { get; private set; }
    public SLOT_USER_TYPE user_type { get; private set; }
    public string rank { get; private set; }
    public long score_int { get; private set; }
    public short level { get; private set; }
    public short national_flag_idx { get; private set; }

    /// <summary>
    /// Only the identity fields are set here. rank starts empty, and score, level and flag stay 0
    /// until they are read or updated.
    /// </summary>
    public CRankingSlotData(string user_id, string user_name, string profile_image_url, SLOT_USER_TYPE user_type)
    {
        this.user_id = user_id;
        this.user_name = user_name;
        this.profile_image_url = profile_image_url;
        this.user_type = user_type;
        this.rank = string.Empty;
    }

    // Reads: string user_id, string user_name, string profile_image_url, byte SLOT_USER_TYPE,
    // string rank, long score, short level, short national_flag_idx.
    public static CRankingSlotData pop_slotdata(CPacketParser parser)
    {
        // pop returns object, and each value is cast to the type the server sent. The pops must
        // stay in the order of the packet layout, or later fields are read out of step.
        string user_id = (string)parser.pop();
        string user_name = (string)parser.pop();
        string profile_image_url = (string)parser.pop();
        // The value is unboxed as a byte first and then converted to the enum.
        CRankingSlotData data = new CRankingSlotData(user_id, user_name, profile_image_url, (SLOT_USER_TYPE)(byte)parser.pop());
        // rank arrives as text and is kept as sent.
        data.rank = (string)parser.pop();
        data.score_int = (long)parser.pop();
        data.level = (short)parser.pop();
        data.national_flag_idx = (short)parser.pop();
        return data;
    }

    public void update_score(long score)
    {
        this.score_int = score;
    }

    public void update_level(short level)
    {
        this.level = level;
    }

    public void change_ranking(int rank)
    {
        // The number is stored as decimal text, so 7 becomes "7".
        this.rank = rank.ToString();
    }
}
