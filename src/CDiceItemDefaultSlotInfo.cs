/*
 * Fills a dice slot's sprite and name label from a reference item; Awake must run before refresh,
 * because refresh uses the widgets it looks up.
 */
using UnityEngine;

public class CDiceItemDefaultSlotInfo : MonoBehaviour {
    private UISprite dice_img;
    private UILabel dice_name_ui;

    void Awake()
    {
        GameObject img_obj = CGameUtility.find_in(gameObject, "img");
        dice_img = CGameUtility.find_in(img_obj, "img_dice").GetComponent<UISprite>();
        dice_name_ui = CGameUtility.find_in(gameObject, "dice_name_img").GetComponent<UILabel>();
    }
    public void refresh(MarbleGameServer.ReferenceData.RefItem refitem)
    {
        dice_img.spriteName = refitem.resource;
        // Resizes the sprite to its new image's native pixel size, since images can differ in
        // size.
        dice_img.MakePixelPerfect();
        dice_name_ui.text = refitem.item_name;
    }
}
