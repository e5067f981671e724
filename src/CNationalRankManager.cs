using System.Collections.Generic;

// The weekly national ranking: the countries by the game money their players gained this week, a page at a time,
// the rank of the owner's country and last week's winner.
public class CNationalRankManager
{
    public Dictionary<WEEK, List<CNationalGain>> weekly_gains { get; private set; }
    public short owner_country_rank_thisweek { get; private set; }
    public short lastweek_winner_flag_idx { get; private set; }

    int current_page;

    public CNationalRankManager()
    {
        this.weekly_gains = new Dictionary<WEEK, List<CNationalGain>>();
        // Only THISWEEK has a list; looking up any other WEEK key throws KeyNotFoundException.
        this.weekly_gains.Add(WEEK.THISWEEK, new List<CNationalGain>());
    }

    public bool is_owner_lastweek_winner
    {
        get { return this.lastweek_winner_flag_idx == CSingleton<CUserManager>.Instance.Owner.national_flag_idx; }
    }

    public void first_rank_list_req()
    {
        send_rank_list_req(1);
    }

    public void next_rank_list_req()
    {
        // No upper bound is checked here; the answer's page is the last one when the page asked
        // for is past it.
        send_rank_list_req(this.current_page + 1);
    }

    public void prev_rank_list_req()
    {
        // Page 1 is the first page; nothing is sent below it.
        if (this.current_page > 1)
            send_rank_list_req(this.current_page - 1);
    }

    void send_rank_list_req(int page)
    {
        CPacket msg = CPacket.create(PROTOCOL.NATIONAL_RANK_LIST_REQ);
        msg.push(page);
        msg.send();
    }

    // NATIONAL_RANK_LIST_ACK reads: int page (the last page when the one asked is past it), short owner_country_rank_thisweek,
    // short lastweek_winner_flag_idx, byte count, count x CNationalGain.pop_gain.
    public void on_national_rank_list_ack(Dictionary<byte, object> data)
    {
        CPacketParser parser = CPacketParser.create(data);
        // current_page comes from the answer, so next and prev step from the page actually
        // received.
        this.current_page = (int)parser.pop();
        this.owner_country_rank_thisweek = (short)parser.pop();
        this.lastweek_winner_flag_idx = (short)parser.pop();

        List<CNationalGain> gains = new List<CNationalGain>();
        byte count = (byte)parser.pop();
        // The count is a byte, so a page holds at most 255 lines.
        for (byte i = 0; i < count; ++i)
        {
            gains.Add(CNationalGain.pop_gain(parser));
        }
        parser.destroy();
        // The whole list is replaced, never appended to, so it holds one page only.
        this.weekly_gains[WEEK.THISWEEK] = gains;

        CUIManager.get_uimanager().get_object(UISTATE.SOCIAL_RANK_PAGE).GetComponent<CSocialRankUI>().on_recv_national_rank();
    }
}
