/*
 * Button for one social free-charge type; set_charge_type must be called before use. refresh
 * switches between the waiting and available displays from the owner's free-charge manager and
 * updates the remaining-time text. A click does nothing while waiting. In the editor, Facebook
 * opens a notice popup and other types send a free-charge request directly.
 */
using UnityEngine;

public class CSocialChargeButton : MonoBehaviour
{
    private CSocialChargeRemainTimeUI remain_time_ui;
    private FREE_CHARGE_TYPE charge_type;
    private CSocialChargeAvailable available_state;
    private CSocialChargeWaiting waiting_state;

    void Awake()
    {
        // Added first because set_charge_type forwards the type to it and can be called right
        // after Awake.
        remain_time_ui = gameObject.AddComponent<CSocialChargeRemainTimeUI>();
        
        UIButtonMessage button_message = gameObject.AddComponent<UIButtonMessage>();
        button_message.target = gameObject;
        button_message.functionName = "on_charge";
        
        available_state = gameObject.AddComponent<CSocialChargeAvailable>();
        waiting_state = gameObject.AddComponent<CSocialChargeWaiting>();

        // The amount label is set once here from a fixed value and does not change with the charge
        // type.
        CGameUtility.find_in(gameObject, "Label03").GetComponent<UILabel>().text = "+ " + CGameUtility.convert_to_comma(50000);
    }

    private void on_charge()
    {
        if (CSingleton<CUserManager>.Instance.Owner.social_free_charge_manager.is_need_to_waiting(charge_type))
            return;

        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            if (charge_type == FREE_CHARGE_TYPE.SOCIAL_FACEBOOK)
            {
                // Colliders under the charge screen and the main bar are turned off, so the notice
                // popup is the only thing that takes input.
                CUIManager.enable_children_collider(CUIManager.get_uimanager().get_object(UISTATE.SOCIAL_FREE_CHARGE), false);
                CUIManager.enable_children_collider(CUIManager.get_uimanager().get_object(UISTATE.POPUP_GAME_MAIN_BAR), false);
                
                CUIManager.get_uimanager().set_visible(UISTATE.FACEBOOK_CHARGE_NOTICE, true);
                CUIManager.get_uimanager().get_object(UISTATE.FACEBOOK_CHARGE_NOTICE).GetComponent<CFacebookChargeNoticeUI>().refresh();
            }
            else
            {
                CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_free_charge_req(charge_type);
            }
        }
        else
        {
            // On a device only Google Plus does anything here, through the Android share call; the
            // Facebook case is empty.
            switch (charge_type)
            {
                case FREE_CHARGE_TYPE.SOCIAL_GOOGLE_PLUS:
                    CAndroidManager.Call("share_on_gplus", CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["SHARE_GPLUS_TEXT"].text_format);
                    break;
                case FREE_CHARGE_TYPE.SOCIAL_FACEBOOK:
                    break;
            }
        }
    }

    public void refresh()
    {
        // Skips everything when there is no owner.
        if (CSingleton<CUserManager>.Instance.Owner != null)
        {
            if (CSingleton<CUserManager>.Instance.Owner.social_free_charge_manager.is_need_to_waiting(charge_type))
            {
                waiting_state.set_visible(true);
                available_state.set_visible(false);
            }
            else
            {
                waiting_state.set_visible(false);
                available_state.set_visible(true);
            }

	        remain_time_ui.refresh_remain_time();
        }
    }

    public void set_charge_type(FREE_CHARGE_TYPE charge_type)
    {
        this.charge_type = charge_type;
        remain_time_ui.refresh(this.charge_type);
    }
}
