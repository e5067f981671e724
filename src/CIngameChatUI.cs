using UnityEngine;

// 배틀 중 이모티콘 채팅 (POPUP_INGAME_CHAT): 고른 이모티콘을 모두에게 보인다.
public class CIngameChatUI : MonoBehaviour
{
    void Awake()
    {
        CEmoticonViewUI view = CGameUtility.find_in(gameObject, "emoticon_page").AddComponent<CEmoticonViewUI>();
        view.initialize(on_touch_emoticon);
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_close"), gameObject, "hide");
    }

    public void show()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_CHAT, true);
    }

    public void hide()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_CHAT, false);
    }

    // PLAY_DATA: PRINT_EMOTICON, short emoticon item id (서버는 모두에게 PRINT_EMOTICON 으로 알린다)
    private void on_touch_emoticon(RefEmoticon emoticon)
    {
        hide();
        CPacket packet = CPacket.create(PROTOCOL.PLAY_DATA);
        packet.push(PLAY_DATA_TYPE.PRINT_EMOTICON);
        packet.push(emoticon.item_id);
        packet.send();
    }
}
