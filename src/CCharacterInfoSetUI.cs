/*
 * Shows one character's stats, skill panel, card image, level bar and grade background together.
 * Awake attaches every child widget, so the refresh methods only work after it has run. Both
 * public refresh methods share refresh_default and differ only in whether the level bar animates
 * as a level-up. The shown character is kept in a property that clear resets to null.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;
using MarbleGameServer.Character;
public class CCharacterInfoSetUI : MonoBehaviour {
	public CCharacter character { get; private set; }

	CCharacterStatUI	 char_stat_ui;
	CSkillInfoPanelUI	 skillinfo;
	CCharacterCardUI	 charimage_ui;
	CCharacterLevelUI	 char_level_ui;
	UISlicedSprite		 bg_grade;

	void Awake () {
		// Each child widget gets its component added here at runtime, so the prefab children need
		// only the named objects, not the scripts.
		char_stat_ui	 = CGameUtility.find_in(gameObject, "char_option").AddComponent<CCharacterStatUI>();
		char_stat_ui.initialize(false);
		skillinfo		 = CGameUtility.find_in(gameObject, "char_skill_panel").AddComponent<CSkillInfoPanelUI>();
		charimage_ui	 = CGameUtility.find_in(gameObject, "char_card").AddComponent<CCharacterCardUI>();
		char_level_ui	 = CGameUtility.find_in(gameObject, "char_lv").AddComponent<CCharacterLevelUI>();
		bg_grade		 = CGameUtility.find_in(gameObject, "bg_main").GetComponent<UISlicedSprite>();
	}

	public void clear () {
		character = null;
	}

	void refresh_default (CCharacter character) {
		this.character = character;
		char_stat_ui.refresh(character);
		skillinfo.refresh(RefSkill.find_skill(character.refitem.id, character.grade), character);
		charimage_ui.refresh(character);
		// The grade is zero-padded to two digits to pick the background sprite, so grade 3 gives
		// "ms_back_ch03".
		bg_grade.spriteName	 = string.Format("ms_back_ch{0:D2}", character.grade);
	}

	public void refresh(CCharacter character) {
		refresh_default(character);
		char_level_ui.refresh(character, false);
	}

	public void refresh_for_levelup (CCharacter character) {
		refresh_default(character);
		char_level_ui.refresh(character, true);
	}
}
