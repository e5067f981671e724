/*
 * Runs the dice room page. enter shows the page and the dice list, takes the shop's network
 * listener and shows the owner's active dice. show_dice lets jewels_ui pick the owned dice for the
 * touched item, makes it active and redraws the info and jewel list; refresh_dice_info derives the
 * button state that on_dice_button acts on. Slot edits wait for save_current_dice_slot_req, and
 * on_succeeded_slot_save then carries on with the action kept in save_reason.
 */
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.Dice;
using MarbleGameServer.ReferenceData;

// The dice room: the touched dice with its jewel slots, the user's jewels, buying and levelling up the dice.
// Jewel changes are kept by the client and sent (SAVE_JEWEL_SLOTS) before another dice is shown or the room is left.
public class CMyroomDiceUI : MonoBehaviour
{
    /// <summary>
    /// Why the jewel slots are being saved; on_succeeded_slot_save uses it to decide what to do
    /// once the server accepts the save.
    /// </summary>
    public enum SAVE_DICE_SLOT_REASON : byte
    {
        CHANGE_DICE = 0,
        EXIT_DICE_PAGE = 1,
        SAVE_BUTTON = 2,
    }

    public CJewelsInDiceUI jewels_ui { get; private set; }

    CDiceInfoUI dice_info;
    CUserJewelListUI user_jewels;
    CInventoryCountUI jewel_count;
    CJewelSpecialSkillInfoUI special_skill_ui;

    RefItem current_refitem;
    RefItem next_refitem;
    /// <summary>
    /// Reset to SAVE_BUTTON after each successful save, so a save started without a reason leads to
    /// no further action.
    /// </summary>
    SAVE_DICE_SLOT_REASON save_reason = SAVE_DICE_SLOT_REASON.SAVE_BUTTON;
    USER_DICE_STATE dice_state;
    /// <summary>
    /// Set by refresh_dice_info; it is 0 at max level and left unchanged when the dice is not
    /// owned.
    /// </summary>
    int levelup_cost;

    void Awake()
    {
        dice_info = CGameUtility.find_in(gameObject, "dice_info").AddComponent<CDiceInfoUI>();
        jewels_ui = CGameUtility.find_in(gameObject, "dice_jewel").AddComponent<CJewelsInDiceUI>();
        user_jewels = CGameUtility.find_in(gameObject, "jewel_list").AddComponent<CUserJewelListUI>();
        user_jewels.initialize_in_dice_page();
        jewel_count = CGameUtility.find_in(gameObject, "inven_count").AddComponent<CInventoryCountUI>();
        special_skill_ui = CGameUtility.find_in(gameObject, "special_skill").AddComponent<CJewelSpecialSkillInfoUI>();
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_dice"), gameObject, "on_dice_button");
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_make_jewel"), gameObject, "on_make_jewel");
        gameObject.AddComponent<CMoveItemShopUI>().initialize(ITEM_CATEGORY.DICE);
    }

    public static void enter()
    {
        CUIManager ui = CUIManager.get_uimanager();
        ui.set_visible(UISTATE.MYROOM_DICEINVEN, true);
        ui.set_visible(UISTATE.DICE_ITEM_LIST, true);
        CSingletonMonobehaviour<CTutorialGuidePageManager>.Instance.show_if_first_entrance(TUTORIAL_GUIDE_PAGE_KEY.TUTO_DICE);
        CSingletonMonobehaviour<CNetworkManager>.Instance.change_listener(CItemShopUI.get_network_listener());
        ui.get_object(UISTATE.POPUP_GAME_MAIN_BAR).GetComponent<CUserinfoBarUI>().show();
        CUserinfoBarUI.update_title_text("UI_PAGE_TITLE_DICE");

        ui.get_object(UISTATE.DICE_ITEM_LIST).GetComponent<CDiceListUI>().show();
        // The first dice shown is the owner's active one.
        ui.get_object(UISTATE.MYROOM_DICEINVEN).GetComponent<CMyroomDiceUI>().show_dice(CSingleton<CUserManager>.Instance.Owner.get_active_dice().refitem);
    }

    // an owned dice becomes the active one
    void show_dice(RefItem refitem)
    {
        current_refitem = refitem;
        // jewels_ui.refresh decides selected_dice, so it must run before selected_dice is read
        // below; null means the owner has no dice of this item.
        jewels_ui.refresh(refitem);
        CUserDice dice = jewels_ui.selected_dice;
        if (dice == null)
        {
            special_skill_ui.hide();
        }
        else
        {
            // The list is given the item id so that its marking follows the new active dice.
            CSingleton<CUserManager>.Instance.Owner.change_active_item(ITEM_CATEGORY.DICE, dice.dice_idx);
            CUIManager.get_uimanager().get_object(UISTATE.DICE_ITEM_LIST).GetComponent<CDiceListUI>().activedice_changed(refitem.id);
        }
        refresh_dice_info();
        refresh_user_jewels();
    }

    void refresh_dice_info()
    {
        CUserDice dice = jewels_ui.selected_dice;
        if (dice == null)
        {
            dice_state = USER_DICE_STATE.NOT_EXIST;
            dice_info.refresh(current_refitem, dice_state, 0);
            return;
        }

        // When no level row is found for the current level, the dice is treated as max level, with
        // no cost and no levelup.
        RefDiceLevel ref_level = RefDiceLevel.find_level(dice.level);
        if (ref_level == null)
        {
            dice_state = USER_DICE_STATE.MAX_LEVEL;
            levelup_cost = 0;
        }
        else
        {
            short vip_option = RefVipData.get_vip_option(CSingleton<CUserManager>.Instance.Owner.vip_point, RefVipData.VIP_BENEFIT_CODE.DISCOUNT_DICE_UPGRADE_COST);
            levelup_cost = (int)CMirotraHelper.calc_discount(ref_level.cost, vip_option);
            // Money equal to the cost is enough; only strictly less blocks the levelup.
            dice_state = CSingleton<CUserManager>.Instance.Owner.money < levelup_cost
                ? USER_DICE_STATE.NOT_ENOUGH_MONEY_TO_LEVELUP : USER_DICE_STATE.LEVELUP_NOW;
        }
        dice_info.refresh(dice, dice_state, levelup_cost);
    }

    // buys the dice (game money once the level allows it, stars before) or levels it up
    void on_dice_button()
    {
        // dice_state comes from the last refresh_dice_info; MAX_LEVEL has no case, so the button
        // then does nothing.
        switch (dice_state)
        {
            case USER_DICE_STATE.NOT_EXIST:
                CURRENCY_TYPE currency = current_refitem.is_level_enough(CSingleton<CUserManager>.Instance.Owner)
                    ? CURRENCY_TYPE.GAME_MONEY : CURRENCY_TYPE.STAR;
                CItemPurchasePopupManager.open(ITEM_CATEGORY.DICE, current_refitem, currency);
                break;
            case USER_DICE_STATE.NOT_ENOUGH_MONEY_TO_LEVELUP:
                CMessageBoxUtil.show_charge_gamemoney();
                break;
            case USER_DICE_STATE.LEVELUP_NOW:
                CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_dice_levelup_req(current_refitem.id);
                break;
        }
    }

    void on_make_jewel()
    {
        CJewelEquipUI.hide();
        CMakeJewelUI.enter();
    }

    public bool has_current_dice()
    {
        return jewels_ui.selected_dice != null;
    }

    public void on_touch_dice(RefItem refitem)
    {
        // An owned dice may have unsaved jewel edits, so they are saved first and the touched item
        // waits in next_refitem until the save succeeds; an unowned one has nothing to save and is
        // shown at once.
        if (has_current_dice())
        {
            next_refitem = refitem;
            save_current_dice_slot_req(SAVE_DICE_SLOT_REASON.CHANGE_DICE);
        }
        else
        {
            show_dice(refitem);
        }
    }

    public void save_current_dice_slot_req(SAVE_DICE_SLOT_REASON reason)
    {
        save_reason = reason;
        // Reads selected_dice.dice_idx, so an owned dice must be shown; on_touch_dice checks this
        // before calling.
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_save_dice_jewel_slots(jewels_ui.selected_dice.dice_idx, jewels_ui.client_jewel_slots);
    }

    public void on_succeeded_slot_save()
    {
        // Every slot of the dice is marked saved, then the client slots are rebuilt from the saved
        // ones before the follow-up action runs.
        jewels_ui.selected_dice.jewel_slots.ForEach(obj => obj.save());
        jewels_ui.update_db_slot_to_client_slot();
        switch (save_reason)
        {
            case SAVE_DICE_SLOT_REASON.CHANGE_DICE:
                show_dice(next_refitem);
                break;
            case SAVE_DICE_SLOT_REASON.EXIT_DICE_PAGE:
                // Leaving the room sends the ItemDBID of the owner's active dice.
                CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_exit_myroom_req(
                    CSingleton<CUserManager>.Instance.Owner.get_active_item(ITEM_CATEGORY.DICE).ItemDBID);
                break;
        }
        // the save button of the jewel slots sends without a reason
        save_reason = SAVE_DICE_SLOT_REASON.SAVE_BUTTON;
    }

    // a jewel put in since the last save comes back to the inventory for free; a saved one can only be removed or returned, for a price
    public void on_takeoff_jewel(byte slot_number, long jewel_idx)
    {
        CJewelSlot slot = jewels_ui.selected_dice.jewel_slots.Find(obj => obj.slot_number == slot_number);
        if (slot.modify_state == CDiceJewelSlotUI.SLOT_MODIFY_STATE.CLIENT_SLOT_BEFORE_SAVE)
        {
            jewels_ui.takeoff(slot_number, jewel_idx);
            // The jewel is looked up by its index in the owner's data and put back into the
            // inventory; the list and count are then redrawn.
            CSingleton<CUserManager>.Instance.Owner.put_one_into_inventory(CSingleton<CUserManager>.Instance.Owner.find_jewel(jewel_idx));
            refresh_user_jewels();
        }
        else
        {
            // A saved jewel opens the equip popup for this dice and jewel instead.
            CJewelEquipUI.show_in_slot(jewels_ui.selected_dice.dice_idx, CSingleton<CUserManager>.Instance.Owner.find_jewel(jewel_idx));
        }
    }

    public void hide_jewel_selected_icon()
    {
        jewels_ui.hide_all_selected_icon();
        user_jewels.hide_all_selected_icon();
    }

    public void refresh_user_jewels()
    {
        user_jewels.refresh();
        jewel_count.refresh(ITEM_CATEGORY.JEWEL);
    }

    public void refresh_specialskills(List<RefJewelSpecialSkill> refskills)
    {
        special_skill_ui.refresh(refskills);
    }

    public void on_succeeded_remove_jewel()
    {
        CJewelEquipUI.hide();
        hide_jewel_selected_icon();
    }

    public void restore_not_saved_jewel_slots()
    {
        jewels_ui.restore_not_saved_slots();
    }

    // after the server changed the shown dice or its jewels
    public static void refresh_current_dice()
    {
        CMyroomDiceUI ui = CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).GetComponent<CMyroomDiceUI>();
        // The client slots are rebuilt from the saved ones first, so the redraw shows what the
        // server holds.
        ui.jewels_ui.update_db_slot_to_client_slot();
        ui.refresh_dice_info();
        ui.refresh_user_jewels();
    }

    // a bought dice: its purchase popup closes
    public void refresh_dice(RefItem refitem)
    {
        // show_dice then redraws the whole page for the bought item.
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INSHOP_DICE_PURCHASE, false);
        show_dice(refitem);
    }
}
