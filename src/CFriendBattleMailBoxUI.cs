/*
 * Popup listing friend-battle mail. Awake wires the close button and builds a mail list over the
 * named scroll panel. The static show makes the popup visible through the UI manager, then
 * refreshes it. Refreshing rebuilds the list and writes a "count/max" label.
 */
using UnityEngine;

public class CFriendBattleMailBoxUI : MonoBehaviour
{
    private CMailListUI list_friend_battle;
    
    private static readonly int MAIL_COUNT_OF_PAGE = 1;
    private UILabel mail_count_ui;

    void Awake()
    {
        UnityEngine.GameObject close_button = CGameUtility.find_in(gameObject, "Button_close");
        CGameUtility.add_button_event(close_button, gameObject, "on_close");
        list_friend_battle = gameObject.AddComponent<CMailListUI>();
        
        list_friend_battle.initialize<CFriendBattleMailSlotUI>("panel_vs_list", "Panel_scroll_area_vs_list", "button_vs_");

        mail_count_ui = CGameUtility.find_in(gameObject, "num_vs").GetComponent<UILabel>();
    }

    public void refresh()
    {
        refresh_by_type(MAIL_SENDER_TYPE.FRIEND_FOR_BATTLE);
    }

    /// <summary>
    /// Only FRIEND_FOR_BATTLE is handled; any other type changes nothing.
    /// </summary>
    public void refresh_by_type(MAIL_SENDER_TYPE type)
    {
        switch (type)
        {
            case MAIL_SENDER_TYPE.FRIEND_FOR_BATTLE:
            {
                list_friend_battle.refresh(MAIL_SENDER_TYPE.FRIEND_FOR_BATTLE);
                // The list is rebuilt before counting, so e.g. 3 active slots with a maximum of 10
                // shows "3/10".
                mail_count_ui.text = string.Format("{0}/{1}", list_friend_battle.get_mailcount(), CExtraDatas.friend_battle_mail_count_max);
                break;
            }
        }
    }

    private void on_close()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_FRIEND_BATTLE_MAILBOX, false);
    }
    
    /// <summary>
    /// The back button behaves exactly like the close button.
    /// </summary>
    public void on_backbutton()
    {
        on_close();
    }
    
    static public void show()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_FRIEND_BATTLE_MAILBOX, true);
        CUIManager.get_uimanager().get_object(UISTATE.POPUP_FRIEND_BATTLE_MAILBOX).GetComponent<CFriendBattleMailBoxUI>().refresh();
    }
}
