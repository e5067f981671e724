/*
 * Routes server messages for the game-mode selection screen to handlers, most of them shared with
 * other screens. initialize registers each protocol once and must run before the listener is
 * installed, as CGameModeEntranceUI does in Awake. Entry messages lead to the battle loading
 * screen: the single-play message starts single loading directly, while the multiplay ack goes
 * through goto_waitingroom, which checks the result code first.
 */
using System.Collections.Generic;
using UnityEngine;

public class CGameModeSelectListener : CMsgListener
{

    public CGameModeSelectListener()
    {
    }

    public void initialize()
    {
        register_function(PROTOCOL.ENTER_MULTIPLAYMODE_ACK, enter_multiplaymode_ack);
        register_function(PROTOCOL.CHARGE_TICKET_ACK, CUserinfoBarUI.on_charge_ticket_ack);
        register_function(PROTOCOL.ITEM_EXPIRED_ACK, CMainMenuListener.on_item_expired_ack);
        register_function(PROTOCOL.ENTER_ITEMSHOP_ACK, CMainMenuListener.on_enter_itemshop_ack);
        register_function(PROTOCOL.ENTER_MYROOM_ACK, CMainMenuListener.on_enter_myroom_ack);    
        register_function(PROTOCOL.ENTER_SINGLEPLAY_BATTLEROOM, on_enter_singleplay_battleroom);
        register_function(PROTOCOL.ENTER_MULTIPLAY_BATTLEROOM, CPlayerSelectListener.on_enter_multiplay_battleroom);
        register_function(PROTOCOL.EXIT_WAITINGROOM_ACK, CBattleMatchingUI.on_exit_waitingroom_ack);
        register_function(PROTOCOL.UPDATE_ACCOUNT_DATA, CMainMenuListener.on_update_account_data);
        register_function(PROTOCOL.OUTSIDE_SYSTEM_MESSAGE, CMainMenuListener.on_recv_outside_system_message);
        register_function(PROTOCOL.SOCIAL_BEHAVIOUR_ACK, CMainMenuListener.on_social_behaviour_ack);
        register_function(PROTOCOL.VERIFY_RECIPT_ACK, CItemShopListener.on_verify_receipt_ack);
        register_function(PROTOCOL.NOT_CONSUME_ITEMLIST_ACK, CMainMenuListener.on_not_consume_itemlist_ack);
    }
    void on_enter_singleplay_battleroom(Dictionary<byte, object> data)
    {
        // Every UI is hidden before only the battle loading screen is shown and handed the raw
        // message data.
        CUIManager.get_uimanager().set_visible_all(false);
        CUIManager.get_uimanager().set_visible(UISTATE.BATTLE_LOADING, true);
        CBattleMatchingUI ui = CUIManager.get_uimanager().get_object(UISTATE.BATTLE_LOADING).GetComponent<CBattleMatchingUI>();
        ui.start_singleplay_loading(data);
    }
	
    public static void enter_multiplaymode_ack(Dictionary<byte, object> data)
    {
        goto_waitingroom(data, true);
    }
    
    static void goto_waitingroom(Dictionary<byte, object> data, bool is_multiplay)
    {
        // The first value popped is the result code; the rest of the packet is read only on
        // success.
        CPacketParser parser = CPacketParser.create(data);

        ERROR_CODE ret = (ERROR_CODE)parser.pop();

        if (ret != ERROR_CODE.SUCCESS)
        {
            // The parser is released before any message box, since the failure path returns
            // without reading further.
            parser.destroy();
            
            // Codes not listed here return without showing anything.
            switch (ret)
            {
                case ERROR_CODE.NOT_ENOUGH_MONEY:
                    CMessageBoxUtil.show_charge_gamemoney();
                    break;

                case ERROR_CODE.NOT_ENOUGH_HEART:
                    CMessageBoxUtil.show_charge_heart();
                    break;

                case ERROR_CODE.ERROR_FRIENDBATTLE_ALREADY_PLAYING:
                    CMessageBoxOneButton.show_msgbox(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_VS_FRIEND_PLAING_GAME"].text_format, () => { });
                    break;

                // A missing room and a full room share the same room-lost message.
                case ERROR_CODE.ERROR_FRIENDBATTLE_NOT_FOUND_ROOM:
                case ERROR_CODE.ERROR_FRIENDBATTLE_ROOM_IS_FULL:
                    CMessageBoxOneButton.show_msgbox(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_VS_FRIEND_ROOM_LOST"].text_format, () => { });
                    break;

                case ERROR_CODE.ERROR_FRIENDBATTLE_EXIST_USER:
                    // This case shows the enum name itself as the message text.
                    CMessageBoxOneButton.show_msgbox(ret.ToString(), () => { });
                    break;
            }

            return;
        }

        CUIManager.get_uimanager().set_visible_all(false);
        CUIManager.get_uimanager().set_visible(UISTATE.BATTLE_LOADING, true);
        CBattleMatchingUI ui = CUIManager.get_uimanager().get_object(UISTATE.BATTLE_LOADING).GetComponent<CBattleMatchingUI>();

        // is_multiplay picks MULTI or SINGLE; enter_multiplaymode_ack always passes true.
        if (is_multiplay)
            ui.enter_waitingroom_ui(parser, GAMEMODE.MULTI);
        else
            ui.enter_waitingroom_ui(parser, GAMEMODE.SINGLE);
        // The parser is released right after the waiting room UI returns, so that UI must read
        // what it needs during the call.
        parser.destroy();
    }
}
