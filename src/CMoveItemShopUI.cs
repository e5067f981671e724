/*
 * On a press, stores the item category for the shop screen and then sends an enter-item-shop
 * request.
 */
using UnityEngine;

public class CMoveItemShopUI : MonoBehaviour
{
	ITEM_CATEGORY category;

	void Awake()
	{
		CHelper.make_button_event(gameObject, "Button_shop", "on_shop");
	}

	public void initialize(ITEM_CATEGORY category)
	{
		this.category = category;
	}

	void on_shop()
	{
		CItemShopUI.reserve_to_enter(category);
		CPacket packet = CPacket.create(PROTOCOL.ENTER_ITEMSHOP_REQ);
		packet.send();
	}
}
