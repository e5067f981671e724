/*
 * Drives the pre-battle shop where action cards and dice skills are bought. At wake it attaches an
 * action card popup, one dice skill slot per dice skill reference entry, and two VIP discount
 * panels. Refreshing either list shows its VIP panel only when the owner's VIP points give a
 * positive discount for that benefit. A purchase acknowledgement updates the bought item and then
 * refreshes the other list's slots by cost.
 */
using System.Collections.Generic;

using UnityEngine;

using MarbleGameServer.Character;


public class CBattleMatchingReadyUI : MonoBehaviour
{
    private CPopupIngameBuyActioncard actioncard_ui;
    private List<CDiceSkillShopSlotUI> dice_slots;

    private CSimpleVipOptionPanel vip_actioncard_option_panel;
    private CSimpleVipOptionPanel vip_dice_option_panel;

    private void Awake()
    {
        this.actioncard_ui = this.gameObject.AddComponent<CPopupIngameBuyActioncard>();

        // The list must exist before initialize_diceslots fills it.
        this.dice_slots = new List<CDiceSkillShopSlotUI>();
        this.initialize_diceslots();

        var go = CGameUtility.find_in(this.gameObject, "vip_info_card");
        this.vip_actioncard_option_panel = go.AddComponent<CSimpleVipOptionPanel>();

        go = CGameUtility.find_in(this.gameObject, "vip_info_dice");
        this.vip_dice_option_panel = go.AddComponent<CSimpleVipOptionPanel>();
    }

    // actioncard 
    public void refresh_actioncard_list(float duration, List<long> prices)
    {
        this.actioncard_ui.show_ui(duration, prices);

        // A discount of zero or less hides the action card VIP panel; a positive value is shown
        // with its benefit code.
        short discount = MarbleGameServer.ReferenceData.RefVipData.get_vip_option(CSingleton<CUserManager>.Instance.Owner.vip_point, 
            MarbleGameServer.ReferenceData.RefVipData.VIP_BENEFIT_CODE.DISCOUNT_ACTIONCARD);
        if (discount <= 0)
        {
            NGUITools.SetActive(this.vip_actioncard_option_panel.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(this.vip_actioncard_option_panel.gameObject, true);
            vip_actioncard_option_panel.refresh(
                MarbleGameServer.ReferenceData.RefVipData.VIP_BENEFIT_CODE.DISCOUNT_ACTIONCARD,
                discount
                );
        }

    }

    public void on_buy_actioncard_ack(byte slot_index, short card_id)
    {
        this.actioncard_ui.on_buy_actioncard_ack(slot_index, card_id);

        // Every dice slot is refreshed by cost after an action card purchase.
        this.dice_slots.ForEach((CDiceSkillShopSlotUI obj) => {
            obj.refresh_by_cost();
        });
    }

    // dice
    private void initialize_diceslots()
    {
        this.dice_slots.Clear();

        // Button names use a one-based, two-digit counter: the first reference entry binds
        // Button_dice_01 and the tenth binds Button_dice_10, following the dictionary's
        // enumeration order.
        int cnt = 1;
        foreach (var pair in CSingletonMonobehaviour<CGameReferences>.Instance.ref_dice_skills)
        {
            GameObject go = CGameUtility.find_in(this.gameObject, string.Format("Button_dice_{0:D2}", cnt));
            CDiceSkillShopSlotUI slot_script = CGameUtility.find_in(go, "dice_01").AddComponent<CDiceSkillShopSlotUI>();
            slot_script.set_diceskill(pair.Value);

            this.dice_slots.Add(slot_script);

            ++cnt;
        }
    }

    public void refresh_dice_skill_list()
    {
        this.dice_slots.ForEach((CDiceSkillShopSlotUI slot) =>
        {
            slot.refresh();
            // Each slot is refreshed and then switched on, undoing the turn_off from a previous
            // purchase.
            slot.turn_on(true);
        });

        short discount = MarbleGameServer.ReferenceData.RefVipData.get_vip_option(CSingleton<CUserManager>.Instance.Owner.vip_point,
            MarbleGameServer.ReferenceData.RefVipData.VIP_BENEFIT_CODE.DISCOUNT_SPECIAL_DICE_COST);
        if (discount <= 0)
        {
            NGUITools.SetActive(this.vip_dice_option_panel.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(this.vip_dice_option_panel.gameObject, true);
            vip_dice_option_panel.refresh(
                MarbleGameServer.ReferenceData.RefVipData.VIP_BENEFIT_CODE.DISCOUNT_SPECIAL_DICE_COST,
                discount
                );
        }
    }

    public void on_diceskill_bought(short refdice_skill_idx)
    {
        // Every slot stays off after a dice skill purchase until refresh_dice_skill_list turns
        // them on again.
        this.dice_slots.ForEach((CDiceSkillShopSlotUI obj) => {
            obj.turn_off();
        });

        CDiceSkillShopSlotUI found_slot = this.dice_slots.Find((CDiceSkillShopSlotUI obj) => {
            return obj.is_same(refdice_skill_idx);
        });

        // Find returns null when no slot matches refdice_skill_idx, and this call would then throw
        // NullReferenceException.
        found_slot.purchased();

        // Action card slots are refreshed by cost after the dice purchase.
        this.actioncard_ui.refresh_by_cost();
    }
}
