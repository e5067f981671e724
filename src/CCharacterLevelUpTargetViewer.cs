/*
 * Shows the target character during material selection: its card, a level bar with a simulated
 * post-level-up experience, the level-up button and the cost. refresh_levelup_cost applies any VIP
 * discount, updates the cost display and reruns the simulation; is_max_level exposes the
 * simulation's max-level result to the part select screen. on_levelup rechecks the parent screen's
 * conditions, asks for confirmation when high-grade materials are used, then snapshots the target
 * for the result screen and sends the request with the selected parts.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;
using MarbleGameServer.Character;

public class CCharacterLevelUpTargetViewer : MonoBehaviour {
	CCharacterCardUI charimg_ui;
	CCharacterLevelUI char_level_ui;
	CCharacterLevelupSimulationUI levelup_simulation_ui;
    long target_item_idx;
    UISprite levelup_sprite;
    CItemCostUI itemcost_ui;
    CCharacter target_character;
	CSimpleVipOptionPanel vip_option_panel;
	UILabel num_vip;
	UILabel button_text;

	void Awake () {
		charimg_ui = CGameUtility.find_in(gameObject, "char_card").AddComponent<CCharacterCardUI>();
		char_level_ui = CGameUtility.find_in(gameObject, "char_lv").AddComponent<CCharacterLevelUI>();
		// The simulation component sits on the same object as the level display it draws over.
		levelup_simulation_ui = char_level_ui.gameObject.AddComponent<CCharacterLevelupSimulationUI>();
		
        UIButtonMessage btn = CGameUtility.find_in(gameObject, "Button_lv").AddComponent<UIButtonMessage>();
        btn.target = gameObject;
        btn.functionName = "on_levelup";
        button_text = CGameUtility.find_in(btn.gameObject, "text_01").GetComponent<UILabel>();
        levelup_sprite = CGameUtility.find_in(btn.gameObject, "bg01").GetComponent<UISprite>();

        itemcost_ui = gameObject.AddComponent<CItemCostUI>();
		vip_option_panel = CGameUtility.find_in(gameObject, "vip_info").AddComponent<CSimpleVipOptionPanel>();
		num_vip = CGameUtility.find_in(gameObject, "num_vip").GetComponent<UILabel>();
	}

	public void refresh (CCharacter character) {
		target_character = character;
		// Only the index is used later: send_levelup fetches the character again from the owner by
		// this index.
		target_item_idx = character.char_idx;
		charimg_ui.refresh(character);
		char_level_ui.refresh(character, false);
		// The simulation is cleared so the previous target's estimate is not shown.
		levelup_simulation_ui.clear();
	}

	public void set_visible_maxlevel_mark (bool visible) {
		charimg_ui.level_max_ui.force_set_visible(visible);
	}

	short get_vip_option () {
		return RefVipData.get_vip_option(CUserManager.Instance.Owner.vip_point, RefVipData.VIP_BENEFIT_CODE.DISCOUNT_CHARACTER_LEVELUP_COST);
	}
	
	public void refresh_levelup_cost(int cost) {
		int final_cost	 = cost;
		short vip_option = get_vip_option();
		// A nonzero VIP option discounts the cost and shows the discounted number; otherwise the
		// final cost stays equal to the original.
		if (vip_option != 0) {
			NGUITools.SetActive(num_vip.gameObject, true);
			NGUITools.SetActive(vip_option_panel.gameObject, true);
			final_cost  = (int) CMirotraHelper.calc_discount(cost, vip_option);
			refresh_vip_option(vip_option, final_cost);
		} else {
			NGUITools.SetActive(num_vip.gameObject, false);
			NGUITools.SetActive(vip_option_panel.gameObject, false);
		}
		// The cost UI receives both the original and the final cost along with the owner's money.
		itemcost_ui.refresh(CURRENCY_TYPE.MONEY, CUserManager.Instance.Owner.money, cost, final_cost);
		// The simulation is rerun on every cost update, which happens after each change to the
		// selected parts.
		levelup_simulation_ui.refresh_after_exp(target_character);
	}

	void refresh_vip_option (short option, int cost) {
		vip_option_panel.refresh(RefVipData.VIP_BENEFIT_CODE.DISCOUNT_CHARACTER_LEVELUP_COST, option);
		num_vip.text = CGameUtility.convert_to_comma(cost);
	}
	
	public void set_visible_button(bool flag) {
		// The flag changes only the look; on_levelup rechecks can_levelup_req, so pressing the
		// brown button sends nothing.
		if (flag) {
			levelup_sprite.spriteName = "ms_bt_yellow_new";
			button_text.color = CGameUtility.HEX2COLOR("451e00");
		} else  {
			levelup_sprite.spriteName = "ms_bt_brown_new";
			button_text.color = CGameUtility.HEX2COLOR("291303");
		}
		levelup_sprite.MakePixelPerfect();
	}

	CCharacter get_character () {
		return CUserManager.Instance.Owner.find_character(target_item_idx);
	}

	void on_levelup () {
		CCharacterLevelUpPartSelect ui  = CUIManager.get_uimanager().get_object(UISTATE.CHARACTER_LEVELUP_PART_SELECT).GetComponent<CCharacterLevelUpPartSelect>();
		if (ui.can_levelup_req()) {
			// With high-grade materials, the request is sent only from the confirmation box's
			// accept callback.
			if (CGameUtility.has_highgrade_characters(ui.part_viewer.part_list)) {
				CMessageBoxTwoButtons.show_msgbox_by_textcode("UI_CHAR_GRD3_USE_WARNING", delegate {
					send_levelup();
				});		
			} else {
				send_levelup();
			}
		}
	}

	void send_levelup () {
		CCharacterLevelUpPartSelect ui  = CUIManager.get_uimanager().get_object(UISTATE.CHARACTER_LEVELUP_PART_SELECT).GetComponent<CCharacterLevelUpPartSelect>();
		var character = CUserManager.Instance.Owner.find_character(target_item_idx);
		// The snapshot is taken before sending so the result screen can compare levels before and
		// after.
		CUIManager.get_uimanager().get_object(UISTATE.CHARACTER_LEVELUP_RESULT).GetComponent<CCharacterLevelUpResultUI>().set_character_before_levelup(character);
		CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_character_levelup(target_item_idx, ui.part_viewer.part_list);
	}	

	public bool is_max_level () {
		return levelup_simulation_ui.is_max_level;
	}
}
