/*
 * Hides the MAIN_BG UI state when another screen asks it to close.
 */
using UnityEngine;

public class CPopupMainBg : MonoBehaviour
{ 
    public void close_from_other()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.MAIN_BG, false);
    }
}
