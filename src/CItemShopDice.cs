using UnityEngine;

// The dice shop: the dice for sale, 4 a page, and the detail of the one touched.
public class CItemShopDice : MonoBehaviour
{
    CItemShopSalesDesk sales_desk;

    void Awake()
    {
        sales_desk = gameObject.AddComponent<CItemShopSalesDesk>();
        sales_desk.initialize<CShopDiceItemSlot>(ITEM_CATEGORY.DICE, "panel_item_shop_dice", "Panel_scroll_area_shop_dice", 4);
        gameObject.AddComponent<CItemShopDiceDetail>();
    }

    void OnEnable()
    {
        sales_desk.show();
    }
}
