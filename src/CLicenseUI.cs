/*
 * Drives the agreement screen. Two detail buttons open the EULA and privacy texts through the
 * policy manager, and two CLicenseAgreeButton toggles report each touch back to on_agree. Once
 * both toggles are on, the policy is confirmed and the screen hides itself.
 */
using UnityEngine;

public class CLicenseUI : MonoBehaviour 
{
    void Awake()
    {
        GameObject doc01 = CGameUtility.find_in(gameObject, "doc01");

        UIButtonMessage msg = null;
        msg = CGameUtility.find_in(doc01, "Button_01_01").AddComponent<UIButtonMessage>();
        msg.target = gameObject;
        msg.functionName = "on_detail_01";

        msg = CGameUtility.find_in(doc01, "Button_02_01").AddComponent<UIButtonMessage>();
        msg.target = gameObject;
        msg.functionName = "on_detail_02";

        button_01 = CGameUtility.find_in(doc01, "Button_01").AddComponent<CLicenseAgreeButton>();
        button_01.set_callback(on_agree);

        button_02 = CGameUtility.find_in(doc01, "Button_02").AddComponent<CLicenseAgreeButton>();
        button_02.set_callback(on_agree);
    }

    public static void show()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.MAIN_LICENSE, true);
        // Refreshes after making the screen visible, so both toggles repaint to their current
        // state.
        CUIManager.get_uimanager().get_object(UISTATE.MAIN_LICENSE).GetComponent<CLicenseUI>().refresh();
    }

    public void refresh()
    {
        button_01.refresh();
        button_02.refresh();
    }

    void on_agree()
    {
        // This check runs after every toggle. Turning one back off just leaves the screen open.
        if (button_01.is_agree && button_02.is_agree)
        {
            CSingletonMonobehaviour<CGamePolicyManager>.Instance.on_confirm_policy( string.Empty);

            CUIManager.get_uimanager().set_visible(UISTATE.MAIN_LICENSE, false);
        }
    }

    void on_detail_01()
    {
        show_detail(CLicenseDetailUI.LICENSE_TYPE.EULA);
    }

    void on_detail_02()
    {
        show_detail(CLicenseDetailUI.LICENSE_TYPE.PRIVACY);
    }

    void show_detail(CLicenseDetailUI.LICENSE_TYPE type)
    {
        // The enum goes out as its integer: 0 for EULA and 1 for PRIVACY.
        CSingletonMonobehaviour<CGamePolicyManager>.Instance.show_policy_detail((int)type);
    }

    CLicenseAgreeButton button_01;
    CLicenseAgreeButton button_02;
}
