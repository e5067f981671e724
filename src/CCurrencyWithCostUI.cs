using UnityEngine;
using MarbleGameServer.ReferenceData;

// The cost line of a message box content: the price and the icon of its currency.
public class CCurrencyWithCostUI : MonoBehaviour
{
    UILabel cost_ui;
    CCurrencyIconUI currency_icon;

    void Awake()
    {
        cost_ui = CGameUtility.find_in(gameObject, "num_cost").GetComponent<UILabel>();
        currency_icon = CGameUtility.find_in(gameObject, "img_cost").AddComponent<CCurrencyIconUI>();
    }

    // a pack's price after the user's VIP discount
    public void refresh(RefCharacterGacha refgacha)
    {
        refresh(refgacha.calc_apply_cost(CSingleton<CUserManager>.Instance.Owner.vip_point), refgacha.currency_type);
    }

    public void refresh(RefItem refitem)
    {
        refresh(refitem.available_price, refitem.available_currency_type);
    }

    // cash prices may have a decimal point
    public void refresh(double cost, CURRENCY_TYPE currency_type)
    {
        // The check runs on a float copy of the cost; a fractional cost shows two decimals, so 4.5
        // becomes "4.50".
        if (CMirotraHelper.has_dec_point((float)cost))
        {
            cost_ui.text = string.Format("{0:F2}", cost);
        }
        else
        {
            // A whole cost goes through the long cast, so 1200.0 is grouped as 1200.
            cost_ui.text = CGameUtility.convert_to_comma((long)cost);
        }
        currency_icon.refresh(currency_type);
    }
}
