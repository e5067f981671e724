/*
 * Drives the main menu page. Awake attaches the child widgets and routes each button by name to a
 * handler here, including the buttons of the tutorial entrance and the attendance book. enter_ui
 * redraws the page from the owner's data and asks for maintenance and event data, while
 * enter_first only claims the network listener and sends the version request. pop_account_data
 * stores the free charge and attendance values that on_free_charge and on_attendance later show.
 * Most handlers either send a request through COutsidePacketSender or fade into another page.
 */
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.ReferenceData;

// The main menu: the user's values, the active character, and the way into every outside screen.
public class CMainMenuUI : MonoBehaviour
{
    /// <summary>
    /// Created and initialized in Awake; enter_first and enter_ui both make it the network
    /// manager's listener, so packets that arrive while this menu is shown go to it.
    /// </summary>
    CMainMenuListener listener;
    CMainMenuActiveCharacterUI active_character_ui;
    CMainCardpackDiscountUI cardpack_discount_ui;
    CMyInfoUI my_info_ui;
    CMailCountUI mail_count_ui;
    /// <summary>
    /// Filled lazily by on_attendance, one slot per attendance benefit row, and reused on later
    /// openings; index i is the slot for day i + 1.
    /// </summary>
    List<CAttendanceSlotUI> attendance_slots = new List<CAttendanceSlotUI>();

    /// <summary>
    /// Set from outside through set_tutorial_clear_flag and read by enter_ui, so it must be set
    /// before enter_ui chooses between the tutorial entrance and the guide page.
    /// </summary>
    bool is_tutorial_cleared;
    /// <summary>
    /// These four come from pop_account_data and keep their values until the next call; before the
    /// first call they are zero and false.
    /// </summary>
    short free_charge_max;
    short free_charge_remain;
    byte attendance_days;
    bool is_attended_today;

    void Awake()
    {
        listener = new CMainMenuListener();
        listener.initialize();

        active_character_ui = CGameUtility.find_in(gameObject, "active_char").AddComponent<CMainMenuActiveCharacterUI>();
        cardpack_discount_ui = CGameUtility.find_in(gameObject, "event_cardpack").AddComponent<CMainCardpackDiscountUI>();
        my_info_ui = CGameUtility.find_in(gameObject, "my_info").AddComponent<CMyInfoUI>();
        GameObject mail_count = CGameUtility.find_in(gameObject, "mail_count");
        mail_count_ui = mail_count.AddComponent<CMailCountUI>();
        mail_count_ui.initialize(CGameUtility.find_in(mail_count, "num_mail").GetComponent<UILabel>(), CGameUtility.find_in(mail_count, "bg_mail"));

        string[,] buttons = {
            { "Button_start", "on_start" }, { "Button_shop", "on_shop" }, { "Button_char", "on_char" }, { "Button_dice", "on_dice" },
            { "Button_mail", "on_mail" }, { "Button_friend_battle", "on_friend_battle_mail" }, { "Button_rank", "on_rank" },
            { "Button_free_charge", "on_free_charge" }, { "Button_social_charge", "on_social_charge" },
            { "Button_attendance", "on_attendance" }, { "Button_charinfo", "on_charinfo" }, { "Button_point_market", "on_point_market" } };
        // GetLength(0) is the row count, twelve here; each row pairs a child object's name with
        // the handler on this object that its button calls.
        for (int i = 0; i < buttons.GetLength(0); ++i)
        {
            CGameUtility.add_button_event(CGameUtility.find_in(gameObject, buttons[i, 0]), gameObject, buttons[i, 1]);
        }

        // The tutorial entrance and the attendance book are separate UI objects held by the UI
        // manager, but their buttons are routed to handlers on this menu.
        GameObject tutorial = CUIManager.get_uimanager().get_object(UISTATE.TUTORIAL_ENTRANCE);
        CGameUtility.add_button_event(CGameUtility.find_in(tutorial, "Button_ok"), gameObject, "on_enter_tutorial");
        CGameUtility.add_button_event(CGameUtility.find_in(tutorial, "Button_cancel"), gameObject, "on_skip_tutorial");
        GameObject attendance_book = CUIManager.get_uimanager().get_object(UISTATE.POPUP_ATTENDANCE_BOOK);
        CGameUtility.add_button_event(CGameUtility.find_in(attendance_book, "Button_close"), gameObject, "on_close_attendance");

        setup_screens();
    }

    // the screens reached from here that are set up once: the shop's pack slots and purchase popups, the level-up popups
    void setup_screens()
    {
        CUIManager ui = CUIManager.get_uimanager();
        ui.get_object(UISTATE.SHOP_CHARACTER).GetComponent<CItemShopChar>().initialize_layout(ITEM_CATEGORY.CHARACTER);
        ui.get_object(UISTATE.JEWEL_GACHA_UI).GetComponent<CItemShopChar>().initialize_layout(ITEM_CATEGORY.JEWEL);
        ui.get_object(UISTATE.POPUP_INSHOP_CHAR_PURCHASE).GetComponent<CItemShopPurchaseConfirm>().initialize("inshop_char_purchase");
        ui.get_object(UISTATE.POPUP_INSHOP_DICE_PURCHASE).GetComponent<CItemShopPurchaseConfirm>().initialize("inshop_dice_purchase");
        ui.get_object(UISTATE.POPUP_INSHOP_EMOTICON_PURCHASE).GetComponent<CItemShopPurchaseConfirm>().initialize("inshop_emoticon_purchase");
        ui.get_object(UISTATE.LEVELUP_ACCOUNT).GetComponent<CLevelupPopupUI>().initialize(CLevelupPopupUI.LEVELUP_TYPE.ACCOUNT_LEVEL);
        ui.get_object(UISTATE.LEVELUP_VIP).GetComponent<CLevelupPopupUI>().initialize(CLevelupPopupUI.LEVELUP_TYPE.VIP_LEVEL);
        ui.get_object(UISTATE.LEVELUP_MAKING).GetComponent<CLevelupPopupUI>().initialize(CLevelupPopupUI.LEVELUP_TYPE.MAKING_LEVEL);
    }

    // after the game server's encryption: ask to enter it (the answer, ENTER_GAME_SERVER_ACK, comes to this menu's listener)
    public void enter_first()
    {
        CSingletonMonobehaviour<CNetworkManager>.Instance.change_listener(listener);
        CPacket msg = CPacket.create(PROTOCOL.TELL_PACKET_VERSION_REQ);
        // Pushed in this order: account id, certify key, client version; the receiver reads them
        // in the same order.
        msg.push(CSingleton<CUserManager>.Instance.Owner.account_id);
        msg.push(CLoginListener.certify_key);
        msg.push(CClientVersionUI.db_client_version);
        msg.send();
    }

    public void enter_ui()
    {
        // The listener is taken again on every entry, since other pages, such as the dice room,
        // switch the network manager to their own listener.
        CSingletonMonobehaviour<CNetworkManager>.Instance.change_listener(listener);
        CUserinfoBarUI.force_refresh();
        CUserinfoBarUI.update_title_text("UI_PAGE_TITLE_MAIN");
        CUser owner = CSingleton<CUserManager>.Instance.Owner;
        active_character_ui.refresh(owner.get_active_character());
        // The owner is shown through the same slot type as ranking lines, marked ME; its level is
        // looked up from account_exp with RefLevel.find_level.
        CRankingSlotData me = new CRankingSlotData(owner.account_id, owner.nickname, string.Empty, CRankingSlotData.SLOT_USER_TYPE.ME);
        me.update_level(RefLevel.find_level(owner.account_exp).level);
        my_info_ui.refresh(me);
        mail_count_ui.refresh_mailcount(owner.mailbox_manager.mail_count);
        cardpack_discount_ui.refresh_for_main();

        // The entrance popup is visible only while the tutorial is not cleared; the main guide
        // page is offered only once it is cleared, and show_if_first_entrance decides whether it
        // appears.
        CUIManager.get_uimanager().set_visible(UISTATE.TUTORIAL_ENTRANCE, !is_tutorial_cleared);
        if (is_tutorial_cleared)
        {
            CSingletonMonobehaviour<CTutorialGuidePageManager>.Instance.show_if_first_entrance(TUTORIAL_GUIDE_PAGE_KEY.TUTO_MAIN);
        }

        // Both requests are sent on every entry to the menu, not only the first.
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_server_maintenance_info_req();
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_period_event_data_req();
    }

    public static void check_server_maintenance()
    {
        // Only the value 1 counts as maintenance; any other flag value hides the maintenance
        // screen.
        bool is_maintenance = CSingletonMonobehaviour<CNetworkManager>.Instance.server_maintenance_flag == 1;
        CUIManager.get_uimanager().set_visible(UISTATE.SERVER_MAINTENANCE_UI, is_maintenance);
    }

    public void set_tutorial_clear_flag(bool is_cleared)
    {
        is_tutorial_cleared = is_cleared;
    }

    public void refresh_event_ui()
    {
        cardpack_discount_ui.refresh_for_main();
    }

    // the account's values: its money (CUser.update_user_money), short free charges a day, short free charges left today,
    // byte attendance days stamped, byte 1 if today's stamp is given, the social charges' waits (CSocialFreeChargeManager.pop)
    public void pop_account_data(CPacketParser parser)
    {
        // The parser reads values strictly in sequence, so this order must match the packet: the
        // money fields first, then the four values below, then the social charge data.
        CSingleton<CUserManager>.Instance.Owner.update_user_money(parser);
        free_charge_max = (short)parser.pop();
        free_charge_remain = (short)parser.pop();
        byte days = (byte)parser.pop();
        bool attended = (byte)parser.pop() == 1;
        CSingleton<CUserManager>.Instance.Owner.social_free_charge_manager.pop(parser);

        // The stamp plays only when today's stamp turns from not given to given while the book is
        // open; with days 5, the slot at index 4 (day 5) gets it. The fields are stored after this
        // check so that it compares against the old is_attended_today.
        if (attended && !is_attended_today && CUIManager.get_uimanager().get_object(UISTATE.POPUP_ATTENDANCE_BOOK).activeSelf)
        {
            attendance_slots[days - 1].attendance_now();
        }
        attendance_days = days;
        is_attended_today = attended;
    }

    void on_start()
    {
        // The page switch happens inside the fade callback, not at once: every UI is hidden first,
        // then the target page is shown and started; rank, social charge and point market follow
        // the same pattern.
        CUIManager.get_uimanager().begin_fade(() =>
        {
            CUIManager.get_uimanager().set_visible_all(false);
            CUIManager.get_uimanager().set_visible(UISTATE.POPUP_GAME_MODE_ENTRANCE, true);
            CUIManager.get_uimanager().get_object(UISTATE.POPUP_GAME_MODE_ENTRANCE).GetComponent<CGameModeEntranceUI>().show();
        });
    }

    void on_shop()
    {
        // The character category is stored first, and only then is the shop entry request sent.
        CItemShopUI.reserve_to_enter(ITEM_CATEGORY.CHARACTER);
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.enter_itemshop_req();
    }

    void on_char()
    {
        // on_char and on_dice send the same room request and differ only in the category passed.
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.move_to_myroom_req(ITEM_CATEGORY.CHARACTER);
    }

    void on_dice()
    {
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.move_to_myroom_req(ITEM_CATEGORY.DICE);
    }

    void on_mail()
    {
        // The mailbox and the friend battle mailbox differ only in the REQ_TYPE sent.
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_mail_list_req(REQ_TYPE.MAILBOX);
    }

    void on_friend_battle_mail()
    {
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_mail_list_req(REQ_TYPE.FRIEND_BATTLE_MAILBOX);
    }

    void on_rank()
    {
        CUIManager.get_uimanager().begin_fade(() =>
        {
            CUIManager.get_uimanager().set_visible_all(false);
            CUIManager.get_uimanager().set_visible(UISTATE.SOCIAL_RANK_PAGE, true);
            CUIManager.get_uimanager().get_object(UISTATE.SOCIAL_RANK_PAGE).GetComponent<CSocialRankUI>().enter_ui();
        });
    }

    void on_free_charge()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_MAIN_FREE_CHARGE, true);
        // Shows the values stored by the last pop_account_data; no request is sent.
        CUIManager.get_uimanager().get_object(UISTATE.POPUP_MAIN_FREE_CHARGE).GetComponent<CFreeChargeUI>().refresh(free_charge_max, free_charge_remain);
    }

    void on_social_charge()
    {
        CUIManager.get_uimanager().begin_fade(() =>
        {
            CUIManager.get_uimanager().set_visible_all(false);
            CUIManager.get_uimanager().set_visible(UISTATE.SOCIAL_FREE_CHARGE, true);
            CUIManager.get_uimanager().get_object(UISTATE.SOCIAL_FREE_CHARGE).GetComponent<CSocialFreeChargeUI>().refresh();
        });
    }

    void on_point_market()
    {
        CUIManager.get_uimanager().begin_fade(() =>
        {
            CUIManager.get_uimanager().set_visible_all(false);
            CUIManager.get_uimanager().set_visible(UISTATE.POINT_MARKET_PAGE, true);
            CUIManager.get_uimanager().get_object(UISTATE.POINT_MARKET_PAGE).GetComponent<CPointMarketUI>().show();
        });
    }

    void on_charinfo()
    {
        // The info object is refreshed here but not made visible.
        CUIManager.get_uimanager().get_object(UISTATE.MAIN_CHARACTER_DICE_INFO).GetComponent<CMainCharacterDiceInfoUI>().refresh();
    }

    // the attendance book: one slot a day; today's stamp is asked for when it is not given yet
    void on_attendance()
    {
        GameObject book = CUIManager.get_uimanager().get_object(UISTATE.POPUP_ATTENDANCE_BOOK);
        List<RefAttendanceBenefit> benefits = CSingletonMonobehaviour<CGameReferences>.Instance.ref_attendance_benefits;
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_ATTENDANCE_BOOK, true);
        // The number of days shown follows the reference benefit rows, not attendance_days.
        for (int i = 0; i < benefits.Count; ++i)
        {
            if (i == attendance_slots.Count)
            {
                // A slot is made only when the list is exactly one short, which happens in order
                // on the first opening; i = 0 gives "day_01" and i = 9 gives "day_10".
                attendance_slots.Add(CGameUtility.find_in(book, string.Format("day_{0:D2}", i + 1)).AddComponent<CAttendanceSlotUI>());
            }
            attendance_slots[i].refresh(benefits[i]);
            // Days before attendance_days are stamped: with 3 days, slots 0 to 2 show as checked
            // and every later slot as not yet.
            if (i < attendance_days)
            {
                attendance_slots[i].already_checked();
            }
            else
            {
                attendance_slots[i].not_yet();
            }
        }

        // No request is sent once today's stamp is given, so reopening the book on the same day
        // only redraws it.
        if (!is_attended_today)
        {
            CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_attendance_check_req();
        }
    }

    void on_close_attendance()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_ATTENDANCE_BOOK, false);
    }

    void on_enter_tutorial()
    {
        // Entering hides the entrance popup before the request; skipping sends its request and
        // leaves the popup as it is.
        CUIManager.get_uimanager().set_visible(UISTATE.TUTORIAL_ENTRANCE, false);
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.enter_tutorial_req();
    }

    void on_skip_tutorial()
    {
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_donot_enter_tutorial_req();
    }
}
