/*
 * Fills a level display with the character's name, an experience slider and, when the prefab has a
 * grade child, a grade display. refresh turns the experience into a gauge fraction through the
 * level table for the character's grade and hands it to the slider mover that Awake attaches.
 */
using UnityEngine;
using MarbleGameServer.Character;
using MarbleGameServer.ReferenceData;

public class CCharacterLevelUI : MonoBehaviour {
	UILabel char_name;
	UISlider exp_slider;
	CCharacterGradeUI grade_ui;

	void Awake () {
		char_name = CGameUtility.find_in(gameObject, "Label_char").GetComponent<UILabel>();
		exp_slider = CGameUtility.find_in(gameObject, "char_lv_slider").GetComponent<UISlider>();
		exp_slider.gameObject.AddComponent<CUISliderMover>();
		// The grade widget is optional: without a "char_card_grd" child, grade_ui stays null and
		// refresh skips the grade.
		if (CGameUtility.find_in(gameObject, "char_card_grd") != null) {
			grade_ui = gameObject.AddComponent<CCharacterGradeUI>();
		}
	}

	public void refresh (CCharacter character, bool for_levelup) {
		char_name.text = character.refitem.item_name;

		RefCharacterLevel ref_level_character = RefCharacterLevel.find_level(character.grade, character.exp_level);
		float percent = ref_level_character.calc_current_exp_gage(character.exp_level);
		// A level-up uses the mover's refresh_twice instead of its single refresh, so the gauge
		// animates differently for a level gain.
		if (for_levelup) {
			exp_slider.GetComponent<CUISliderMover>().refresh_twice(percent);
		} else {
			exp_slider.GetComponent<CUISliderMover>().refresh(percent);
		}

		//grade
		if (grade_ui != null) {
			grade_ui.refresh_with_big_size(character.grade);
		}
		
	}

	public void set_visible_slider (bool visible) {
		NGUITools.SetActive(exp_slider.gameObject, visible);
	}
}
