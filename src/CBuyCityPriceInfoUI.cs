/*
 * Fills in the price labels of the city purchase popup: the toll multiplier, the current toll sum,
 * the player's money, the building cost discount and the action card discount. Each value has its
 * own refresh method and a matching reset method, so callers update only what applies. The two
 * discount labels are optional and stay null when their objects are not found.
 */
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer;
using MarbleGameServer.ReferenceData;
using MarbleGameServer.BattlePlay.CreditCard;

public class CBuyCityPriceInfoUI : MonoBehaviour
{
    private UILabel option_ratio_ui;
    private UILabel current_tollcost;
    private UILabel user_gamemoney_ui;

    private UILabel cost_ratio_ui;                  // 건축비 할인율
    private UILabel actioncard_discount_ratio_ui;    // 액션카드 효과로 인한 할인율

    private void Awake()
    {
        option_ratio_ui = CGameUtility.find_in(this.gameObject, "house_num02").GetComponent<UILabel>();
        current_tollcost = CGameUtility.find_in(this.gameObject, "house_num03").GetComponent<UILabel>();
        user_gamemoney_ui = CGameUtility.find_in(this.gameObject, "house_num04").GetComponent<UILabel>();

        GameObject cost_ratio_ui_obj = CGameUtility.find_in(this.gameObject, "buildingdiscount_num");
        if(null != cost_ratio_ui_obj)
            cost_ratio_ui = cost_ratio_ui_obj.GetComponent<UILabel>();

        GameObject actioncard_discount_ratio_ui_obj = CGameUtility.find_in(this.gameObject, "house_num05");
        if(null != actioncard_discount_ratio_ui_obj)
            actioncard_discount_ratio_ui = actioncard_discount_ratio_ui_obj.GetComponent<UILabel>();
    }

    public void refresh_option(RefBlock block)
    {
        float percentage = CSingletonMonobehaviour<CGameBoardManager>.Instance.get_tollcost_percentage(block.number);
        // The multiplier is cut to an integer before the check. A value of 2.7 shows "x 2", and
        // any value below 2 hides the label.
        if ((int)percentage <= 1)
        {
            NGUITools.SetActive(option_ratio_ui.gameObject, false);
            return;
        }

        option_ratio_ui.text = string.Format("x {0}", (int)percentage);
        NGUITools.SetActive(option_ratio_ui.gameObject, true);
    }

    public void set_option_ratio_to_zero()
    {
        NGUITools.SetActive(option_ratio_ui.gameObject, false);
    }

    public void refresh_current_tollcost(List<byte> built_objects, List<long> tollcosts)
    {
        long sum = 0;

        if(null != built_objects)
        {
            // Adds toll costs up to the first unbuilt slot. For example, built [1,1,0,1] with
            // tolls [10,20,30,40] gives 30. tollcosts must be at least as long as the built part,
            // and a null list shows 0.
            for (int i = 0; i < built_objects.Count; i++)
            {
                if (built_objects[i] == 0)
                    break;

                sum += tollcosts[i];
            }
        }

        current_tollcost.text = CGameUtility.convert_to_comma(sum);
    }

    // 통행료 정보를 어떻게 가져오느냐에 따라서 해당 함수의 용도가 달라짐. 
    public void refresh_current_tollcost(long tollcost_sum)     // buy 정보로 가져오는 경우 
    {
        current_tollcost.text = CGameUtility.convert_to_comma(tollcost_sum);
    }

    public void set_current_tollcost_to_zero()
    {
        current_tollcost.text = CGameUtility.ZERO_STR;
    }

    public void refresh_user_gamemoney(long player_money)
    {
        user_gamemoney_ui.text = CGameUtility.convert_to_comma(player_money);
    }

    public void refresh_stat_discount_ratio(float ratio)
    {
        // The argument is turned around to 100 minus it. For example, 80 shows "20%", 99.5 shows
        // "0.5%" with one decimal, 100 shows "0%" and 120 shows "-20%". This method expects
        // cost_ratio_ui to have been found in Awake.
        ratio = 100.0f - ratio;
        if (ratio <= 0.0f)
        {
            cost_ratio_ui.text = string.Format("{0:F0}%", ratio); 
            return;
        }
        
        if (ratio < 1.0f)
        {
            cost_ratio_ui.text = string.Format("{0:F1}%", ratio); 
        }
        else
        {
            cost_ratio_ui.text = string.Format("{0:F0}%", ratio);
        }
    }

    public void set_stat_discount_to_zero()
    {
        cost_ratio_ui.text = CGameUtility.ZERO_STR;
    }

    public void refresh_actioncard_discount_ratio(float ratio)
    {
        // Takes a fraction, so 0.25 shows "25%".
        actioncard_discount_ratio_ui.text = string.Format("{0:F0}%", ratio * 100);
    }

    public void set_actioncard_ratio_to_zero()
    {
        actioncard_discount_ratio_ui.text = CGameUtility.ZERO_STR;
    }

    public void set_visible(bool flag)
    {
        NGUITools.SetActive(option_ratio_ui.gameObject, flag);
        NGUITools.SetActive(current_tollcost.gameObject, flag);
        NGUITools.SetActive(user_gamemoney_ui.gameObject, flag);
        // The two optional labels are toggled only when they were found.
        if(null != cost_ratio_ui)
            NGUITools.SetActive(cost_ratio_ui.gameObject, flag);
        if (null != actioncard_discount_ratio_ui)
            NGUITools.SetActive(actioncard_discount_ratio_ui.gameObject, flag);
    }
}
