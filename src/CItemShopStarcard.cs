/*
 * Sets up the star-card shop tab: a sales desk of CREDITCARD_PACK items with four slots per page,
 * plus a detail panel. On show it builds the list and fills the detail panel with the list's first
 * item.
 */
using UnityEngine;

public class CItemShopStarcard : MonoBehaviour
{
    CItemShopSalesDesk sales_desk;

    readonly byte ITEM_COUNT_OF_STARCARD_PAGE = 4;

    void Awake()
    {
        sales_desk = this.gameObject.AddComponent<CItemShopSalesDesk>();
        sales_desk.initialize<CItemShopStarcardSlot>(ITEM_CATEGORY.CREDITCARD_PACK,
            "panel_item_shop_starcard", "Panel_scroll_area_shop_starcard",
            ITEM_COUNT_OF_STARCARD_PAGE);
        this.gameObject.AddComponent<CItemShopStarcardDetail>();
    }

    public void show()
    {
        sales_desk.show();

        this.gameObject.GetComponent<CItemShopStarcardDetail>().refresh(sales_desk.get_first_item());
    }
}
