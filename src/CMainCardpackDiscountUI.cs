/*
 * Shows a discount label, either for the best current card pack discount or for one given pack,
 * and hides the object when there is none. Both paths turn the percentage into a one-decimal
 * figure. They then pick the FLOAT or the plain text format by what CMirotraHelper.has_dec_point
 * returns for that figure.
 */
using UnityEngine;

using MarbleGameServer.GameEvent;
using MarbleGameServer.ReferenceData;

public class CMainCardpackDiscountUI : MonoBehaviour
{
    UILabel discount_ui;//text_event_detail

	void Awake()
	{
        this.discount_ui = CGameUtility.find_in(gameObject, "text_event_detail").GetComponent<UILabel>();
    }

    public void refresh_for_main()
    {
        var best_discount = CSingleton<CCardpackDiscountManager>.Instance.find_top_discount_data();
        if (best_discount == null)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
        // The integer subtraction runs before the float division: a percentage of 85 gives 15 /
        // 10.0f = 1.5, while 70 gives 3.0.
        float percentage = (100 - best_discount.get_percentage()) / 10.0f;

        if (CMirotraHelper.has_dec_point(percentage))
            this.discount_ui.text = string.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["VIP_MARK_VIP_DC_FLOAT"].text_format, percentage);
        else
            this.discount_ui.text = string.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["VIP_MARK_VIP_DC"].text_format, percentage);
    }

    public void refresh_for_cardpack(short cardpack_idx)
    {
        byte discount_percentage = CSingleton<CCardpackDiscountManager>.Instance.find_discount_percentage(cardpack_idx);

        // The value is a byte, so this test only catches 0.
        if (discount_percentage <= 0)
        {
            this.gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
        float percentage = (100 - discount_percentage) / 10.0f;

        if (CMirotraHelper.has_dec_point(percentage))
            this.discount_ui.text = string.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["VIP_MARK_VIP_DC_FLOAT"].text_format, percentage);
        else
            this.discount_ui.text = string.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["VIP_MARK_VIP_DC"].text_format, percentage);
    }
}
