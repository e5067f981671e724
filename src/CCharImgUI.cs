/*
 * Shows a character or item sprite, takes the sprite name from the reference record's resource
 * field, and resizes it to the sprite's native pixel size.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;


public class CCharImgUI : MonoBehaviour
{
	private UISprite char_img;

	void Awake()
	{
		// Each level tries two child names, so one component serves both the character layout and
		// the product layout.
		GameObject img = CGameUtility.find_in(gameObject, "char_img");
		if(img == null)
			img = CGameUtility.find_in(gameObject, "img");

		GameObject component = CGameUtility.find_in(img, "img_character");
		if(component == null)
			component = CGameUtility.find_in(img, "img_product");

		char_img = component.GetComponent<UISprite>();
	}

	public void refresh(RefCharacter refchar)
	{
		char_img.spriteName = refchar.resource;
		char_img.MakePixelPerfect();
	}

	public void refresh(RefItem refitem)
	{
		char_img.spriteName = refitem.resource;
		char_img.MakePixelPerfect();
	}
}
