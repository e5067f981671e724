/*
 * Shows an emoticon's detail popup for a shop item. show makes the SHOP_EMOTICON_DETAIL panel
 * visible through the UI manager, then takes this component from that panel and draws the item's
 * emoticon into the sprite found in Awake. Touching the bg01 background hides the panel again.
 */
using UnityEngine;

public class CEmoticonDetailUI : MonoBehaviour {
    UISprite item_img;
    
    // Use this for initialization
    void Awake() {
        GameObject main = CGameUtility.find_in(this.gameObject, "emoticon");
        this.item_img = CGameUtility.find_in(main, "img_emoticon").GetComponent<UISprite>();

        CGameUtility.add_button_event(CGameUtility.find_in(main, "bg01"), this.gameObject, "on_backbutton");
    }

    void on_backbutton() {
        CUIManager.get_uimanager().set_visible(UISTATE.SHOP_EMOTICON_DETAIL, false);
    }

    public void refresh(MarbleGameServer.ReferenceData.RefItem refitem) {
        CHelper.apply_emoticon_by_item_id(this.item_img, refitem.id);
    }

    public static void show(MarbleGameServer.ReferenceData.RefItem refitem) {
        CUIManager.get_uimanager().set_visible(UISTATE.SHOP_EMOTICON_DETAIL, true);
        CUIManager.get_uimanager().get_object(UISTATE.SHOP_EMOTICON_DETAIL).GetComponent<CEmoticonDetailUI>().refresh(refitem);
    }
}
