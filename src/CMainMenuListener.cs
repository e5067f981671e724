/*
 * Routes server replies to handlers: initialize registers one handler for each protocol, some
 * defined here and others on shop, mailbox, ranking and band classes, so it must run before those
 * replies arrive. The handlers that read data create a parser, pop fields in the fixed order the
 * server writes them and destroy the parser. They then update the owner or refresh whichever
 * screen is active. The game server entry reply builds the main menu state and is where the device
 * registers for push.
 */
using System.Collections.Generic;
using UnityEngine;

// The main menu's listener, and the outside-screen replies other listeners register too.
public class CMainMenuListener : CMsgListener
{
    public void initialize()
    {
        register_function(PROTOCOL.ENTER_GAME_SERVER_ACK, on_enter_game_server_ack);
        register_function(PROTOCOL.DONOT_ENTER_TUTORIAL_ACK, on_donot_enter_tutorial_ack);
        register_function(PROTOCOL.ENTER_ITEMSHOP_ACK, on_enter_itemshop_ack);
        register_function(PROTOCOL.ENTER_MYROOM_ACK, on_enter_myroom_ack);
        // Replies handled elsewhere are registered here too, as static methods of those classes.
        register_function(PROTOCOL.ENTER_MULTIPLAYMODE_ACK, CGameModeSelectListener.enter_multiplaymode_ack);
        register_function(PROTOCOL.CHARGE_TICKET_ACK, CUserinfoBarUI.on_charge_ticket_ack);
        register_function(PROTOCOL.VERIFY_RECIPT_ACK, CItemShopListener.on_verify_receipt_ack);
        register_function(PROTOCOL.ITEM_EXPIRED_ACK, on_item_expired_ack);
        register_function(PROTOCOL.UPDATE_ACCOUNT_DATA, on_update_account_data);
        register_function(PROTOCOL.OUTSIDE_SYSTEM_MESSAGE, on_recv_outside_system_message);
        register_function(PROTOCOL.SOCIAL_BEHAVIOUR_ACK, on_social_behaviour_ack);
        register_function(PROTOCOL.NOT_CONSUME_ITEMLIST_ACK, on_not_consume_itemlist_ack);
        register_function(PROTOCOL.PERIOD_EVENT_DATA_ACK, on_period_event_data_ack);
        register_function(PROTOCOL.MAIL_LIST_ACK, CMailboxManager.on_mail_list_ack);
        register_function(PROTOCOL.CONTACT_MAIL_ACK, CMailboxManager.on_contact_mail_ack);
        // These handlers bind to the singleton instance returned at registration time, so that
        // instance must exist when initialize runs.
        register_function(PROTOCOL.RANKING_LIST_ACK, CSingletonMonobehaviour<CRankingDataManager>.Instance.on_ranking_list_ack);
        register_function(PROTOCOL.NATIONAL_RANK_LIST_ACK, CSingleton<CNationalRankManager>.Instance.on_national_rank_list_ack);
        register_function(PROTOCOL.GET_FRIENDS_RANKING_POINT_ACK, CSingletonMonobehaviour<CBandManager>.Instance.on_friends_ranking_point_ack);
        register_function(PROTOCOL.POST_TO_BAND_ACK, CBandPostingUI.on_post_to_band_ack);
    }

    static CMainMenuUI get_main_menu()
    {
        return CUIManager.get_uimanager().get_object(UISTATE.MAIN_MENU).GetComponent<CMainMenuUI>();
    }

    // pops: the extra datas (CExtraDatas.pop), the account (CUser.pop_account_info), the account's values
    // (CMainMenuUI.pop_account_data), byte 1 if the tutorial is cleared
    void on_enter_game_server_ack(Dictionary<byte, object> data)
    {
        CPacketParser parser = CPacketParser.create(data);
        CExtraDatas.pop(parser);
        CSingleton<CUserManager>.Instance.Owner.pop_account_info(parser);
        CMainMenuUI main_menu = get_main_menu();
        main_menu.pop_account_data(parser);
        // Any byte other than 1, such as 0 or 2, reads as not cleared.
        main_menu.set_tutorial_clear_flag((byte)parser.pop() == 1);
        parser.destroy();

        // Every UI state is hidden first, so only the main menu shows, and enter_ui runs after
        // pop_account_data has read the new values.
        CUIManager.get_uimanager().set_visible_all(false);
        CUIManager.get_uimanager().set_visible(UISTATE.MAIN_MENU, true);
        main_menu.enter_ui();
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.heart_reset_time_req();
        CSingletonMonobehaviour<CBandManager>.Instance.load_bands();
        // the device registers for pushes once
        CDeviceManager device = CSingleton<CDeviceManager>.Instance;
        // The flag is set as soon as the request is sent, so later entries to the game server skip
        // this block.
        if (!device.is_device_id_saved())
        {
            CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_device_id(device.get_os_type(), device.get_registration_id_for_push(), device.get_locale());
            device.device_id_saved();
        }
    }

    // pops nothing: the tutorial is not offered again
    void on_donot_enter_tutorial_ack(Dictionary<byte, object> data)
    {
        // Sets the same flag that a cleared tutorial sets, so the menu treats a skipped tutorial
        // as done.
        get_main_menu().set_tutorial_clear_flag(true);
        CUIManager.get_uimanager().set_visible(UISTATE.TUTORIAL_ENTRANCE, false);
        CSingletonMonobehaviour<CTutorialGuidePageManager>.Instance.show_if_first_entrance(TUTORIAL_GUIDE_PAGE_KEY.TUTO_MAIN);
    }

    // pops nothing
    public static void on_enter_itemshop_ack(Dictionary<byte, object> data)
    {
        CItemShopUI.enter_ui();
    }

    // pops nothing
    public static void on_enter_myroom_ack(Dictionary<byte, object> data)
    {
        CMyroomUI.enter_reserved_page();
    }

    // pops: byte n, then n x long dbid of an expired item
    public static void on_item_expired_ack(Dictionary<byte, object> data)
    {
        CPacketParser parser = CPacketParser.create(data);
        byte count = (byte)parser.pop();
        // Each popped dbid removes every inventory entry with it, and an id not in the inventory
        // changes nothing; for example, n = 2 reads two longs.
        for (byte i = 0; i < count; ++i)
        {
            CSingleton<CUserManager>.Instance.Owner.Inventory.remove((long)parser.pop());
        }
        parser.destroy();
    }

    // the answer to ACCOUNT_DATA_REQ, FREE_CHARGE_REQ and ATTENDANCE_CHECK_REQ; pops as CMainMenuUI.pop_account_data
    public static void on_update_account_data(Dictionary<byte, object> data)
    {
        CPacketParser parser = CPacketParser.create(data);
        get_main_menu().pop_account_data(parser);
        parser.destroy();
        CUserinfoBarUI.force_refresh();
        // a social charge starts its cool time
        GameObject social_charge = CUIManager.get_uimanager().get_object(UISTATE.SOCIAL_FREE_CHARGE);
        // A hidden free charge panel is left as it is; only a panel showing on screen redraws
        // after the update.
        if (social_charge.activeSelf)
        {
            social_charge.GetComponent<CSocialFreeChargeUI>().refresh();
        }
    }

    // pops: byte SYSTEM_MESSAGE_TYPE; NOTIFY_FRIEND_BATTLE_RECEIVED: the invitation mail (mailbox_manager.add_from_msg)
    public static void on_recv_outside_system_message(Dictionary<byte, object> data)
    {
        CPacketParser parser = CPacketParser.create(data);
        SYSTEM_MESSAGE_TYPE type = (SYSTEM_MESSAGE_TYPE)(byte)parser.pop();
        // Any other message type pops nothing more and is ignored, and the parser is still
        // destroyed after the switch.
        switch (type)
        {
            case SYSTEM_MESSAGE_TYPE.NOTIFY_FRIEND_BATTLE_RECEIVED:
                // The invitation is added to the mailbox in every case, but the friend battle
                // mailbox opens only while the main menu is active; elsewhere the invitation waits
                // in the mailbox.
                CSingleton<CUserManager>.Instance.Owner.mailbox_manager.add_from_msg(parser);
                if (CUIManager.get_uimanager().get_object(UISTATE.MAIN_MENU).activeSelf)
                {
                    CFriendBattleMailBoxUI.show();
                }
                break;
        }
        parser.destroy();
    }

    // pops: byte SOCIAL_BEHAVIOUR_TYPE, then
    //   MESSAGE_COUNT: byte SOCIAL_MESSAGE_TYPE, short daily remain count, int remain cooltime seconds
    //   GIVE_HEART: string user id the heart went to
    //   REQUEST_FRIEND_BATTLE: int ERROR_CODE (on SUCCESS ENTER_MULTIPLAYMODE_ACK follows)
    //   the others: nothing more
    public static void on_social_behaviour_ack(Dictionary<byte, object> data)
    {
        CPacketParser parser = CPacketParser.create(data);
        SOCIAL_BEHAVIOUR_TYPE type = (SOCIAL_BEHAVIOUR_TYPE)(byte)parser.pop();
        // Each case pops its own fields in the listed order, and an unknown type reads nothing
        // further.
        switch (type)
        {
            case SOCIAL_BEHAVIOUR_TYPE.MESSAGE_COUNT:
                SOCIAL_MESSAGE_TYPE message_type = (SOCIAL_MESSAGE_TYPE)(byte)parser.pop();
                short daily_remain_count = (short)parser.pop();
                int remain_cooltime_sec = (int)parser.pop();
                // after a battle: back to the main menu, where the game may be posted to a band
                if (message_type == SOCIAL_MESSAGE_TYPE.POSTING_MULTIPLAY || message_type == SOCIAL_MESSAGE_TYPE.POSTING_FRIEND_BATTLE)
                {
                    CBandPostingUI.on_recv_message_count(message_type, daily_remain_count, remain_cooltime_sec);
                }
                else
                {
                    CItemShopChar.on_recv_message_count(message_type, daily_remain_count, remain_cooltime_sec);
                }
                break;
            case SOCIAL_BEHAVIOUR_TYPE.GIVE_HEART:
                string user_id = (string)parser.pop();
                // Records the user as given a heart; GetComponents returns every ranking list
                // attached to the social rank page, so each of them redraws that user's slot.
                CSingleton<CUserManager>.Instance.Owner.game_point_manager.add_given_user(user_id);
                foreach (CRankingListUI list in CUIManager.get_uimanager().get_object(UISTATE.SOCIAL_RANK_PAGE).GetComponents<CRankingListUI>())
                {
                    list.refresh_user_slot(user_id);
                }
                break;
            case SOCIAL_BEHAVIOUR_TYPE.REQUEST_FRIEND_BATTLE:
                ERROR_CODE result = (ERROR_CODE)(int)parser.pop();
                // Already playing gets the localized message, any other failure shows the error
                // enum's name as text, and SUCCESS shows nothing.
                if (result == ERROR_CODE.ERROR_FRIENDBATTLE_ALREADY_PLAYING)
                {
                    CMessageBoxOneButton.show_msgbox(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_VS_FRIEND_PLAING_GAME"].text_format);
                }
                else if (result != ERROR_CODE.SUCCESS)
                {
                    CMessageBoxOneButton.show_msgbox(result.ToString());
                }
                break;
        }
        parser.destroy();
    }

    // the purchases not consumed yet (CUser.pop_purchase_list): each is verified in turn
    public static void on_not_consume_itemlist_ack(Dictionary<byte, object> data)
    {
        CPacketParser parser = CPacketParser.create(data);
        CUser owner = CSingleton<CUserManager>.Instance.Owner;
        // The list is parsed and the loading icon hidden before any consume request; when nothing
        // remains, no request is sent.
        owner.pop_purchase_list(parser);
        parser.destroy();

        CUIManager.get_uimanager().set_visible_loading_icon(false);
        if (owner.has_remain_purchase_list())
        {
            owner.send_consume_req();
        }
    }

    // pops as CCardpackDiscountManager.pop
    public static void on_period_event_data_ack(Dictionary<byte, object> data)
    {
        CPacketParser parser = CPacketParser.create(data);
        // The discount data is read first, so the shop and main menu refreshes use it; the main
        // menu's event UI is redrawn only while the menu is active.
        CSingleton<CCardpackDiscountManager>.Instance.pop(parser);
        parser.destroy();

        CItemShopChar.refresh_event_data();
        if (CUIManager.get_uimanager().get_object(UISTATE.MAIN_MENU).activeSelf)
        {
            get_main_menu().refresh_event_ui();
        }
    }
}
