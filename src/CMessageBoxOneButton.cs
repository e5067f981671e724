/*
 * Shows one shared message box with an OK button. The static show_msgbox overloads find the
 * instance registered as MESSAGEBOX_ONEBUTTON, set its text and make it visible. The OK listener
 * runs at most once, because on_ok resets it before calling it.
 */
using UnityEngine;

// A message with one OK button.
public class CMessageBoxOneButton : MonoBehaviour
{
    public delegate void FuncTouch();

    UILabel text_ui;
    FuncTouch ok_callback;

    void Awake()
    {
        GameObject common = CGameUtility.find_in(gameObject, "common");
        CGameUtility.add_button_event(CGameUtility.find_in(common, "Button_ok"), gameObject, "on_ok");
        text_ui = CGameUtility.find_in(common, "Label_text").GetComponent<UILabel>();
        ok_callback = () => { };
    }

    public void set_ok_listener(FuncTouch fn)
    {
        ok_callback = fn;
    }

    // keep_listener: whether OK runs the listener set before, or only closes.
    public static void show_msgbox(string text, bool keep_listener = true)
    {
        CMessageBoxOneButton ui = CUIManager.get_uimanager().get_object(UISTATE.MESSAGEBOX_ONEBUTTON).GetComponent<CMessageBoxOneButton>();
        if (!keep_listener)
        {
            ui.set_ok_listener(() => { });
        }
        ui.text_ui.text = text;
        CUIManager.get_uimanager().set_visible(UISTATE.MESSAGEBOX_ONEBUTTON, true);
    }

    public static void show_msgbox(string text, FuncTouch fn)
    {
        CUIManager.get_uimanager().get_object(UISTATE.MESSAGEBOX_ONEBUTTON).GetComponent<CMessageBoxOneButton>().set_ok_listener(fn);
        // The listener is set before this call, and keep_listener stays at its default of true, so
        // the listener is not replaced by the empty one.
        show_msgbox(text);
    }

    void on_ok()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.MESSAGEBOX_ONEBUTTON, false);
        CUIManager.enable_children_collider(CUIManager.get_uimanager().get_object(UISTATE.SHOP_MAIN), true);   // the shop under a refused purchase's message takes touches again
        // Resetting before the call lets the listener show another message with its own listener
        // without that listener being cleared afterwards.
        FuncTouch fn = ok_callback;
        ok_callback = () => { };
        fn();
    }

    void on_backbutton()
    {
        // Back acts as OK, so it also runs the listener.
        on_ok();
    }
}
