/*
 * Confirmation panel for taking a jewel back to the inventory: Awake attaches a jewel image with
 * grade icon and a cost display, and refresh shows the jewel, the pick-out text and a cost that
 * the caller passes in, charged in money.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CContent_JewelReturntoInven : MonoBehaviour
{
    private CJewelImgWithGradeIcon img_ui;
    private UILabel text_ui;
    private CCurrencyWithCostUI cost_ui;

    void Awake()
    {
        img_ui = CGameUtility.find_in(gameObject, "jewel_01").AddComponent<CJewelImgWithGradeIcon>();
        text_ui = CGameUtility.find_in(gameObject, "Label_name").GetComponent<UILabel>();
        cost_ui = gameObject.AddComponent<CCurrencyWithCostUI>();
    }

    public void refresh(RefJewel refjewel, long cost)
    {
        img_ui.refresh(refjewel);
        text_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_JEWEL_PICK_OUT_TEXT"].text_format;

        cost_ui.refresh(cost, CURRENCY_TYPE.MONEY);
    }
}
