/*
 * Insolvency confirmation popup with two buttons bound by method name. OK asks the sell-city popup
 * to send its insolvency request, then closes. Cancel closes, then reopens and refreshes the
 * sell-city popup.
 */
using UnityEngine;


public class CPopupIngameInsolvency : MonoBehaviour 
{
	public CPopupIngameInsolvency()
	{
	}

	void Awake()
	{
		UIButtonMessage btn = null;
		// UIButtonMessage calls the named method on its target by name, so renaming on_ok or
		// on_cancel silently unbinds the buttons.
		btn = CGameUtility.find_in(gameObject, "Button_ok").AddComponent<UIButtonMessage>();
		btn.target = gameObject;
		btn.functionName = "on_ok";
		btn = CGameUtility.find_in(gameObject, "Button_cancel").AddComponent<UIButtonMessage>();
		btn.target = gameObject;
		btn.functionName = "on_cancel";
	}

	private void on_ok()
	{
		CSellCityUI sell_city_ui = CUIManager.get_uimanager().get_object(UISTATE.POPUP_SELL_CITY).GetComponent<CSellCityUI>();
		sell_city_ui.on_insolvency_req();

		close();
	}

	private void on_cancel()
	{
		close();

		CUIManager.get_uimanager().set_visible(UISTATE.POPUP_SELL_CITY, true);
		CUIManager.get_uimanager().get_object(UISTATE.POPUP_SELL_CITY).GetComponent<CSellCityUI>().refresh_ui();
	}

	private void close()
	{
		CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_INSOLVENCY_REQ, false);
	}
}
