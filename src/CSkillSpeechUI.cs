/*
 * Fills the skill cut-in panel with a character's skill speech, portrait sprite and team-coloured
 * background. refresh stores the given UI state and derives both sprite names from reference data,
 * while get_state reports the fixed left skill-info state.
 */
using UnityEngine;

using MarbleGameServer.ReferenceData;
using MarbleGameServer.BattlePlay.CreditCard;

public class CSkillSpeechUI : MonoBehaviour {
	private UISprite char_img, char_bg;
	private UILabel speech_ui, user_name_ui;
	private UISTATE state;

	private void Awake() {
		var main_obj = CGameUtility.find_in(gameObject, "panel_skill");
		var char_obj = CGameUtility.find_in(main_obj, "char_img");

		char_img = CGameUtility.find_in(char_obj, "img_character").GetComponent<UISprite>();
		speech_ui = CGameUtility.find_in(main_obj, "Label").GetComponent<UILabel>();
		char_bg = CGameUtility.find_in(main_obj, "char_bg").GetComponent<UISprite>();
	}

	public void refresh(UISTATE state, RefCharacter refchar, string user_name, byte player_index, byte alliance_index, CCreditCard star_card) {
		this.state = state;

		speech_ui.text= refchar.skill.speech;

		// For example, a character whose resource is "abc" gets the sprite "login_abc".
		// MakePixelPerfect then resizes the widget to the sprite's native size.
		char_img.spriteName = string.Format("login_{0}", refchar.resource);
		char_img.MakePixelPerfect();

		var ref_bg= RefTeamColorUI.find_teamcolor_ui(UI_TYPE.SKILL_CUTIN_BG, player_index, alliance_index);

		char_bg.spriteName = ref_bg.resource;
		char_bg.MakePixelPerfect();
	}
	public static UISTATE get_state() {
		return UISTATE.POPUP_INGAME_SKILL_INFO_LEFT;
	}
}
