using UnityEngine;
using MarbleGameServer.ReferenceData;

// The price of the item in detail and the money the user keeps after buying it.
public class CItemShopPurchaseInfo : MonoBehaviour
{
    UILabel price_ui;
    UILabel remain_ui;

    void Awake()
    {
        price_ui = CGameUtility.find_in(gameObject, "num_price").GetComponent<UILabel>();
        remain_ui = CGameUtility.find_in(gameObject, "num_remain").GetComponent<UILabel>();
    }

    public void refresh_to_gamemoney(RefItem refitem)
    {
        long money = CSingleton<CUserManager>.Instance.Owner.get_current_money(refitem.available_currency_type);
        price_ui.text = CGameUtility.convert_to_comma(refitem.available_price);
        remain_ui.text = CGameUtility.convert_to_comma(money - refitem.available_price);
    }
}
