using UnityEngine;
using MarbleGameServer.Dice;
using MarbleGameServer.ReferenceData;

// The jewel workshop: recipes by category, the making panel of the chosen recipe, and the user's jewels to sell.
public class CMakeJewelUI : MonoBehaviour
{
    CJewelRecipeViewUI recipe_view;
    CJewelMakingPanelUI making_panel;

    void Awake()
    {
        recipe_view = CGameUtility.find_in(gameObject, "jewel_recipe").AddComponent<CJewelRecipeViewUI>();
        making_panel = CGameUtility.find_in(gameObject, "jewel_making").AddComponent<CJewelMakingPanelUI>();
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_back"), gameObject, "on_backbutton");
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
    }

    public void refresh_from_recipeslot(RefJewelRecipe refrecipe, bool can_make)
    {
        recipe_view.deselect_all_recipe_slot();
        making_panel.refresh_cost(refrecipe, can_make);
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
