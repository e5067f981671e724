/*
 * Tracks acceptance of the terms with a PlayerPrefs key and switches the login screen's input off
 * while they are shown and back on once they are accepted. Acceptance stores the given version
 * string, though is_policy_confirmed checks only that the key exists. It then resumes the login
 * screen's loading-completed step.
 */
using UnityEngine;

// The terms of service: agreed once on this device, shown until then.
public class CGamePolicyManager : CSingletonMonobehaviour<CGamePolicyManager>
{
    const string CONFIRMED_KEY = "policy_confirmed";

    public bool is_policy_confirmed()
    {
        return PlayerPrefs.HasKey(CONFIRMED_KEY);
    }

    // The sign-in takes no touch while the terms are shown.
    public void show_policy()
    {
        CUIManager.enable_children_collider(CUIManager.get_uimanager().get_object(UISTATE.LOGIN), false);
        CLicenseUI.show();
    }

    public void on_confirm_policy(string version)
    {
        PlayerPrefs.SetString(CONFIRMED_KEY, version);
        PlayerPrefs.Save();
        CUIManager.enable_children_collider(CUIManager.get_uimanager().get_object(UISTATE.LOGIN), true);
        CUIManager.get_uimanager().get_object(UISTATE.LOGIN).GetComponent<CLoginUI>().loading_completed();
    }

    public void show_policy_detail(int license_type)
    {
        // Hides the license list, opens the detail view and casts the int straight to
        // LICENSE_TYPE.
        CUIManager.get_uimanager().set_visible(UISTATE.MAIN_LICENSE, false);
        CUIManager.get_uimanager().set_visible(UISTATE.MAIN_LICENSE_DETAIL, true);
        CUIManager.get_uimanager().get_object(UISTATE.MAIN_LICENSE_DETAIL).GetComponent<CLicenseDetailUI>().refresh((CLicenseDetailUI.LICENSE_TYPE)license_type);
    }
}
