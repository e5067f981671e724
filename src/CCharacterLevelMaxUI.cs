/*
 * Toggles a max-level icon on a character card. refresh compares the level looked up from the
 * character's grade and experience with that grade's maximum level in the upgrade table, and
 * force_set_visible sets the icon directly without that check.
 */
using UnityEngine;
using MarbleGameServer.Character;
using MarbleGameServer.ReferenceData;

public class CCharacterLevelMaxUI : MonoBehaviour {
	GameObject max_icon;

	void Awake () {
        max_icon = CGameUtility.find_in(gameObject, "char_card_max");
	}

	public void refresh(CCharacter character) {
		RefCharacterLevel ref_level_character = RefCharacterLevel.find_level(character.grade, character.exp_level);
		RefCharacterUpgrade ref_level_upgrade = CSingletonMonobehaviour<CGameReferences>.Instance.ref_character_upgrade[character.grade];
		// Reaching or passing the grade's max_level shows the icon; for example, level 30 against
		// a max of 30 shows it.
		if (ref_level_character.level >= ref_level_upgrade.max_level) {
			NGUITools.SetActive(max_icon, true);
		} else {
			NGUITools.SetActive(max_icon, false);
		}
	}

	public void force_set_visible (bool flag) {
		NGUITools.SetActive(max_icon, flag);
	}
}
