/*
 * Plays the level-up result. set_character_before_levelup snapshots the target before the request
 * is sent, and refresh receives the consumed materials and the updated target. The coroutine shows
 * the old info, lights one card effect per material in staggered order, then shows the new state
 * as max level, level gain or plain experience gain, and only then enables OK. on_ok goes to
 * target selection when max level is reached, otherwise back to material selection for the same
 * character.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MarbleGameServer.Character;
using MarbleGameServer.ReferenceData;

public class CCharacterLevelUpResultUI : MonoBehaviour {
	CCharacterInfoSetUI charinfo_set;
	List<CCharacterLevelUpEffectUI> effects;
	CCharacter char_before_levelup;
	CCharacter char_after_levelup;
	GameObject ok_button;

	void Awake () {
		ok_button					 = CGameUtility.find_in(gameObject, "Button_ok");
		UIButtonMessage btn			 = ok_button.AddComponent<UIButtonMessage>();
		btn.target					 = gameObject;
		btn.functionName			 = "on_ok";
		charinfo_set				 = CGameUtility.find_in(gameObject, "char_info").AddComponent<CCharacterInfoSetUI>();
		var charcard_effect			 = CGameUtility.find_in(gameObject, "char_card_effect");
		effects						 = new List<CCharacterLevelUpEffectUI>();
		// The first effect uses the prefab object itself and the loop adds MAX_PART_COUNT - 1
		// hidden clones, giving one effect per possible material.
		effects.Add(charcard_effect.AddComponent<CCharacterLevelUpEffectUI>());
		for (int i = 1; i < CCharacterLevelUpPartViewer.MAX_PART_COUNT; ++i) {
			var part_card	 = CGameUtility.clone(charcard_effect);
			part_card.SetActive(false);
			effects.Add(part_card.AddComponent<CCharacterLevelUpEffectUI>());
		}
		// The snapshot is a separate object created once here and overwritten on each level-up, so
		// it is not the instance passed to refresh.
		char_before_levelup			 = new CCharacter();
	}

	void on_ok () {
		CCharacterListUI.enter();
		CUIManager.get_uimanager().set_visible(UISTATE.POPUP_GAME_MAIN_BAR, true);
		CUserinfoBarUI.force_refresh();
		if (is_max_level()) {
			CCharacterLevelUpSelect.enter();
		} else {
			// By the time OK is visible, the coroutine has last refreshed the info set with
			// char_after_levelup, so this re-enters with the updated character.
			CCharacterLevelUpPartSelect.enter(charinfo_set.character);
		}
		close();
	}

	bool is_max_level () {
		RefCharacterLevel ref_level_after = RefCharacterLevel.find_level(char_after_levelup.grade, char_after_levelup.exp_level);
        return RefCharacterUpgrade.is_maxlevel(char_after_levelup.grade, ref_level_after.level);
	}
	
	void close () {
		CUIManager.get_uimanager().set_visible(UISTATE.REACH_MAX_CHARACTER_LEVEL, false);
		CUIManager.get_uimanager().set_visible(UISTATE.CHARACTER_LEVELUP_RESULT, false);
	}

	public void set_character_before_levelup (CCharacter character) {
		char_before_levelup.overwrite(character.char_idx, character.refitem.id, character.grade,
									  character.exp_level, character.stat, character.get_passiveskills());
	}

	public void refresh (List<CCharacter> stuff_characters, CCharacter character, int added_exp) {
		char_after_levelup = character;
		// Every other UI is hidden before the result screen is shown on its own.
		CUIManager.get_uimanager().set_visible_all(false);
		CUIManager.get_uimanager().set_visible(UISTATE.CHARACTER_LEVELUP_RESULT, true);
		// OK stays hidden until the coroutine finishes the whole sequence.
		NGUITools.SetActive(ok_button, false);
		charinfo_set.refresh(char_before_levelup);
		StartCoroutine(begin_effect(stuff_characters));
	}

	IEnumerator begin_effect (List<CCharacter> stuff_characters) {
		effects.ForEach((obj) => NGUITools.SetActive(obj.gameObject, false));
		// Effects are prepared for as many materials as there are effects; the loop stops at the
		// material count.
		for (int i = 0; i < effects.Count; ++i) {
			if (i >= stuff_characters.Count) {
				break;
			}
			effects[i].refresh(stuff_characters[i]);
		}

		yield return new WaitForSeconds(0.7f);
		float begin_delay		 = 0.1f;
		float end_delay			 = 0.1f;
		// For 3 materials, finish_time is (0.1 + 0.1) * 3 = 0.6 s. The effects start at 0.1, 0.2
		// and 0.3 s, and each hides 0.2 s after starting, so the last ends at 0.5 s, before the
		// wait is over.
		float finish_time		 = (begin_delay + end_delay) * stuff_characters.Count;

		for (int i = 0; i < stuff_characters.Count; ++i) {
			float accum_delay	 = begin_delay * (i + 1);
			effects[i].turn_on(stuff_characters[i], accum_delay);			
		}
		yield return new WaitForSeconds(finish_time);
		CSoundUtility.play("CHAR_LVUP_02");

		var ref_after_level	 = RefCharacterLevel.find_level(char_after_levelup.grade, char_after_levelup.exp_level);
		var ref_before_level = RefCharacterLevel.find_level(char_before_levelup.grade, char_before_levelup.exp_level);
		// Max level is checked first. Otherwise the level rows before and after are compared, so
		// only a real level gain uses the level-up animation.
		if (is_max_level()) {
			charinfo_set.refresh(char_after_levelup);
			yield return new WaitForSeconds(0.5f);
			CUIManager.get_uimanager().set_visible(UISTATE.REACH_MAX_CHARACTER_LEVEL, true);
			
			// The max-level banner appears 0.5 s after the new info and stays for 1 second.
			yield return new WaitForSeconds(1.0f);
			CUIManager.get_uimanager().set_visible(UISTATE.REACH_MAX_CHARACTER_LEVEL, false);
		} else if (ref_after_level.level > ref_before_level.level) {
			charinfo_set.refresh_for_levelup(char_after_levelup);
		} else {
			charinfo_set.refresh(char_after_levelup);
		}

		NGUITools.SetActive(ok_button, true);
	}
}
