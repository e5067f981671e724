using UnityEngine;

// The buttons of the character room: level-up, sell mode and leaving the room.
public class CCharacterMenuUI : MonoBehaviour
{
    void Awake()
    {
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_levelup"), gameObject, "on_levelup");
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_sell"), gameObject, "on_sell");
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_back"), gameObject, "on_back");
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

    // the server keeps the active character given on leaving
    void on_back()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.CHARACTER_SELL, false);
        CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_exit_myroom_req(
            CSingleton<CUserManager>.Instance.Owner.ActiveItems[ITEM_CATEGORY.CHARACTER].ItemDBID);
    }
}
