using System.Collections.Generic;

// 매칭이 끝나 멀티플레이 배틀룸에 들어갈 때: 대기실 화면 그대로 로딩을 시작한다.
public class CPlayerSelectListener
{
    public static void on_enter_multiplay_battleroom(Dictionary<byte, object> data)
    {
        CUIManager.get_uimanager().get_object(UISTATE.BATTLE_LOADING).GetComponent<CBattleLoadingUI>().start_loading(data);
    }
}
