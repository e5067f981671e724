/*
 * Shows one city's price on a board entry and swaps its background between the city's popup and
 * selected sprites. The price comes either from the game board manager, chosen by price type, or
 * straight from the caller. Touching the entry forwards the stored city's number to the block
 * controller through an NGUI button message.
 */
using UnityEngine;

public class CPriceBoardSlot : CPriceBoardSlotCommon
{
	private UILabel price_ui;
	private UISprite background_ui;
	private CCity city;

	public void set_visible(bool flag) {
		NGUITools.SetActive(this.gameObject, flag);
	}

	/// <summary>
	/// The price argument is shown as given only when price_type is neither TOLLCOST nor
	/// WORTHCOST_FOR_SALE; the board passes 0 for it.
	/// </summary>
	public void refresh(long price, PRICE_TYPE price_type, CCity city, float option_ratio) {
		switch (price_type) {
			case PRICE_TYPE.TOLLCOST:
				price = CSingletonMonobehaviour<CGameBoardManager>.Instance.calc_tollcosts(city);
				break;
			case PRICE_TYPE.WORTHCOST_FOR_SALE:
				price = CSingletonMonobehaviour<CGameBoardManager>.Instance.calc_worthcost_for_sale_with_option(city, option_ratio);
				break;
		}
		this.price_ui.text = CGameUtility.convert_to_comma(price);
		this.city = city;
	}

	public void refresh(long price, CCity city) {
		this.price_ui.text = CGameUtility.convert_to_comma(price);
		this.city = city;
		// Resets the background, which reads the stored city, so the city must be set first, as it
		// is just above.
		this.not_selected();
	}

	private void restore() {
		this.background_ui.spriteName = this.city.RefCity.price_panel_popup;
		this.background_ui.MakePixelPerfect();
	}


	private void choice() {
		this.background_ui.spriteName = this.city.RefCity.price_panel_selected;
		this.background_ui.MakePixelPerfect();		
	}

	public override void selected(CITY_CHANGE_STEP step) {
		base.selected(step);
		this.choice();
	}

	public override void not_selected() {
		base.not_selected();
		this.restore();
	}

	private void Awake() {
		this.price_ui = CGameUtility.find_in(this.gameObject, "Label").GetComponent<UILabel>();
		this.background_ui = CGameUtility.find_in(this.gameObject, "bg").GetComponent<UISprite>();

		UIButtonMessage uiMessage = this.gameObject.AddComponent<UIButtonMessage>();
        uiMessage.target = this.gameObject;
        uiMessage.functionName = "on_touch";
	}

	private void on_touch() {
	    CSingletonMonobehaviour<CGameBoardManager>.Instance.play_ui.BlockControllerUI.on_touch_block(this.city.RefCity.number);
    }
}
