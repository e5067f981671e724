/*
 * Hooks the child Button_bankrupt to on_bankrupt, which closes the sell-city popup and then opens
 * the in-game insolvency request popup.
 */
using UnityEngine;

public class COpenInsolvencyUIButton : MonoBehaviour
{
	// Use this for initialization
	void Awake () 
    {
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_bankrupt"), gameObject, "on_bankrupt");
	}
	
    void on_bankrupt()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_SELL_CITY, false);
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_INSOLVENCY_REQ, true);
    }
}
