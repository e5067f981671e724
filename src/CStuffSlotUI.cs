/*
 * Fills a slot from a reference item and a count. Awake caches the sprite and label found under
 * this object, and refresh writes into them, so Awake must have run before the first refresh.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

// A jewel stuff item with its quantity.
public class CStuffSlotUI : MonoBehaviour
{
    UISprite img_ui;
    UILabel quantity_ui;

    void Awake()
    {
        img_ui = CGameUtility.find_in(gameObject, "img_stuff").GetComponent<UISprite>();
        quantity_ui = CGameUtility.find_in(gameObject, "num_stuff").GetComponent<UILabel>();
    }

    public void refresh(RefItem refitem, int quantity)
    {
        img_ui.spriteName = refitem.resource;
        // The sprite is resized to the new image's own size, because item images can differ in
        // size.
        img_ui.MakePixelPerfect();
        quantity_ui.text = CGameUtility.convert_to_comma(quantity);
    }
}
