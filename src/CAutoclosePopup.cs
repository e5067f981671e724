/*
 * Shows one UI state at a time as a self-closing popup, hiding the previously shown state before
 * showing the new one and hiding it again one second later.
 */
using UnityEngine;



public class CAutoclosePopup : CSingletonMonobehaviour<CAutoclosePopup>
{
    private UISTATE state;


    private void Awake()
    {
        state = UISTATE.NONE;
    }


    public void show(UISTATE state)
    {
        if (this.state != UISTATE.NONE)
        {
            CUIManager.get_uimanager().set_visible(this.state, false);
        }

        this.state = state;
        CUIManager.get_uimanager().set_visible(this.state, true);

        // Cancels any pending hide from an earlier call, since that coroutine reads this.state and
        // would otherwise close the new popup early.
        StopAllCoroutines();
        StartCoroutine(CHelper.waiting_and(1f, () => {
            CUIManager.get_uimanager().set_visible(this.state, false);
        }));
    }
}
