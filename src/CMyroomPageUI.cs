/*
 * Fills a paged scroll list for my room from one of three sources: the dice item references, the
 * owner's jewel inventory or the jewel recipes of one category. Each show method passes the item
 * count and the page size to CSalesDeskMaker.make_common, with a callback that adds the item at a
 * given index to a page, and then names the pages. One of the initialize methods must run first,
 * because they set the page size and the name used for pages.
 */
using System.Collections.Generic;
using System.Linq;
using MarbleGameServer.Dice;
using MarbleGameServer.ReferenceData;

// A paged scroll list of my room: every dice, the user's jewels or the recipes of a category.
public class CMyroomPageUI : CScrollListCommon
{
    int count_per_page;
    string page_name;

    public void initialize<T>(ITEM_CATEGORY category, string item_obj_name, string scroll_area_obj_name, int count_per_page, string slot_prefix = "Button_") where T : CScrollItemSlot
    {
        this.count_per_page = count_per_page;
        page_name = item_obj_name;
        initialize<T>(item_obj_name, scroll_area_obj_name, count_per_page, slot_prefix);
    }

    public void initialize_singleslot<T>(ITEM_CATEGORY category, string item_obj_name, string scroll_area_obj_name, int count_per_page) where T : CScrollItemSlot
    {
        this.count_per_page = count_per_page;
        page_name = item_obj_name;
        initialize_single_slot<T>(item_obj_name, scroll_area_obj_name);
    }

    public void show_dice_list()
    {
        List<RefItem> dices = CSingletonMonobehaviour<CGameReferences>.Instance.ref_items.Values.Where(obj => obj.category == ITEM_CATEGORY.DICE).ToList();
        CSalesDeskMaker.make_common(scrolllist, dices.Count, count_per_page, (CScrollListPage page, int index) => { page.add_item(dices[index]); });
        name_pages();
    }

    public void show_jewel_list()
    {
        List<CJewel> jewels = CSingleton<CUserManager>.Instance.Owner.jewel_inventory.jewels;
        CSalesDeskMaker.make_common(scrolllist, jewels.Count, count_per_page, (CScrollListPage page, int index) => { page.add_item(jewels[index]); });
        name_pages();
    }

    public void show_jewel_recipe_list(RefJewelRecipe.CATEGORY category)
    {
        List<RefJewelRecipe> recipes = CSingletonMonobehaviour<CGameReferences>.Instance.ref_jewelrecipe.FindAll(obj => obj.category == category);
        CSalesDeskMaker.make_common(scrolllist, recipes.Count, count_per_page, (CScrollListPage page, int index) => { page.add_generic_item(recipes[index]); });
        name_pages();
    }

    // each page named by its place (the grid's order)
    void name_pages()
    {
        for (int i = 0; i < scrolllist.ActiveItemSlots.Count; ++i)
        {
            // Pages are named from the item object name and their 1-based place in two digits:
            // with page_name "list", the first page becomes "list_01".
            scrolllist.ActiveItemSlots[i].name = string.Format("{0}_{1:D2}", page_name, i + 1);
        }
    }

    public CScrollItemSlot get_first_item()
    {
        // Returns the first slot of the first page, so at least one page must exist.
        return scrolllist.ActiveItemSlots[0].GetComponent<CScrollListPage>().get_slots()[0];
    }
}
