/*
 * A dice shop scroll-list slot that fills in the common slot UI, the star price and the discount
 * marks for one reference item, and opens the dice detail view on purchase. refresh fetches the
 * helper components that Awake creates, so it relies on Awake having run first.
 */
using UnityEngine;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;
using MarbleGameServer.Item;

public class CShopDiceItemSlot : CScrollItemSlot {
	public delegate void FuncTouch(RefItem refitem);

	private UILabel product_name, product_detail, price_ui;
	private UILabel have_star_ui, bonus_ui;
	private List<CDurationButton> duration_buttons;

	private CItemDiscountUI discount_ui;

	private void Awake() {
		init_public_ui();

		gameObject.AddComponent<CDiceItemDefaultSlotInfo>();

		price_ui = CGameUtility.find_in(gameObject, "num_star").GetComponent<UILabel>();

		discount_ui = gameObject.AddComponent<CItemDiscountUI>();
	}

	public override void initialize() {}

	public override void refresh(RefItem refitem) {
		base.refresh(refitem);

		gameObject.GetComponent<CDiceItemDefaultSlotInfo>().refresh(refitem);

		//	별 가격 설정.
		price_ui.text = CGameUtility.convert_to_comma(refitem.discountprice_star);

		// When can_purchase returns false for this item, the star price label is hidden rather
		// than cleared.
		bool can_buy = can_purchase(refitem);
		NGUITools.SetActive(price_ui.gameObject, can_buy);

		//	할인 관련 마크 처리.
		discount_ui.refresh(refitem);
	}

	public override void refresh_user_item(CItem item) { }

	public override void on_purchase() {
		var ui = CUIManager.get_uimanager().get_object(UISTATE.SHOP_DICE).GetComponent<CItemShopDice>();
		// The detail component sits on the same GameObject as the dice shop UI, so it is reached
		// through that object.
		var detail = ui.GetComponent<CItemShopDiceDetail>();

		detail.enter_ui(refitem);
	}
}
