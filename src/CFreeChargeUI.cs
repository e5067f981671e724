/*
 * Free-charge popup that shows how many free charges remain. Awake binds three buttons. refresh
 * updates the count label and disables the charge button when no charges remain. on_charge hides
 * the popup before it sends the charge request.
 */
using UnityEngine;

public class CFreeChargeUI : MonoBehaviour
{
    UILabel remain_ui;
    UISprite button_sprite;
    GameObject charge_button;

    void Awake()
    {
        GameObject contents = CGameUtility.find_in(this.gameObject, "charge_free");

        remain_ui = CGameUtility.find_in(
                                contents, "Label03").GetComponent<UILabel>();
     
        charge_button = CGameUtility.find_in(contents, "Button_charge_free");
        button_sprite = CGameUtility.find_in(charge_button, "Background").GetComponent<UISprite>();

        // The handlers are bound by their name strings, so renaming on_charge, on_close or
        // on_charge_cash cuts them off from their buttons.
        UIButtonMessage btn = charge_button.AddComponent<UIButtonMessage>();
        btn.target = this.gameObject;
        btn.functionName = "on_charge";
        
        btn = CGameUtility.find_in(contents, "Button_close").AddComponent<UIButtonMessage>();
        btn.target = this.gameObject;
        btn.functionName = "on_close";

        btn = CGameUtility.find_in(contents, "Button_charge_cash").AddComponent<UIButtonMessage>();
        btn.target = this.gameObject;
        btn.functionName = "on_charge_cash";
    }

    void on_charge_cash()
    {
        CUserCurrencyViewUI.show_charge_gamemoney();
    }

    void on_close()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_MAIN_FREE_CHARGE, false);
    }

    void on_charge()
    {
        // Hides the popup first and then sends the request; this method neither waits for nor
        // handles any reply.
        on_close();
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_free_charge_req(FREE_CHARGE_TYPE.FREE_CHARGE);
    }

    public void refresh(short max_count, short remain_charge_count)
    {
        // The label text comes from the "UI_FREE_NUMBER" format filled with the remaining count;
        // max_count is not used here.
        remain_ui.text = string.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_FREE_NUMBER"].text_format, remain_charge_count);

        // A count of zero or less greys the button and turns off its collider so it cannot be
        // pressed. For example, remain 0 shows the grey sprite and remain 3 shows the normal one.
        if (remain_charge_count <= 0)
        {
            //잔여횟수 0일때
            button_sprite.spriteName = "b_freerecharge_g";
            button_sprite.MakePixelPerfect();          
            charge_button.collider.enabled = false;
        }
        else
        {
            button_sprite.spriteName = "b_freerecharge";
            button_sprite.MakePixelPerfect();
            charge_button.collider.enabled = true;
        }
    }
}
