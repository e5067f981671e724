/*
 * Asks the player to confirm buying a star-card pack. Awake finds the price label and the cost
 * image and adds the info, color and icon components at runtime, so show must run after Awake.
 * show fills the view and keeps the item and currency for on_ok. on_ok sends the buy request and
 * closes at once, without waiting for a reply.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

// Confirms the purchase of a star-card pack.
public class CPopupStarcardPurchase : MonoBehaviour
{
    CItemDefaultSlotInfo default_info;
    UILabel price_ui;
    CCurrencyMoneyColorUI price_color;
    CCurrencyIconUI currency_icon;
    RefItem refitem;
    CURRENCY_TYPE currency_type;

    void Awake()
    {
        default_info = gameObject.AddComponent<CItemDefaultSlotInfo>();
        price_ui = CGameUtility.find_in(gameObject, "num_price").GetComponent<UILabel>();
        price_color = price_ui.gameObject.AddComponent<CCurrencyMoneyColorUI>();
        currency_icon = CGameUtility.find_in(gameObject, "img_cost").AddComponent<CCurrencyIconUI>();
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_ok"), gameObject, "on_ok");
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_cancel"), gameObject, "on_cancel");
    }

    public void show(RefItem refitem, long price, CURRENCY_TYPE currency_type)
    {
        this.refitem = refitem;
        this.currency_type = currency_type;
        // The item's own details, the comma-formatted price, its color and the currency icon are
        // all refreshed from the same currency type.
        default_info.refresh(refitem);
        price_ui.text = CGameUtility.convert_to_comma(price);
        price_color.refresh(currency_type);
        currency_icon.refresh(currency_type);
    }

    void on_ok()
    {
        // Only the item and the currency type go to the server; the price shown is not sent.
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_buyitem_req(refitem, currency_type);
        on_cancel();
    }

    void on_cancel()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_STARCARD_PURCHASE, false);
    }

    public void on_backbutton()
    {
        on_cancel();
    }
}
