using UnityEngine;

// Guide pages shown the first time a screen is entered; a tap turns to the next page or closes it.
public class CTutorialGuidePageManager : CSingletonMonobehaviour<CTutorialGuidePageManager>
{
    UISTATE current_page;

    public void show_if_first_entrance(TUTORIAL_GUIDE_PAGE_KEY key)
    {
        string pref_key = "TUTORIAL_GUIDE_" + key;
        if (PlayerPrefs.HasKey(pref_key))
        {
            return;
        }
        PlayerPrefs.SetInt(pref_key, 1);
        PlayerPrefs.Save();

        // the main menu has two pages; the others one each, in the key order after them
        show_page(key == TUTORIAL_GUIDE_PAGE_KEY.TUTO_MAIN ? UISTATE.TUTORIAL_GUIDE_MAIN_01 : (UISTATE)((int)UISTATE.TUTORIAL_GUIDE_MAIN_02 + (int)key));
    }

    void show_page(UISTATE page)
    {
        current_page = page;
        CUIManager.get_uimanager().set_visible(page, true);
        CGameUtility.add_button_event(CGameUtility.find_in(CUIManager.get_uimanager().get_object(page), "bg_gray"), gameObject, "on_touch_page");
    }

    void on_touch_page()
    {
        CUIManager.get_uimanager().set_visible(current_page, false);
        if (current_page == UISTATE.TUTORIAL_GUIDE_MAIN_01)
        {
            show_page(UISTATE.TUTORIAL_GUIDE_MAIN_02);
        }
    }
}
