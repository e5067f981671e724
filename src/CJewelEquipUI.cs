/*
 * Shows one jewel's popup in the dice room, either from the inventory or from a dice slot. show
 * and show_in_slot make the popup visible and call refresh, which stores the dice index and jewel
 * that every button handler then uses. Dice index 0 shows equip and break, and any other index
 * shows return and remove. Return and break open a two-button confirmation whose accept callback
 * sends the request.
 */
using UnityEngine;
using MarbleGameServer.Dice;

// The jewel popup of the dice room: an inventory jewel can be put into the shown dice or broken into stuff;
// a jewel saved in the dice can be returned to the inventory or removed, each for a price.
public class CJewelEquipUI : MonoBehaviour
{
    CJewel jewel;
    long dice_idx;

    CJewelImgWithGradeIcon img_ui;
    CJewelOptionUI option_ui;
    GameObject equip_button;
    GameObject return_button;
    GameObject remove_button;
    GameObject break_button;

    void Awake()
    {
        img_ui = CGameUtility.find_in(gameObject, "jewel_01").AddComponent<CJewelImgWithGradeIcon>();
        option_ui = CGameUtility.find_in(gameObject, "jewel_option").AddComponent<CJewelOptionUI>();
        equip_button = CGameUtility.find_in(gameObject, "Button_equip");
        return_button = CGameUtility.find_in(gameObject, "Button_return");
        remove_button = CGameUtility.find_in(gameObject, "Button_remove");
        break_button = CGameUtility.find_in(gameObject, "Button_break");
        CGameUtility.add_button_event(break_button, gameObject, "on_break");
        CGameUtility.add_button_event(equip_button, gameObject, "on_equip");
        CGameUtility.add_button_event(return_button, gameObject, "on_return");
        CGameUtility.add_button_event(remove_button, gameObject, "on_remove");
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_cancel"), gameObject, "on_cancel");
    }

    void refresh(long dice_idx, CJewel jewel)
    {
        this.dice_idx = dice_idx;
        this.jewel = jewel;
        img_ui.refresh(jewel.refjewel);
        option_ui.refresh(jewel);
        // For example, dice_idx 0 shows equip and break and hides return and remove; dice_idx 12
        // shows the opposite pair.
        NGUITools.SetActive(equip_button, dice_idx == 0);
        NGUITools.SetActive(break_button, dice_idx == 0);
        NGUITools.SetActive(return_button, dice_idx != 0);
        NGUITools.SetActive(remove_button, dice_idx != 0);
    }

    // one jewel of the stack goes into an empty slot and leaves the inventory (until the slots are saved,
    // restore_not_saved_jewel_slots brings it back)
    void on_equip()
    {
        CMyroomDiceUI dice_ui = CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).GetComponent<CMyroomDiceUI>();
        // Read before equip is called; only when a slot was free is one jewel taken from the stack
        // and the user's jewel list redrawn, so with every slot full the inventory is left
        // untouched.
        bool has_empty_slot = dice_ui.jewels_ui.client_jewel_slots.Exists(obj => obj.get_state() == CJewelSlot.JEWEL_SLOT_STATE.EMPTY);
        dice_ui.jewels_ui.equip(jewel);
        if (has_empty_slot)
        {
            CSingleton<CUserManager>.Instance.Owner.take_one_from_inventory(jewel);
            dice_ui.refresh_user_jewels();
        }
        hide();
    }

    void on_return()
    {
        CMessageBoxTwoButtonsWithItem.show_msgbox<CContent_JewelReturntoInven>(CMessageBoxTwoButtonsWithItem.CONTENT_TYPE.JEWEL_RETURN_TO_INVEN, () =>
        {
            // The star money check runs only after the user confirms; with too little, the charge
            // prompt opens and nothing is sent.
            if (CSingleton<CUserManager>.Instance.Owner.star_money < CExtraDatas.cost_jewel_return_to_inven)
            {
                CMessageBoxUtil.show_charge_star();
                return;
            }
            // Rolls back the dice's unsaved slot edits before the move request goes out for this
            // dice_idx and jewel.
            CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).GetComponent<CMyroomDiceUI>().restore_not_saved_jewel_slots();
            CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_move_jewel_to_inven(dice_idx, jewel.jewel_idx);
            hide();
        }).refresh(jewel.refjewel, CExtraDatas.cost_jewel_return_to_inven);
    }

    void on_break()
    {
        CMessageBoxTwoButtonsWithItem.show_msgbox<CBreakJewelContents>(CMessageBoxTwoButtonsWithItem.CONTENT_TYPE.BREAK_JEWEL, () =>
        {
            // Only the jewel_idx is sent, and the popup stays open here, unlike equip, return and
            // cancel, which call hide.
            CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_breakdown_jewel_req(jewel.jewel_idx);
        }).refresh(jewel);
    }

    void on_remove()
    {
        CMessageBoxTwoButtonsWithItem.show_msgbox_remove_jewel(jewel, dice_idx);
    }

    void on_cancel()
    {
        hide();
    }

    public static void show(CJewel jewel)
    {
        show_in_slot(0, jewel);
    }

    // dice_idx 0: the jewel is in the inventory
    public static void show_in_slot(long dice_idx, CJewel jewel)
    {
        // Order matters: refresh reads the widgets that Awake looks up, and Unity runs Awake only
        // when the object first becomes active.
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_JEWEL_EQUIP, true);
        CUIManager.get_uimanager().get_object(UISTATE.POPUP_JEWEL_EQUIP).GetComponent<CJewelEquipUI>().refresh(dice_idx, jewel);
    }

    public static void hide()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_JEWEL_EQUIP, false);
    }
}
