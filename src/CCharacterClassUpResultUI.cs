/*
 * show is static: it closes the class up and mix screens and the character list, opens the result
 * and fills its info set with the new card. on_ok closes the result and reopens the list and the
 * character room.
 */
using UnityEngine;
using MarbleGameServer.Character;

// CHARACTER_CLASSUP_RESULT: the card that class up or mix made; OK goes back to the character room.
public class CCharacterClassUpResultUI : MonoBehaviour
{
    CCharacterInfoSetUI charinfo_set;

    void Awake()
    {
        charinfo_set = CGameUtility.find_in(gameObject, "char_info").AddComponent<CCharacterInfoSetUI>();
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_ok"), gameObject, "on_ok");
    }

    public static void show(CCharacter character)
    {
        // exit hides both CHARACTER_CLASSUP and CHARACTER_MIX, so one call covers either way the
        // card was made.
        CCharacterClassUpUI.exit();
        CUIManager.get_uimanager().set_visible(UISTATE.CHARACTER_LIST, false);
        CUIManager.get_uimanager().set_visible(UISTATE.CHARACTER_CLASSUP_RESULT, true);
        CUIManager.get_uimanager().get_object(UISTATE.CHARACTER_CLASSUP_RESULT).GetComponent<CCharacterClassUpResultUI>().charinfo_set.refresh(character);
    }

    void on_ok()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.CHARACTER_CLASSUP_RESULT, false);
        CCharacterListUI.enter();
        CMyroomCharUI.enter();
    }
}
