/*
 * Plays the level-up effect for one material card. refresh shows the card in a still state with
 * its animation stopped. turn_on then waits the given delay, plays a sound and the card animation,
 * and hides the whole object 0.2 seconds later.
 */
using UnityEngine;
using System.Collections;
using MarbleGameServer.Character;

public class CCharacterLevelUpEffectUI : MonoBehaviour {
	CCharacterCardUI card_ui		 = null;
	GameObject effect_ui		 = null;

	void Awake () {
		card_ui		 = CGameUtility.find_in(gameObject, "char_card_01").AddComponent<CCharacterCardUI>();
		effect_ui	 = CGameUtility.find_in(gameObject, "ef_img_white");
		card_ui.gameObject.AddComponent<CTweenObjectReset>();
	}

	public void refresh (CCharacter character) {
		NGUITools.SetActive(gameObject, true);
		NGUITools.SetActive(card_ui.gameObject, true);
		NGUITools.SetActive(effect_ui, false);
		// The animation is stopped here so the card stays idle until begin_effect plays it.
		card_ui.animation.Stop();
		card_ui.refresh(character);
	}

	public void turn_on (CCharacter character, float delay) {
		// Each call starts its own coroutine, so several cards can run staggered effects at the
		// same time.
		StartCoroutine(begin_effect(character, delay));
	}

    IEnumerator begin_effect (CCharacter character, float delay) {
		yield return new WaitForSeconds(delay);
		CSoundUtility.play("CHAR_LVUP_01");
        card_ui.animation.Play();
		NGUITools.SetActive(gameObject, true);
		card_ui.refresh(character);
		yield return new WaitForSeconds(0.2f);
		turn_off();
    }

	public void turn_off () {
		NGUITools.SetActive(gameObject, false);
	}
}
