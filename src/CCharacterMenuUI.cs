using UnityEngine;

// The buttons of the character room: level-up, class up, mix and the sell mode.
public class CCharacterMenuUI : MonoBehaviour
{
    void Awake()
    {
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_levelup"), gameObject, "on_levelup");
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_sell"), gameObject, "on_sell");
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_classup"), gameObject, "on_classup");
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_mix"), gameObject, "on_mix");
    }

    void on_levelup()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.CHARACTER_SELL, false);
        CCharacterLevelUpSelect.enter();
    }

    void on_classup()
    {
        CCharacterClassUpUI.enter(UISTATE.CHARACTER_CLASSUP, CHARACTER_CARD_BEHAVIOUR_TYPE.CLASSUP);
    }

    void on_mix()
    {
        CCharacterClassUpUI.enter(UISTATE.CHARACTER_MIX, CHARACTER_CARD_BEHAVIOUR_TYPE.MIX);
    }

    // while the sell mode is on, a touched card is offered for sale; the server learns the active card first
    void on_sell()
    {
        bool selling = CUIManager.get_uimanager().get_object(UISTATE.CHARACTER_SELL).activeSelf;
        CUIManager.get_uimanager().set_visible(UISTATE.CHARACTER_SELL, !selling);
        if (!selling)
        {
            CHelper.send_change_active_item(ITEM_CATEGORY.CHARACTER);
        }
    }
}
