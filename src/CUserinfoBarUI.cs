/*
 * Fills the top bar from the current owner and handles the reply to a ticket charge. Awake finds
 * the title and nickname labels and adds the level, account level and currency components to this
 * object; refresh then pushes the owner's values into each of them. The static helpers reach the
 * bar through the POPUP_GAME_MAIN_BAR screen object. A successful charge updates the owner, plays
 * a sound and refreshes the bar, while a shortage of stars opens the star charge message instead.
 */
using System.Collections.Generic;
using UnityEngine;

// The info bar at the top of the outside screens: page title, nickname, level, currencies.
public class CUserinfoBarUI : MonoBehaviour
{
    UILabel title_ui;
    UILabel nickname_ui;
    CLevelUI level_ui;
    CAccountLevelUI account_level_ui;
    CUserCurrencyViewUI currency_view;

    void Awake()
    {
        title_ui = CGameUtility.find_in(gameObject, "Label_title").GetComponent<UILabel>();
        nickname_ui = CGameUtility.find_in(gameObject, "Label_nickname").GetComponent<UILabel>();
        level_ui = gameObject.AddComponent<CLevelUI>();
        account_level_ui = gameObject.AddComponent<CAccountLevelUI>();
        currency_view = gameObject.AddComponent<CUserCurrencyViewUI>();
    }

    public void show()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_GAME_MAIN_BAR, true);
        refresh();
    }

    public void refresh()
    {
        CUser owner = CSingleton<CUserManager>.Instance.Owner;
        nickname_ui.text = owner.nickname;
        level_ui.refresh();
        account_level_ui.refresh(owner);
        currency_view.refresh();
    }

    static CUserinfoBarUI get_bar()
    {
        return CUIManager.get_uimanager().get_object(UISTATE.POPUP_GAME_MAIN_BAR).GetComponent<CUserinfoBarUI>();
    }

    // shows the bar with the user's current values
    public static void force_refresh()
    {
        get_bar().show();
    }

    public static void update_title_text(string textcode)
    {
        // Only the title label changes; the text comes from the reference text entry for textcode.
        get_bar().title_ui.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[textcode].text_format;
    }

    public static void show_charge_heart()
    {
        CUserCurrencyViewUI.show_charge(TICKET_TYPE.HEART);
    }

    // CHARGE_TICKET_ACK pops: int ERROR_CODE; on SUCCESS: long star money, byte CURRENCY_TYPE charged (HEART or GAME_MONEY), long its new total
    public static void on_charge_ticket_ack(Dictionary<byte, object> data)
    {
        CPacketParser parser = CPacketParser.create(data);
        // The values must be popped in the packet's order. The code is unboxed as int before the
        // enum cast, because an unbox must match the boxed type.
        ERROR_CODE result = (ERROR_CODE)(int)parser.pop();
        switch (result)
        {
            case ERROR_CODE.SUCCESS:
                CUser owner = CSingleton<CUserManager>.Instance.Owner;
                owner.update_starmoney((long)parser.pop());
                // Any currency other than HEART is written as game money.
                CURRENCY_TYPE currency = (CURRENCY_TYPE)(byte)parser.pop();
                long total = (long)parser.pop();
                if (currency == CURRENCY_TYPE.HEART)
                {
                    owner.update_heart(total);
                }
                else
                {
                    owner.update_gamemoney(total);
                }
                CSoundUtility.play("SHOP_BUY");
                get_bar().refresh();
                break;
            case ERROR_CODE.NOT_ENOUGH_STAR:
                CMessageBoxUtil.show_charge_star();
                break;
        }
        // Other error codes show nothing, and the parser is destroyed on every path.
        parser.destroy();
    }
}
