/*
 * Popup for taking a jewel out of a dice slot. The static show makes the popup visible and passes
 * the dice index and jewel to refresh, which stores them and draws the jewel's options and image.
 * The remove button hands the stored pair to a two-button message box, while cancel and the static
 * hide only hide the popup.
 */
using UnityEngine;
using MarbleGameServer.Dice;

public class CRemoveJewelFromSlotUI : MonoBehaviour
{
    CJewel jewel;
    long dice_idx;
    CJewelOptionUI option_ui;
    CJewelImgWithGradeIcon jewel_slot_ui;

    void Awake()
    {
        GameObject scroll = CGameUtility.find_in(this.gameObject, "dice_jewel_remove");
        option_ui = CGameUtility.find_in(scroll,
                                         "jewel_option").AddComponent<CJewelOptionUI>();
        CGameUtility.add_button_event(CGameUtility.find_in(scroll, "Button_cancel"),
                                      this.gameObject, "close");
        CGameUtility.add_button_event(CGameUtility.find_in(scroll, "Button_remove"),
                                      this.gameObject, "on_remove");
        jewel_slot_ui = CGameUtility.find_in(scroll, "jewel_01").AddComponent<CJewelImgWithGradeIcon>();
    }

    public void refresh(long dice_idx,CJewel jewel)
    {
        this.dice_idx = dice_idx;
        this.jewel = jewel;
        option_ui.refresh(jewel);
        jewel_slot_ui.refresh(jewel.refjewel);
    }

    void on_remove()
    {
        // Nothing is removed here; the message box receives the jewel and dice index stored by the
        // most recent refresh.
        CMessageBoxTwoButtonsWithItem.show_msgbox_remove_jewel
            (jewel, dice_idx);
    }

    void close()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_JEWEL_REMOVE_FROM_SLOT,
                                               false);
    }


    public static void show(long dice_idx, CJewel jewel)
    {

        CUIManager.get_uimanager().set_visible(
            UISTATE.POPUP_JEWEL_REMOVE_FROM_SLOT,
            true);
        CUIManager.get_uimanager().get_object(
            UISTATE.POPUP_JEWEL_REMOVE_FROM_SLOT).GetComponent<CRemoveJewelFromSlotUI>().refresh(dice_idx, jewel);
    }

    public static void hide()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_JEWEL_REMOVE_FROM_SLOT,
                                               false);
    }
}
