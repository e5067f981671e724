/*
 * Shows the jewel a recipe has just made. show swaps the making screens for the result screen and
 * fills its three parts: the jewel image, the jewel's info and the recipe's stuffs. exit hides the
 * result screen again.
 */
using UnityEngine;
using MarbleGameServer.Dice;
using MarbleGameServer.ReferenceData;

// The jewel a recipe has just made, with the stuffs it took.
public class CMakeJewelResultUI : MonoBehaviour
{
    CMakeJewelResultJewelInfoUI info_ui;
    CJewelImgUI img_ui;
    CMakeJewelResultStuffsUI stuffs_ui;

    void Awake()
    {
        info_ui = CGameUtility.find_in(gameObject, "jewel_info").AddComponent<CMakeJewelResultJewelInfoUI>();
        // The image sits inside the info part, so it is looked up under info_ui's object rather
        // than under this one.
        img_ui = CGameUtility.find_in(info_ui.gameObject, "jewel_01").AddComponent<CJewelImgUI>();
        stuffs_ui = CGameUtility.find_in(gameObject, "jewel_stuffs").AddComponent<CMakeJewelResultStuffsUI>();
    }

    public static void show(CJewel jewel, RefJewelRecipe refrecipe)
    {
        CUIManager ui = CUIManager.get_uimanager();
        ui.set_visible(UISTATE.MAKE_JEWEL_UI, false);
        ui.set_visible(UISTATE.JEWELLIST_IN_MAKE_SHOP, false);
        ui.set_visible(UISTATE.MAKE_JEWEL_RESULT, true);

        // The static method reaches the instance through the UI manager's result object, and the
        // three parts are set only if Awake has run on that object.
        CMakeJewelResultUI result = ui.get_object(UISTATE.MAKE_JEWEL_RESULT).GetComponent<CMakeJewelResultUI>();
        result.img_ui.refresh(jewel.refjewel);
        result.info_ui.refresh(jewel);
        result.stuffs_ui.refresh(refrecipe);
        CUserinfoBarUI.force_refresh();
    }

    public static void exit()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.MAKE_JEWEL_RESULT, false);
    }
}
