/*
 * Displays an item's name and character sprite, and forwards a touch to a caller-supplied callback
 * along with that item. refresh must run first to set the item, and callback_on_touch must be
 * assigned before the slot is touched.
 */
using UnityEngine;

public class CCharItemSlot : MonoBehaviour 
{
    public delegate void FuncTouch(MarbleGameServer.Item.CItem item);

    MarbleGameServer.Item.CItem item;
    UILabel item_name_ui;
    UISprite charimg;

    public CCharItemSlot.FuncTouch callback_on_touch
    {
        set;
        get;
    }

    private void Awake()
    {
        item_name_ui = CGameUtility.find_in(gameObject, "Label").GetComponent<UILabel>();
        GameObject charitem = CGameUtility.find_in(gameObject, "char");
        charimg = CGameUtility.find_in(charitem, "img_char").GetComponent<UISprite>();

        // UIButtonMessage calls the public on_touch by name on this object.
        UIButtonMessage comp = gameObject.AddComponent<UIButtonMessage>();
        comp.target = gameObject;
        comp.functionName = "on_touch";
    }
    public void refresh(MarbleGameServer.Item.CItem item)
    {
        this.item = item;
        item_name_ui.text = item.Refitem.item_name;

        charimg.spriteName = item.Refitem.resource;
        charimg.MakePixelPerfect();
    }
    public void on_touch()
    {
        callback_on_touch(item);
    }
}
