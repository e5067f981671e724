using UnityEngine;
using MarbleGameServer.ReferenceData;

// A currency icon: the sprite of the currency a price is paid in.
public class CCurrencyIconUI : MonoBehaviour
{
    public void refresh(RefItem refitem)
    {
        refresh(refitem.available_currency_type);
    }

    public void refresh(CURRENCY_TYPE currency_type)
    {
        UISprite icon = GetComponent<UISprite>();
        icon.spriteName = CGameUtility.currency_icons[currency_type];
        icon.MakePixelPerfect();
    }
}
