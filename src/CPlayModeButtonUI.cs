using UnityEngine;

// 모드 버튼의 공통 부분: 누르면 아무나와 대전을 신청한다.
public class CPlayModeButtonUI : MonoBehaviour
{
    void Awake()
    {
        CGameUtility.add_button_event(gameObject, gameObject, "on_touch");
    }

    public void show()
    {
        NGUITools.SetActive(gameObject, true);
    }

    private void on_touch()
    {
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_playwith_anyone_req();
    }
}
