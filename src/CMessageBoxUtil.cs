/// <summary>
/// Opens two-button confirmations and attaches the follow-up action to OK. The inventory prompt
/// shows a star price taken from CExtraDatas.inventory_extension_count and sends an extension
/// request for the category. Each charge prompt closes every popup before opening the matching
/// charge screen.
/// </summary>
public static class CMessageBoxUtil
{
	public static void show_inventory_extension( ITEM_CATEGORY category )
	{
		CMessageBoxTwoButtonsWithPrice.show_msgbox_by_textcode("UI_INVEN_EXPAND", CURRENCY_TYPE.STAR, CExtraDatas.inventory_extension_count, ()=>
       	{
			CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_inventory_extension_req(category);
       	});
	}

	public static void show_charge_star()
	{
		CMessageBoxTwoButtons.show_msgbox_by_textcode("UI_NOT_ENOUGH_STAR", ()=>
       	{
			CUIManager.get_uimanager().close_all_popups();
			CUserCurrencyViewUI.show_charge_star();
       	});
	}

	public static void show_charge_gamemoney()
	{
		CMessageBoxTwoButtons.show_msgbox_by_textcode("UI_NOT_ENOUGH_CASH", ()=>
       	{
			CUIManager.get_uimanager().close_all_popups();
			CUserCurrencyViewUI.show_charge_gamemoney();
       	});
	}

	public static void show_charge_heart()
	{
		CMessageBoxTwoButtons.show_msgbox_by_textcode("UI_NOT_ENOUGH_HEART", ()=>
       	{
			CUIManager.get_uimanager().close_all_popups();
			CUserinfoBarUI.show_charge_heart();
       	});
	}
}
