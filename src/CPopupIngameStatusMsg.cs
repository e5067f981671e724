using UnityEngine;
using MarbleGameServer.ReferenceData;


// 일반 상태에서의 상단, 하단 메시지 UI
// - 시스템 메시지
// - 귓속말
// - 플레이어가 한 마디 등
public class CPopupIngameStatusMsg : MonoBehaviour
{
	private UILabel text_ui;

	void Awake()
	{
		text_ui = CGameUtility.find_in(gameObject, "text_message").GetComponent<UILabel>();
	}

	/// <summary>
	/// The text is set before the popup becomes visible, so the previous message never shows.
	/// </summary>
	public void show(string text)
	{
		text_ui.text = text;
		CUIManager.get_uimanager().set_visible(UISTATE.NOT_USED_POPUP_INGAME_STATUSMSG, true);
	}

	public void hide()
	{
		CUIManager.get_uimanager().set_visible(UISTATE.NOT_USED_POPUP_INGAME_STATUSMSG, false);
	}
}
