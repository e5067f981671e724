/*
 * One slot in the star-card list. Awake binds the card image, the price label, the currency icon
 * and the discount badge. refresh shows an item's image and its available price in the item's
 * currency. on_purchase does not buy anything; it hands the stored item to the star-card tab's
 * detail panel.
 */
using UnityEngine;

public class CItemShopStarcardSlot : CScrollItemSlot
{
    UILabel price_ui;

    GameObject already_bought_img;
    GameObject already_bought_text;

    CItemDefaultSlotInfo default_slot;

    UISprite item_img;

    CCurrencyIconUI currency_icon;

    CItemDiscountUI discount_ui;

    public delegate void FuncTouch(MarbleGameServer.ReferenceData.RefItem refitem);
    public FuncTouch callback_on_touch
    {get;set;}

    void Awake()
    {
        GameObject img = CGameUtility.find_in(gameObject, "img");
        item_img = CGameUtility.find_in(img, "img_starcard").GetComponent<UISprite>();
        add_button_event();
        price_ui = CGameUtility.find_in(this.gameObject, "gamemoney_num_01").GetComponent<UILabel>();
        price_ui.gameObject.AddComponent<CCurrencyMoneyColorUI>();
        currency_icon = CGameUtility.find_in(gameObject, "img_gamemoney").AddComponent<CCurrencyIconUI>();
        discount_ui = this.gameObject.AddComponent<CItemDiscountUI>();
    }

    public override void initialize()
    {
        
    }

    public override void refresh(MarbleGameServer.ReferenceData.RefItem refitem)
    {
        // The item is stored through the base class so that on_purchase can read refitem later.
        memory_refitem(refitem);

        item_img.spriteName = refitem.resource;
        item_img.MakePixelPerfect();
        price_ui.text = CGameUtility.convert_to_comma(refitem.available_price);
        // The color helper was attached in Awake; it is fetched again here rather than kept in a
        // field.
        price_ui.GetComponent<CCurrencyMoneyColorUI>().refresh(refitem);

        currency_icon.refresh(refitem);
        discount_ui.refresh(refitem);
    }
    public override void refresh_user_item(MarbleGameServer.Item.CItem item)
    {
        
    }

    public override void on_purchase()
    {
        // Finds the detail panel through the SHOP_STARCARD screen object, where CItemShopStarcard
        // added it.
        CItemShopStarcardDetail detail = CUIManager.get_uimanager().get_object(UISTATE.SHOP_STARCARD).GetComponent<CItemShopStarcard>().GetComponent<CItemShopStarcardDetail>();
        detail.refresh(refitem);
    }
}
