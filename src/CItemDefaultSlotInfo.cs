/*
 * Fills a slot's img_product sprite and name label from a reference item; Awake must run before
 * refresh, and MakePixelPerfect resizes the sprite to the new image.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

// What every item slot shows: the item's image and name.
public class CItemDefaultSlotInfo : MonoBehaviour
{
    UISprite item_img;
    UILabel name_ui;

    void Awake()
    {
        item_img = CGameUtility.find_in(gameObject, "img_product").GetComponent<UISprite>();
        name_ui = CGameUtility.find_in(gameObject, "name").GetComponent<UILabel>();
    }

    public void refresh(RefItem refitem)
    {
        item_img.spriteName = refitem.resource;
        item_img.MakePixelPerfect();
        name_ui.text = refitem.item_name;
    }
}
