/*
 * Shows the chosen jewel recipe: its VIP-discounted cost, the jewel it makes, its stuff jewels,
 * and a make button that sends a cooking request. refresh_cost stores the recipe that on_make
 * later sends, so it must run before the button is pressed. The can_make flag comes from the
 * caller and sets the cost color, the button sprite and text, and whether the button takes
 * touches.
 */
using System;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;
using UnityEngine;

public class CJewelMakingPanelUI : MonoBehaviour
{
	/// <summary>
	/// Number of stuff icon slots, found as the children jewel_s_01 and jewel_s_02.
	/// </summary>
	private readonly static int MAX_STUFF_UI_SLOT = 2;
	CButtonBgChanger makebutton_bg;
	UILabel makebutton_label;
	UILabel num_cost;
	GameObject makebutton;

	CJewelImgUI preview_jewel_icon;
	List<CJewelImgUI> stuff_icons;

	RefJewelRecipe refrecipe = null;

	void Awake()
	{
		makebutton = CGameUtility.find_in(this.gameObject, "Button_jewel_make");
		CGameUtility.add_button_event(makebutton, this.gameObject, "on_make");
		makebutton_bg = makebutton.AddComponent<CButtonBgChanger>();
		makebutton_bg.initialize("ms_bt_yellow_new_m", "ms_bt_brown_new_m");
		makebutton_label = CGameUtility.find_in(makebutton, "text_01").GetComponent<UILabel>();

		num_cost = CGameUtility.find_in(this.gameObject, "num_cost").GetComponent<UILabel>();

        preview_jewel_icon = CGameUtility.find_in(this.gameObject, "jewel_01").AddComponent<CJewelImgUI>();
		stuff_icons = new List<CJewelImgUI>();
		for (int i = 0; i < MAX_STUFF_UI_SLOT; i++)
		{
            // D2 pads the slot number, so i = 0 looks up jewel_s_01.
            GameObject slot = CGameUtility.find_in(this.gameObject, String.Format("jewel_s_{0:D2}", i + 1));
			stuff_icons.Add(slot.AddComponent<CJewelImgUI>());
		}
	}

	void on_make()
	{
		CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_cooking_jewel_req(refrecipe.idx);
	}

	public void refresh_cost(RefJewelRecipe refrecipe, bool can_make)
	{
		this.refrecipe = refrecipe;

		// The owner's VIP option for jewel recipes gives the discount percentage that
		// calc_discount applies to the recipe cost before comma grouping.
		short discount_percentage = RefVipData.get_vip_option(CSingleton<CUserManager>.Instance.Owner.vip_point, RefVipData.VIP_BENEFIT_CODE.DISCOUNT_JEWEL_RECIPE);
		int discount_price = (int)CMirotraHelper.calc_discount(refrecipe.cost, discount_percentage);
		num_cost.text = CGameUtility.convert_to_comma(discount_price);

		if (can_make)
		{
			num_cost.color = Color.white;
			// Disabling the collider keeps the button from receiving touches while it shows its
			// off sprite.
			makebutton.collider.enabled = true;
			makebutton_bg.turn_on();
			makebutton_label.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_JEWEL_AVAILABLE_RECIPE"].text_format;
		}
		else
		{
			num_cost.color = Color.red;
			makebutton.collider.enabled = false;
			makebutton_bg.turn_off();
			makebutton_label.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_JEWEL_NOTENOUGH_STUFF"].text_format;
		}

		refresh_jewel_icons(refrecipe);
	}
	
	void refresh_jewel_icons(RefJewelRecipe refrecipe)
	{
		preview_jewel_icon.refresh_with_quantity(refrecipe.refjewel, 0);
		// Every slot is hidden first so slots past this recipe's stuff count stay hidden.
		stuff_icons.ForEach(obj =>
		                    {
			NGUITools.SetActive(obj.gameObject, false);
		});
		// The recipe's stuff count must not exceed MAX_STUFF_UI_SLOT, since each stuff uses the
		// icon slot of the same index.
		for (int i = 0; i < refrecipe.ref_stuffs.Count; i++)
		{
			NGUITools.SetActive(stuff_icons[i].gameObject, true);

			bool can_make = CSingleton<CUserManager>.Instance.Owner.has_enough_jewel_to_make(refrecipe.ref_stuffs[i], refrecipe);
			// Each stuff icon shows its required quantity, cast to byte, and whether the owner has
			// enough of that stuff for this recipe.
			stuff_icons[i].refresh_with_quantity_in_recipe(refrecipe.ref_stuffs[i], (byte)refrecipe.stuff_quantity[i], can_make);
		}
	}
}
