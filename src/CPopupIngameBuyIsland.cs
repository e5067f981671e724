/*
 * Asks whether to buy an island, showing the purchase cost and the toll, and sends the buy or
 * cancel request through CBattlePlaydataSender. refresh both makes the popup visible and fills the
 * labels. A timeout is handled as a cancel.
 */
using UnityEngine;

public class CPopupIngameBuyIsland : MonoBehaviour {
    UILabel buy_cost_ui;
    UILabel tollcost_ui;

	void Awake() {
        buy_cost_ui = CGameUtility.find_in(gameObject, "cost02_num").GetComponent<UILabel>();
        tollcost_ui = CGameUtility.find_in(gameObject, "cost03_num").GetComponent<UILabel>();

        {
            UIButtonMessage msg = null;
            // Each button gets a UIButtonMessage component, which calls the named method on this
            // object when the button is clicked.
            msg = CGameUtility.find_in(gameObject, "Button_ok").AddComponent<UIButtonMessage>();
            msg.target = gameObject;
            msg.functionName = "on_ok";

            msg = CGameUtility.find_in(gameObject, "Button_cancel").AddComponent<UIButtonMessage>();
            msg.target = gameObject;
            msg.functionName = "on_cancel";
        }
    }

    void on_ok() {
        // For both answers, the popup is hidden before the request is sent.
        close();
		CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_buycity_req(1);
	}
	
	void on_cancel() {
        close();
		CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_cancel_buycity_req();
	}

    void close() {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_BUY_ISLAND, false);
    }

	public void refresh(long cost, long tollcost)
	{
		CUIManager.get_uimanager ().set_visible(UISTATE.POPUP_BUY_ISLAND,true);
        buy_cost_ui.text = CGameUtility.convert_to_comma(cost);
        tollcost_ui.text = CGameUtility.convert_to_comma(tollcost);
    }

    // 시간초과로인한 자동선택 
    public void autoselect()
    {
        // A timeout answers as if the player had pressed cancel.
        on_cancel();        
    }
}
