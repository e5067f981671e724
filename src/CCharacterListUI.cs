/*
 * show takes the owner's character items, keeps those the filter accepts, and fills a growing pool
 * of slots cloned from the hidden template; extra slots are hidden, never destroyed. The public
 * filters differ only in the predicate they pass. Touches and the back button are routed by which
 * screen is active, checked in a fixed order, so the first active screen in that order wins.
 * shown_items matches slot indexes, which set_visible_selected_mark relies on to find a card's
 * slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MarbleGameServer.Character;
using MarbleGameServer.Item;
using MarbleGameServer.ReferenceData;

// The user's character cards, shared by the character room, the level-up screens and the sell mode.
public class CCharacterListUI : MonoBehaviour
{
    UIGrid grid;
    GameObject slot_original;
    List<CCharItemSlot> slots;
    List<CItem> shown_items;
    CInventoryCountUI count_ui;

    void Awake()
    {
        grid = CGameUtility.find_in(gameObject, "location_grid").GetComponent<UIGrid>();
        slot_original = CGameUtility.find_in(gameObject, "char_slot");
        // The template stays hidden, and only its clones show cards.
        NGUITools.SetActive(slot_original, false);
        slots = new List<CCharItemSlot>();
        shown_items = new List<CItem>();
        count_ui = CGameUtility.find_in(gameObject, "inven_count").AddComponent<CInventoryCountUI>();
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_back"), gameObject, "on_backbutton");
    }

    public void refresh()
    {
        // Every character card passes.
        show(obj => true);
    }

    public void filter_exclude_max_level()
    {
        // Cards already at the top level of their grade are left out.
        show(obj => !RefCharacterUpgrade.is_maxlevel(obj.grade, RefCharacterLevel.find_level(obj.grade, obj.exp_level).level));
    }

    public void filter_classup()
    {
        show(CCharacterClassUpUI.can_be_stuff);
    }

    // the materials a target can take: every other card but the active one
    public void filter_when_levelup(CCharacter target)
    {
        show(obj => obj.char_idx != target.char_idx && obj.char_idx != CSingleton<CUserManager>.Instance.Owner.get_active_character().char_idx);
    }

    void show(Predicate<CCharacter> filter)
    {
        CUser owner = CSingleton<CUserManager>.Instance.Owner;
        // The order follows the inventory's category list, and the filter is given the character
        // each item stands for.
        shown_items = owner.Inventory.find_item_by_category(ITEM_CATEGORY.CHARACTER)
            .Where(item => filter(owner.find_character(item.ItemDBID))).ToList();

        // Slots are only ever added: with 5 slots and 8 items, three clones are made; with 8 slots
        // and 5 items, none are.
        for (int i = slots.Count; i < shown_items.Count; ++i)
        {
            GameObject obj = CGameUtility.clone(slot_original);
            // Names count from 01, so slot index 0 is named char_slot_01.
            obj.name = string.Format("char_slot_{0:D2}", i + 1);
            NGUITools.SetActive(obj, true);
            CCharItemSlot slot = obj.AddComponent<CCharItemSlot>();
            slot.callback_on_touch = on_touch_slot;
            obj.AddComponent<CItemSelectedMarkUI>();
            slots.Add(slot);
        }
        for (int i = 0; i < slots.Count; ++i)
        {
            NGUITools.SetActive(slots[i].gameObject, i < shown_items.Count);
            if (i < shown_items.Count)
            {
                slots[i].refresh(shown_items[i]);
                // Every rebuilt list starts with its selection marks cleared.
                set_selected_mark(i, false);
            }
        }
        // Reposition lays out the active slots again after some were shown or hidden.
        grid.Reposition();

        refresh_client_active_items();
        count_ui.refresh(ITEM_CATEGORY.CHARACTER);
    }

    // the "worn" mark follows the user's active character
    public void refresh_client_active_items()
    {
        // Only slots that currently show an item are refreshed.
        for (int i = 0; i < shown_items.Count; ++i)
        {
            slots[i].GetComponent<CItemSelectedMarkUI>().refresh(shown_items[i]);
        }
    }

    void set_selected_mark(int index, bool flag)
    {
        NGUITools.SetActive(CGameUtility.find_in(slots[index].gameObject, "img_select"), flag);
    }

    // the screen on top gets the touched card
    void on_touch_slot(CItem item)
    {
        CUIManager ui = CUIManager.get_uimanager();
        // Screens are checked from level-up material choice down to my room, and the first active
        // one takes the touch; my room is the fallback.
        if (ui.get_object(UISTATE.CHARACTER_LEVELUP_PART_SELECT).activeSelf)
        {
            ui.get_object(UISTATE.CHARACTER_LEVELUP_PART_SELECT).GetComponent<CCharacterLevelUpPartSelect>().on_selected_slot(item);
        }
        else if (ui.get_object(UISTATE.CHARACTER_LEVELUP_SELECT).activeSelf)
        {
            ui.get_object(UISTATE.CHARACTER_LEVELUP_SELECT).GetComponent<CCharacterLevelUpSelect>().on_selected_slot(item);
        }
        else if (ui.get_object(UISTATE.CHARACTER_CLASSUP).activeSelf || ui.get_object(UISTATE.CHARACTER_MIX).activeSelf)
        {
            // Class up and mix share one component, so the active one of the two objects is
            // picked, with mix checked first.
            ui.get_object(ui.get_object(UISTATE.CHARACTER_MIX).activeSelf ? UISTATE.CHARACTER_MIX : UISTATE.CHARACTER_CLASSUP).GetComponent<CCharacterClassUpUI>().on_selected_slot(item);
        }
        else if (ui.get_object(UISTATE.CHARACTER_SELL).activeSelf)
        {
            // In sell mode a touch opens a sell question for that card instead of selecting it.
            CMessageBoxTwoButtonsWithItem.show_msgbox_sell_character(CSingleton<CUserManager>.Instance.Owner.find_character(item.ItemDBID));
        }
        else
        {
            ui.get_object(UISTATE.MYROOM_CHARINVEN).GetComponent<CMyroomCharUI>().on_selected_slot(item);
        }
    }

    // one step back: material choice, target choice, class up or mix, sell mode, then out of my room with the active character
    void on_backbutton()
    {
        CUIManager ui = CUIManager.get_uimanager();
        if (ui.get_object(UISTATE.CHARACTER_LEVELUP_PART_SELECT).activeSelf)
        {
            CCharacterLevelUpPartSelect.exit();
            CCharacterLevelUpSelect.enter();
        }
        else if (ui.get_object(UISTATE.CHARACTER_LEVELUP_SELECT).activeSelf)
        {
            CCharacterLevelUpSelect.exit();
            CMyroomCharUI.enter();
        }
        else if (ui.get_object(UISTATE.CHARACTER_CLASSUP).activeSelf || ui.get_object(UISTATE.CHARACTER_MIX).activeSelf)
        {
            CCharacterClassUpUI.exit();
            CMyroomCharUI.enter();
        }
        else if (ui.get_object(UISTATE.CHARACTER_SELL).activeSelf)
        {
            // Leaving sell mode keeps the list and my room open.
            ui.set_visible(UISTATE.CHARACTER_SELL, false);
        }
        else if (ui.get_object(UISTATE.MYROOM_CHARINVEN).activeSelf)
        {
            // Leaving my room sends the server the active character item's id.
            CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_exit_myroom_req(
                CSingleton<CUserManager>.Instance.Owner.ActiveItems[ITEM_CATEGORY.CHARACTER].ItemDBID);
        }
    }

    public static void enter()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.CHARACTER_LIST, true);
        // enter always rebuilds with no filter, so any filter applied earlier is dropped.
        CUIManager.get_uimanager().get_object(UISTATE.CHARACTER_LIST).GetComponent<CCharacterListUI>().refresh();
    }

    public static void set_visible_selected_mark(long char_idx, bool flag)
    {
        CCharacterListUI list = CUIManager.get_uimanager().get_object(UISTATE.CHARACTER_LIST).GetComponent<CCharacterListUI>();
        // The index in shown_items is also the slot index, and a card that is not shown now is
        // ignored.
        int index = list.shown_items.FindIndex(obj => obj.ItemDBID == char_idx);
        if (index >= 0)
        {
            list.set_selected_mark(index, flag);
        }
    }
}
