using System.Collections.Generic;

// The social rankings, one page of each from the server, each with the owner's own row:
// 0 and 1 the weekly accumulated gain of friends and of the world, 2 and 3 the best gain of friends and of the world.
public class CRankingDataManager : CSingletonMonobehaviour<CRankingDataManager>
{
    public enum RANKING_STATE : byte
    {
        IDLE,
        LOADING,
    }

    static readonly int RANKING_COUNT = 4;

    public RANKING_STATE ranking_state { get; private set; }
    public CRankingSlotData[] rankings_me { get; private set; }

    List<CRankingSlotData>[] rankings;
    int[] current_pages;
    int[] max_pages;
    int waiting_count;
    bool is_loading_whole;

    void Awake()
    {
        this.rankings_me = new CRankingSlotData[RANKING_COUNT];
        this.rankings = new List<CRankingSlotData>[RANKING_COUNT];
        this.current_pages = new int[RANKING_COUNT];
        this.max_pages = new int[RANKING_COUNT];
    }

    public List<CRankingSlotData> get_current_page_rankings(byte rank_index)
    {
        return this.rankings[rank_index];
    }

    // The first page of a ranking: its friends list (rank_index) and its world list (rank_index + 1);
    // the page shows both when both have arrived.
    public void load_one_ranking(byte rank_index)
    {
        this.is_loading_whole = true;
        send_ranking_list_req(rank_index, 1);
        send_ranking_list_req((byte)(rank_index + 1), 1);
    }

    public void load_more_rankings(byte rank_index, RANKING_PAGE_DIRECTION direction)
    {
        int page = this.current_pages[rank_index] + (direction == RANKING_PAGE_DIRECTION.NEXT ? 1 : -1);
        if (page < 1 || page > this.max_pages[rank_index])
            return;

        this.is_loading_whole = false;
        send_ranking_list_req(rank_index, page);
    }

    void send_ranking_list_req(byte rank_index, int page)
    {
        ++this.waiting_count;
        this.ranking_state = RANKING_STATE.LOADING;

        CPacket msg = CPacket.create(PROTOCOL.RANKING_LIST_REQ);
        msg.push(rank_index);
        msg.push(page);
        msg.send();
    }

    // RANKING_LIST_ACK reads: byte rank_index, int page, int max_page, the owner's row, byte count, count x row
    // (rows as CRankingSlotData.pop_slotdata; 30 rows at most, for a packet holds 255 values).
    public void on_ranking_list_ack(Dictionary<byte, object> data)
    {
        CPacketParser parser = CPacketParser.create(data);
        byte rank_index = (byte)parser.pop();
        this.current_pages[rank_index] = (int)parser.pop();
        this.max_pages[rank_index] = (int)parser.pop();
        this.rankings_me[rank_index] = CRankingSlotData.pop_slotdata(parser);

        byte count = (byte)parser.pop();
        List<CRankingSlotData> rows = new List<CRankingSlotData>();
        for (byte i = 0; i < count; ++i)
        {
            rows.Add(CRankingSlotData.pop_slotdata(parser));
        }
        parser.destroy();

        this.rankings[rank_index] = rows;
        rows.ForEach(CSingletonMonobehaviour<CSocialManager>.Instance.add_unique_user);
        CSingletonMonobehaviour<CSocialManager>.Instance.add_unique_user(this.rankings_me[rank_index]);

        if (--this.waiting_count > 0)
            return;

        this.ranking_state = RANKING_STATE.IDLE;
        CSocialRankUI rank_ui = CUIManager.get_uimanager().get_object(UISTATE.SOCIAL_RANK_PAGE).GetComponent<CSocialRankUI>();
        if (this.is_loading_whole)
            rank_ui.refresh_on_finished_all();
        else
            rank_ui.refresh_on_finished(rank_index);
    }
}
