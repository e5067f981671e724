/*
 * Shows a purchase confirmation for a ticket of type heart, game money or star. refresh picks
 * which child image to fill from the ticket type. It prices star tickets in cash and the other
 * types in money. It fills the benefit and bonus labels only if Awake found them in the prefab.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CContent_BuyHeart : MonoBehaviour
{
    private UILabel text_ui;
    private CCurrencyWithCostUI cost_ui;
    private UILabel benefit_ui;
    private UILabel bonus_ui;
    
    void Awake()
    {
        text_ui = CGameUtility.find_in(gameObject, "Label_name").GetComponent<UILabel>();
        cost_ui = gameObject.AddComponent<CCurrencyWithCostUI>();
        
        GameObject benefit_quantity = CGameUtility.find_in(gameObject, "num_benefit");
        // The benefit and bonus labels are optional; when one is absent its field stays null and
        // refresh skips it.
        if (benefit_quantity != null)
        {
            benefit_ui=  benefit_quantity.GetComponent<UILabel>();
        }
        GameObject bonus_quantity = CGameUtility.find_in(gameObject, "img_sale50");
        if (bonus_quantity != null)
        {
            bonus_ui = bonus_quantity.GetComponent<UILabel>();
        }
    }
    
    public void refresh(RefTicket refticket)
    {
        string name = string.Empty;
        switch (refticket.type)
        {
        case TICKET_TYPE.HEART:
            {
                name = "heart_img";
                break;
            }

        case TICKET_TYPE.GAMEMONEY:
            {
                name = "coin_img";
                break;
            }

        // Star tickets reuse the coin image slot, so GAMEMONEY and STAR tickets fill the same
        // sprite.
        case TICKET_TYPE.STAR:
            {
                name = "coin_img";
                break;
            }
        }

        UnityEngine.GameObject item_image = CGameUtility.find_in(gameObject, name);
        
        UISprite sprite_image = CGameUtility.find_in(item_image, name).GetComponent<UISprite>();
        text_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_WILL_YOU_BUY"].text_format;

        // Star tickets are bought with cash; every other type is bought with money, using its
        // buy_star value cast to long.
        if (refticket.type == TICKET_TYPE.STAR)
        {
            cost_ui.refresh(refticket.buy_cash, CURRENCY_TYPE.CASH);
        }
        else
        {
            cost_ui.refresh((long)refticket.buy_star, CURRENCY_TYPE.MONEY);
        }

        sprite_image.spriteName = refticket.resource;
        sprite_image.MakePixelPerfect();
        if (benefit_ui != null)
        {
            Debug.Log(string.Format("name {0},  percentage:{1}  bonus:{2}", refticket.id, refticket.sale_percentage, refticket.bonus_quantity));
            // With a positive sale percentage the label shows original_quantity, otherwise
            // quantity, both passed through convert_to_comma.
            if (refticket.sale_percentage > 0.0f)
            {
                benefit_ui.text = string.Format("{0}", CGameUtility.convert_to_comma(refticket.original_quantity));
            }
            else 
            {
                benefit_ui.text = CGameUtility.convert_to_comma(refticket.quantity);
            }
        }
        
        if (bonus_ui != null)
        {
            // A bonus of zero or less clears the label, while a positive bonus shows a plus sign
            // before the comma-formatted amount.
            if(refticket.bonus_quantity <= 0)
            {
                bonus_ui.text = string.Empty;
            }
            else
            {
                bonus_ui.text = string.Format("+{0}", CGameUtility.convert_to_comma(refticket.bonus_quantity));
            }
        }

    }
}
