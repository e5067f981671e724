/*
 * Fills one charge shop slot from a ticket reference, and when purchased opens the charge
 * confirmation message box for that ticket. refresh_object writes the quantity and the price
 * (formatted by ticket type), the sale bonus split and the artwork. It also sets a VIP bonus panel
 * chosen by ticket type and, for star tickets, a first purchase mark. Awake must have cached these
 * widgets first. The VIP panel and the first purchase mark read the owner's data at refresh time.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CChargeSlotItem : CScrollItemSlot 
{
    private RefTicket refticket;
    private UILabel num_benefit;
    private UILabel num_price;

    private CTicketBonusUI bonus_ui;
    private UISprite img_ui;
    private UILabel sale_percentage;

    private CSimpleVipOptionPanel       vip_panel;
    private GameObject                  first_purchase_mark;
    private void Awake()
    {
        num_benefit = CGameUtility.find_in(gameObject, "num_benefit").GetComponent<UILabel>();
        num_price = CGameUtility.find_in(gameObject, "num_price").GetComponent<UILabel>();
        bonus_ui = gameObject.AddComponent<CTicketBonusUI>();
        img_ui = CGameUtility.find_in(gameObject, "img01").GetComponent<UISprite>();
        sale_percentage = CGameUtility.find_in(gameObject, "img_sale50").GetComponent<UILabel>();
        vip_panel = CGameUtility.find_in(gameObject, "vip_info").AddComponent<CSimpleVipOptionPanel>();
        first_purchase_mark = CGameUtility.find_in(gameObject, "event_info_01");
        add_button_event();
    }
    public void refresh_object(RefTicket refticket)
    {
        this.refticket = refticket;
        num_benefit.text = CGameUtility.convert_to_comma(refticket.quantity);
        
        // Star tickets use a float price. When CMirotraHelper.has_dec_point reports true, the
        // price is shown with two decimals, so 1.5 becomes 1.50. Otherwise the price is cast to
        // long and comma-formatted. Other ticket types use the integer get_price.
        if (refticket.type == TICKET_TYPE.STAR)
        {
            float price_float = refticket.get_price_float();

            if (CMirotraHelper.has_dec_point(price_float))
            {
                num_price.text = string.Format("{0:F2}", price_float);
            }
            else
            {
                num_price.text = string.Format("{0}", CGameUtility.convert_to_comma((long)price_float));
            }
            
        }
        else
        {
            num_price.text = CGameUtility.convert_to_comma(refticket.get_price());
        }

        bonus_ui.refresh(refticket);

        // On sale, the benefit label is overwritten with original_quantity, and bonus_quantity
        // goes into the sale label with a leading plus. This replaces the full quantity written
        // earlier. Otherwise, with bonus_ui present, the sale label is emptied.
        if (refticket.sale_percentage > 0.0f)
        {
            num_benefit.text = string.Format("{0}", CGameUtility.convert_to_comma(refticket.original_quantity));
            sale_percentage.text = string.Format("+{0}", CGameUtility.convert_to_comma(refticket.bonus_quantity));
        }
        else if( bonus_ui != null )
        {
            sale_percentage.text = string.Empty;
        }

        img_ui.spriteName = refticket.resource;
        img_ui.MakePixelPerfect();

        // Game money and heart tickets map to their VIP charge bonus codes. Any other type, such
        // as STAR, keeps NONE.
        RefVipData.VIP_BENEFIT_CODE code = RefVipData.VIP_BENEFIT_CODE.NONE;
        switch (refticket.type)
        {
            case TICKET_TYPE.GAMEMONEY:
                code = RefVipData.VIP_BENEFIT_CODE.BONUS_CHARGE_COIN;
                break;
            case TICKET_TYPE.HEART:
                code = RefVipData.VIP_BENEFIT_CODE.BONUS_CHARGE_HEART;
                break;
        }

        short vip_option_value = RefVipData.get_vip_option(
                CSingleton<CUserManager>.Instance.Owner.vip_point,
                code);

        // A VIP option value of zero or less hides the panel, and a positive value shows the panel
        // with the code and the value.
        if (vip_option_value <= 0)
        {
            NGUITools.SetActive(vip_panel.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(vip_panel.gameObject, true);
            vip_panel.refresh(code, vip_option_value);
        }


        // The first purchase mark is updated only for star tickets, and it shows while the owner's
        // purchased_count is zero or less. For other ticket types the mark keeps whatever state it
        // already had.
        if (refticket.type == TICKET_TYPE.STAR)
        {
            if (CSingleton<CUserManager>.Instance.Owner.purchased_count <= 0)
            {
                first_purchase_mark.SetActive(true);
            }
            else
            {
                first_purchase_mark.SetActive(false);
            }
        }
    }
    /// <summary>
    /// All three ticket types open the same charge confirmation box, and a type outside these cases
    /// does nothing.
    /// </summary>
    public override void on_purchase()
    {
        switch (refticket.type)
        {
            case TICKET_TYPE.STAR://유료재화
                CMessageBoxTwoButtonsWithItem.show_msgbox_charge_ticket(refticket);
                break;
            case TICKET_TYPE.GAMEMONEY:
                CMessageBoxTwoButtonsWithItem.show_msgbox_charge_ticket(refticket);
                break;
            case TICKET_TYPE.HEART:
                CMessageBoxTwoButtonsWithItem.show_msgbox_charge_ticket(refticket);
                break;
        }
    }
    public override void initialize()
    {
    }
}
