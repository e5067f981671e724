/*
 * Builds the detail panel, hidden in Awake, and wires its purchase button to on_purchase. enter_ui
 * remembers the item, shows the panel and fills the image, name, text, comma-formatted price and
 * currency icon. on_purchase uses that remembered item, so enter_ui has to run before the button
 * can work.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

// The detail panel of the item chosen in a shop list, with its purchase button.
public class CItemShopCharDetail : MonoBehaviour
{
    GameObject detail_root;
    CItemDefaultSlotInfo default_info;
    UILabel detail_ui;
    UILabel price_ui;
    CCurrencyIconUI currency_icon;
    RefItem refitem;

    void Awake()
    {
        detail_root = CGameUtility.find_in(gameObject, "item_detail");
        default_info = detail_root.AddComponent<CItemDefaultSlotInfo>();
        detail_ui = CGameUtility.find_in(detail_root, "Label_detail").GetComponent<UILabel>();
        price_ui = CGameUtility.find_in(detail_root, "num_price").GetComponent<UILabel>();
        currency_icon = CGameUtility.find_in(detail_root, "img_cost").AddComponent<CCurrencyIconUI>();
        CGameUtility.add_button_event(CGameUtility.find_in(detail_root, "Button_purchase"), gameObject, "on_purchase");
        NGUITools.SetActive(detail_root, false);
    }

    public void enter_ui(RefItem refitem)
    {
        this.refitem = refitem;
        NGUITools.SetActive(detail_root, true);
        default_info.refresh(refitem);
        detail_ui.text = refitem.item_detail;
        price_ui.text = CGameUtility.convert_to_comma(refitem.available_price);
        currency_icon.refresh(refitem);
    }

    void on_purchase()
    {
        // an item owned once can't be bought again
        if (!refitem.available_purchase_duplication() && CItemShopUI.has_item(refitem))
        {
            return;
        }
        // Reached when the item allows a duplicate purchase or CItemShopUI.has_item reports it as
        // not owned; the popup gets the item's category and its price currency.
        CItemPurchasePopupManager.open(refitem.category, refitem, refitem.available_currency_type);
    }
}
