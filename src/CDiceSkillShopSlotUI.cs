/*
 * Shows one dice skill for sale and sends its purchase request. set_diceskill must come before
 * refresh, which reads the skill's price, and refresh before turn_on, which checks that price
 * against the owner's money.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

// 매칭 준비 패널의 주사위 스킬 구매 슬롯
public class CDiceSkillShopSlotUI : MonoBehaviour
{
    private RefDiceSkill refskill;
    private long price;
    /// <summary>
    /// Whether this slot is open for buying; refresh_by_cost changes nothing while it is false.
    /// </summary>
    private bool is_on;

    private UISprite icon_ui;
    private UILabel price_ui;
    private GameObject gray;
    private GameObject purchased_mark;

    void Awake()
    {
        icon_ui = CGameUtility.find_in(gameObject, "img_dice").GetComponent<UISprite>();
        price_ui = CGameUtility.find_in(gameObject, "num_cost").GetComponent<UILabel>();
        gray = CGameUtility.find_in(gameObject, "img_gray");
        purchased_mark = CGameUtility.find_in(gameObject, "img_purchased");
        CGameUtility.add_button_event(gameObject, gameObject, "on_buy");
    }

    public void set_diceskill(RefDiceSkill refskill)
    {
        this.refskill = refskill;
        icon_ui.spriteName = refskill.resource;
        icon_ui.MakePixelPerfect();
    }

    /// <summary>
    /// Refreshing clears the purchased mark.
    /// </summary>
    public void refresh()
    {
        // VIP 할인이 적용된 가격
        price = RefVipData.calc_vip_apply_cost(CSingleton<CUserManager>.Instance.Owner.vip_point,
            refskill.price, RefVipData.VIP_BENEFIT_CODE.DISCOUNT_SPECIAL_DICE_COST);
        price_ui.text = CGameUtility.convert_to_comma(price);
        NGUITools.SetActive(purchased_mark, false);
    }

    public void turn_on(bool flag)
    {
        is_on = flag;
        gameObject.collider.enabled = flag;
        NGUITools.SetActive(gray, !flag);
        if (flag)
        {
            // Even when turned on, the slot stays gray if the price cannot be paid.
            refresh_by_cost();
        }
    }

    public void turn_off()
    {
        turn_on(false);
    }

    // 살 수 없는 가격이면 막는다. 꺼진 슬롯(이미 하나를 샀음)은 그대로 둔다.
    public void refresh_by_cost()
    {
        if (!is_on)
        {
            return;
        }
        // For example, a price of 1,200 against money of 1,000 grays the slot and disables its
        // touch.
        bool affordable = price <= CSingleton<CUserManager>.Instance.Owner.money;
        gameObject.collider.enabled = affordable;
        NGUITools.SetActive(gray, !affordable);
    }

    /// <summary>
    /// Matches a slot against a skill index, such as the one in a purchase reply.
    /// </summary>
    public bool is_same(short refdice_skill_idx)
    {
        return refskill.idx == refdice_skill_idx;
    }

    public void purchased()
    {
        NGUITools.SetActive(purchased_mark, true);
    }

    private void on_buy()
    {
        // Only the request is sent; the mark is set later through purchased.
        CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_buy_diceskill_req(refskill.idx);
    }
}
