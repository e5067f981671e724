/*
 * Handles server messages for this view. Entering a single-play battle room hides every UI, shows
 * the battle loading screen and hands it the received data, while item expiry reuses the main
 * menu's handler.
 */
using System.Collections.Generic;

public class CStageViewListener : CMsgListener {
	public void initialize() {
		register_function(PROTOCOL.ENTER_SINGLEPLAY_BATTLEROOM, on_enter_singleplay_battleroom);
		register_function(PROTOCOL.ITEM_EXPIRED_ACK, CMainMenuListener.on_item_expired_ack);
	}

	private void on_enter_singleplay_battleroom(Dictionary<byte, object> data) {
		CUIManager.get_uimanager().set_visible_all(false);
		CUIManager.get_uimanager().set_visible(UISTATE.BATTLE_LOADING, true);
		CUIManager.get_uimanager().get_object(UISTATE.BATTLE_LOADING).GetComponent<CBattleLoadingUI>().start_loading(data);
	}
}
