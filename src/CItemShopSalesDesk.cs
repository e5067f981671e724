/*
 * Builds and manages a horizontally paged scroll list of shop items of one category. initialize
 * uses a template object to set the grid's cell width, and it tells the list maker to give each
 * page a CScrollListPage with count_per_page slots of type T. show fills the pages through
 * CSalesDeskMaker and then starts a coroutine that refreshes the draggable scroll panel.
 */
using UnityEngine;

public class CItemShopSalesDesk : MonoBehaviour
{
    UIGrid scroll_area;
    GameObject listitem_original;

    CScrollListMaker scrolllist;

    int count_per_page;
    GameObject root_panel;

    ITEM_CATEGORY category;

    public void initialize<T>(ITEM_CATEGORY category, string item_obj_name, string scroll_area_obj_name, int count_per_page) where T : CScrollItemSlot
    {
        this.category = category;

        this.count_per_page = count_per_page;

        listitem_original = CGameUtility.find_in(this.gameObject, item_obj_name);
        root_panel = CGameUtility.find_in(gameObject, scroll_area_obj_name);
        scroll_area = CGameUtility.find_in(root_panel, "location_grid").GetComponent<UIGrid>();
        // The cell width comes from the template's BoxCollider, so one cell is one page wide; a
        // collider that is not a box makes the cast throw.
        scroll_area.cellWidth = ((BoxCollider)listitem_original.collider).size.x;
        scrolllist = this.gameObject.AddComponent<CScrollListMaker>();
        scrolllist.initialize(scroll_area, listitem_original,
            (obj) =>
            {
                CScrollListPage page_comp = obj.AddComponent<CScrollListPage>();
                page_comp.make_custom_slot<T>(count_per_page);
            }
        );
    }

    public void show()
    {
        CSalesDeskMaker.make(category, scrolllist, count_per_page);
        StartCoroutine(CHelper.refresh_scrolls(root_panel.GetComponent<UIDraggablePanel>()));
    }

    public void refresh_itemslots()
    {
        scrolllist.ActiveItemSlots.ForEach(page => { page.GetComponent<CScrollListPage>().refresh(); });
    }

    public MarbleGameServer.ReferenceData.RefItem get_first_item()
    {
        Debug.Log("active item slots count " + scrolllist.ActiveItemSlots.Count);
        Debug.Log("get slots count " + scrolllist.ActiveItemSlots[0].GetComponent<CScrollListPage>().get_slots().Count);
        // Needs show to have built at least one page holding at least one slot; otherwise the
        // indexing throws.
        return scrolllist.ActiveItemSlots[0].GetComponent<CScrollListPage>().get_slots()[0].refitem;
    }
}
