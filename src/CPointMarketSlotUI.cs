using UnityEngine;

// A point market slot: the item with its price in game points; a touch opens its purchase popup.
public class CPointMarketSlotUI : CScrollItemSlot
{
    CItemDefaultSlotInfo default_info;
    UILabel price_ui;

    void Awake()
    {
        add_button_event();
        default_info = gameObject.AddComponent<CItemDefaultSlotInfo>();
        price_ui = CGameUtility.find_in(gameObject, "num_point").GetComponent<UILabel>();
    }

    public override void initialize()
    {
    }

    public void refresh(CPointMarketSlotData data)
    {
        memory_refitem(data.refitem);
        default_info.refresh(data.refitem);
        price_ui.text = CGameUtility.convert_to_comma(data.refitem.buy_game_point);
    }

    public override void on_purchase()
    {
        CItemPurchasePopupManager.open(refitem.category, refitem, CURRENCY_TYPE.GAME_POINT);
    }
}
