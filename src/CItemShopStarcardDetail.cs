/*
 * Fills the star-card detail panel from a RefItem and opens the purchase popup for that item.
 * Awake binds the widgets and the purchase button and adds a CItemShopPurchaseInfo. refresh is
 * called by the shop tab, by a tapped slot and by CItemShopUI.refresh_item_detail, and it stores
 * the item that on_purchase later passes on.
 */
using UnityEngine;

public class CItemShopStarcardDetail : MonoBehaviour
{
    UISprite item_img;
    MarbleGameServer.ReferenceData.RefItem refitem;
    UILabel detail_ui;
    UILabel item_name_ui;
    CCurrencyIconUI price_money_icon;
    CCurrencyIconUI remain_money_icon;
    UILabel remain_text;
    
    void Awake()
    {
        GameObject img = CGameUtility.find_in(gameObject, "img");
        item_img = CGameUtility.find_in(img, "img_starcard").GetComponent<UISprite>();

        item_name_ui = CGameUtility.find_in(gameObject, "starcard_name_img").GetComponent<UILabel>();

        UIButtonMessage send_msg = CGameUtility.find_in(gameObject, "Button_gamemoney_purchase").AddComponent<UIButtonMessage>();
        send_msg.target = this.gameObject;
        send_msg.functionName = "on_purchase";

        detail_ui = CGameUtility.find_in(gameObject, "skill_detail").GetComponent<UILabel>();

        // Added here so that refresh can fetch it with GetComponent on this same object.
        this.gameObject.AddComponent<CItemShopPurchaseInfo>();

        price_money_icon = CGameUtility.find_in(gameObject, "img_gamemoney01").AddComponent<CCurrencyIconUI>();
        remain_money_icon = CGameUtility.find_in(gameObject, "img_gamemoney02").AddComponent<CCurrencyIconUI>();

        remain_text = CGameUtility.find_in(gameObject, "Label02").GetComponent<UILabel>();
    }

    void on_purchase()
    {
        // Uses whatever item the last refresh stored, so refresh must have run before the button
        // is pressed.
        CItemPurchasePopupManager.open(ITEM_CATEGORY.CREDITCARD_PACK, refitem, refitem.available_currency_type);
    }

    public void refresh(MarbleGameServer.ReferenceData.RefItem refitem)
    {
        this.refitem = refitem;
        item_img.spriteName = this.refitem.resource;
        item_img.MakePixelPerfect();

        item_name_ui.text = this.refitem.item_name;

        detail_ui.text = this.refitem.item_detail;

        this.gameObject.GetComponent<CItemShopPurchaseInfo>().refresh_to_gamemoney(refitem);

        // Both currency icons are set from the same item, so the price and the remaining balance
        // show the same currency.
        price_money_icon.refresh(refitem);
        remain_money_icon.refresh(refitem);

        // Only game money and stars set a text; any other currency leaves the previous text in
        // place.
        switch (refitem.available_currency_type)
        {
            case CURRENCY_TYPE.GAME_MONEY:
                remain_text.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_PURCHASING_GAMEMONEY"].text_format;
                break;
            case CURRENCY_TYPE.STAR:
                remain_text.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_PURCHASING"].text_format;
                break;
        }
    }
}
