/*
 * Free-charge screen with a Facebook button and a Google Plus button, keyed by charge type. Awake
 * creates each button and gives it its type. refresh shows the user info bar, refreshes both
 * buttons and hides the review button. The back button returns to the main screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSocialFreeChargeUI : MonoBehaviour
{
    private Dictionary<FREE_CHARGE_TYPE, CSocialChargeButton> charge_buttons;
    private GameObject review_event_obj;

    void Awake()
    {
        charge_buttons = new Dictionary<FREE_CHARGE_TYPE, CSocialChargeButton>();
        // Each button also gets its type through set_charge_type, because the dictionary key alone
        // does not tell the button what it charges.
        charge_buttons.Add(FREE_CHARGE_TYPE.SOCIAL_FACEBOOK, CGameUtility.find_in(gameObject, "button_facebook").AddComponent<CSocialChargeButton>());
        charge_buttons.Add(FREE_CHARGE_TYPE.SOCIAL_GOOGLE_PLUS, CGameUtility.find_in(gameObject, "button_google").AddComponent<CSocialChargeButton>());

        charge_buttons[FREE_CHARGE_TYPE.SOCIAL_FACEBOOK].set_charge_type(FREE_CHARGE_TYPE.SOCIAL_FACEBOOK);
        charge_buttons[FREE_CHARGE_TYPE.SOCIAL_GOOGLE_PLUS].set_charge_type(FREE_CHARGE_TYPE.SOCIAL_GOOGLE_PLUS);
        
        gameObject.AddComponent<CHomeButtonHandler>();
        review_event_obj = CGameUtility.find_in(gameObject, "button_review");
    }
    
    public void refresh()
    {
        CUIManager.get_uimanager().get_object(UISTATE.POPUP_GAME_MAIN_BAR).GetComponent<CUserinfoBarUI>().show();

        charge_buttons[FREE_CHARGE_TYPE.SOCIAL_FACEBOOK].refresh();
        charge_buttons[FREE_CHARGE_TYPE.SOCIAL_GOOGLE_PLUS].refresh();

        NGUITools.SetActive(review_event_obj, false);
    }
    
    public void on_backbutton()
    {
        CUIManager.get_uimanager().goto_main();
    }
}
