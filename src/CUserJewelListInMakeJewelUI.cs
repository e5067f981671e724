using UnityEngine;

// The user's jewels beside the workshop, shown on JEWELLIST_IN_MAKE_SHOP; touching one offers it for sale.
public class CUserJewelListInMakeJewelUI : MonoBehaviour
{
    CUserJewelListUI list_ui;
    CInventoryCountUI count_ui;

    // the list is set up the first time it is shown, once its screen is active
    public void refresh()
    {
        if (list_ui == null)
        {
            GameObject root = CUIManager.get_uimanager().get_object(UISTATE.JEWELLIST_IN_MAKE_SHOP);
            list_ui = root.GetComponent<CUserJewelListUI>();
            list_ui.initialize_in_jewel_make_page();
            count_ui = CGameUtility.find_in(root, "inven_count").AddComponent<CInventoryCountUI>();
        }
        list_ui.refresh();
        count_ui.refresh(ITEM_CATEGORY.JEWEL);
    }

    public static void enter()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.JEWELLIST_IN_MAKE_SHOP, true);
        CUIManager.get_uimanager().get_object(UISTATE.MAKE_JEWEL_UI).GetComponent<CUserJewelListInMakeJewelUI>().refresh();
    }
}
