/*
 * Shows the credit card's building discount. When the card is null or has no cop_buy ability, the
 * background, title and value are hidden.
 */
using UnityEngine;
using MarbleGameServer.BattlePlay.CreditCard;

public class CBuycityOptionStarcardFeatureUI : MonoBehaviour
{
    private GameObject bg_ui;
    private UILabel text_ui;
    private UILabel option_ui;

    private void Awake()
    {
        bg_ui = CGameUtility.find_in(this.gameObject, "buildingdiscount_bg01");
        text_ui = CGameUtility.find_in(this.gameObject, "Label01").GetComponent<UILabel>();
        option_ui = CGameUtility.find_in(this.gameObject, "buildingdiscount_num").GetComponent<UILabel>();
    }

    public void set_visible(bool flag)
    {
        NGUITools.SetActive(bg_ui, flag);
        NGUITools.SetActive(text_ui.gameObject, flag);
        NGUITools.SetActive(option_ui.gameObject, flag);
    }

    public void refresh(CCreditCard card)
    {
        if(null == card)
        {
            set_visible(false);
            return;
        }
        
        // Takes the first cop_buy ability and shows its value as a percent, with the feature name
        // from the reference data.
        var buy_skill = card.abilities.Find((obj) => { return obj.op_credit == COP_CREDITCARD.cop_buy; });

        if (null == buy_skill)
        {
            set_visible(false);
            return;
        }

        set_visible(true);
        option_ui.text = string.Format("{0}%", buy_skill.ability);
        text_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_creditcard_feature[buy_skill.op_credit].feature_name;
    }
}
