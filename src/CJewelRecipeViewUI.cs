/*
 * Builds the jewel recipe screen: one category button per reference menu entry, each with a bg
 * changer and a filter button on the same object, and a single-slot page list of recipe rows.
 * Choosing a category turns every button off, lights the touched one, reloads the list for that
 * category and selects its first row. refresh lights the button for the current category, which
 * starts as sapphire, then reloads the list.
 */
using System;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;
using UnityEngine;

public class CJewelRecipeViewUI : MonoBehaviour
{
	/// <summary>
	/// Passed to the page list as the number of recipes per page.
	/// </summary>
	public readonly static int RECIPE_COUNT_PER_PAGE = 1;

	CMyroomPageUI page_default;
	RefJewelRecipe.CATEGORY category;

	List<CButtonBgChanger> button_recipe_category;
	
	void Awake()
	{
		this.page_default = base.gameObject.AddComponent<CMyroomPageUI>();
		this.page_default.initialize_singleslot<CJewelRecipeSlotUI>(ITEM_CATEGORY.NONE, "panel_item_jewel", "Panel_scroll_area_jewel", RECIPE_COUNT_PER_PAGE);

		this.category = RefJewelRecipe.CATEGORY.sapphire;

		this.button_recipe_category = new List<CButtonBgChanger>();
		int count = CSingletonMonobehaviour<CGameReferences>.Instance.ref_jewelrecipe_menu.Count;
		for (int i = 0; i < count; i++)
		{
			RefJewelRecipeMenu menu = CSingletonMonobehaviour<CGameReferences>.Instance.ref_jewelrecipe_menu[i];

			// Menu entry i maps to the child Button_jewel_ plus i + 1 padded to two digits, e.g. i
			// = 0 finds Button_jewel_01; the scene needs one such child per menu entry.
			GameObject button_category = CGameUtility.find_in(this.gameObject, String.Format("Button_jewel_{0:D2}", i + 1));
			CButtonBgChanger button_bg_changer = button_category.AddComponent<CButtonBgChanger>();
			button_bg_changer.initialize("ms_bt_yellow_new_m", "ms_bt_white_new_m");
			this.button_recipe_category.Add(button_bg_changer);

			CFilterJewelTypeButton button = button_category.AddComponent<CFilterJewelTypeButton>();
			button.initialize(menu.category, on_selected_jewel_type_button);

			UILabel button_text = CGameUtility.find_in(button_category, "text_01").GetComponent<UILabel>();
			button_text.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[menu.textcode].text_format;
		}
	}
	
	public void refresh()
	{
		// Only the first button whose category matches is turned on; the other buttons keep their
		// current sprites.
		foreach (CButtonBgChanger changer in this.button_recipe_category)
		{
			CFilterJewelTypeButton button = changer.GetComponent<CFilterJewelTypeButton>();
			if (button.is_same(this.category))
			{
				changer.turn_on();
				break;
			}
		}

		this.refresh_recipe_list();

		this.select_first_item();
	}

	void refresh_recipe_list()
	{
		// Reloads the page for the current category and selects its first row, which sends that
		// recipe to the make-jewel UI.
		this.page_default.show_jewel_recipe_list(category);
		this.select_first_item();
	}
	
	public void on_selected_jewel_type_button(RefJewelRecipe.CATEGORY category, GameObject button)
	{
		this.category = category;
		// Turning all buttons off before lighting the touched one leaves a single category lit.
		this.button_recipe_category.ForEach((obj) => { obj.turn_off(); });
		// The touched object carries both the filter button and the bg changer, as Awake adds both
		// to the same object.
		button.GetComponent<CButtonBgChanger>().turn_on();
		this.refresh_recipe_list();
	}

	CJewelRecipeSlotUI get_first_recipe()
	{
		return (CJewelRecipeSlotUI)this.page_default.get_first_item();
	}

	void select_first_item()
	{
		get_first_recipe().select();
	}

	public void deselect_all_recipe_slot()
	{
		// Walks every active page in the scroll list and deselects each slot on it; every slot
		// must be a CJewelRecipeSlotUI for the cast to hold.
		page_default.scrolllist.ActiveItemSlots.ForEach(obj =>
		                                                {
			CScrollListPage page = obj.GetComponent<CScrollListPage>();
			page.get_slots().ForEach(slot => 
			                         {((CJewelRecipeSlotUI)slot).deselect();});
		});
	}
	}
