/*
 * Wires the popup's two buttons in Awake. Ok quits through CGameUtility.quit. Cancel hides the
 * exit popup and turns the colliders of the main menu's children back on, so that menu takes
 * touches again.
 */
using UnityEngine;

// Asks whether to leave the game.
public class CPopupGameExitUI : MonoBehaviour
{
    void Awake()
    {
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_ok"), gameObject, "on_ok");
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_cancel"), gameObject, "on_backbutton");
    }

    public void show()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_GAME_EXIT, true);
    }

    void on_ok()
    {
        CGameUtility.quit();
    }

    void on_backbutton()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_GAME_EXIT, false);
        CUIManager.enable_children_collider(CUIManager.get_uimanager().get_object(UISTATE.MAIN_MENU), true);
    }
}
