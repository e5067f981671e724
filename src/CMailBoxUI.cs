/*
 * Runs the mailbox popup with two tabs, friend mail and GM presents, each backed by its own
 * CMailListUI scroll list. Awake wires the close, tab and get-all buttons and the two lists.
 * refresh_by_type then shows one list, highlights its tab button and updates the mail count label.
 * show opens the popup on the GM tab.
 */
using System.Collections.Generic;
using UnityEngine;

using MarbleGameServer.Community;

public class CMailBoxUI : MonoBehaviour
{
    CMailListUI list_friend;
    CMailListUI list_gm_present;

    GameObject getall_button;

    CButtonBgChanger friend_bg;
    CButtonBgChanger gm_bg;

    UILabel mail_count_ui;

    static readonly int MAIL_COUNT_OF_PAGE = 1;


    void Awake()
    {
        // close button
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_close"), gameObject, "on_close");

        // friend list
        list_friend = CGameUtility.find_in(gameObject, "scroll_friend").AddComponent<CMailListUI>();
        // Both lists use the same naming scheme: a panel, a scroll area and a prefix for the slot
        // buttons, each with its own slot type.
        list_friend.initialize<CFriendMailSlotUI>("panel_user_list", "Panel_scroll_area_user_list", "button_user_");

        list_gm_present = CGameUtility.find_in(gameObject, "scroll_present").AddComponent<CMailListUI>();
        list_gm_present.initialize<CManagerMailSlot>("panel_present_list", "Panel_scroll_area_present_list", "button_present_");

        GameObject friend_button = CGameUtility.find_in(gameObject, "Button_friend");
        CGameUtility.add_button_event(friend_button, gameObject, "on_friend");
        friend_bg = friend_button.AddComponent<CButtonBgChanger>();
        friend_bg.initialize("ms_bt_yellow_new_m", "ms_bt_white_new_m");

        GameObject present_button = CGameUtility.find_in(gameObject, "Button_present");
        CGameUtility.add_button_event(present_button, gameObject, "on_present");
        gm_bg = present_button.AddComponent<CButtonBgChanger>();
        gm_bg.initialize("ms_bt_yellow_new_m", "ms_bt_white_new_m");

        getall_button = CGameUtility.find_in(gameObject, "Button_getall");
        CGameUtility.add_button_event(getall_button, gameObject, "on_getall");

        mail_count_ui = CGameUtility.find_in(gameObject, "num_mail").GetComponent<UILabel>();
    }

    void on_getall()
    {
        // send getall msg
        List<CUserMail> mails_all = CSingleton<CUserManager>.Instance.Owner.mailbox_manager.get_mails(MAIL_SENDER_TYPE.FRIEND, MAIL_TYPE.HEART);
        // The request is sent only when the owner has at least one heart mail from friends. With
        // none, the press does nothing.
        if (mails_all.Count > 0)
        {
            CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_contact_all_mail_req();
        }
    }

    void on_friend()
    {
        refresh_by_type(MAIL_SENDER_TYPE.FRIEND);
    }
    void on_present()
    {
        refresh_by_type(MAIL_SENDER_TYPE.GM);
    }
    public void refresh()
    {
        // Opening the popup always starts on the GM present tab, not the last tab used.
        refresh_by_type(MAIL_SENDER_TYPE.GM);
    }
    public void refresh_by_type(MAIL_SENDER_TYPE type)
    {
        // Each tab shows its own list and hides the other, swaps the highlighted tab, and toggles
        // the get-all button, which appears only on the friend tab. Any other sender type changes
        // nothing.
        switch (type)
        {
            case MAIL_SENDER_TYPE.FRIEND:
                {
                    NGUITools.SetActive(list_friend.gameObject, true);
                    NGUITools.SetActive(list_gm_present.gameObject, false);

                    list_friend.refresh(MAIL_SENDER_TYPE.FRIEND);
                    NGUITools.SetActive(getall_button, true);
                    
                    friend_bg.turn_on();
                    gm_bg.turn_off();

                    // The count shows current mails over the shared maximum. For example, 3 mails
                    // with a maximum of 50 reads "3/50".
                    mail_count_ui.text = string.Format("{0}/{1}", list_friend.get_mailcount(), CExtraDatas.mail_count_max);
                    break;
                }
            case MAIL_SENDER_TYPE.GM:
                {
                    NGUITools.SetActive(list_friend.gameObject, false);
                    NGUITools.SetActive(list_gm_present.gameObject, true);

                    list_gm_present.refresh(MAIL_SENDER_TYPE.GM);
                    NGUITools.SetActive(getall_button, false);

                    gm_bg.turn_on();
                    friend_bg.turn_off();

                    mail_count_ui.text = string.Format("{0}/{1}", list_gm_present.get_mailcount(), CExtraDatas.mail_count_max);
                    break;
                }
        }
    }

    void on_close()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_MAILBOX, false);
    }

    public void on_backbutton()
    {
        // The back button closes the popup the same way the close button does.
        on_close();
    }

    public static void show()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_MAILBOX, true);
        // refresh runs after set_visible, so the GM tab is filled each time the popup opens.
        CUIManager.get_uimanager().get_object(UISTATE.POPUP_MAILBOX).GetComponent<CMailBoxUI>().refresh();
    }
}
