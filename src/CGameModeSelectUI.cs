/*
 * Shows the battle grades of one channel in a scroll list. The static show hides every other UI,
 * makes this popup visible and calls enter_ui, which hands the network manager this screen's
 * listener, stores the channel and rebuilds the list. Awake must run first, because it creates the
 * listener and the scroll list that enter_ui and refresh use. The back button fades out to the
 * mode entrance popup.
 */
using BATTLE_STYLE = MarbleGameServer.Enums.SELECTABLES.BATTLE_STYLE;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class CGameModeSelectUI : MonoBehaviour {

    private CGameModeSelectListener listener = null;

    private MarbleGameServer.ReferenceData.RefBattleChannel refchannel = null;

    private CScrollListCommon list_common = null;

    private GameObject event_01;



    public CGameModeSelectUI()
    {
    }

    // MonoBehaviour's Function ...
    private void Awake()
    {
        // The listener is created and initialized once here, and is handed to the network manager
        // again each time enter_ui runs.
        listener = new CGameModeSelectListener();
        listener.initialize();

        list_common = gameObject.AddComponent<CScrollListCommon>();
        // Each page of the scroll list holds a single CGameModeCashUI slot, and refresh fills
        // these pages.
        list_common.initialize_single_slot<CGameModeCashUI>("panel_item_mode_grade", "Panel_scroll_area_mode_grade");

        event_01 = CGameUtility.find_in(gameObject, "event_01");
    }
	
    // Function ...
    public void enter_ui( MarbleGameServer.ReferenceData.RefBattleChannel refchannel )
    {
        CSingletonMonobehaviour<CTutorialGuidePageManager>.Instance.show_if_first_entrance(TUTORIAL_GUIDE_PAGE_KEY.TUTO_MODE);

        CSingletonMonobehaviour<CNetworkManager>.Instance.change_listener(listener);
        CUserinfoBarUI.force_refresh();

        // The channel is stored before refresh because refresh filters the grades by its
        // channel_idx.
        this.refchannel = refchannel;

        list_common.set_visible(false);
        refresh();

        CUserinfoBarUI.update_title_text(CHelper.get_channel_textcode(refchannel.channel_idx));
    }

    private void refresh()
    {
        // Only grades whose channel_id matches the current channel are kept, in the order the
        // reference list holds them.
        List<MarbleGameServer.ReferenceData.RefBattleGrade> list =
            CSingletonMonobehaviour<CGameReferences>.Instance.ref_battlegrade.FindAll(p => p.channel_id == refchannel.channel_idx);

        // Builds list.Count items at one per page. The per-item callback does nothing, so the
        // grade data is attached by the loop below.
        CSalesDeskMaker.make_common(
                                    list_common.scrolllist,
                                    list.Count,
                                    1,
                                    (page,
                                     item_index) =>
                                    {}
                                   );

        // Active slot i receives grade i, so the order of the slots follows the order of the list.
        for (int i = 0; i < list_common.scrolllist.ActiveItemSlots.Count; ++i)
        {
            UnityEngine.Debug.Log(gameObject.name + ", " + list[i].channel_id + ", " + list[i].code);
            GameObject item_obj = list_common.scrolllist.ActiveItemSlots[i];
            CScrollListPage page = item_obj.GetComponent<CScrollListPage>();
            page.add_generic_item<MarbleGameServer.ReferenceData.RefBattleGrade>(list[i]);
        }

        hide_not_implemented_event_ui();
    }

    private BATTLE_STYLE get_checked_battlestyle()
    {
        return BATTLE_STYLE.INDIVIDUAL;
    }

    private void on_backbutton()
    {
        // The screen switch runs inside the fade callback.
        CUIManager.get_uimanager().begin_fade(() =>
        {
            CSingleton<ADBrixManager>.Instance.first_time_experience(ADBrixManager.PARAMETER_NAME.GamePlay);
            CUIManager.get_uimanager().set_visible_all(false);
            CUIManager.get_uimanager().set_visible(UISTATE.POPUP_GAME_MODE_ENTRANCE, true);
            CUIManager.get_uimanager().get_object(UISTATE.POPUP_GAME_MODE_ENTRANCE).GetComponent<CGameModeEntranceUI>().show();
        });
    }

    private void on_shop()
    {
    }

    public void restore_mode_buttons()
    {
        // Only slots whose button is OPENED are reset: their default view is shown and their
        // team-select button is hidden. All other slots are left as they are.
        list_common.scrolllist.ActiveItemSlots.ForEach(
            obj =>
            {
                CScrollListPage page = obj.GetComponent<CScrollListPage>();
                List<CScrollItemSlot> slots =
                    page.get_slots().FindAll(
                        slot => slot.GetComponent<CGameModeCashUI>().button_state == CGameModeCashUI.BUTTON_STATE.OPENED);
                // The foreach casts each found slot to CGameModeCashUI, so every slot must be of
                // that type.
                foreach (CGameModeCashUI s in slots)
                {
                    s.set_visible_default(true);
                    s.teamselect_button.set_visible(false);
                }
            });
    }

    public static void show( MarbleGameServer.ReferenceData.RefBattleChannel refchannel )
    {
        CUIManager.get_uimanager().set_visible_all(false);
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_GAME_MODE_SELECT, true);
        // enter_ui runs only after the popup has been made visible.
        CUIManager.get_uimanager().get_object(UISTATE.POPUP_GAME_MODE_SELECT).GetComponent<CGameModeSelectUI>().enter_ui(refchannel);
    }

    private void hide_not_implemented_event_ui()
    {
        // event_01 is hidden again on every refresh.
        event_01.SetActive(false);
    }
}
