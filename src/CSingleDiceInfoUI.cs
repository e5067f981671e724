/*
 * Shows the remaining-turn count beside a dice icon. set_visible shows or hides the icon and the
 * number together, while set_turn_number only rewrites the label text.
 */
using UnityEngine;

public class CSingleDiceInfoUI : MonoBehaviour {
	private UILabel remain_turn_ui;
	private GameObject dice_ui;

	private void Awake() {
		dice_ui = CGameUtility.find_in(gameObject, "char_dice_turn");
		remain_turn_ui = CGameUtility.find_in(gameObject, "char_p_txt_num").GetComponent<UILabel>();
	}

	public void set_visible(bool flag) {
		NGUITools.SetActive(dice_ui, flag);
		NGUITools.SetActive(remain_turn_ui.gameObject, flag);
	}

	public void set_turn_number(int turn) {
		remain_turn_ui.text = turn.ToString();
	}

}
