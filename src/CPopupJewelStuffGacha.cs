/*
 * Shows the items a stuff draw gave, one per numbered slot, with each item's sprite and name. Slot
 * objects are looked up only when a result needs more of them than have been found so far. Closing
 * the popup re-enters the jewel workshop if its UI object is still active.
 */
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.ReferenceData;

// The jewel stuffs a stuff draw gave.
public class CPopupJewelStuffGacha : MonoBehaviour
{
    List<GameObject> stuff_slots = new List<GameObject>();

    void Awake()
    {
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_ok"), gameObject, "on_backbutton");
    }

    public void show_result(List<RefItem> obtains)
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_JEWEL_STUFF_GACHA, true);
        CUserinfoBarUI.force_refresh();

        // Slots are found by name, stuff_01, stuff_02 and so on, and the list only grows. For
        // example, a first result of 3 items finds stuff_01 to stuff_03; a later result of 2 keeps
        // all three and hides the third in the loop below.
        while (stuff_slots.Count < obtains.Count)
        {
            stuff_slots.Add(CGameUtility.find_in(gameObject, string.Format("stuff_{0:D2}", stuff_slots.Count + 1)));
        }
        for (int i = 0; i < stuff_slots.Count; ++i)
        {
            NGUITools.SetActive(stuff_slots[i], i < obtains.Count);
            if (i < obtains.Count)
            {
                UISprite img = CGameUtility.find_in(stuff_slots[i], "img_stuff").GetComponent<UISprite>();
                // The item's resource field is used as the sprite name, and MakePixelPerfect
                // resizes the sprite to that image.
                img.spriteName = obtains[i].resource;
                img.MakePixelPerfect();
                CGameUtility.find_in(stuff_slots[i], "Label_name").GetComponent<UILabel>().text = obtains[i].item_name;
            }
        }
    }

    // the workshop counts the new stuffs
    public void on_backbutton()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_JEWEL_STUFF_GACHA, false);
        // CMakeJewelUI.enter runs only when the workshop's object is active, so a draw opened
        // while that screen is not shown does not reopen it.
        if (CUIManager.get_uimanager().get_object(UISTATE.MAKE_JEWEL_UI).activeSelf)
        {
            CMakeJewelUI.enter();
        }
    }
}
