/*
 * Builds one shop button per emoticon item on Awake and keeps each button's item in slots, so that
 * refresh_itemslots and on_slot can find the item again. Buttons are filled in the order ref_items
 * yields its emoticon items, so CGameReferences.load must have run before Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.ReferenceData;

// The emoticon shop: one button per emoticon item; an owned one shows its detail, another opens its purchase popup.
public class CItemShopEmoticon : MonoBehaviour
{
    Dictionary<GameObject, RefItem> slots = new Dictionary<GameObject, RefItem>();

    void Awake()
    {
        int index = 1;
        foreach (RefItem refitem in CSingletonMonobehaviour<CGameReferences>.Instance.ref_items.Values)
        {
            if (refitem.category != ITEM_CATEGORY.EMOTICON)
            {
                continue;
            }
            // index++ gives 1 to the first emoticon, and D2 pads to at least two digits: the first
            // is Button_01, the tenth Button_10, the hundredth Button_100.
            GameObject slot = CGameUtility.find_in(gameObject, string.Format("Button_{0:D2}", index++));
            CHelper.apply_emoticon_by_item_id(CGameUtility.find_in(slot, "img_emoticon").GetComponent<UISprite>(), refitem.id);
            CGameUtility.find_in(slot, "num_price").GetComponent<UILabel>().text = CGameUtility.convert_to_comma(refitem.available_price);
            CGameUtility.find_in(slot, "img_cost").AddComponent<CCurrencyIconUI>().refresh(refitem);
            CGameUtility.add_button_event(slot, gameObject, "on_slot");
            slots.Add(slot, refitem);
        }
    }

    // purchases here are answered to the shop's listener
    public void show()
    {
        CSingletonMonobehaviour<CNetworkManager>.Instance.change_listener(CItemShopUI.get_network_listener());
        refresh_itemslots();
    }

    public void refresh_itemslots()
    {
        foreach (KeyValuePair<GameObject, RefItem> slot in slots)
        {
            // img_have shows on each slot whose item the owner already has; call this again after
            // a purchase to update the marks.
            NGUITools.SetActive(CGameUtility.find_in(slot.Key, "img_have"), CSingleton<CUserManager>.Instance.Owner.Inventory.has_item(slot.Value));
        }
    }

    void on_slot(GameObject slot)
    {
        RefItem refitem = slots[slot];
        if (CSingleton<CUserManager>.Instance.Owner.Inventory.has_item(refitem))
        {
            CEmoticonDetailUI.show(refitem);
            return;
        }
        CItemPurchasePopupManager.open(ITEM_CATEGORY.EMOTICON, refitem, refitem.available_currency_type);
    }
}
