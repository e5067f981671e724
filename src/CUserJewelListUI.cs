/*
 * Paged list of the owner's jewels, built on a CMyroomPageUI added in Awake. One of the two
 * initialize methods must run before refresh, is_empty or get_first_item. They differ only in
 * items per page: five for the jewel-making page and one for the dice page.
 */
using UnityEngine;
using MarbleGameServer.Dice;

public class CUserJewelListUI : MonoBehaviour
{
    CMyroomPageUI page_default;
    public static readonly int JEWELITEM_COUNT_PER_PAGE = 5;
    void Awake()
    {
        page_default = this.gameObject.AddComponent<CMyroomPageUI>();
    }

    public void initialize_in_jewel_make_page()
    {
        page_default.initialize<CUserJewelSlotUI>(ITEM_CATEGORY.JEWEL,  
                                                  "panel_item_jewel_slot",
                                                  "Panel_scroll_area_jewel_slot",
                                                  JEWELITEM_COUNT_PER_PAGE, "jewel_");
    }

    public void initialize_in_dice_page()
    {
        page_default.initialize<CUserJewelSlotUI>(ITEM_CATEGORY.JEWEL,  
                                                  "panel_item_jewel_slot",
                                                  "Panel_scroll_area_jewel_slot",
                                                  1, "jewel_");
    }

    public void refresh()
    {
        page_default.show_jewel_list();
        hide_all_selected_icon();
    }

    public static void force_refresh()
    {
    }

    public bool is_empty()
    {
        // Checks the number of active page slots in the scroll list, not the number of jewels.
        return page_default.scrolllist.ActiveItemSlots.Count <= 0;
    }

    public CJewel get_first_item()
    {
        // This is an as-cast, so the first slot must be a CUserJewelSlotUI for its jewel to be
        // read.
        CUserJewelSlotUI first_item = page_default.get_first_item() as CUserJewelSlotUI;
        return first_item.jewel;
    }

    public void hide_all_selected_icon()
    {
        // Walks every active page and clears the selection mark on each slot; the direct cast
        // requires every slot on a page to be a CUserJewelSlotUI.
        page_default.scrolllist.ActiveItemSlots.ForEach(
                    obj=>{
                                CScrollListPage p = obj.GetComponent<CScrollListPage>();
                                p.get_slots().ForEach(slot=> ((CUserJewelSlotUI)slot).selected(false));
                            });
    }
}
