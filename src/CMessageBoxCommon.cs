using UnityEngine;

// The OK and cancel buttons that message boxes share; either closes the box.
public class CMessageBoxCommon : MonoBehaviour
{
    public delegate void FuncTouch();

    FuncTouch ok_callback;

    void Awake()
    {
        GameObject common = CGameUtility.find_in(gameObject, "common");
        CGameUtility.add_button_event(CGameUtility.find_in(common, "Button_ok"), gameObject, "on_ok");
        CGameUtility.add_button_event(CGameUtility.find_in(common, "Button_cancel"), gameObject, "on_backbutton");
        // The default listener does nothing, so on_ok can always call it.
        ok_callback = () => { };
    }

    public void set_ok_listener(FuncTouch fn)
    {
        ok_callback = fn;
    }

    void on_ok()
    {
        // The box closes before the callback runs, so a callback that opens another box is not
        // hidden by this close.
        close();
        ok_callback();
    }

    void on_backbutton()
    {
        close();
    }

    void close()
    {
        // The UI state is found by the object's name, so the object must be named after its UI
        // state.
        CUIManager.get_uimanager().set_visible(CUIManager.get_uimanager().find_uistate(gameObject.name), false);
        CUIManager.enable_children_collider(CUIManager.get_uimanager().get_object(UISTATE.SHOP_MAIN), true);   // the shop under a refused purchase's message takes touches again
    }
}
