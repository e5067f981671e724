/*
 * Controls the shop's top bar. The back button hides only the bar while any of three charge popups
 * is active, and otherwise leaves the item shop; enter and exit toggle the bar through the UI
 * manager.
 */
using UnityEngine;

public class CShopMainBarUI : MonoBehaviour 
{
	// UI 이동.
	private UISTATE prev_state;

	void Awake()
    {
    }

	void on_backbutton()
	{
		if (CUIManager.get_uimanager().get_object(UISTATE.POPUP_CHARGE_HEART).activeSelf == true
			|| CUIManager.get_uimanager().get_object(UISTATE.POPUP_CHARGE_GAMEMONEY).activeSelf == true
			|| CUIManager.get_uimanager().get_object(UISTATE.POPUP_STAR_CHARGE_01).activeSelf == true)
		{
			exit();
		}
		else
		{
			CItemShopUI.exit();
		}
	}

	public static void enter()
	{
		CUIManager.get_uimanager().set_visible(UISTATE.SHOP_MAIN_BAR, true);
	}
	
	public static void exit()
	{
		CUIManager.get_uimanager().set_visible(UISTATE.SHOP_MAIN_BAR, false);
	}
}
