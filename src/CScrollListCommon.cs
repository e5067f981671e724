/*
 * Builds a paged scroll list from a template item. initialize or initialize_single_slot must run
 * first, because they find the template, the root panel and its grid, and create the
 * CScrollListMaker that the other methods use. Each page object the maker creates gets a
 * CScrollListPage filled with slots of type T.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// Object initializer designer and scroll list common class. 
/// If you need more presentable class, inherit from this.
/// </summary>
public class CScrollListCommon : MonoBehaviour
{
    UIGrid scroll_area;
    GameObject listitem_original;
    GameObject root_panel;

    public CScrollListMaker scrolllist
    {
        get;
        private set;
    }
    
    // for init a scroll list
    public void initialize<T>(string item_obj_name, string scroll_area_obj_name, int count_per_page, string slot_prefix) where T : CScrollItemSlot
    {
        listitem_original = CGameUtility.find_in(gameObject, item_obj_name);
        root_panel = CGameUtility.find_in(gameObject, scroll_area_obj_name);
        scroll_area = CGameUtility.find_in(root_panel, "location_grid").GetComponent<UIGrid>();
        // Grid cells are as wide as the template's BoxCollider, so pages sit edge to edge. The
        // cast throws if the template's collider is of another type.
        scroll_area.cellWidth = ((BoxCollider)listitem_original.collider).size.x;

        scrolllist = gameObject.AddComponent<CScrollListMaker>();

        scrolllist.initialize(scroll_area, listitem_original, (GameObject obj)=>
        {
            CScrollListPage page = obj.AddComponent<CScrollListPage>();
            // Each page gets count_per_page slots of type T, with slot_prefix passed along.
            page.make_mailbox_slot<T>(count_per_page, slot_prefix);
        });
    }


    public void initialize_single_slot<T>(string item_obj_name, string scroll_area_obj_name) where T : CScrollItemSlot
    {
        listitem_original = CGameUtility.find_in(gameObject, item_obj_name);
        root_panel = CGameUtility.find_in(gameObject, scroll_area_obj_name);
        scroll_area = CGameUtility.find_in(root_panel, "location_grid").GetComponent<UIGrid>();
        scroll_area.cellWidth = ((BoxCollider)listitem_original.collider).size.x;

        scrolllist = gameObject.AddComponent<CScrollListMaker>();

        scrolllist.initialize(scroll_area, listitem_original, (GameObject obj) =>
        {
            CScrollListPage page = obj.AddComponent<CScrollListPage>();
            // This matches initialize, except that each page holds exactly one slot.
            page.make_single_slot<T>(1);
        });
    }

    public void set_visible(bool flag)
    {
        // Toggles only the template item, not the root panel, which set_visible_root handles.
        NGUITools.SetActive(listitem_original, flag);
    }

    public void refresh_item_slots()
    {
        // Only the pages the maker reports as active are refreshed.
        scrolllist.ActiveItemSlots.ForEach(page =>
        {
            page.GetComponent<CScrollListPage>().refresh();
        });
    }

    public void reset_position()
    {
        StartCoroutine(delayed_reset_position());
    }

    IEnumerator delayed_reset_position()
    {
        //NOTE: scroll_area이 완료된 뒤.. 배치된 시점이 나중이라 ResetPosition()가 잘못동작해서.. 이렇게 한프레임 뒤에 실행되도록 해봤어
        yield return new WaitForEndOfFrame();

        root_panel.GetComponent<UIDraggablePanel>().ResetPosition();
    }

    public void set_visible_root(bool flag)
    {
        root_panel.SetActive(flag);
    }
}
