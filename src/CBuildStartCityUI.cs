/*
 * Shows the option to upgrade to a star city. The build button sends an upgrade request and closes
 * the buy-city popup. on_cancel_building sends the refusal. refresh shows the price and the toll
 * cost, with thousands separators.
 */
using MarbleGame;
using MarbleGameServer.ReferenceData;
using System.Collections.Generic;
using UnityEngine;

public class CBuildStartCityUI : MonoBehaviour
{
    private GameObject already_built_slots;
    private GameObject starcity_slot;
    
    private UILabel price_ui;
    private UILabel tollcost_ui;
    private List<GameObject> dummies;

    private void Awake()
    {
        already_built_slots = CGameUtility.find_in(gameObject, "house_default");
        starcity_slot = CGameUtility.find_in(gameObject, "house05");
        GameObject sync_button = CGameUtility.find_in(starcity_slot, "button_base");
        CGameUtility.add_button_event(sync_button, gameObject, "on_build");

        price_ui = CGameUtility.find_in(sync_button, "num01").GetComponent<UILabel>();
        tollcost_ui = CGameUtility.find_in(sync_button, "num02").GetComponent<UILabel>();
        dummies = new List<GameObject>();
        dummies.Add(CGameUtility.find_in(starcity_slot, "panel_black"));
        dummies.Add(CGameUtility.find_in(starcity_slot, "panel_gray"));
    }

    private void on_build()
    {
        // The popup is closed before the request is sent.
        CUIManager.get_uimanager().get_object(UISTATE.POPUP_BUY_CITY).GetComponent<CPopupBuyCity>().close();
        CBattlePlaydataSender.Instance.send_upgrade_to_starcity(true);
    }

    public void on_cancel_building()
    {
        CBattlePlaydataSender.Instance.send_upgrade_to_starcity(false);
    }

    public void refresh(long price, long tollcost)
    {
        price_ui.text = CGameUtility.convert_to_comma(price);
        tollcost_ui.text = CGameUtility.convert_to_comma(tollcost);
    }

    public void set_visible(bool flag)
    {
        if(flag == true)
        {
            // Showing this panel makes the buy-city popup active and then calls its hide(), so
            // this panel's slots show inside it.
            CUIManager.get_uimanager().set_visible(UISTATE.POPUP_BUY_CITY, true);
            CUIManager.get_uimanager().get_object(UISTATE.POPUP_BUY_CITY).GetComponent<CPopupBuyCity>().hide();
        }

        NGUITools.SetActive(already_built_slots, flag);
        NGUITools.SetActive(starcity_slot, flag);

        // The black and gray panels are hidden on every call, whether the panel is shown or
        // hidden.
        dummies.ForEach((GameObject obj) => { NGUITools.SetActive(obj, false); });
    }
}
