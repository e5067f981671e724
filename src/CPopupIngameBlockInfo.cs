/*
 * Shows an in-game popup that describes a board block with its info sprite, text and name, and
 * closes it on the next left mouse press. The static show gets the popup object, makes it visible
 * and fills it from the RefBlock. close_from_other lets other code dismiss it.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CPopupIngameBlockInfo : MonoBehaviour {
    UISprite img_board;
    UILabel img_board_detail;
    UILabel img_location;

    void Awake() {
        img_board = CGameUtility.find_in(gameObject, "img_board").GetComponent<UISprite>();
        img_board_detail = CGameUtility.find_in(gameObject, "img_board_detail").GetComponent<UILabel>();
        img_location = CGameUtility.find_in(gameObject, "img_location").GetComponent<UILabel>();
    }

    public void refresh(RefBlock refblock) {
        img_board.spriteName = refblock.info_sprite_name;
        // Resizes the sprite so that each block's info image shows at its native size.
        img_board.MakePixelPerfect();

        img_board_detail.text = refblock.text;

        img_location.text = refblock.block_name;
    }

    void Update() {
        // A left click anywhere closes the popup, including a click on the popup itself.
        if (Input.GetMouseButtonDown(0))
        {
            close();
        }
    }

    void close() {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_BLOCK_INFO, false);
    }

    public void close_from_other() {
        // Does nothing when the popup is already inactive.
        if (this.gameObject.activeSelf == false) return;
        close();
    }

    public static void show(RefBlock refblock) {
        CPopupIngameBlockInfo block = CUIManager.get_uimanager().get_object(UISTATE.POPUP_INGAME_BLOCK_INFO).GetComponent<CPopupIngameBlockInfo>();
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_INGAME_BLOCK_INFO, true);

        block.refresh(refblock);
    }
}
