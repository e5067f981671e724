/*
 * Runs the jewel workshop screen. enter hides the dice screens, opens the user's jewel list beside
 * the workshop, shows this screen and refreshes the recipe list and the draw's star cost. Choosing
 * a recipe slot calls refresh_from_recipeslot, which keeps the recipe in shown_recipe, and the two
 * stuff buttons then ask to make that recipe's first or second stuff. Making a stuff and the stuff
 * draw both check the user's stars against the draw cost before sending their request, and open
 * the charge prompt when the user has too few.
 */
using UnityEngine;
using MarbleGameServer.Dice;
using MarbleGameServer.ReferenceData;

// The jewel workshop: recipes by category, the making panel of the chosen recipe (a stuff it shows can be
// made), the stuff draw, and the user's jewels to sell.
public class CMakeJewelUI : MonoBehaviour
{
    CJewelRecipeViewUI recipe_view;
    CJewelMakingPanelUI making_panel;
    CStuffGachaContents stuff_gacha;
    /// <summary>
    /// Set by refresh_from_recipeslot and read by the stuff buttons, so a recipe must be chosen
    /// before they are pressed.
    /// </summary>
    RefJewelRecipe shown_recipe;

    void Awake()
    {
        recipe_view = CGameUtility.find_in(gameObject, "jewel_recipe").AddComponent<CJewelRecipeViewUI>();
        making_panel = CGameUtility.find_in(gameObject, "jewel_making").AddComponent<CJewelMakingPanelUI>();
        // Handlers are given by name as strings, so these strings must match the method names
        // below.
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_back"), gameObject, "on_backbutton");
        CGameUtility.add_button_event(CGameUtility.find_in(making_panel.gameObject, "jewel_s_01"), gameObject, "on_stuff_01");
        CGameUtility.add_button_event(CGameUtility.find_in(making_panel.gameObject, "jewel_s_02"), gameObject, "on_stuff_02");
        stuff_gacha = CGameUtility.find_in(gameObject, "stuff_gacha").AddComponent<CStuffGachaContents>();
        CGameUtility.add_button_event(CGameUtility.find_in(stuff_gacha.gameObject, "Button_gacha"), gameObject, "on_stuff_gacha");
    }

    public static void enter()
    {
        CUIManager ui = CUIManager.get_uimanager();
        ui.set_visible(UISTATE.MYROOM_DICEINVEN, false);
        ui.set_visible(UISTATE.DICE_ITEM_LIST, false);
        CUserJewelListInMakeJewelUI.enter();
        ui.set_visible(UISTATE.MAKE_JEWEL_UI, true);
        CUserinfoBarUI.update_title_text("UI_PAGE_TITLE_MAKE_JEWEL");
        ui.get_object(UISTATE.MAKE_JEWEL_UI).GetComponent<CMakeJewelUI>().recipe_view.refresh();
        ui.get_object(UISTATE.MAKE_JEWEL_UI).GetComponent<CMakeJewelUI>().stuff_gacha.refresh((short)CExtraDatas.cost_stuff_gacha);
    }

    public void refresh_from_recipeslot(RefJewelRecipe refrecipe, bool can_make)
    {
        shown_recipe = refrecipe;
        recipe_view.deselect_all_recipe_slot();
        making_panel.refresh_cost(refrecipe, can_make);
    }

    void on_stuff_01()
    {
        make_stuff(0);
    }

    void on_stuff_02()
    {
        make_stuff(1);
    }

    // one stuff of the shown recipe, for the stars of a stuff draw
    void make_stuff(int index)
    {
        // index 0 or 1 picks the recipe's first or second stuff, which is looked up by its idx in
        // the item references.
        RefItem stuff = CSingletonMonobehaviour<CGameReferences>.Instance.ref_items[shown_recipe.ref_stuffs[index].idx];
        CMessageBoxTwoButtonsWithItem.show_msgbox<CStuffMakeContents>(CMessageBoxTwoButtonsWithItem.CONTENT_TYPE.MAKE_STUFF, () =>
        {
            // The stars are checked when the confirm button runs, not when the box opens, so too
            // few stars brings up the charge prompt only after the user confirms.
            if (has_stars_for_stuff())
            {
                CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_make_jewelstuff(stuff.id);
            }
        }).refresh(stuff);
    }

    void on_stuff_gacha()
    {
        if (has_stars_for_stuff())
        {
            CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_gacha_jewel_stuffs();
        }
    }

    static bool has_stars_for_stuff()
    {
        // The stars are compared with the draw cost; a user holding exactly that many stars
        // passes.
        if (CSingleton<CUserManager>.Instance.Owner.star_money < CExtraDatas.cost_stuff_gacha)
        {
            CMessageBoxUtil.show_charge_star();
            return false;
        }
        return true;
    }

    public void select_jewel(CJewel jewel)
    {
        CMessageBoxTwoButtonsWithItem.show_msgbox_sell_jewel(jewel);
    }

    void on_backbutton()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.MAKE_JEWEL_UI, false);
        CUIManager.get_uimanager().set_visible(UISTATE.JEWELLIST_IN_MAKE_SHOP, false);
        CMyroomDiceUI.enter();
    }
}
