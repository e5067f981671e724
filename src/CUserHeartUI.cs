/*
 * Shows the owner's current HEART amount, read fresh on each refresh; Awake must have run first.
 */
using UnityEngine;

// The user's hearts.
public class CUserHeartUI : MonoBehaviour
{
    UILabel heart_ui;

    void Awake()
    {
        heart_ui = CGameUtility.find_in(gameObject, "num_heart").GetComponent<UILabel>();
    }

    public void refresh()
    {
        heart_ui.text = CGameUtility.convert_to_comma(CSingleton<CUserManager>.Instance.Owner.get_current_money(CURRENCY_TYPE.HEART));
    }
}
