/*
 * Drives the screen where material characters are picked to level up a target. enter shows the
 * screen for a target, filters the character list for it, clears the part viewer and loads the
 * target viewer. Each list selection goes through on_selected_slot into the part viewer. After any
 * change, refresh_levelup_button recomputes whether level-up is allowed and the summed cost shown
 * by the target viewer.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;
using MarbleGameServer.Character;
using MarbleGameServer.Item;

public class CCharacterLevelUpPartSelect : MonoBehaviour {
	public CCharacterLevelUpPartViewer part_viewer	 { get; private set; }

	GameObject cover_text_obj;
	CCharacterLevelUpTargetViewer target_viewer;
	
	void Awake () {
		var char_info_part_empty	 = CGameUtility.find_in(gameObject, "char_info_part_empty");
		cover_text_obj				 = CGameUtility.find_in(char_info_part_empty, "Label_empty");
		part_viewer					 = CGameUtility.find_in(gameObject, "char_info_part").AddComponent<CCharacterLevelUpPartViewer>();
		target_viewer				 = CGameUtility.find_in(gameObject, "char_info_target").AddComponent<CCharacterLevelUpTargetViewer>();
	}

	public void refresh (CCharacter target_character) {
		CUIManager.get_uimanager().set_visible(UISTATE.CHARACTER_LEVELUP_PART_SELECT, true);
		// Until the first material is picked, the part viewer is hidden and the empty-state label
		// is shown.
		NGUITools.SetActive(part_viewer.gameObject, false);
		NGUITools.SetActive(cover_text_obj, true);
		var character_list	 = CUIManager.get_uimanager().get_object(UISTATE.CHARACTER_LIST).GetComponent<CCharacterListUI>();
		character_list.filter_when_levelup(target_character);
		part_viewer.clear();
		target_viewer.refresh(target_character);
		refresh_levelup_button();
	}

	public void on_selected_slot (CItem item) {
		Debug.Log("max level " + target_viewer.is_max_level());
		NGUITools.SetActive(cover_text_obj, false);
		NGUITools.SetActive(part_viewer.gameObject, true);
		var item_info	 = CUserManager.Instance.Owner.find_character(item.ItemDBID);
		// The target viewer's max-level simulation result is passed along so the part viewer adds
		// no new parts once the target would already reach max level.
		part_viewer.on_selected(item_info, target_viewer.is_max_level());
		refresh_levelup_button();
	}

	public void show_maxlevel_mark (bool visible) {
		target_viewer.set_visible_maxlevel_mark(visible);
	}

	public void refresh_levelup_button () {
		target_viewer.set_visible_button(can_levelup_req());
		target_viewer.refresh_levelup_cost(part_viewer.get_total_cost());
	}

	/// <summary>
	/// Level-up needs at least one selected part and money covering the summed part cost. For
	/// example, parts costing 100 and 150 need at least 250 money.
	/// </summary>
	public bool can_levelup_req () {
		if (!part_viewer.is_selected_any_card()) {
			return false;
		}
		return part_viewer.is_enough_money();
	}

	/// <summary>
	/// The static entry point finds the registered instance through the UI manager, so callers need
	/// no reference to it.
	/// </summary>
	public static void enter (CCharacter character) {
		var ui  = CUIManager.get_uimanager().get_object(UISTATE.CHARACTER_LEVELUP_PART_SELECT).GetComponent<CCharacterLevelUpPartSelect>();
		ui.refresh(character);
		CUserinfoBarUI.update_title_text("UI_PAGE_TITLE_CHARACTER_LVUP_CHOICE");
	}

	public static void exit () {
		CUIManager.get_uimanager().set_visible(UISTATE.CHARACTER_LEVELUP_PART_SELECT, false);
	}
}
