/*
 * Asks the player whether to upgrade to a starcity. Awake wires the OK and cancel buttons. refresh
 * shows the popup with the formatted cost. Each answer sends true or false through
 * CBattlePlaydataSender and hides the popup, and autoselect reuses the cancel path.
 */
using UnityEngine;
public class CPopupIngameUpgradeToStarcity : MonoBehaviour
{
    private UILabel cost_ui;
    void Awake()
    {
        UIButtonMessage message = null;
        // UIButtonMessage calls the method named in functionName on the target, so the private
        // handlers must keep these exact names.
        message = CGameUtility.find_in(gameObject, "Button_ok").AddComponent<UIButtonMessage>();
        message.target = gameObject;
        message.functionName = "on_ok";

        message = CGameUtility.find_in(gameObject, "Button_cancel").AddComponent<UIButtonMessage>();
        message.target = gameObject;
        message.functionName = "on_cancel";

        cost_ui = CGameUtility.find_in(gameObject, "cost01_num").GetComponent<UILabel>();
    }

    private void on_ok()
    {
        CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_upgrade_to_starcity(true);
        close();
    }

    private void on_cancel()
    {
        CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_upgrade_to_starcity(false);
        close();
    }

    private void close()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_UPGRADE_TO_STARCITY, false);
    }

    public void refresh(long price)
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_UPGRADE_TO_STARCITY, true);
        
        // The popup is made visible before the cost label is written.
        cost_ui.text = CGameUtility.convert_to_comma(price);
    }

    /// <summary>
    /// 시간 종료시 취소로 처리한다.
    /// </summary>
    public void autoselect()
    {
        on_cancel();
    }
}
