/*
 * Drives the national ranking panel under the world_ranking child. Awake caches its widgets,
 * builds a scroll list and hooks the left and right buttons, which only ask CNationalRankManager
 * for the previous or next ranking page. refresh shows the panel and fills the owner country's
 * flag, rank and crown, the owner's revenue score and last week's winning country at once. It
 * fills the list rows a short delay later from the manager's this-week data. hide only deactivates
 * the root, and refresh activates it again.
 */
using UnityEngine;

public class CNationalRankUI : MonoBehaviour
{
    GameObject root;

    CScrollListCommon list_common;

    UISprite owner_country_flag;
    UILabel owner_country_grade;
    GameObject owner_country_crown;
    UISprite lastweek_country_flag;
    UILabel lastweek_country_name;
    GameObject lastweek_country_crown;
    UILabel user_money_gain;

    static readonly int ITEM_COUNT = 1;

    void Awake()
    {
        // Every widget below is looked up by child name under root, so these names must stay in
        // step with the scene hierarchy.
        root = CGameUtility.find_in(this.gameObject, "world_ranking");

        list_common = root.AddComponent<CScrollListCommon>();
        // ITEM_COUNT is passed here and again to make_national_ranking in refresh, so both use the
        // same value.
        list_common.initialize<CNationalRankSlotUI>("panel_nation_list", "Panel_scroll_area_nation_list", ITEM_COUNT, "button_nation_");

        GameObject b_country_rank = CGameUtility.find_in(root, "b_country_rank");
        owner_country_flag = CGameUtility.find_in(b_country_rank, "user_flag").GetComponent<UISprite>();
        owner_country_grade = CGameUtility.find_in(b_country_rank, "Label_rank_num").GetComponent<UILabel>();
        owner_country_crown = CGameUtility.find_in(b_country_rank, "user_crown");

        GameObject b_winner = CGameUtility.find_in(root, "b_winner");
        lastweek_country_flag = CGameUtility.find_in(b_winner, "user_flag").GetComponent<UISprite>();
        lastweek_country_name = CGameUtility.find_in(b_winner, "Label_last_nation").GetComponent<UILabel>();
        lastweek_country_crown = CGameUtility.find_in(b_winner, "user_crown");

        GameObject b_money_gain = CGameUtility.find_in(root, "b_money_gain");
        user_money_gain = CGameUtility.find_in(b_money_gain, "Label_gain_num").GetComponent<UILabel>();

        // UIButtonMessage calls its target by the functionName string, so on_right and on_left
        // must keep these exact names or the buttons stop reaching them.
        UIButtonMessage button_next = CGameUtility.find_in(root, "button_reset_right").AddComponent<UIButtonMessage>();
        button_next.target = this.gameObject;
        button_next.functionName = "on_right";

        UIButtonMessage button_prev = CGameUtility.find_in(root, "button_reset_left").AddComponent<UIButtonMessage>();
        button_prev.target = this.gameObject;
        button_prev.functionName = "on_left";
    }

    /// <summary>
    /// Only sends the request to the manager; nothing in this class redraws the list here.
    /// </summary>
    void on_right()
    {
        CSingleton<CNationalRankManager>.Instance.next_rank_list_req();
    }

    void on_left()
    {
        CSingleton<CNationalRankManager>.Instance.prev_rank_list_req();
    }

    public void hide()
    {
        NGUITools.SetActive(this.root, false);
    }

    public void refresh(bool flag)
    {
        NGUITools.SetActive(this.root, true);

        // The list is hidden first and shown again inside the delayed callback, just before its
        // rows are rebuilt and its position reset.
        this.list_common.set_visible(false);

        StartCoroutine(CHelper.waiting_and(0.1f, () =>
        {
            this.list_common.set_visible(true);

            // weekly_gains is read when the callback runs, 0.1 seconds after refresh, not at the
            // moment refresh was called.
            var rankings = CSingleton<CNationalRankManager>.Instance.weekly_gains[WEEK.THISWEEK];
            CSalesDeskMaker.make_national_ranking(rankings, this.list_common.scrolllist, ITEM_COUNT);

            // Runs after the rows are made, so the reset applies to the new content.
            this.list_common.reset_position();
        }));

        // The revenue comes from the owner's own ranking entry at index NATION_TOTAL_REVENUE and
        // is set right away, unlike the delayed list rows.
        this.user_money_gain.text = CSingletonMonobehaviour<CRankingDataManager>.Instance.rankings_me[(int)RANKING_ID.NATION_TOTAL_REVENUE].score_int.ToString();

        var owner_country_ref = RefNationalFlag.find(CSingleton<CUserManager>.Instance.Owner.national_flag_idx);
        if (owner_country_ref != null)
        {
            this.owner_country_flag.spriteName = owner_country_ref.resource;
            this.owner_country_flag.MakePixelPerfect();

            short rank = CSingleton<CNationalRankManager>.Instance.owner_country_rank_thisweek;

            // A rank of zero or below hides the number; rank 3, for example, shows the label with
            // the text 3.
            if (rank <= 0)
            {
                NGUITools.SetActive(this.owner_country_grade.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(this.owner_country_grade.gameObject, true);
                this.owner_country_grade.text = rank.ToString();
            }

            NGUITools.SetActive(this.owner_country_flag.gameObject, true);

            // The crown beside the owner's flag appears only when the manager marks the owner's
            // country as last week's winner.
            if (CSingleton<CNationalRankManager>.Instance.is_owner_lastweek_winner)
                NGUITools.SetActive(this.owner_country_crown, true);
            else
                NGUITools.SetActive(this.owner_country_crown, false);
        }
        else
        {
            // Without a matching flag entry for the owner, the flag, rank and crown are all
            // hidden.
            NGUITools.SetActive(this.owner_country_grade.gameObject, false);
            NGUITools.SetActive(this.owner_country_flag.gameObject, false);
            NGUITools.SetActive(this.owner_country_crown, false);
        }

        var lastweek_country_ref = RefNationalFlag.find( CSingleton<CNationalRankManager>.Instance.lastweek_winner_flag_idx);
        if( lastweek_country_ref != null )
        {
            this.lastweek_country_flag.spriteName = lastweek_country_ref.resource;
            this.lastweek_country_flag.MakePixelPerfect();

            // The winner's name is looked up in the text table by the flag entry's text_code.
            this.lastweek_country_name.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[lastweek_country_ref.text_code].text_format;

            NGUITools.SetActive(this.lastweek_country_crown, true);
            NGUITools.SetActive(this.lastweek_country_name.gameObject, true);
            NGUITools.SetActive(this.lastweek_country_flag.gameObject, true);
            NGUITools.SetActive(this.lastweek_country_crown, true);
        }
        else
        {
            // If no flag entry matches the winner index, the whole winner block is hidden.
            NGUITools.SetActive(this.lastweek_country_name.gameObject, false);
            NGUITools.SetActive(this.lastweek_country_flag.gameObject, false);
            NGUITools.SetActive(this.lastweek_country_crown, false);
        }
    }
}
