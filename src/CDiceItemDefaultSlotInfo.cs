using UnityEngine;

public class CDiceItemDefaultSlotInfo : MonoBehaviour {
    private UISprite charimg;
    private UILabel dicename_img;

    void Awake()
    {
        GameObject charimgobj = CGameUtility.find_in(gameObject, "img");
        charimg = CGameUtility.find_in(charimgobj, "img_dice").GetComponent<UISprite>();
        dicename_img = CGameUtility.find_in(gameObject, "dice_name_img").GetComponent<UILabel>();
    }
    public void refresh(MarbleGameServer.ReferenceData.RefItem refitem)
    {
        charimg.spriteName = refitem.resource;
        charimg.MakePixelPerfect();
        dicename_img.text = refitem.item_name;
    }
}
