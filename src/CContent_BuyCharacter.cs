/*
 * Fills a purchase-confirmation panel for a character gacha entry: Awake caches the sprite and the
 * title label and adds a cost display, and refresh then shows the entry's sprite, the shared "will
 * you buy" text and its cost.
 */
using UnityEngine;

public class CContent_BuyCharacter : MonoBehaviour
{
    private UISprite item_img;
    private UILabel text_ui;
    private CCurrencyWithCostUI cost_ui;
    
	void Awake()
	{
        UnityEngine.GameObject object_char = CGameUtility.find_in(gameObject, "char_img");
        // The sprite is looked up inside the first "char_img" object, so the prefab needs a child
        // with the same name below it.
        item_img = CGameUtility.find_in(object_char, "char_img").GetComponent<UISprite>();
        text_ui = CGameUtility.find_in(gameObject, "Label_name").GetComponent<UILabel>();
        cost_ui = gameObject.AddComponent<CCurrencyWithCostUI>();
    }
    
    public void refresh(MarbleGameServer.ReferenceData.RefCharacterGacha refgacha)
    {
        item_img.spriteName = refgacha.resource;
        item_img.MakePixelPerfect();

        text_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_WILL_YOU_BUY"].text_format;

        cost_ui.refresh(refgacha);
    }
}
