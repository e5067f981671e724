using UnityEngine;

// The buttons of the character room: level-up and the sell mode.
public class CCharacterMenuUI : MonoBehaviour
{
    void Awake()
    {
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_levelup"), gameObject, "on_levelup");
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_sell"), gameObject, "on_sell");
    }

    void on_levelup()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.CHARACTER_SELL, false);
        CCharacterLevelUpSelect.enter();
    }

    // while the sell mode is on, a touched card is offered for sale
    void on_sell()
    {
        bool selling = CUIManager.get_uimanager().get_object(UISTATE.CHARACTER_SELL).activeSelf;
        CUIManager.get_uimanager().set_visible(UISTATE.CHARACTER_SELL, !selling);
    }
}
