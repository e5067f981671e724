/*
 * Shows or hides the button's text_clear child through show_clear_state.
 */
using UnityEngine;

using MarbleGameServer.ReferenceData;

public class CStageButton : MonoBehaviour {
	private GameObject clear_ui;

	private void Awake() {
		clear_ui = CGameUtility.find_in(gameObject, "text_clear");
	}

	public void show_clear_state(bool flag) {
		NGUITools.SetActive(clear_ui, flag);
	}
}
