/*
 * Notice popup that shows the owner's nickname and closes from either of its two buttons. Awake
 * wires both buttons to send messages to this object. Closing re-enables colliders on the
 * free-charge screen and the main bar before it hides the notice.
 */
using UnityEngine;

public class CFacebookChargeNoticeUI : MonoBehaviour
{
    UILabel user_name_ui;

    void Awake()
    {
        GameObject contents = CGameUtility.find_in(this.gameObject, "game_exit");

        user_name_ui = CGameUtility.find_in(
                                contents, "Label01_name").GetComponent<UILabel>();

        // UIButtonMessage calls the method named in functionName on target when clicked, so the
        // strings must match the method names on this class.
        UIButtonMessage btn = CGameUtility.find_in(contents, "Button_ok").AddComponent<UIButtonMessage>();
        btn.target = this.gameObject;
        btn.functionName = "on_ok";
        
        btn = CGameUtility.find_in(contents, "Button_close").AddComponent<UIButtonMessage>();
        btn.target = this.gameObject;
        btn.functionName = "on_close";

    }

    public void refresh()
    {
        user_name_ui.text = CSingleton<CUserManager>.Instance.Owner.nickname;
    }

    void on_ok()
    {
        on_close();
    }

    void on_close()
    {
        CUIManager.enable_children_collider(CUIManager.get_uimanager().
                                            get_object(UISTATE.SOCIAL_FREE_CHARGE),
                                            true);
        CUIManager.enable_children_collider(CUIManager.get_uimanager().get_object(UISTATE.POPUP_GAME_MAIN_BAR), true);

        CUIManager.get_uimanager().set_visible(UISTATE.FACEBOOK_CHARGE_NOTICE, false);
    }
}
