/*
 * Shows a confirmation popup for buying one shop item and, when confirmed, sends the purchase
 * request to the server. initialize must run first. It finds the popup's child widgets under
 * root_name, attaches the button handlers and adds the currency and discount helpers. enter_ui
 * then fills those widgets from a RefItem, a price and the chosen currency, and it remembers the
 * item and the currency for on_ok. on_ok sends the request and closes the popup through on_cancel,
 * which picks the popup state and the shop screen behind it from the item's category.
 */
using UnityEngine;

public class CItemShopPurchaseConfirm : MonoBehaviour
{
    UISprite item_img;
    UISprite itemname_img;
    MarbleGameServer.ReferenceData.RefItem refitem;
    UILabel price_ui;
    UILabel duration_ui;
    UILabel item_name_ui;
    UILabel title_ui;

    CCurrencyIconUI currency_icon;
    CCurrencyMoneyColorUI currency_money_color;

    /// <summary>
    /// Currency chosen by the caller of enter_ui; it is sent with the purchase request instead of
    /// being read from the item.
    /// </summary>
    CURRENCY_TYPE currency_type_to_buy;

    CItemDiscountUI discount_ui;

    public void initialize(string root_name)
    {
        GameObject itemshop_object = CGameUtility.find_in(gameObject, root_name);

        UIButtonMessage send_msg = null;
        // UIButtonMessage calls the named method on the target object by message, so the private
        // on_cancel and on_ok are still reached.
        send_msg = CGameUtility.find_in(itemshop_object, "Button_cancel").AddComponent<UIButtonMessage>();
        send_msg.target = this.gameObject;
        send_msg.functionName = "on_cancel";
        send_msg = CGameUtility.find_in(itemshop_object, "Button_ok").AddComponent<UIButtonMessage>();
        send_msg.target = this.gameObject;
        send_msg.functionName = "on_ok";

        GameObject img = CGameUtility.find_in(itemshop_object, "img");
        item_img = CGameUtility.find_in(img, "img_product").GetComponent<UISprite>();

        price_ui = CGameUtility.find_in(itemshop_object, "num_purchase_star").GetComponent<UILabel>();

        // The week and name labels are optional; when a layout lacks them their fields stay null
        // and enter_ui skips them.
        GameObject duration_object = CGameUtility.find_in(itemshop_object, "num_week");
        if (duration_object != null)
            duration_ui = duration_object.GetComponent<UILabel>();

        GameObject item_name_object = CGameUtility.find_in(itemshop_object, "name");
        if (item_name_object != null)
            item_name_ui = item_name_object.GetComponent<UILabel>();

        currency_icon = CGameUtility.find_in(itemshop_object, "img_star").AddComponent<CCurrencyIconUI>();
        currency_money_color = price_ui.gameObject.AddComponent<CCurrencyMoneyColorUI>();

        discount_ui = itemshop_object.AddComponent<CItemDiscountUI>();

        title_ui = CGameUtility.find_in(itemshop_object, "Label01").GetComponent<UILabel>();
    }

    void on_ok()
    {
        // The popup closes right after sending, without waiting for the server's answer.
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_buyitem_req(refitem, currency_type_to_buy);
        on_cancel();
    }

    public void on_backbutton()
    {
        on_cancel();
    }

    void on_cancel()
    {
        // Any category other than the three listed falls back to the character popup and the
        // character shop.
        UISTATE buy_state = UISTATE.POPUP_INSHOP_CHAR_PURCHASE;
        UISTATE cancel_state = UISTATE.SHOP_CHARACTER;
        switch (refitem.category)
        {
            case ITEM_CATEGORY.CHARACTER:
                buy_state = UISTATE.POPUP_INSHOP_CHAR_PURCHASE;
                cancel_state = UISTATE.SHOP_CHARACTER;
                break;
            case ITEM_CATEGORY.DICE:
                buy_state = UISTATE.POPUP_INSHOP_DICE_PURCHASE;
                cancel_state = UISTATE.SHOP_DICE;
                break;
            case ITEM_CATEGORY.EMOTICON:
                buy_state = UISTATE.POPUP_INSHOP_EMOTICON_PURCHASE;
                cancel_state = UISTATE.SHOP_EMOTICON;
                break;
        }
        CUIManager.get_uimanager().set_visible(buy_state, false);
        // After the popup is hidden, the colliders under the shop screen behind it are enabled so
        // that screen's buttons accept touches.
        CUIManager.enable_children_collider(CUIManager.get_uimanager().get_object(cancel_state), true);
    }

    public void enter_ui(MarbleGameServer.ReferenceData.RefItem refitem, long price, CURRENCY_TYPE currency_type)
    {
        currency_type_to_buy = currency_type;

        this.refitem = refitem;
        if (duration_ui != null)
            duration_ui.text = (refitem.duration != 0) ? CGameUtility.day_to_week(refitem.duration).ToString() : string.Empty;

        item_img.spriteName = refitem.resource;
        item_img.MakePixelPerfect();

        switch (this.refitem.category)
        {
            case ITEM_CATEGORY.EMOTICON:
                // For emoticons, the sprite set from resource above is replaced by one chosen from
                // the item id.
                CHelper.apply_emoticon_by_item_id(this.item_img, this.refitem.id);
                break;
        }

        if (item_name_ui != null)
            item_name_ui.text = this.refitem.item_name;

        price_ui.text = CGameUtility.convert_to_comma(price);

        currency_icon.refresh(currency_type);
        currency_money_color.refresh(currency_type);
        discount_ui.refresh(refitem);

        title_ui.text = string.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_WILL_YOU_BUY"].text_format);
    }
}
