/*
 * Confirmation panel for removing a jewel: Awake attaches a jewel image and a cost display, and
 * refresh shows the jewel, the sell-popup text and the jewel's refund price in the jewel currency.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;
using MarbleGameServer.Dice;
using MarbleGameServer.Character;

public class CContent_RemoveJewel : MonoBehaviour
{
    private CJewelImgUI img_ui;
    private UILabel text_ui;
    private CCurrencyWithCostUI cost_ui;

    void Awake()
    {
        img_ui = CGameUtility.find_in(gameObject, "jewel_01").AddComponent<CJewelImgUI>();
        text_ui = CGameUtility.find_in(gameObject, "Label_name").GetComponent<UILabel>();
        cost_ui = gameObject.AddComponent<CCurrencyWithCostUI>();
    }

    public void refresh(RefJewel refjewel)
    {
        img_ui.refresh(refjewel);
        text_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["JEWEL_SELL_POPUP_TEXT"].text_format;

        // The amount comes from the jewel's own reference data, not from the caller as in the
        // return-to-inventory panel.
        cost_ui.refresh(refjewel.refund_price, CURRENCY_TYPE.JEWEL);
    }
}
