/*
 * Shows the info bar's heart, game money and star counts, and routes its three charge buttons to
 * popups. Awake wires the buttons and gives each charge popup the TICKET_TYPE that equals its
 * index in CHARGE_UIS. show_charge hides all three popups, then shows and refreshes only the one
 * for the requested type. The static show methods let other screens open a charge popup without
 * holding an instance.
 */
using UnityEngine;

// The currencies on the info bar, with the buttons that open the charge popups.
public class CUserCurrencyViewUI : MonoBehaviour
{
    // the charge popup of each TICKET_TYPE (HEART, STAR, GAMEMONEY)
    static readonly UISTATE[] CHARGE_UIS = { UISTATE.POPUP_CHARGE_HEART, UISTATE.POPUP_STAR_CHARGE_01, UISTATE.POPUP_CHARGE_GAMEMONEY };

    CUserHeartUI heart_ui;
    UILabel money_ui;
    UILabel star_ui;

    void Awake()
    {
        // The heart counter is added as a component on this same object, so its label must also
        // sit under this object.
        heart_ui = gameObject.AddComponent<CUserHeartUI>();
        money_ui = CGameUtility.find_in(gameObject, "num_gamemoney").GetComponent<UILabel>();
        star_ui = CGameUtility.find_in(gameObject, "num_star").GetComponent<UILabel>();

        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_charge_heart"), gameObject, "on_charge_heart");
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_charge_gamemoney"), gameObject, "on_charge_gamemoney");
        CGameUtility.add_button_event(CGameUtility.find_in(gameObject, "Button_charge_star"), gameObject, "on_charge_star");

        for (int i = 0; i < CHARGE_UIS.Length; ++i)
        {
            // Index i is cast to TICKET_TYPE, so the order of CHARGE_UIS must follow TICKET_TYPE's
            // values. Each popup must carry a CChargeStarUI.
            CUIManager.get_uimanager().get_object(CHARGE_UIS[i]).GetComponent<CChargeStarUI>().initialize((TICKET_TYPE)i);
        }
    }

    public void refresh()
    {
        // refresh reads the logged-in owner, so CUserManager.create_owner must have run before it.
        CUser owner = CSingleton<CUserManager>.Instance.Owner;
        heart_ui.refresh();
        money_ui.text = CGameUtility.convert_to_comma(owner.money);
        star_ui.text = CGameUtility.convert_to_comma(owner.star_money);
    }

    void on_charge_heart()
    {
        show_charge(TICKET_TYPE.HEART);
    }

    void on_charge_gamemoney()
    {
        show_charge_gamemoney();
    }

    void on_charge_star()
    {
        show_charge_star();
    }

    public static void show_charge_gamemoney()
    {
        show_charge(TICKET_TYPE.GAMEMONEY);
    }

    public static void show_charge_star()
    {
        show_charge(TICKET_TYPE.STAR);
    }

    // one charge popup at a time
    public static void show_charge(TICKET_TYPE type)
    {
        foreach (UISTATE state in CHARGE_UIS)
        {
            CUIManager.get_uimanager().set_visible(state, false);
        }
        // The type's numeric value is the array index, so a value past the last index throws
        // IndexOutOfRangeException.
        UISTATE shown = CHARGE_UIS[(int)type];
        CUIManager.get_uimanager().set_visible(shown, true);
        CUIManager.get_uimanager().get_object(shown).GetComponent<CChargeStarUI>().refresh();
    }
}
