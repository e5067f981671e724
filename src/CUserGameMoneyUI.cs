using UnityEngine;

// The user's game money, kept up to date while shown.
public class CUserGameMoneyUI : MonoBehaviour
{
    UILabel money_ui;

    void Awake()
    {
        money_ui = CGameUtility.find_in(gameObject, "num_gamemoney").GetComponent<UILabel>();
    }

    void Update()
    {
        money_ui.text = CGameUtility.convert_to_comma(CSingleton<CUserManager>.Instance.Owner.money);
    }
}
