using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.ReferenceData;

// The game-point market: the items sold for game points, 4 a page; a touch opens the item's purchase popup.
public class CPointMarketUI : MonoBehaviour
{
    /// <summary>
    /// Slots per page, given both to the scroll list and to the page maker so that pages split the
    /// same way.
    /// </summary>
    static readonly int ITEM_COUNT_OF_PAGE = 4;

    CScrollListCommon list_common;

    void Awake()
    {
        list_common = gameObject.AddComponent<CScrollListCommon>();
        list_common.initialize<CPointMarketSlotUI>("panel_item_point", "Panel_scroll_area_point", ITEM_COUNT_OF_PAGE, "Button_");
        gameObject.AddComponent<CHomeButtonHandler>();
    }

    // purchases here are answered to the shop's listener
    public void show()
    {
        CSingletonMonobehaviour<CNetworkManager>.Instance.change_listener(CItemShopUI.get_network_listener());
        CUserinfoBarUI.force_refresh();
        // Only items priced in game points (buy_game_point above zero) are listed, in the order
        // the reference dictionary yields them.
        List<RefItem> items = new List<RefItem>(CSingletonMonobehaviour<CGameReferences>.Instance.ref_items.Values).FindAll(obj => obj.buy_game_point > 0);
        CSalesDeskMaker.make_common(list_common.scrolllist, items.Count, ITEM_COUNT_OF_PAGE, (page, item_index) => page.add_item(new CPointMarketSlotData(items[item_index])));
    }

    public void on_backbutton()
    {
        CUIManager.get_uimanager().goto_main();
    }
}
