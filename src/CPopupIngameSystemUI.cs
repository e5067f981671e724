/*
 * Static helpers that open an in-game system popup chosen by a UISTATE and fill in its text. Each
 * overload first hides the play UI's game status message and makes the popup visible through
 * CUIManager. It then fetches the popup's GameObject and writes into named child widgets. The text
 * is block names looked up on the main board, or a comma-formatted number. The object is fetched
 * only after set_visible, so the label lookups run against the popup that is now shown.
 */
using UnityEngine;

public class CPopupIngameSystemUI : MonoBehaviour 
{
    public static void show(UISTATE state, short block_number)
    {
        CSingletonMonobehaviour<CGameBoardManager>.Instance.get_playui().hide_gamestatus_msg();
        // Block numbers are resolved against the main board data (LOAD_TYPE.main), and only the
        // block's display name is used.
        MarbleGameServer.ReferenceData.RefBlock block = CSingletonMonobehaviour<CGameBoardManager>.Instance.find_block(MarbleGameServer.ReferenceData.LOAD_TYPE.main, block_number);
        CUIManager.get_uimanager().set_visible(state, true);
        GameObject ui_object = CUIManager.get_uimanager().get_object(state);
        // The popup prefab for this state must have a child named "img_location" carrying a
        // UILabel; the other overloads expect different child names.
        UILabel label = CGameUtility.find_in(ui_object, "img_location").GetComponent<UILabel>();
        label.text = block.block_name;        
    }
    
    /// <summary>
    /// Two-block variant: the left number's name goes to "img_location_01" and the right number's
    /// name to "img_location_02", so argument order decides which side each name appears on.
    /// </summary>
    public static void show(UISTATE state, short number_left, short number_right)
    {
        CSingletonMonobehaviour<CGameBoardManager>.Instance.get_playui().hide_gamestatus_msg();
        MarbleGameServer.ReferenceData.RefBlock left_block = CSingletonMonobehaviour<CGameBoardManager>.Instance.find_block(MarbleGameServer.ReferenceData.LOAD_TYPE.main, number_left);
        MarbleGameServer.ReferenceData.RefBlock right_block = CSingletonMonobehaviour<CGameBoardManager>.Instance.find_block(MarbleGameServer.ReferenceData.LOAD_TYPE.main, number_right);
        CUIManager.get_uimanager().set_visible(state, true);
        GameObject ui_object = CUIManager.get_uimanager().get_object(state);

        UILabel label = CGameUtility.find_in(ui_object, "img_location_01").GetComponent<UILabel>();
        label.text = left_block.block_name;

        label = CGameUtility.find_in(ui_object, "img_location_02").GetComponent<UILabel>();
        label.text = right_block.block_name;
    }
    
    /// <summary>
    /// Cash variant: the amount is written into the "cash_num" label; no board lookup is needed.
    /// </summary>
    public static void show(UISTATE state, long howmuch)
    {
        //현금이 움직이니까,
        CSingletonMonobehaviour<CGameBoardManager>.Instance.get_playui().hide_gamestatus_msg();

        CUIManager.get_uimanager().set_visible(state, true);
        GameObject ui_object = CUIManager.get_uimanager().get_object(state);

        UILabel label = CGameUtility.find_in(ui_object, "cash_num").GetComponent<UILabel>();
        label.text = CGameUtility.convert_to_comma(howmuch);
    }

    /// <summary>
    /// Uses the same "cash_num" label as the cash overload, but first swaps two header sprites; the
    /// short number is passed into convert_to_comma just like the long amount.
    /// </summary>
    public static void show_kekeke(UISTATE state, short number)
    {
        //말이 움직이니까,
        CSingletonMonobehaviour<CGameBoardManager>.Instance.get_playui().hide_gamestatus_msg();

        CUIManager.get_uimanager().set_visible(state, true);
        GameObject ui_object = CUIManager.get_uimanager().get_object(state);

        // Both sprites receive the same sprite name, "chat1_2".
        CGameUtility.find_in(ui_object, "Sprite (game_timg07)").GetComponent<UISprite>().spriteName = "chat1_2";
        CGameUtility.find_in(ui_object, "Sprite (game_title01)").GetComponent<UISprite>().spriteName = "chat1_2";

        UILabel label = CGameUtility.find_in(ui_object, "cash_num").GetComponent<UILabel>();
        label.text = CGameUtility.convert_to_comma(number);
    }
}
