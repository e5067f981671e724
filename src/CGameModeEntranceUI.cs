/*
 * Runs the game-mode entrance page: a scrolled list of battle channels, buttons leading to
 * character info, my room and the item shop, and a close path back to the main menu. Awake builds
 * the list once from the reference channels minus the tutorial one. show installs this page's
 * listener for network messages and refreshes every channel page each time the page appears.
 */
using System.Collections.Generic;
using UnityEngine;

public class CGameModeEntranceUI : MonoBehaviour
{
    CScrollListCommon list_common;
    GameObject event_01;
    public CGameModeSelectListener listener
    {
        get;
        private set;
    }
    void Awake()
    {
        listener = new CGameModeSelectListener();
        listener.initialize();
        list_common = gameObject.AddComponent<CScrollListCommon>();
        list_common.initialize_single_slot<CChannelSlotUI>("panel_item_mode_channel", "Panel_scroll_area_mode_channel");
        List<MarbleGameServer.ReferenceData.RefBattleChannel> refs = new List<MarbleGameServer.ReferenceData.RefBattleChannel>();
        refs.AddRange(CSingletonMonobehaviour<CGameReferences>.Instance.ref_battlechannels);
        // Find returns only the first tutorial channel, so at most one is dropped from the list.
        refs.Remove(refs.Find(obj => obj.is_tutorial_channel()));
        
        CSalesDeskMaker.make_common(list_common.scrolllist, refs.Count, 1, (CScrollListPage page, int item_index) => { });
        // Slot i shows channel i, so there must be no more active slots than entries in refs.
        for (int i = 0; i < list_common.scrolllist.ActiveItemSlots.Count; i++)
        {
            GameObject go = list_common.scrolllist.ActiveItemSlots[i];
            CScrollListPage page = go.GetComponent<CScrollListPage>();
            page.add_generic_item(refs[i]);
        }
        event_01 = CGameUtility.find_in(gameObject, "event_01");
    }


    void on_charinfo()
    {
        CUIManager.get_uimanager().get_object(UISTATE.MAIN_CHARACTER_DICE_INFO).GetComponent<CMainCharacterDiceInfoUI>().refresh();
    }

    void on_char()
    {
        CMyroomUI.reserve_to_enter(ITEM_CATEGORY.CHARACTER);
        on_button_myroom();
    }

    void on_dice()
    {
        CMyroomUI.reserve_to_enter(ITEM_CATEGORY.DICE);
        on_button_myroom();
    }

    /// <summary>
    /// Shared by on_char and on_dice, which reserve a category first; the ack of this request is
    /// handled by CMainMenuListener through the registered listener.
    /// </summary>
    void on_button_myroom()
    {
        CPacket packet = CPacket.create(PROTOCOL.ENTER_MYROOM_REQ);
        packet.send();
    }
    
    void on_shop()
    {
        CItemShopUI.reserve_to_enter(ITEM_CATEGORY.CHARACTER);
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.enter_itemshop_req();
    }

    void reset_channelbuttons()
    {
    }

    public void show()
    {
        CSingletonMonobehaviour<CTutorialGuidePageManager>.Instance.show_if_first_entrance(TUTORIAL_GUIDE_PAGE_KEY.TUTO_CHANNEL);
        // Installing the listener makes acks for this page, such as ENTER_MULTIPLAYMODE_ACK, reach
        // the handlers it registered.
        CSingletonMonobehaviour<CNetworkManager>.Instance.change_listener(listener);
        CUserinfoBarUI.force_refresh();
        list_common.set_visible(false);
        list_common.scrolllist.ActiveItemSlots.ForEach(obj => obj.GetComponent<CScrollListPage>().refresh());
        CUserinfoBarUI.update_title_text("UI_PAGE_TITLE_GAMESTART");
        hide_not_implemented_event_ui();
    }

    public void refresh_user_heart ()
    {
        
    }

    void on_close()
    {
        close();
    }

    public void close()
    {
        // The screen swap runs inside the fade callback: every UI is hidden, then the main menu is
        // shown and entered.
        CUIManager.get_uimanager().begin_fade(() =>
        {
                CUIManager.get_uimanager().set_visible_all(false);
                CUIManager.get_uimanager().set_visible(UISTATE.MAIN_MENU, true);
                CUIManager.get_uimanager().get_object(UISTATE.MAIN_MENU).GetComponent<CMainMenuUI>().enter_ui();
        });
    }

    public void on_backbutton()
    {
        close();
    }

    void hide_not_implemented_event_ui()
    {
        event_01.SetActive(false);
    }
}
