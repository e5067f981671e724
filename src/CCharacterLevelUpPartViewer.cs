/*
 * Holds up to MAX_PART_COUNT selected material characters, shows them in card slots and sums their
 * level-up cost. on_selected toggles a character in or out of part_list, and a slot touch takes
 * one out. Both paths keep the character list's selected marks in step and redraw the slots. Each
 * selection also shows that character in the attached info set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using MarbleGameServer.ReferenceData;
using MarbleGameServer.Character;

public class CCharacterLevelUpPartViewer : MonoBehaviour {
	/// <summary>
	/// This sets the number of slots built here and the number of result effects in
	/// CCharacterLevelUpResultUI.
	/// </summary>
	public static readonly int MAX_PART_COUNT	 = 6;
	public List<CCharacter> part_list	{ get; private set; }
    CCharacterInfoSetUI charinfo_set;
	List<CCharacterCardUI> part_cards_slot;
	CSimpleVipOptionPanel vip_option_panel;

	void Awake () {
		charinfo_set = gameObject.AddComponent<CCharacterInfoSetUI>();
		part_cards_slot = new List<CCharacterCardUI>();
		for (int i = 0; i < MAX_PART_COUNT; ++i) {
			// Slot object names are 1-based, so i = 0 finds "char_card_01".
			GameObject part_card_slot = CGameUtility.find_in(gameObject, string.Format("char_card_{0:D2}", i + 1));
			// A slot's index equals the position in part_list it shows, because refresh_slots
			// fills the slots in list order.
			part_card_slot.AddComponent<CCharacterLevelUpPartTouch>().initialize(i, on_touch_part_character_slot);
			CCharacterCardUI card_ui = CGameUtility.find_in(part_card_slot, "char_card").AddComponent<CCharacterCardUI>();
			part_cards_slot.Add(card_ui);
		}
		part_list = new List<CCharacter>();
		vip_option_panel = CGameUtility.find_in(gameObject, "vip_info").AddComponent<CSimpleVipOptionPanel>();
	}

	public void clear () {
		part_list.Clear();
	}

	public bool is_full () {
		return part_list.Count >= MAX_PART_COUNT;
	}

	public bool is_selected_any_card () {
		return part_list.Count >= 1;
	}

	/// <summary>
	/// Each part adds the cost of its own level row for its grade and experience; an empty list
	/// gives 0.
	/// </summary>
	public int get_total_cost() {
		int total_cost = 0;
		foreach (var card in part_list) {
			RefCharacterLevel ref_level_character = RefCharacterLevel.find_level(card.grade, card.exp_level);
			total_cost += ref_level_character.cost;
		}
		return total_cost;
	}

	public bool is_enough_money () {
		if (CUserManager.Instance.Owner.money < get_total_cost()) {
			return false;
		}
		return true;
	}

	public void on_touch_part_character_slot (int slot_index) {
		// Touching a slot past the selected count does nothing; with 2 parts, slots 2 to 5 are
		// ignored.
		if (slot_index >= part_list.Count) {
			return;
		}
		var item_info = part_list[slot_index];
		show_selected_char(item_info);
		remove(item_info);
		refresh_slots();
		// The touch path does not pass through the parent screen, so its button state and cost are
		// refreshed here directly.
		CUIManager.get_uimanager().get_object(UISTATE.CHARACTER_LEVELUP_PART_SELECT).GetComponent<CCharacterLevelUpPartSelect>().refresh_levelup_button();
	}

	public void on_selected (CCharacter character, bool is_max_level) {
		show_selected_char(character);
		// Matching is by char_idx, so picking an already selected character deselects it. A new
		// one is added only while fewer than six are held and the target is not at max level;
		// otherwise only the info display changes.
		if (part_list.Exists((obj) => obj.char_idx == character.char_idx)) {
			remove(character);
		} else if (!is_full() && !is_max_level) {
			part_list.Add(character);
			CCharacterListUI.set_visible_selected_mark(character.char_idx, true);
		}
		refresh_slots();
	}

	void refresh_slots () {
		// All slots are hidden first, then the first part_list.Count slots are shown, so removed
		// parts leave no stale cards.
		part_cards_slot.ForEach((obj) => NGUITools.SetActive(obj.gameObject, false));
		for (int i = 0; i < part_list.Count; ++i) {
			NGUITools.SetActive(part_cards_slot[i].gameObject, true);
			part_cards_slot[i].refresh(part_list[i]);
		}

		short option_level	 = RefVipData.get_vip_option(CUserManager.Instance.Owner.vip_point, RefVipData.VIP_BENEFIT_CODE.INCREASE_CHARACTER_LEVELUP_EXP);
		// The VIP panel is shown only for a positive option level of the level-up experience
		// benefit.
		if (option_level <= 0) {
			NGUITools.SetActive(vip_option_panel.gameObject, false);
		} else {
			NGUITools.SetActive(vip_option_panel.gameObject, true);
			vip_option_panel.refresh(RefVipData.VIP_BENEFIT_CODE.INCREASE_CHARACTER_LEVELUP_EXP, option_level);
		}
	}

	void remove (CCharacter character) {
		part_list.Remove(character);
		CCharacterListUI.set_visible_selected_mark(character.char_idx, false);
	}

	void show_selected_char (CCharacter character) {
		charinfo_set.refresh(character);
	}
}
