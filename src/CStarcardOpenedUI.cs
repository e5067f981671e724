using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.BattlePlay.CreditCard;

// The star cards that came out of an opened pack; closing it brings back the screens it hid.
public class CStarcardOpenedUI : MonoBehaviour
{
    List<CStarcardFrame> frames = new List<CStarcardFrame>();

    void Awake()
    {
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_ok"), gameObject, "on_backbutton");
    }

    public void show(List<CCreditCard> cards)
    {
        while (frames.Count < cards.Count)
        {
            frames.Add(CGameUtility.find_in(gameObject, string.Format("starcard_{0:D2}", frames.Count + 1)).AddComponent<CStarcardFrame>());
        }
        // a frame without a card hides itself
        for (int i = 0; i < frames.Count; ++i)
        {
            frames[i].refresh(i < cards.Count ? cards[i] : null);
        }
    }

    public void on_backbutton()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INSHOP_STARCARD_SELECT, false);
        CUIManager.enable_children_collider(CUIManager.get_uimanager().get_object(UISTATE.SHOP_MAIN), true);
        CSingleton<CUIStackManager>.Instance.pop_all();
    }
}
