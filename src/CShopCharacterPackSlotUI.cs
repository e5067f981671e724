/*
 * One shop slot for a character or jewel pack that switches between a free draw and a charged
 * draw. initialize stores the category, the free gacha (which may be null), the charged gacha and
 * the shop layout; refresh_default then shows the free layout, or the charged one when there is no
 * free gacha, plus the VIP limit and discount panels. refresh_cooltime takes the daily remaining
 * count and cooldown: with draws left it shows the charged objects and starts a one-second
 * countdown that returns to the free layout at zero. Both buttons open the same buy message box,
 * with the free or the charged gacha.
 */
using System;
using System.Collections;
using MarbleGameServer.Character;
using MarbleGameServer.ReferenceData;
using UnityEngine;

public class CShopCharacterPackSlotUI : MonoBehaviour
{
	private ITEM_CATEGORY category;

	private UILabel price_ui;
	private UILabel time_ui;
	private UILabel label_free;
	private UILabel label_remaincount;
	private UISprite img_ui;
	private UISprite currency_icon;

	// 무료 가챠 설정 변수
	private RefCharacterGacha ref_free_gacha;
	private RefCharacterGacha ref_charged_gacha;
	private RefShopLayout refshoplayout;
	private GameObject button_charged;
	private GameObject button_free;

	/// <summary>
	/// Seconds left before the next free draw, counted down once a second by cooltime_update.
	/// </summary>
	private long remain_cooltime_sec;

	private CSimpleVipOptionPanel vip_panel_limit_count;
	private CSimpleVipOptionPanel vip_panel_discount;
	private CMainCardpackDiscountUI discount_event_ui;

	void Awake()
	{
		img_ui = CGameUtility.find_in(this.gameObject, "img01").GetComponent<UISprite>();
		time_ui = CGameUtility.find_in(this.gameObject, "Label_time").GetComponent<UILabel>();
		price_ui = CGameUtility.find_in(this.gameObject, "num_price").GetComponent<UILabel>();
		currency_icon = CGameUtility.find_in(this.gameObject, "img").GetComponent<UISprite>();

		label_free = CGameUtility.find_in(this.gameObject, "Label_free").GetComponent<UILabel>();
		label_remaincount = CGameUtility.find_in(this.gameObject, "Label_num").GetComponent<UILabel>();

		button_charged = CGameUtility.find_in(this.gameObject, "Button_buy");
		CGameUtility.add_button_event(button_charged, this.gameObject, "on_touch_charged");
		button_free = CGameUtility.find_in(this.gameObject, "Button_buy_free");
		CGameUtility.add_button_event(button_free, this.gameObject, "on_touch_free");

		vip_panel_limit_count = CGameUtility.find_in(this.gameObject, "vip_info_02").AddComponent<CSimpleVipOptionPanel>();
		vip_panel_discount = CGameUtility.find_in(this.gameObject, "vip_info_01").AddComponent<CSimpleVipOptionPanel>();

		discount_event_ui = CGameUtility.find_in(gameObject, "event_info_01").AddComponent<CMainCardpackDiscountUI>();
	}

	private void on_touch_free()
	{
		// Both categories open the same message box; any other category does nothing.
		switch (category)
		{
			case ITEM_CATEGORY.CHARACTER:
				CMessageBoxTwoButtonsWithItem.show_msgbox_buy_character(this.ref_free_gacha);
				break;

			case ITEM_CATEGORY.JEWEL:
				CMessageBoxTwoButtonsWithItem.show_msgbox_buy_character(this.ref_free_gacha);
				break;
		}
	}

	void on_touch_charged()
	{
		switch (category)
		{
			case ITEM_CATEGORY.CHARACTER:
				CMessageBoxTwoButtonsWithItem.show_msgbox_buy_character(this.ref_charged_gacha);
				break;

			case ITEM_CATEGORY.JEWEL:
				CMessageBoxTwoButtonsWithItem.show_msgbox_buy_character(this.ref_charged_gacha);
				break;
		}

		return;
	}

	public void set_postingrule_state(PURCHASE_STATE state)
	{
		// 할 필요 없다.
	}

	public void initialize(ITEM_CATEGORY category, RefCharacterGacha gacha, RefCharacterGacha charged_gacha, RefShopLayout refshoplayout)
	{
		this.category = category;
		this.ref_free_gacha = gacha;
		this.ref_charged_gacha = charged_gacha;
		this.refshoplayout = refshoplayout;
	}

	public void refresh_default()
	{
		// The free layout is applied first and is replaced below when there is no free gacha.
		refresh_free_gacha();

		if (ref_free_gacha == null)
		{
			show_charged_objects();
			NGUITools.SetActive(label_remaincount.gameObject, false);
			NGUITools.SetActive(vip_panel_limit_count.gameObject, false);
			NGUITools.SetActive(time_ui.gameObject, true);
			time_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[refshoplayout.textcode].text_format;
		}
		else
		{
			refresh_textinfo(ref_free_gacha);

			// Only game-money free draws can show the limit-count panel, and only when the owner's
			// VIP level gives a positive option value.
			if (ref_free_gacha.currency_type == CURRENCY_TYPE.GAME_MONEY)
			{
				short vip_option_free = RefVipData.get_vip_option(CSingleton<CUserManager>.Instance.Owner.vip_point, ref_free_gacha.vipcode_limit_count);
				if (vip_option_free <= 0)
				{
					NGUITools.SetActive(vip_panel_limit_count.gameObject, false);
				}
				else
				{
					NGUITools.SetActive(vip_panel_limit_count.gameObject, true);
					vip_panel_limit_count.refresh(ref_free_gacha.vipcode_limit_count, vip_option_free);
				}
			}
			else
			{
				NGUITools.SetActive(label_remaincount.gameObject, false);
				NGUITools.SetActive(vip_panel_limit_count.gameObject, false);
			}
		}

		// special
		short vip_option_charged = RefVipData.get_vip_option(CSingleton<CUserManager>.Instance.Owner.vip_point, ref_charged_gacha.vipcode_discount);

		// The discount panel shows only for a positive VIP discount option on the charged gacha,
		// so ref_charged_gacha must be set by this point.
		if (vip_option_charged <= 0)
		{
			NGUITools.SetActive(vip_panel_discount.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(vip_panel_discount.gameObject, true);
			vip_panel_discount.refresh(ref_charged_gacha.vipcode_discount, vip_option_charged);
		}

		refresh_event_data();
	}

	/// <summary>
	/// Shows the free button, free label and remaining-count label and hides the charged button,
	/// currency icon and price; cooltime_update calls it when the countdown ends.
	/// </summary>
	private void refresh_free_gacha()
	{
		NGUITools.SetActive(button_free, true);
		NGUITools.SetActive(label_free.gameObject, true);
		NGUITools.SetActive(label_remaincount.gameObject, true);
		NGUITools.SetActive(button_charged, false);
		NGUITools.SetActive(currency_icon.gameObject, false);
		NGUITools.SetActive(price_ui.gameObject, false);
		NGUITools.SetActive(time_ui.gameObject, true);
		time_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[refshoplayout.textcode].text_format;
	}

	private void print_cooltime()
	{
		// Fills the next-free-draw text with the remaining seconds formatted by convert_to_time.
		time_ui.text = String.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["POPUP_SHOP_CHAR_FREE_NEXT_FREE"].text_format, CGameUtility.convert_to_time(this.remain_cooltime_sec));
	}

	/// <summary>
	/// Reverses refresh_free_gacha for the buttons and price, then fills price and image from the
	/// charged gacha and reapplies any discount event price.
	/// </summary>
	private void show_charged_objects()
	{
		NGUITools.SetActive(button_free, false);
		NGUITools.SetActive(label_free.gameObject, false);
		NGUITools.SetActive(button_charged, true);
		NGUITools.SetActive(currency_icon.gameObject, true);
		NGUITools.SetActive(price_ui.gameObject, true);
		refresh_textinfo(ref_charged_gacha);
		refresh_event_data();
	}

	public void refresh_cooltime(byte daily_remain_count, short total_free_count, long remain_cooltime_sec)
	{
		// Cleared first so a free gacha not paid in game money shows no count; ref_free_gacha must
		// not be null here.
		label_remaincount.text = string.Empty;
		if (ref_free_gacha.currency_type == CURRENCY_TYPE.GAME_MONEY)
		{
			// Fills the localized count text with the daily remaining and total free counts, e.g.
			// 2 and 5.
			label_remaincount.text = String.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["POPUP_SHOP_CHAR_FREE_NEXT_COUNT"].text_format, daily_remain_count, total_free_count);
		}

		this.remain_cooltime_sec = remain_cooltime_sec;

		refresh_textinfo(ref_charged_gacha);

		// With no draws left today the time label shows the next-time text and no countdown
		// starts.
		if (daily_remain_count <= 0)
		{
			NGUITools.SetActive(time_ui.gameObject, true);
			time_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["POPUP_SHOP_CHAR_FREE_NEXTTIME"].text_format;
		}
		else
		{
			show_charged_objects();
			// Stopping running coroutines first keeps a repeated refresh from running two
			// countdowns at once.
			StopAllCoroutines();
			StartCoroutine(cooltime_update());
		}
	}

	private IEnumerator cooltime_update()
	{
		NGUITools.SetActive(time_ui.gameObject, true);

		while (true)
		{
			// Decrements before printing, so a start of 3 prints 2, 1 and 0 a second apart, then
			// ends on the next pass and restores the free layout; a start of 0 or less ends at
			// once.
			if (remain_cooltime_sec > 0)
				remain_cooltime_sec -= 1;
			else
				break;

			print_cooltime();
			yield return new WaitForSeconds(1.0f);
		}

		refresh_free_gacha();
	}

	private void refresh_textinfo(RefCharacterGacha refgacha)
	{
		// Vip 적용
		this.price_ui.text = CGameUtility.convert_to_comma(refgacha.calc_apply_cost(CSingleton<CUserManager>.Instance.Owner.vip_point));
		this.img_ui.spriteName = refgacha.resource;
		this.img_ui.MakePixelPerfect();

		int card_count = refgacha.normal_card_count + refgacha.special_card_count;

		// Only GAME_MONEY and STAR set an icon; any other currency keeps the previous sprite.
		switch (refgacha.currency_type)
		{
			case CURRENCY_TYPE.GAME_MONEY:
				{
					this.currency_icon.spriteName = "ms_coin";
					this.currency_icon.MakePixelPerfect();
				}
				break;

			case CURRENCY_TYPE.STAR:
				{
					this.currency_icon.spriteName = "ms_star";
					this.currency_icon.MakePixelPerfect();
				}
				break;
		}
	}

	public bool is_same(short free_gacha_idx)
	{
		// A slot without a free gacha never matches an idx.
		if (ref_free_gacha == null) return false;

		return ref_free_gacha.idx == free_gacha_idx;
	}

	public void refresh_event_data()
	{
		// Does nothing without a charged gacha; otherwise refreshes the discount event UI and
		// rewrites the price over the one set by refresh_textinfo.
		if (ref_charged_gacha != null)
		{
			discount_event_ui.refresh_for_cardpack(ref_charged_gacha.idx);
			price_ui.text = CGameUtility.convert_to_comma(ref_charged_gacha.calc_apply_cost(CSingleton<CUserManager>.Instance.Owner.vip_point));
		}
	}
}
