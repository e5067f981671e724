/// <summary>
/// Fills three labels with comma-formatted numbers: the player's money, a cost and a total. The
/// character overload reads the owner's money and looks up the level cost for the character's grade
/// and exp_level, showing that same cost as the total. The other overload shows the money, cost and
/// VIP-applied cost exactly as passed in. Awake must bind the labels before either overload runs.
/// </summary>
public class CItemCostUI : UnityEngine.MonoBehaviour {
    UILabel game_money_ui;
    UILabel cost_ui;
    UILabel total_cost_ui;

    void Awake() {
        this.game_money_ui = CGameUtility.find_in(this.gameObject, "num_cash").GetComponent<UILabel>();
        this.cost_ui = CGameUtility.find_in(this.gameObject, "num_cost").GetComponent<UILabel>();
        this.total_cost_ui = CGameUtility.find_in(this.gameObject, "num_total").GetComponent<UILabel>();
    }

    public void refresh(MarbleGameServer.Character.CCharacter character) {
        this.game_money_ui.text = CGameUtility.convert_to_comma(CSingleton<CUserManager>.Instance.Owner.money);
        int cost = MarbleGameServer.ReferenceData.RefCharacterLevel.find_level(character.grade, character.exp_level).cost;
        this.cost_ui.text = CGameUtility.convert_to_comma(cost);
        this.total_cost_ui.text = CGameUtility.convert_to_comma(cost);
    }

    public void refresh(CURRENCY_TYPE currency, long current_money, int cost, int vip_apply_cost) {
        this.game_money_ui.text = CGameUtility.convert_to_comma(current_money);
        this.cost_ui.text = CGameUtility.convert_to_comma(cost);
        this.total_cost_ui.text = CGameUtility.convert_to_comma(vip_apply_cost);
    }
}
