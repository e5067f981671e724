/*
 * Shows a dice item's picture by setting the sprite name on the nested "dice_img" child and
 * resizing it.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CDiceImgUI : MonoBehaviour
{
    UISprite img_ui;

	public CDiceImgUI()
	{
	}

    void Awake()
    {
        GameObject obj = CGameUtility.find_in(gameObject, "dice_img");
        this.img_ui = CGameUtility.find_in(obj, "dice_img").GetComponent<UISprite>();
    }

    public void refresh(RefItem refitem)
    {
		img_ui.spriteName = refitem.resource;
        img_ui.MakePixelPerfect();
    }
}
