/*
 * Shows the rewards of the player's current account level and, when confirmed, continues the
 * level-up chain. refresh reads the star, inventory, ranking-point and game-money rewards from
 * RefLevel.find_level. on_ok hides the popup and then either opens the dice-info popup for a dice
 * unlocked at this level or calls check_posting_count.
 */
using UnityEngine;

public class CLevelupRewardUI : MonoBehaviour
{
    UILabel reward_star;
    UILabel reward_inventory;
    UILabel reward_rankingpoint;
    UILabel reward_gamemoney;

    void Awake()
    {
        var common = CGameUtility.find_in(gameObject, "common");
        reward_star = CGameUtility.find_in(common, "num_lv01").GetComponent<UILabel>();
        reward_inventory = CGameUtility.find_in(common, "num_lv02_01").GetComponent<UILabel>();
        reward_rankingpoint = CGameUtility.find_in(common, "num_lv03").GetComponent<UILabel>();
        reward_gamemoney = CGameUtility.find_in(common, "num_lv04").GetComponent<UILabel>();

        CGameUtility.add_button_event(CGameUtility.find_in(common, "Button_ok"), this.gameObject, "on_ok");
    }

    void on_ok()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.ACCOUNT_LEVELUP_REWARD, false);

        // 보상으로 받은 주사위까지 보여줌.
        var user_level = MarbleGameServer.ReferenceData.RefLevel.find_level(CSingleton<CUserManager>.Instance.Owner.account_exp);

        // Scans all reference items for a dice whose level_limit equals the new level and that the
        // player lacks. The first one found in enumeration order is shown and the method returns,
        // leaving check_posting_count to that popup's ok button.
        foreach (var dice in CSingletonMonobehaviour<CGameReferences>.Instance.ref_items)
        {
            if (dice.Value.category != ITEM_CATEGORY.DICE)
                continue;

            if (dice.Value.level_limit == user_level.level)
            {
                var user_dice = CSingleton<CUserManager>.Instance.Owner.find_dice_by_refid(dice.Value.id);
                if (user_dice != null)
                    continue;

                CUIManager.get_uimanager().set_visible(UISTATE.ACCOUNT_LEVELUP_DICE_INFO, true);
                CUIManager.get_uimanager().get_object(UISTATE.ACCOUNT_LEVELUP_DICE_INFO).GetComponent<CLevelupDiceInfoUI>().refresh(dice.Value);

                return;
            }
        }

        CBattlePlayListener.check_posting_count();
    }

    public void refresh()
    {
        var account_level = MarbleGameServer.ReferenceData.RefLevel.find_level(CSingleton<CUserManager>.Instance.Owner.account_exp);
        reward_star.text = CGameUtility.convert_to_comma(account_level.reward_star);
        // An inventory reward of 5 shows as +5.
        reward_inventory.text = string.Format("+{0}", account_level.reward_inventory);
        // F1 keeps one decimal place: 2.5 shows as +2.5% and 3 shows as +3.0%.
        reward_rankingpoint.text = string.Format("+{0:F1}%", account_level.reward_ranking_point);
        reward_gamemoney.text = CGameUtility.convert_to_comma(account_level.reward_gamemoney);
    }
}
