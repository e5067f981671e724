using System.Collections.Generic;
using UnityEngine;

// Back in the main menu after a game: asks whether to post the game to one of the owner's bands (BAND_POSTING_ASK_UI),
// while the day's postings are not used up and no cool time runs. A band's Button_select posts (POST_TO_BAND_REQ).
public class CBandPostingUI : MonoBehaviour
{
    CScrollListCommon band_list;
    SOCIAL_MESSAGE_TYPE message_type;

    void Awake()
    {
        this.band_list = this.gameObject.AddComponent<CScrollListCommon>();
        this.band_list.initialize<CBandPostingSlotUI>("panel_band_list", "Panel_scroll_area_band_list", 1, "button_band_");
        CGameUtility.add_button_event(CGameUtility.find_in(this.gameObject, "Button_cancel"), this.gameObject, "on_close");
    }

    // MESSAGE_COUNT's answer for a game's posting
    public static void on_recv_message_count(SOCIAL_MESSAGE_TYPE message_type, short daily_remain_count, int remain_cooltime_sec)
    {
        CBattlePlayListener.goto_main();
        CSingleton<CUserManager>.Instance.Owner.update_posting_cooltime(remain_cooltime_sec);
        if (daily_remain_count <= 0 || remain_cooltime_sec > 0)
        {
            return;
        }

        CUIManager.get_uimanager().set_visible(UISTATE.BAND_POSTING_ASK_UI, true);
        CBandPostingUI ui = CUIManager.get_uimanager().get_object(UISTATE.BAND_POSTING_ASK_UI).GetComponent<CBandPostingUI>();
        ui.message_type = message_type;
        List<CBand> bands = CSingletonMonobehaviour<CBandManager>.Instance.bands;
        CSalesDeskMaker.make_common(ui.band_list.scrolllist, bands.Count, 1, (page, i) => page.add_item(bands[i]));
    }

    public void post(CBand band)
    {
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_post_to_band_req((short)this.message_type, band.band_key);
    }

    // pops nothing: the posting's cool time starts
    public static void on_post_to_band_ack(Dictionary<byte, object> data)
    {
        CSingleton<CUserManager>.Instance.Owner.update_posting_cooltime(1);
        CUIManager.get_uimanager().set_visible(UISTATE.BAND_POSTING_ASK_UI, false);
    }

    void on_close()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.BAND_POSTING_ASK_UI, false);
    }
}
