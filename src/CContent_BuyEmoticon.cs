/*
 * Fills a purchase-confirmation panel for an emoticon item: Awake caches the emoticon sprite and
 * the title label and adds a cost display, and refresh draws the item's emoticon, its price and
 * the shared purchase question.
 */
using UnityEngine;

public class CContent_BuyEmoticon : MonoBehaviour
{
    private UISprite item_img;
    private UILabel text_ui;
    private CCurrencyWithCostUI cost_ui;

	void Awake()
	{
		UnityEngine.GameObject object_char = CGameUtility.find_in(gameObject, "emoticon_img");
        item_img = CGameUtility.find_in(object_char, "img_emoticon").GetComponent<UISprite>();
        text_ui = CGameUtility.find_in(gameObject, "Label_name").GetComponent<UILabel>();
        cost_ui = gameObject.AddComponent<CCurrencyWithCostUI>();
    }

    public void refresh(MarbleGameServer.ReferenceData.RefItem refitem)
    {
        // The sprite is chosen from the item id by the helper, not set from a resource name as the
        // other buy panels do.
        CHelper.apply_emoticon_by_item_id(item_img, refitem.id);
        cost_ui.refresh(refitem);

        text_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_WILL_YOU_BUY"].text_format;
    }
}
