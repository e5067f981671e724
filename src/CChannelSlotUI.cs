/*
 * Shows one battle channel as a touchable scroll-list slot, with its artwork, title, ticket cost,
 * game money cost and any VIP channel discount. refresh_object stores the channel and redraws it,
 * and refresh_self redraws the stored channel after the base slot refresh, so refresh_object must
 * run before refresh_self has data to use. Awake caches the child widgets by name and routes
 * touches to on_touch. Both the cost and the discount read the owner's current vip_point each time
 * the slot is redrawn.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CChannelSlotUI :CScrollItemSlot
{
    UISprite resource_middle;
    UISprite ticket_icon;
    UISprite cost_icon;

    UILabel cost_quantity_ui;
    UILabel cost_heart_ui;
    GameObject cost_label;

    UILabel title_ui;

    UISlicedSprite bg;
    UISprite circle;

    UISprite round_bg;

    RefBattleChannel refchannel;

    CSimpleVipOptionPanel vip_panel;

    private void Awake()
    {
        resource_middle = CGameUtility.find_in(gameObject, "img01_01").GetComponent<UISprite>();
        ticket_icon = CGameUtility.find_in(gameObject, "img06").GetComponent<UISprite>();
        cost_icon = CGameUtility.find_in(gameObject, "img08").GetComponent<UISprite>();
        cost_quantity_ui = CGameUtility.find_in(gameObject, "num_05").GetComponent<UILabel>();
        bg = CGameUtility.find_in(gameObject, "bg_main").GetComponent<UISlicedSprite>();
        circle = CGameUtility.find_in(gameObject, "img01").GetComponent<UISprite>();
        cost_label = CGameUtility.find_in(gameObject, "Label_01");
        cost_heart_ui = CGameUtility.find_in(gameObject, "num_04").GetComponent<UILabel>();

        title_ui = CGameUtility.find_in(gameObject, "Label_02").GetComponent<UILabel>();

        round_bg = CGameUtility.find_in(gameObject, "bg_sub").GetComponent<UISprite>();

        CGameUtility.add_button_event(gameObject, gameObject, "on_touch");

        vip_panel = CGameUtility.find_in(gameObject, "vip_info_jewel_buy").AddComponent<CSimpleVipOptionPanel>();
    }
    private void update_data()
    {
        bg.spriteName = refchannel.resource_bg;

        circle.spriteName = refchannel.resource_circle;
        circle.MakePixelPerfect();

        resource_middle.spriteName = refchannel.resource_2;
        resource_middle.MakePixelPerfect();

        // A ticket cost of 1 or more shows the ticket icon, the count and the cost label together.
        // At 0 all three are hidden, although the count text is still written.
        bool has_ticketcost = refchannel.ticket >= 1 ? true : false;
        NGUITools.SetActive(ticket_icon.gameObject, has_ticketcost);
        NGUITools.SetActive(cost_heart_ui.gameObject, has_ticketcost);
        NGUITools.SetActive(cost_label, has_ticketcost);
        cost_heart_ui.text = refchannel.ticket.ToString();

        // The game money cost is computed with the owner's VIP points applied and is shown only
        // when it is at least 1. It is computed twice, once for the visibility test and once for
        // the comma-formatted text.
        bool has_hardcost = refchannel.get_need_gamemoney_apply_vip(CSingleton<CUserManager>.Instance.Owner.vip_point) >= 1 ? true : false;
        NGUITools.SetActive(cost_icon.gameObject, has_hardcost);
        cost_quantity_ui.text = CGameUtility.convert_to_comma(refchannel.get_need_gamemoney_apply_vip(CSingleton<CUserManager>.Instance.Owner.vip_point));
        NGUITools.SetActive(cost_quantity_ui.gameObject, has_hardcost);

        // The VIP panel appears only for a positive channel cost discount, and zero or a negative
        // value hides it. A shown panel receives both the benefit code and the percentage.
        short discount_percentage = RefVipData.get_vip_option(
                CSingleton<CUserManager>.Instance.Owner.vip_point,
                RefVipData.VIP_BENEFIT_CODE.DISCOUNT_CHANNEL_COST);

        if (discount_percentage <= 0)
        {
            NGUITools.SetActive(vip_panel.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(vip_panel.gameObject, true);
            vip_panel.refresh(RefVipData.VIP_BENEFIT_CODE.DISCOUNT_CHANNEL_COST, discount_percentage);
        }

        // The title is read from the shared text reference table, indexed by the channel's
        // title_textcode.
        title_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[refchannel.title_textcode].text_format;

        round_bg.spriteName = refchannel.resource_round;
        round_bg.MakePixelPerfect();
    }
    public void refresh_object(RefBattleChannel refchannel)
    {
        this.refchannel = refchannel;
        update_data();
    }
    public override void refresh_self()
    {
        base.refresh_self();
        update_data();
    }
    void on_touch()
    {
        // The game mode selection opens inside the fade callback, using the channel stored by the
        // last refresh_object.
        CUIManager.get_uimanager().begin_fade(() => { CGameModeSelectUI.show(refchannel); });
    }
    /// <summary>
    /// These overrides are empty: a channel slot has no purchase action and needs no setup beyond
    /// Awake.
    /// </summary>
    public override void on_purchase()
    {
    }
    public override void initialize()
    {
    }
}
