/*
 * Runs a charge shop popup for one ticket type. initialize picks the matching ticket references
 * and panel names, builds a paged scroll list of CChargeSlotItem slots with six per page, and
 * fills each page from the ticket list. refresh later rewrites the slots in order from the same
 * list. The menu buttons switch to the game money, heart or star charge screens, and the back
 * button hides all three charge popup states. The star shop also shows a first purchase event text
 * while the owner has no purchases.
 */
using UnityEngine;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;

public class CChargeStarUI : MonoBehaviour 
{
    private TICKET_TYPE tickettype;
    private List<RefTicket> ticket_info;
    private CScrollListCommon list_common;
    private GameObject first_purchase_event_text;

    private void Awake()
    {
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_close"), gameObject, "on_backbutton");
        // The D2 format pads to two digits, so i = 0 wires Button_01 to on_menu_01 and i = 2 wires
        // Button_03 to on_menu_03.
        for (int i = 0; i < 3; ++i)
        {
            GameObject menu_btn = CGameUtility.find_in(gameObject, string.Format("Button_{0:D2}", i + 1));
            CGameUtility.add_button_event(menu_btn, gameObject, string.Format("on_menu_{0:D2}", i + 1));
        }

        this.ticket_info = null;
        first_purchase_event_text = CGameUtility.find_in(gameObject, "event_01");
    }
    private void on_menu_01()
    {
        CUserCurrencyViewUI.show_charge_gamemoney();
    }
    private void on_menu_02()
    {
        CUserinfoBarUI.show_charge_heart();
    }
    private void on_menu_03()
    {
        CUserCurrencyViewUI.show_charge_star();
    }
    public void initialize(TICKET_TYPE tickettype)
    {
        this.tickettype = tickettype;

        // FindAll returns a new list of this type's tickets in reference order, and that order is
        // the order in which slots are filled.
        var found_tickets = CSingletonMonobehaviour<CGameReferences>.Instance.ref_ticket.FindAll(obj => obj.type == tickettype);
        ticket_info = found_tickets;

        string panel_item_name = string.Empty;
        string panel_scroll_name = string.Empty;
        // Each type has its own item and scroll panel names, and a type not listed leaves both
        // names empty.
        switch (this.tickettype)
        {
            case TICKET_TYPE.STAR:
                panel_item_name = "panel_item_star";
                panel_scroll_name = "Panel_scroll_area_star";
                break;
            case TICKET_TYPE.GAMEMONEY:
                panel_item_name = "panel_item_gamemoney";
                panel_scroll_name = "Panel_scroll_area_gamemoney";
                break;
            case TICKET_TYPE.HEART:
                panel_item_name = "panel_item_heart";
                panel_scroll_name = "Panel_scroll_area_heart";
                break;
        }

        list_common = gameObject.AddComponent<CScrollListCommon>();
        list_common.initialize<CChargeSlotItem>(panel_item_name, panel_scroll_name, 6, "Button_");

        // make_common is given the ticket count and six per page, and the callback adds the ticket
        // at each item index to the page it is handed.
        CSalesDeskMaker.make_common(list_common.scrolllist, ticket_info.Count, 6, (CScrollListPage page, int item_index) =>
        {
            page.add_generic_item<RefTicket>(ticket_info[item_index]);
        });
    }
    public void on_backbutton()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_STAR_CHARGE_01, false);
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_CHARGE_GAMEMONEY, false);
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_CHARGE_HEART, false);
    }
    public void refresh()
    {
        CJewelEquipUI.hide();

        // The list is hidden before the slots are refilled. A single index runs across all pages
        // in ActiveItemSlots order, so the n-th slot overall gets the n-th ticket.
        list_common.set_visible(false);
        int index = 0;
        list_common.scrolllist.ActiveItemSlots.ForEach(obj =>
        {
            CScrollListPage page = obj.GetComponent<CScrollListPage>();
            page.get_slots().ForEach(slot =>
            {
                slot.refresh_generic_slot<RefTicket>(ticket_info[index]);
                ++index;
            });
        });

        // Only the star shop touches the event text, which shows while purchased_count is zero or
        // less.
        if (tickettype == TICKET_TYPE.STAR)
        {
            if (CSingleton<CUserManager>.Instance.Owner.purchased_count <= 0)
            {
                first_purchase_event_text.SetActive(true);
            }
            else
            {
                first_purchase_event_text.SetActive(false);
            }
        }
    }
}
