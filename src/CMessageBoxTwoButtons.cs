/*
 * Shows the shared two-button message box. Closing and the OK and cancel buttons are handled by
 * the CMessageBoxCommon added in Awake, while this class only fills in the text, taken from the
 * reference texts by textcode, and passes the OK function on.
 */
using UnityEngine;

// A question with OK and cancel; OK runs the given function.
public class CMessageBoxTwoButtons : MonoBehaviour
{
    UILabel text_ui;

    void Awake()
    {
        gameObject.AddComponent<CMessageBoxCommon>();
        text_ui = CGameUtility.find_in(CGameUtility.find_in(gameObject, "common"), "Label_text").GetComponent<UILabel>();
    }

    public static void show_msgbox_by_textcode(string textcode, CMessageBoxCommon.FuncTouch fn)
    {
        GameObject msgbox = CUIManager.get_uimanager().get_object(UISTATE.MESSAGEBOX_TWOBUTTONS);
        msgbox.GetComponent<CMessageBoxTwoButtons>().text_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[textcode].text_format;
        msgbox.GetComponent<CMessageBoxCommon>().set_ok_listener(fn);
        CUIManager.get_uimanager().set_visible(UISTATE.MESSAGEBOX_TWOBUTTONS, true);
    }
}
