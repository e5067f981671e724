/*
 * Shows one dice's details: its picture, name, optional level, and a price with a matching
 * currency icon. The first refresh overload is for a dice the player owns. It records the dice and
 * shows its level. The second takes only reference data and hides the level. Both share
 * refresh_ui, which picks the price and currency from the USER_DICE_STATE and may show a VIP
 * discount note.
 */
using UnityEngine;
using MarbleGameServer;
using MarbleGameServer.Dice;
using MarbleGameServer.ReferenceData;

public class CDiceInfoUI : MonoBehaviour
{
    /// <summary>
    /// Only the CUserDice overload of refresh sets this. The RefItem overload leaves the last value
    /// in place.
    /// </summary>
    public CUserDice dice
    {
        get;
        private set;
    }

    CDiceImgUI img_ui;
    UILabel dice_name_ui;
    UILabel cost_ui;
    CDiceLevelUI level_ui;

    CCurrencyIconUI currency_ui;

    CSimpleVipOptionPanel vip_option_panel;

	public CDiceInfoUI()
	{
	}

    void Awake()
    {
        // The picture and level helpers are added as components at runtime, so their own Awake
        // finds children under this object.
        this.img_ui = gameObject.AddComponent<CDiceImgUI>();

        this.dice_name_ui = CGameUtility.find_in(gameObject, "Label_dice").GetComponent<UILabel>();

        this.cost_ui = CGameUtility.find_in(gameObject, "num_cost").GetComponent<UILabel>();
        this.currency_ui = CGameUtility.find_in(gameObject, "img_cost").AddComponent<CCurrencyIconUI>();

        this.level_ui = gameObject.AddComponent<CDiceLevelUI>();

        this.vip_option_panel = CGameUtility.find_in(gameObject, "vip_info").AddComponent<CSimpleVipOptionPanel>();
    }

    public void refresh(CUserDice dice, USER_DICE_STATE state, int cost)
    {
        this.dice = dice;
        set_visible_dice_level(true);
        this.level_ui.refresh(dice);

        // Uses the owned dice's reference item, so the name and picture come from the same data as
        // the RefItem overload.
        refresh_ui(dice.refitem, state, cost);
    }

    public void refresh(RefItem refitem, USER_DICE_STATE state, int cost)
    {
        set_visible_dice_level(false);
        refresh_ui(refitem, state, cost);
    }

    private void refresh_ui(RefItem refitem, USER_DICE_STATE state, int cost)
    {
        this.img_ui.refresh(refitem);
        this.dice_name_ui.text = refitem.item_name;

        // The VIP panel is hidden first, so only the level-up states below can turn it back on.
        NGUITools.SetActive(vip_option_panel.gameObject, false);

        switch (state)
        {
            // For an unowned dice or one at max level, the price is the gold buy price if the
            // owner meets the level limit. Otherwise it is the ruby price, taken from buy_star.
            case USER_DICE_STATE.NOT_EXIST:
            case USER_DICE_STATE.MAX_LEVEL:
                if (refitem.is_level_enough(CSingleton<CUserManager>.Instance.Owner))
                {
                    this.cost_ui.text = CGameUtility.convert_to_comma(refitem.buy_game_money);
                    this.currency_ui.refresh(CURRENCY_TYPE.GOLD);
                }
                else
                {
                    this.cost_ui.text = CGameUtility.convert_to_comma(refitem.buy_star);
                    this.currency_ui.refresh(CURRENCY_TYPE.RUBY);
                }
                break;
            // In the level-up states the cost passed by the caller is shown in gold.
            case USER_DICE_STATE.NOT_ENOUGH_MONEY_TO_LEVELUP:
            case USER_DICE_STATE.LEVELUP_NOW:
                this.cost_ui.text = CGameUtility.convert_to_comma(cost);
                this.currency_ui.refresh(CURRENCY_TYPE.GOLD);

                {
                    // The VIP panel appears only when the owner's VIP points give a dice-upgrade
                    // discount above 0. States not listed here leave the cost label and icon as
                    // they were.
                    short vip_option = RefVipData.get_vip_option(CSingleton<CUserManager>.Instance.Owner.vip_point, RefVipData.VIP_BENEFIT_CODE.DISCOUNT_DICE_UPGRADE_COST);
                    if (vip_option > 0)
                    {
                        NGUITools.SetActive(vip_option_panel.gameObject, true);
                        vip_option_panel.refresh(RefVipData.VIP_BENEFIT_CODE.DISCOUNT_DICE_UPGRADE_COST, vip_option);
                    }
                }

                break;
        }
    }

    void set_visible_dice_level(bool flag)
    {
        this.level_ui.set_visible(flag);
    }
}
