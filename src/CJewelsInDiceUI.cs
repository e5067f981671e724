/*
 * Edits which jewels sit in the six slots of the selected dice. refresh finds the owner's dice for
 * a reference item and copies its slots into client_jewel_slots, a working list that equip and
 * takeoff change. Each edit is written back into the dice's slots and redrawn, and on_save sends
 * the working list to the server. A copy of the owner's jewel inventory is kept in
 * backup_jewel_inventory, and restore_not_saved_slots copies it back. With no owned dice
 * selected_dice is null and saving is blocked.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

using MarbleGameServer.Dice;
using MarbleGameServer.ReferenceData;

public class CJewelsInDiceUI : MonoBehaviour
{
    List<CDiceJewelSlotUI> slots;
    CJewelInventory backup_jewel_inventory;
    UILabel title_ui;
    public List<CJewelSlot> client_jewel_slots { get; private set; }
    public CUserDice selected_dice { get; private set; }

    void Awake()
    {
        slots = new List<CDiceJewelSlotUI>();
        // Slot UIs are added in order jewel_01 to jewel_06, so list index i holds slot number i+1;
        // refresh_jewel_slots depends on this.
        for (short i=1; i<=6; ++i) {
            slots.Add(CGameUtility.find_in(this.gameObject,
                                           string.Format("jewel_{0:D2}", i))
                      .AddComponent<CDiceJewelSlotUI>());
        }
        client_jewel_slots = new List<CJewelSlot>();
        selected_dice = null;
        backup_jewel_inventory = new CJewelInventory();
        title_ui = CGameUtility.find_in(this.gameObject,
                                        "text_dice").GetComponent<UILabel>();
        CGameUtility.add_button_event(CGameUtility.find_in(this.gameObject, "Button_save"), this.gameObject, "on_save");
    }

    public void hide_all_selected_icon()
    {
        slots.ForEach(obj => obj.selected(false));
    }

    public Boolean is_enable_save_button()
    {
        if (is_dice_not_mine())
            return false;
        
        // Saving is enabled only when the working slots differ from the dice's stored slots in
        // some position.
        return !is_same(selected_dice.jewel_slots, client_jewel_slots);
    }

    Boolean is_same(List<CJewelSlot> db_slot, List<CJewelSlot> client_slot)
    {
        if (db_slot == null)
            return false;

        // The comparison is by position, so the same jewels in swapped slots count as different:
        // [5,0] against [0,5] is not the same.
        if (db_slot.Count != client_slot.Count)
            return false;

        for (int i = 0; i < db_slot.Count; ++i) {
            if (client_slot[i].jewel_idx != db_slot[i].jewel_idx)
                return false;
        }
        return true;
    }

    void clone_jewel_slot(List<CJewelSlot> db_slot)
    {
        // New CJewelSlot objects are built, so edits to the working list do not touch the dice's
        // own slot objects until they are written back.
        client_jewel_slots.Clear();
        db_slot.ForEach(obj => {
            client_jewel_slots.Add(new CJewelSlot(
                obj.slot_number, obj.jewel_idx));
        });
    }

    public CDiceJewelSlotUI.SLOT_MODIFY_STATE get_slot_state(long jewel_idx)
    {
        return client_jewel_slots.Find(obj =>
                              obj.jewel_idx==jewel_idx).modify_state;
    }

    public void equip(CJewel jewel)
    {
        // Takes the first slot whose state is EMPTY. If every slot is filled, the equip is dropped
        // with only a log message.
        CJewelSlot slot = client_jewel_slots.Find(obj =>
                             obj.get_state() == CJewelSlot.JEWEL_SLOT_STATE.EMPTY);

        if (slot == null) {
            Debug.Log("failed to equip. cannot find same size slot.");
            return;
        }

        slot.equip(jewel.jewel_idx);

        // Writes the change through to the dice and redraws it, then refreshes the owner's jewel
        // list on the dice inventory screen.
        update_client_slot_to_db_slot();

        CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).GetComponent<CMyroomDiceUI>().refresh_user_jewels();
    }

    public void takeoff(byte slot_number, long jewel_idx)
    {
        // Both the slot number and the jewel index must match a working slot; otherwise nothing
        // changes and an error is logged.
        CJewelSlot slot = client_jewel_slots.Find(obj=>obj.slot_number==slot_number);
        if (slot == null) {
            Debug.LogError(string.Format("Cannot find slot. slot number {0}", slot_number));
            return;
        }
        if (slot.jewel_idx != jewel_idx) {
            Debug.LogError(string.Format("Cannot matched jewel. slot number {0}, jewel {1}", slot_number, jewel_idx));
            return;
        }
        slot.takeoff();

        update_client_slot_to_db_slot();
    }
    
    public void update_client_slot_to_db_slot()
    {
        // A false result from overwrite_slots is only logged. save is still called on every
        // working slot, and the view is redrawn from the dice's slots.
        if (!selected_dice.overwrite_slots(client_jewel_slots)) {
            Debug.LogError("Failed to update db slot. Each slot count is different.");
        }
        client_jewel_slots.ForEach(obj => {
            obj.save();
        });
        refresh_jewel_slots(selected_dice.jewel_slots);
    }

    public void update_db_slot_to_client_slot()
    {
        // Copies the dice's stored slots over the working list and redraws. The inventory backup
        // is retaken even when no dice is selected.
        if (selected_dice != null) {
            if (
                !CJewelSlot.overwrite_all(selected_dice.jewel_slots,
                                          client_jewel_slots)){

                Debug.LogError("Failed to update client slot. Each slot count is different. " 
                               + selected_dice.jewel_slots.Count
                               + ", " + client_jewel_slots.Count);
            }
            refresh_jewel_slots(selected_dice.jewel_slots);
        }
        sync_inventory_from_db();
    }
     
    public void refresh(RefItem refitem)
    {
        // Every slot UI is first reset to open, so slots the dice gives no data for show as empty.
        for(short i=0; i<slots.Count; ++i) {
            slots[i].opened((byte)(i+1));
        }

        CUser user = CSingleton<CUserManager>.Instance.Owner;
        CUserDice dice = user.find_dice_by_refid(refitem.id);

        // A dice the owner does not have leaves selected_dice null and the working list empty,
        // which disables saving.
        if (dice != null) {
            selected_dice = dice;
            clone_jewel_slot(dice.jewel_slots);
            refresh_jewel_slots(dice.jewel_slots);
        } else {
            selected_dice = null;
            client_jewel_slots.Clear();
        }

        title_ui.text = string.Format(
            CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_DICE_JEWEL_SLOT_TITLE"].text_format,
            refitem.item_name);

        // Takes a snapshot of the owner's inventory each time a dice is shown;
        // restore_not_saved_slots copies it back later.
        overwrite_jewel_inventory(CSingleton<CUserManager>.Instance.Owner.jewel_inventory, backup_jewel_inventory);

        hide_all_selected_icon();
    }

    void overwrite_jewel_inventory(CJewelInventory src, CJewelInventory target)
    {
        // target is cleared before src is read, so src and target must be different inventories or
        // the copy ends up empty.
        target.clear();
        src.jewels.ForEach(obj => {
            CJewel jewel = CSingleton<CUserManager>.Instance.Owner.find_jewel(obj.jewel_idx);
            target.add(jewel);
        });
    }

    public void restore_not_saved_slots()
    {
        overwrite_jewel_inventory(backup_jewel_inventory,
                                  CSingleton<CUserManager>.Instance.Owner.jewel_inventory);
    }

    public void sync_inventory_from_db()
    {
        overwrite_jewel_inventory(CSingleton<CUserManager>.Instance.Owner.jewel_inventory,
                                  backup_jewel_inventory);
    }

    public void refresh_current_slots()
    {
        if (selected_dice!=null)
            refresh_jewel_slots(selected_dice.jewel_slots);
    }

    void refresh_jewel_slots(List<CJewelSlot> slots)
    {
        for(int i=0; i<slots.Count; ++i) {
            CJewelSlot each_slot = slots[i];
            long jewel_idx = each_slot.jewel_idx;
            // slot_number starts at 1 while the UI list starts at 0, so slot 3 maps to
            // this.slots[2].
            int idx = each_slot.slot_number-1;
            if (jewel_idx == 0) {
                this.slots[idx].opened(each_slot.slot_number);
            } else if (jewel_idx != 0) {
                Debug.Log(string.Format("clone slot {0}, {1}", each_slot.slot_number, each_slot.modify_state));
                this.slots[idx].jewel_is_in(each_slot.slot_number, 
                                            jewel_idx, each_slot.modify_state);
            }
        }

        // Gathers every special skill of every equipped jewel, skipping skill index 0, and hands
        // the list to the dice inventory screen; a jewel with two skills adds two entries.
        List<RefJewelSpecialSkill> refskills = new List<RefJewelSpecialSkill>();
        slots.ForEach(slot => {
            if (slot.jewel_idx == 0)
                return;

            var jewel = 
            CSingleton<CUserManager>.Instance.Owner.find_jewel(slot.jewel_idx);

            jewel.ref_special_skill_idxes.ForEach(ref_skill_idx => {
                if (ref_skill_idx != 0) {
                    RefJewelSpecialSkill refskill =
                        CSingletonMonobehaviour<CGameReferences>.Instance.ref_jewel_special_skills.Find(obj =>
                                                                                    obj.idx == ref_skill_idx);
                    refskills.Add(refskill);
                }
            });
        });

        var myroom_diceinven_ui = CUIManager.get_uimanager().get_object(UISTATE.MYROOM_DICEINVEN).GetComponent<CMyroomDiceUI>();
        myroom_diceinven_ui.refresh_specialskills(refskills);
    }

    void on_save()
    {
        if (is_dice_not_mine()) {
            return;
        }
        long dice_idx = selected_dice.dice_idx;
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_save_dice_jewel_slots(dice_idx,
                                                                                          client_jewel_slots);
    }

    Boolean is_dice_not_mine()
    {
        return selected_dice == null;
    }
}
