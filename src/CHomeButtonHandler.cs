using UnityEngine;

// The home button of a full-screen page: back to the main menu.
public class CHomeButtonHandler : MonoBehaviour
{
    void Awake()
    {
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_home"), gameObject, "on_home");
    }

    void on_home()
    {
        CUIManager.get_uimanager().goto_main();
    }
}
