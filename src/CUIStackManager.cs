using System.Collections.Generic;

// Screens hidden for a while (under a full-screen popup), shown again when it closes.
public class CUIStackManager
{
    Stack<UISTATE> hidden = new Stack<UISTATE>();

    public void push_to_hide(UISTATE state)
    {
        CUIManager.get_uimanager().set_visible(state, false);
        hidden.Push(state);
    }

    public void pop_all()
    {
        while (hidden.Count > 0)
        {
            CUIManager.get_uimanager().set_visible(hidden.Pop(), true);
        }
    }
}
