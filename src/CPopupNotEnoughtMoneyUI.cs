/*
 * Tells the player they lack game money or stars. Buttons are wired under whichever of two
 * containers exists, and initialize sets the ticket type. OK runs a one-shot pre-OK callback,
 * opens the matching charge screen, then closes. Closing hides both popup states and re-enables
 * the colliders of whichever is active first: the shop main or the game mode entrance.
 */
using UnityEngine;
using System;

public class CPopupNotEnoughtMoneyUI : MonoBehaviour
{
    private TICKET_TYPE type;
    private CGameUtility.Func pre_ok_callback;

    void Awake()
    {
        UnityEngine.GameObject ok_obj = CGameUtility.find_in(gameObject, "default_masage_gamemoney");

        // Falls back to the star container when the game money one is absent, so one component
        // serves both popup prefabs.
        if (ok_obj == null)
        {
            ok_obj = CGameUtility.find_in(gameObject, "default_masage_star");
        }          

        UIButtonMessage message = null;
        message = CGameUtility.find_in(ok_obj, "Button_cancel").AddComponent<UIButtonMessage>();
        message.target = gameObject;
        message.functionName = "on_cancel";

        message = CGameUtility.find_in(ok_obj, "Button_ok").AddComponent<UIButtonMessage>();
        message.target = gameObject;
        message.functionName = "on_ok";

        // An empty default keeps Invoke in on_ok callable when no callback was set.
        pre_ok_callback = () => { };
    }

    public void set_pre_okbutton_callback(CGameUtility.Func fn)
    {
        pre_ok_callback = fn;
    }

    public void initialize(TICKET_TYPE type)
    {
        this.type = type;
    }

    private void on_ok()
    {
        pre_ok_callback.Invoke();
        // Reset after running, so a callback fires at most once per set_pre_okbutton_callback
        // call.
        pre_ok_callback = () => { };

        // Ticket types other than these two open no charge screen but still close the popup.
        switch (type)
        {
            case TICKET_TYPE.GAMEMONEY: CUserCurrencyViewUI.show_charge_gamemoney(); break;
            case TICKET_TYPE.STAR: CUserCurrencyViewUI.show_charge_star(); break;
        }

        close();
        
    }

    /// <summary>
    /// The back button acts as cancel; the pre-OK callback is neither run nor cleared, so it stays
    /// set for a later OK.
    /// </summary>
    public void on_backbutton()
    {
        on_cancel();
    }

    private void on_cancel()
    {
        close();
    }

    private void close()
    {
        // Both states are hidden because the component does not record which of the two popups it
        // is.
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_DEFAULT_NOTENOUGH_GAMEMONEY, false);
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_DEFAULT_NOTENOUGH_STAR, false);

        enable_colliders();
    }

    private void enable_colliders()
    {
        // The shop takes precedence; if neither screen is active, no colliders are re-enabled.
        if(CUIManager.get_uimanager().get_object(UISTATE.SHOP_MAIN).activeSelf)
        {
            CUIManager.enable_children_collider(CUIManager.get_uimanager().get_object(UISTATE.SHOP_MAIN), true);
            return;
        }

        if (CUIManager.get_uimanager().get_object(UISTATE.POPUP_GAME_MODE_ENTRANCE).activeSelf)
        {
            CUIManager.enable_children_collider(CUIManager.get_uimanager().get_object(UISTATE.POPUP_GAME_MODE_ENTRANCE), true);
            return;
        }
    }
}
