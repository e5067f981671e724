/*
 * Shows an item sprite inside the item/img_item child; refresh swaps the sprite name and resizes
 * the sprite to its native pixel size.
 */
using UnityEngine;

public class CMailItemImg : MonoBehaviour
{
    UISprite img_ui;
    
    void Awake()
	{
        GameObject item = CGameUtility.find_in(this.gameObject, "item");
        
        this.img_ui = CGameUtility.find_in(item, "img_item").GetComponent<UISprite>();
    }

    public void refresh(string sprite_name)
    {
        this.img_ui.spriteName = sprite_name;
        this.img_ui.MakePixelPerfect();
    }
}
