/*
 * Lets the player choose how many of one jewel to sell. refresh stores the jewel and resets the
 * count to 1. The left and right buttons step the count between 1 and the owner's inventory
 * quantity. Each change redraws the count and the total refund.
 */
using UnityEngine;
using MarbleGameServer.Dice;
using MarbleGameServer.Character;

public class CContent_SellJewel : MonoBehaviour
{
    /// <summary>
    /// Count chosen by the player, readable from outside; only refresh and the arrow handlers
    /// change it.
    /// </summary>
    public short quantity_to_sell { get; private set; }

    private CJewelImgUI img_jewel;
    private UILabel text_sell;
    private CCurrencyIconUI currency_icon;
    private CCurrencyMoneyColorUI currency_color;
    private UILabel text_cost;
    private UILabel text_sell_quantity;
    private CJewel selected_jewel;

    void Awake()
    {        
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_left"), gameObject, "on_left");
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_right"), gameObject, "on_right");
        
        img_jewel = CGameUtility.find_in(gameObject, "jewel_01").AddComponent<CJewelImgUI>();
        text_sell = CGameUtility.find_in(gameObject, "Label_name").GetComponent<UILabel>();
        text_sell_quantity = CGameUtility.find_in(gameObject, "num_jewel").GetComponent<UILabel>();
        currency_icon = CGameUtility.find_in(gameObject, "img_cost").AddComponent<CCurrencyIconUI>();
        text_cost = CGameUtility.find_in(gameObject, "num_cost").GetComponent<UILabel>();
        currency_color = text_cost.gameObject.AddComponent<CCurrencyMoneyColorUI>();
    }

    public void refresh(CJewel jewel)
    {
        selected_jewel = jewel;
        quantity_to_sell = 1;
        img_jewel.refresh_with_quantity(jewel.refjewel, jewel.get_inventory_quantity(CSingleton<CUserManager>.Instance.Owner));
        refresh_sell_quantity_and_price();
    }

    /// <summary>
    /// The count never goes below 1; pressing left at 1 only redraws.
    /// </summary>
    void on_left()
    {
        if (quantity_to_sell > 1)
        {
            quantity_to_sell--;
        }
        refresh_sell_quantity_and_price();
    }

    void on_right()
    {
        // The count is capped at the inventory quantity, read again on each press; e.g. with 3
        // owned, presses from 1 give 2, 3, 3. This reads selected_jewel, so refresh must have run
        // first.
        if (quantity_to_sell < selected_jewel.get_inventory_quantity(CSingleton<CUserManager>.Instance.Owner))
        {
            quantity_to_sell++;
        }
        refresh_sell_quantity_and_price();
    }

    private void refresh_sell_quantity_and_price()
    {
        text_sell.text = string.Format(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_JEWEL_SELL_POPUP_TEXT"].text_format, selected_jewel.refjewel.name);
        text_sell_quantity.text = CGameUtility.convert_to_comma(quantity_to_sell);
        // The total is refund_price times the count, e.g. 200 per jewel and 3 chosen gives 600.
        text_cost.text = CGameUtility.convert_to_comma(selected_jewel.refjewel.refund_price * quantity_to_sell);
        currency_icon.refresh(CURRENCY_TYPE.JEWEL);
        currency_color.refresh(CURRENCY_TYPE.JEWEL);
    }
}
