/*
 * Shows what a pack gave. Either enter fills the named jewel or character slots, adding each
 * slot's image component the first time a result needs it and keeping it for later calls. Both
 * enter paths go through refresh, which records the opening type and hides all character slots.
 * on_ok uses that type to choose which shop, if any, to reopen.
 */
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.Character;
using MarbleGameServer.Dice;

// The characters or jewels a pack gave; from a shop, closing it goes back to its packs.
public class CCharacterGachaResultUI : MonoBehaviour
{
    List<CJewelImgUI> jewel_imgs = new List<CJewelImgUI>();
    List<CCharImgUI> char_imgs = new List<CCharImgUI>();
    GACHA_RESULT_OPENNING_TYPE opening_type;

    void Awake()
    {
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_ok"), gameObject, "on_ok");
    }

    public static void enter(List<CJewel> jewels, GACHA_RESULT_OPENNING_TYPE type)
    {
        CUIManager.get_uimanager().set_visible(UISTATE.JEWEL_GACHA_RESULT_UI, true);
        CUIManager.get_uimanager().get_object(UISTATE.JEWEL_GACHA_RESULT_UI).GetComponent<CCharacterGachaResultUI>().refresh(jewels, type);
    }

    public static void enter(List<CCharacter> characters)
    {
        CCharacterGachaResultUI ui = CUIManager.get_uimanager().get_object(UISTATE.JEWEL_GACHA_RESULT_UI).GetComponent<CCharacterGachaResultUI>();
        CUIManager.get_uimanager().set_visible(UISTATE.JEWEL_GACHA_RESULT_UI, true);
        // The character path refreshes with no jewels, which hides every jewel slot and every
        // character slot, and records MAIL_BOX_COUPON so on_ok reopens the character shop only
        // when it is already shown.
        ui.refresh(new List<CJewel>(), GACHA_RESULT_OPENNING_TYPE.MAIL_BOX_COUPON);
        // Slots are found by name only the first time they are needed: three characters add
        // char_01 to char_03, and a later call with two reuses them and hides char_03.
        while (ui.char_imgs.Count < characters.Count)
        {
            ui.char_imgs.Add(CGameUtility.find_in(ui.gameObject, string.Format("char_{0:D2}", ui.char_imgs.Count + 1)).AddComponent<CCharImgUI>());
        }
        for (int i = 0; i < ui.char_imgs.Count; ++i)
        {
            NGUITools.SetActive(ui.char_imgs[i].gameObject, i < characters.Count);
            if (i < characters.Count)
            {
                ui.char_imgs[i].refresh(characters[i].refitem);
            }
        }
    }

    void refresh(List<CJewel> jewels, GACHA_RESULT_OPENNING_TYPE type)
    {
        opening_type = type;
        // Character slots are hidden here so a jewel result never shows the characters of an
        // earlier one.
        char_imgs.ForEach(obj => NGUITools.SetActive(obj.gameObject, false));
        while (jewel_imgs.Count < jewels.Count)
        {
            jewel_imgs.Add(CGameUtility.find_in(gameObject, string.Format("jewel_{0:D2}", jewel_imgs.Count + 1)).AddComponent<CJewelImgUI>());
        }
        for (int i = 0; i < jewel_imgs.Count; ++i)
        {
            NGUITools.SetActive(jewel_imgs[i].gameObject, i < jewels.Count);
            if (i < jewels.Count)
            {
                jewel_imgs[i].refresh(jewels[i].refjewel);
            }
        }
    }

    void on_ok()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.JEWEL_GACHA_RESULT_UI, false);
        if (opening_type == GACHA_RESULT_OPENNING_TYPE.JEWEL_GACHA)
        {
            CItemShopChar.enter(ITEM_CATEGORY.JEWEL);
        }
        else if (CUIManager.get_uimanager().get_object(UISTATE.SHOP_CHARACTER).activeSelf)
        {
            CItemShopChar.enter(ITEM_CATEGORY.CHARACTER);
        }
    }
}
