/*
 * Holds one UISprite for a shop item's picture and sets it from a RefItem. One of the initialize
 * overloads must run before refresh: the first finds the sprite by name under the "img" child, and
 * the second takes a given object.
 */
using MarbleGameServer;
using MarbleGameServer.Character;
using MarbleGameServer.Item;
using MarbleGameServer.ReferenceData;
using UnityEngine;

// 아이템 이미지가 다른 아이템샵 슬롯 공용으로 사용.

public class CItemShopDetailItemImage:MonoBehaviour
{
    UISprite item_img;


	public void initialize(string itemview_name)
	{
		GameObject img = CGameUtility.find_in(gameObject, "img");
		item_img = CGameUtility.find_in(img, itemview_name).GetComponent<UISprite>();

		if( item_img == null ){
			Debug.LogError("error. ");
		}
	}
	public void initialize(GameObject img_obj)
	{
		item_img = img_obj.GetComponent<UISprite>();
	}
	
	public void refresh(RefItem refitem)
    {
        // The sprite name comes from refitem.resource, and MakePixelPerfect then resizes the
        // sprite to its native size.
        item_img.spriteName = refitem.resource;
        item_img.MakePixelPerfect();
    }
}
