/*
 * Toggles the in-game cheat dice popup each time the cheat button is touched. refresh resets the
 * toggle to false, so the next touch shows the popup.
 */
using UnityEngine;

public class CCheatButtonUI : MonoBehaviour 
{
    bool toggle;

	// Use this for initialization
	void Awake () 
    {
        toggle = false;
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "cheat"), gameObject, "on_touch");
	}
    public void refresh()
    {
        toggle = false;
    }
    void on_touch()
    {
        toggle = !toggle;
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_CHEAT_DICES, toggle);
    }
}
