/*
 * Runs a purchase confirmation popup that is filled by one of two entry points and sends the
 * matching request when confirmed. show fills it for a point-market item paid with game points,
 * while show_gamemoney_charge_popup fills it for a ticket paid with stars. Each entry point stores
 * the purchase mode and either the item or the ticket id in fields that on_ok later reads. Awake
 * must run first, since it wires the ok and cancel buttons and caches the labels, sprite, currency
 * icons and the discount and bonus components.
 */
using UnityEngine;

public class CCashPurchaseConfirmUI : MonoBehaviour 
{
    public enum PURCHASE_TYPE
    {
        CHARGE_GAMEMONEY_USING_STAR,
        CHARGE_GAMEMONEY_USINT_POINT
    }

    //아이템 정보
    private UISprite item_img;
    private UISprite itemname_img;
    private UILabel price_ui;
    private UILabel benefit_money_ui;
    private UILabel benefit_money_ui_02;

    //아이템 저장
    private MarbleGameServer.ReferenceData.RefItem              refitem;
    /// <summary>
    /// Set by whichever show method ran last, and on_ok switches on it, so refitem and
    /// ref_ticket_id only hold meaningful data for the mode named here.
    /// </summary>
    private PURCHASE_TYPE                                       purchase_type;
    private short                                               ref_ticket_id;
    /// <summary>
    /// One icon object per currency type, filled in Awake. GAME_POINT maps to the object named
    /// img_star and STAR maps to img_cash, so these pairings decide which picture appears for each
    /// price.
    /// </summary>
    private System.Collections.Generic.Dictionary<CURRENCY_TYPE, GameObject> currency_icon;

    private CItemDiscountUI                                     discount_ui;
    private CTicketBonusUI                                      ticket_bonus_ui;
    private void Awake()
    {
        GameObject inshop_cash_purchase = CGameUtility.find_in(gameObject, "inshop_cash_purchase");

        //버튼
        UIButtonMessage button = CGameUtility.find_in(inshop_cash_purchase, "Button_cancel").AddComponent<UIButtonMessage>();
        button.target = gameObject;
        button.functionName = "on_cancel";

        button = CGameUtility.find_in(inshop_cash_purchase, "Button_ok").AddComponent<UIButtonMessage>();
        button.target = gameObject;
        button.functionName = "on_ok";

        GameObject img = CGameUtility.find_in(inshop_cash_purchase, "img");
        item_img = CGameUtility.find_in(img, "img_product").GetComponent<UISprite>();
        price_ui = CGameUtility.find_in(inshop_cash_purchase, "num_heart").GetComponent<UILabel>();

        benefit_money_ui = CGameUtility.find_in(inshop_cash_purchase, "num_cash").GetComponent<UILabel>();
        benefit_money_ui_02 = CGameUtility.find_in(inshop_cash_purchase, "num_cash01").GetComponent<UILabel>();

        currency_icon = new System.Collections.Generic.Dictionary<CURRENCY_TYPE, GameObject>();
        currency_icon.Add(CURRENCY_TYPE.GAME_POINT, CGameUtility.find_in(inshop_cash_purchase, "img_star"));
        currency_icon.Add(CURRENCY_TYPE.STAR, CGameUtility.find_in(inshop_cash_purchase, "img_cash"));
        currency_icon.Add(CURRENCY_TYPE.HEART, CGameUtility.find_in(inshop_cash_purchase, "img_heart"));

        // Both components are added at runtime to the popup root. show refreshes only discount_ui
        // and show_gamemoney_charge_popup refreshes only ticket_bonus_ui, so each one reflects the
        // last entry point that used it.
        discount_ui = inshop_cash_purchase.AddComponent<CItemDiscountUI>();
        ticket_bonus_ui = inshop_cash_purchase.AddComponent<CTicketBonusUI>();
    }
    private void on_ok()
    {
        // A star ticket charge sends CHARGE_TICKET_REQ carrying only the ticket id. A point
        // purchase goes through COutsidePacketSender with the stored item and GAME_POINT as the
        // currency. In both cases the popup closes right after sending, without waiting for a
        // reply.
        switch (purchase_type)
        {
            case PURCHASE_TYPE.CHARGE_GAMEMONEY_USING_STAR:
                CPacket msg = CPacket.create(PROTOCOL.CHARGE_TICKET_REQ);
                msg.push(ref_ticket_id);
                msg.send();
                break;
            case PURCHASE_TYPE.CHARGE_GAMEMONEY_USINT_POINT:
                CSingletonMonobehaviour<COutsidePacketSender>.Instance.send_buyitem_req(refitem, CURRENCY_TYPE.GAME_POINT);
                break;
        }
        close();
    }
    private void on_cancel()
    {
        close();
    }
    /// <summary>
    /// Confirm and cancel both end here, and the popup is hidden through its UI manager state
    /// rather than by deactivating this object directly.
    /// </summary>
    private void close()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_CASH_PURCHASE, false);
    }
    /// <summary>
    /// The back button behaves exactly like cancel, so no request is sent.
    /// </summary>
    public void on_backbutton()
    {
        on_cancel();
    }
    public void show(MarbleGameServer.ReferenceData.RefItem refitem)
    {
        //업데이트
        purchase_type = PURCHASE_TYPE.CHARGE_GAMEMONEY_USINT_POINT;
        this.refitem = refitem;

        // The atlas is looked up from the point-market UI reference for the item's category, and
        // the sprite name comes from the item's resource field.
        item_img.atlas = CUIManager.get_uimanager().find_atlas_by_name(CSingletonMonobehaviour<CGameReferences>.Instance.ref_pointmarket_ui[refitem.category].atlas_name);
        item_img.spriteName = refitem.resource;
        item_img.MakePixelPerfect();

        // Both benefit labels get the same comma-formatted bonus game money, and the price label
        // gets buy_game_point.
        string value = CGameUtility.convert_to_comma(refitem.bonus_game_money);
        benefit_money_ui.text = value;
        benefit_money_ui_02.text = value;
        price_ui.text = CGameUtility.convert_to_comma(refitem.buy_game_point);

        show_currency_icon(CURRENCY_TYPE.GAME_POINT);

        discount_ui.refresh(this.refitem);
    }
    public void show_gamemoney_charge_popup(MarbleGameServer.ReferenceData.RefTicket refticket)
    {
        purchase_type = PURCHASE_TYPE.CHARGE_GAMEMONEY_USING_STAR;

        // Only the ticket id is kept, and on_ok sends this id rather than the ticket itself.
        ref_ticket_id = refticket.id;

        item_img.atlas = CUIManager.get_uimanager().find_atlas_by_name(refticket.atlas_name);
        item_img.spriteName = refticket.resource;
        item_img.MakePixelPerfect();

        string value = CGameUtility.convert_to_comma(refticket.quantity);
        benefit_money_ui.text = value;
        benefit_money_ui_02.text = value;
        price_ui.text = CGameUtility.convert_to_comma(refticket.buy_star);

        show_currency_icon(CURRENCY_TYPE.STAR);

        ticket_bonus_ui.refresh(refticket);
    }
    /// <summary>
    /// Every icon is hidden first, so switching between the two purchase modes never leaves two
    /// icons showing. A currency not added in Awake makes the dictionary indexer throw
    /// KeyNotFoundException.
    /// </summary>
    void show_currency_icon(CURRENCY_TYPE currency_type)
    {
        //켤 것만 킨다.
        foreach (var element in currency_icon)
        {
            NGUITools.SetActive(element.Value, false);
        }

        NGUITools.SetActive(currency_icon[currency_type], true);
    }
}
