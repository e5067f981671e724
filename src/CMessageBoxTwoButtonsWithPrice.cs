/*
 * Shows a confirmation popup that pairs a message with a comma-formatted price and a currency
 * icon, and sends the OK or cancel press to a callback the caller supplies. Awake wires both
 * buttons to on_ok and on_cancel and installs empty callbacks, so a press before any listener is
 * set does nothing. The static show_msgbox entry points fetch the popup through the UI manager,
 * set the OK listener, make the popup visible and then fill in the text. Either button, and the
 * back button, hides the popup before it runs its callback.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CMessageBoxTwoButtonsWithPrice:MonoBehaviour
{
	UILabel text_ui;
	UILabel price_ui;
	CCurrencyIconUI currency_icon;

	FuncTouch ok_callback;
	FuncTouch cancel_callback;

	void Awake()
	{
		GameObject common = CGameUtility.find_in(gameObject, "common");
		GameObject button_ok = CGameUtility.find_in(common, "Button_ok");
		CGameUtility.add_button_event(button_ok, gameObject, "on_ok");
		// The empty default lets on_ok invoke the delegate without a null check.
		ok_callback = ()=>
		{};

		GameObject button_cancel = CGameUtility.find_in(common, "Button_cancel");
		CGameUtility.add_button_event(button_cancel, gameObject, "on_cancel");
		cancel_callback = ()=>
		{};
		GameObject inven_buy = CGameUtility.find_in(common, "inven_buy");
		text_ui = CGameUtility.find_in(inven_buy, "Label_name").GetComponent<UILabel>();
		price_ui = CGameUtility.find_in(inven_buy, "num_cost").GetComponent<UILabel>();
		price_ui.gameObject.AddComponent<CCurrencyMoneyColorUI>();
		currency_icon = CGameUtility.find_in(inven_buy, "img_cost").AddComponent<CCurrencyIconUI>();
	}

	public void show()
	{
		CUIManager.get_uimanager().set_visible(UISTATE.MESSAGEBOX_TWOBUTTONS_WITH_PRICE, true);
	}

	public void change_text(string text, CURRENCY_TYPE currency_type, long price)
	{
		text_ui.text = text;
		price_ui.text = CGameUtility.convert_to_comma(price);
		// The price label's color and the icon are both refreshed from the same currency type, so
		// they always match the price being shown.
		price_ui.GetComponent<CCurrencyMoneyColorUI>().refresh(currency_type);
		currency_icon.refresh(currency_type);
	}

	public void set_ok_listener(FuncTouch fn)
	{
		ok_callback = fn;
	}

	public void set_cancel_listener(FuncTouch fn)
	{
		cancel_callback = fn;
	}

	void on_ok()
	{
		// The popup is hidden before the callback runs, so a callback that reopens this same popup
		// is not hidden again right afterwards.
		close();
		ok_callback();
	}

	void on_cancel()
	{
		close();
		cancel_callback();
	}

	void close()
	{
		CUIManager.get_uimanager().set_visible(UISTATE.MESSAGEBOX_TWOBUTTONS_WITH_PRICE, false);
	}

	public delegate void FuncTouch();

	public static void show_msgbox(string text, CURRENCY_TYPE currency_type, long price)
	{
		CMessageBoxTwoButtonsWithPrice ui = CUIManager.get_uimanager().get_object(UISTATE.MESSAGEBOX_TWOBUTTONS_WITH_PRICE).GetComponent<CMessageBoxTwoButtonsWithPrice>();
		// Only the OK listener is replaced, with a no-op; any cancel listener set earlier stays in
		// effect.
		ui.set_ok_listener(()=>
		{});
		ui.show();
		ui.change_text(text, currency_type, price);
	}

	public static void show_msgbox(string text, CURRENCY_TYPE currency_type, long price, FuncTouch fn)
	{
		CMessageBoxTwoButtonsWithPrice ui = CUIManager.get_uimanager().get_object(UISTATE.MESSAGEBOX_TWOBUTTONS_WITH_PRICE).GetComponent<CMessageBoxTwoButtonsWithPrice>();
		ui.set_ok_listener(fn);
		ui.show();
		ui.change_text(text, currency_type, price);
	}

	public static void show_msgbox_by_textcode(string text_code, CURRENCY_TYPE currency_type, long price, FuncTouch fn)
	{
		// The message is the text_format of the reference text entry keyed by text_code.
		string text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[text_code].text_format;
		show_msgbox(text, currency_type, price, fn);
	}

	public void on_backbutton()
	{
		on_cancel();
	}
}
