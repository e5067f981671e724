/*
 * One row of the jewel recipe scroll list. refresh_object fills it from a recipe, works out
 * whether the owner can make it, and sets the make button sprite and status text to match. select
 * hands the stored recipe and that result to the make-jewel UI and shows the highlight; deselect
 * hides it. on_purchase, the base class hook, just selects the row.
 */
using MarbleGameServer.ReferenceData;
using UnityEngine;

public class CJewelRecipeSlotUI : CScrollItemSlot
{
	CButtonBgChanger make_button_bg;

	bool can_make;
	UILabel jewel_name;
	UILabel stat1_text;
	UILabel status_text;
	UISlicedSprite slot_main;
	GameObject slot_over;
	public RefJewelRecipe refjewel_recipe { get; private set; }

	readonly int MAX_STUFF_COUNT = 4;
	readonly string DARK_BG = "ms_list_back1";
	readonly string LIGHT_BG = "ms_list_back2";

	void Awake()
	{
		make_button_bg = base.gameObject.AddComponent<CButtonBgChanger>();
		// Binds the changer to the child bg_make rather than the default bg01.
		make_button_bg.initialize("bg_make", "ms_bt_yellow_new_s", "ms_bt_brown_new_s");
		jewel_name = CGameUtility.find_in(this.gameObject, "text_jewel").GetComponent<UILabel>();
		stat1_text = CGameUtility.find_in(this.gameObject, "text_jewel_sp").GetComponent<UILabel>();
		status_text = CGameUtility.find_in(this.gameObject, "Label_make").GetComponent<UILabel>();
		slot_main = CGameUtility.find_in(this.gameObject, "bg_main").GetComponent<UISlicedSprite>();
		slot_over = CGameUtility.find_in(this.gameObject, "bg_over");

		this.refjewel_recipe = null;
		add_button_event();
	}
	
	public void refresh_object(RefJewelRecipe refjewel_recipe)
	{
		this.refjewel_recipe = refjewel_recipe;

		jewel_name.text = this.refjewel_recipe.recipe_name;

		// Shows the localized name of the jewel's main stat followed by its minimum main point.
		stat1_text.text = string.Format("{0} {1}", CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[this.refjewel_recipe.refjewel.main_stat.ToString()].text_format, this.refjewel_recipe.refjewel.main_point_min);

		// 가진 돈보다 크면...
		can_make = true;
		// Stops at the first stuff the owner lacks, leaving can_make false; a recipe with no
		// stuffs keeps it true.
		for (int i = 0; i < refjewel_recipe.ref_stuffs.Count; i++)
		{
			can_make = CSingleton<CUserManager>.Instance.Owner.has_enough_jewel_to_make(refjewel_recipe.ref_stuffs[i], refjewel_recipe);
			if (can_make == false)
			{
				break;
			}
		}

		// Compares the recipe's raw cost with the owner's money, so having every stuff is not
		// enough when money is short.
		if (refjewel_recipe.cost > CSingleton<CUserManager>.Instance.Owner.money)
		{
			can_make = false;
		}

		if (can_make)
		{
			make_button_bg.turn_on();
			status_text.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_JEWEL_AVAILABLE_RECIPE"].text_format;
		}
		else
		{
			make_button_bg.turn_off();
			status_text.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_JEWEL_NOTENOUGH_STUFF"].text_format;
		}
	}

	public void visible_brown_background(bool flag)
	{
		if (flag)
		{
			// flag true picks the darker background sprite, false the lighter one.
			this.slot_main.spriteName = DARK_BG;
		}
		else
		{
			this.slot_main.spriteName = LIGHT_BG;
		}
	}
	public void select()
	{
		// can_make comes from the last refresh_object call, so refresh_object must run before
		// select.
		CMakeJewelUI jewel_ui = CUIManager.get_uimanager().get_object(UISTATE.MAKE_JEWEL_UI).GetComponent<CMakeJewelUI>();
		jewel_ui.refresh_from_recipeslot(this.refjewel_recipe, can_make);

		NGUITools.SetActive(this.slot_over, true);
	}

	public void deselect()
	{
		NGUITools.SetActive(this.slot_over, false);
	}

	public override void on_purchase()
	{
		this.select();
	}

	public override void initialize()
	{
	}
}
