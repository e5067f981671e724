/*
 * Shows one character item in a shop scroll list. Awake looks up the price label and adds the
 * slot-info and discount components. refresh then fills these from a reference item. on_purchase
 * opens the character detail screen for the slot's item. A private method sends a buy request for
 * one unit, paid in stars.
 */
using UnityEngine;

public class CShopCharItemSlot : CScrollItemSlot {
    public delegate void FuncTouch(MarbleGameServer.ReferenceData.RefItem refitem);
    public FuncTouch callback_on_touch { get; set; }

    private UILabel product_name;
    private UILabel price_ui;
    private GameObject already_bought_img;
    private GameObject already_bought_text;

    private CItemDefaultSlotInfo default_slot;
    private CItemDiscountUI discount_ui;

    void Awake()
    {
        init_public_ui();

        // These components are added at runtime, so refresh depends on Awake having run first.
        default_slot = gameObject.AddComponent<CItemDefaultSlotInfo>();
        price_ui = CGameUtility.find_in(gameObject, "num_star").GetComponent<UILabel>();

        discount_ui = gameObject.AddComponent<CItemDiscountUI>();
    }

    public override void initialize()
    {
        
    }

    public override void refresh(MarbleGameServer.ReferenceData.RefItem refitem)
    {
        base.refresh(refitem);
        default_slot.refresh(refitem);

        price_ui.text = CGameUtility.convert_to_comma(refitem.discountprice_star);

        bool can_buy = can_purchase(refitem);
        // The price stays visible only while can_purchase allows buying this item.
        NGUITools.SetActive(price_ui.gameObject, can_buy);


        discount_ui.refresh(refitem);
    }

    public override void refresh_user_item(MarbleGameServer.Item.CItem item)
    {
        
    }

    public override void on_purchase()
    {
        CItemShopCharDetail details = CUIManager.get_uimanager().get_object(UISTATE.SHOP_CHARACTER).GetComponent<CItemShopChar>().GetComponent<CItemShopCharDetail>();
        details.enter_ui(refitem);
    }

    private void on_ok_confirm()
    {
        int count = 1;

        // The server reads the fields in push order: item id, then count, then currency.
        CPacket packet = CPacket.create(PROTOCOL.BUY_ITEM_REQ);
        packet.push(refitem.id);
        packet.push(count);
        packet.push(CURRENCY_TYPE.STAR);
        packet.send();
    }
}
