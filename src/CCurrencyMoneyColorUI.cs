/*
 * Sets the label colour by currency, white unless the currency is listed.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

// Colours a money label after its currency.
public class CCurrencyMoneyColorUI : MonoBehaviour
{
    public void refresh(RefItem refitem)
    {
        refresh(refitem.available_currency_type);
    }

    public void refresh(CURRENCY_TYPE currency_type)
    {
        // Any currency not named below, such as game money, stays white.
        string hex = "ffffff";
        switch (currency_type)
        {
            case CURRENCY_TYPE.STAR:
            case CURRENCY_TYPE.RUBY:
            case CURRENCY_TYPE.CASH:
                hex = "ffe400";
                break;
            case CURRENCY_TYPE.GAME_POINT:
            case CURRENCY_TYPE.HEART:
                hex = "ff7eb4";
                break;
            case CURRENCY_TYPE.JEWEL:
                hex = "7ee4ff";
                break;
        }
        GetComponent<UILabel>().color = CGameUtility.HEX2COLOR(hex);
    }
}
