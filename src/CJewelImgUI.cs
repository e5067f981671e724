using UnityEngine;
using MarbleGameServer.ReferenceData;

// A jewel icon, with the quantity owned or needed beside it.
public class CJewelImgUI : MonoBehaviour
{
    UISprite img_ui;
    UILabel quantity_ui;

    void Awake()
    {
        GameObject img_parent = CGameUtility.find_in(gameObject, "jewel_img");
        img_ui = CGameUtility.find_in(img_parent, "jewel_img").GetComponent<UISprite>();
        quantity_ui = CGameUtility.find_in(gameObject, "num_quantity").GetComponent<UILabel>();
    }

    public void refresh(RefJewel refjewel)
    {
        img_ui.spriteName = refjewel.resource;
        img_ui.MakePixelPerfect();
        NGUITools.SetActive(quantity_ui.gameObject, false);
    }

    // a quantity of 0 is not shown
    public void refresh_with_quantity(RefJewel refjewel, short quantity)
    {
        refresh(refjewel);
        NGUITools.SetActive(quantity_ui.gameObject, quantity > 0);
        quantity_ui.text = CGameUtility.convert_to_comma(quantity);
        quantity_ui.color = Color.white;
    }

    // the quantity a recipe needs, red when the user has too few
    public void refresh_with_quantity_in_recipe(RefJewel refjewel, byte quantity, bool has_enough)
    {
        refresh(refjewel);
        NGUITools.SetActive(quantity_ui.gameObject, true);
        quantity_ui.text = CGameUtility.convert_to_comma(quantity);
        quantity_ui.color = has_enough ? Color.white : Color.red;
    }
}
