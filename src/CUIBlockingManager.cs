/*
 * Blocks input while selected requests wait for their replies. The constructor maps each blocking
 * request protocol to the reply protocols that may release it. lock_protocol_waiting, given a
 * mapped request, shows the system blocking popup, records the request as sent and makes it the
 * current block. unlock_protocol_waiting, given any received protocol, closes the popup and clears
 * the state only if that protocol is in the current block's release list.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


public class CUIBlockingManager : CSingleton<CUIBlockingManager>
{

    /// <summary>
    /// Requests locked since the last clear; is_already_sent checks it, and each unlock or clear
    /// empties it, so a repeated request reads as sent until a matching reply arrives.
    /// </summary>
    List<PROTOCOL> sent_protocol_list;

    /// <summary>
    /// Only one request is tracked at a time: locking a second mapped request replaces the first,
    /// and then only the second request's replies can unlock.
    /// </summary>
    PROTOCOL current_blocking_protocol;
    Dictionary<PROTOCOL, List<PROTOCOL>> protocols_blocking;



    public CUIBlockingManager()
    {
        sent_protocol_list = new List<PROTOCOL>();

        protocols_blocking = new Dictionary<PROTOCOL, List<PROTOCOL>>();
        // Several requests share a reply, and some accept more than one: LOGIN_REQ and
        // TELL_PACKET_VERSION_REQ both release on ENTER_GAME_SERVER_ACK, while BUY_ITEM_REQ
        // releases on either BUY_ITEM_ACK or CHARGE_TICKET_ACK.
        add_blocking_protocols(PROTOCOL.LOGIN_REQ, PROTOCOL.ENTER_GAME_SERVER_ACK);
        add_blocking_protocols(PROTOCOL.TELL_PACKET_VERSION_REQ, PROTOCOL.ENTER_GAME_SERVER_ACK);
        add_blocking_protocols(PROTOCOL.CREATE_ACCOUNT_REQ, PROTOCOL.CREATE_ACCOUNT_ACK);
        add_blocking_protocols(PROTOCOL.CREATE_INITIAL_CHARACTER_REQ, PROTOCOL.CREATE_INITIAL_CHARACTER_ACK);
        add_blocking_protocols(PROTOCOL.ENTER_ITEMSHOP_REQ, PROTOCOL.ENTER_ITEMSHOP_ACK);
        add_blocking_protocols(PROTOCOL.EXIT_ITEMSHOP_REQ, PROTOCOL.EXIT_ITEMSHOP_ACK);
        add_blocking_protocols(PROTOCOL.ENTER_MYROOM_REQ, PROTOCOL.ENTER_MYROOM_ACK);
        add_blocking_protocols(PROTOCOL.EXIT_MYROOM_REQ, PROTOCOL.EXIT_MYROOM_ACK);
        add_blocking_protocols(PROTOCOL.EXIT_WAITINGROOM_REQ, PROTOCOL.EXIT_WAITINGROOM_ACK);
        add_blocking_protocols(PROTOCOL.BUY_ITEM_REQ, PROTOCOL.BUY_ITEM_ACK, PROTOCOL.CHARGE_TICKET_ACK);
        add_blocking_protocols(PROTOCOL.CHANGE_ACTIVE_ITEM_REQ, PROTOCOL.CHANGE_ACTIVE_ITEM_ACK);
        add_blocking_protocols(PROTOCOL.RENEWAL_CREDITCARD_BENEFIT_REQ, PROTOCOL.RENEWAL_CREDITCARD_BENEFIT_ACK);
        add_blocking_protocols(PROTOCOL.UPGRADE_CREDITCARD_ABILITY_REQ, PROTOCOL.UPGRADE_CREDITCARD_ABILITY_ACK);
        add_blocking_protocols(PROTOCOL.REMOVE_CREDITCARD_REQ, PROTOCOL.REMOVE_CREDITCARD_ACK);
        add_blocking_protocols(PROTOCOL.ENTER_MULTIPLAYMODE_REQ, PROTOCOL.ENTER_MULTIPLAYMODE_ACK);
        add_blocking_protocols(PROTOCOL.ENTER_STAGEMODE_REQ, PROTOCOL.ENTER_SINGLEPLAY_BATTLEROOM, PROTOCOL.ENTER_MULTIPLAY_BATTLEROOM, PROTOCOL.ENTER_MULTIPLAYMODE_ACK);
        add_blocking_protocols(PROTOCOL.VERIFY_RECEIPT_REQ, PROTOCOL.VERIFY_RECIPT_ACK);
        add_blocking_protocols(PROTOCOL.EVENT_BENEFIT_REQ, PROTOCOL.EVENT_BENEFIT_ACK);
        add_blocking_protocols(PROTOCOL.CHARACTER_CARD_BEHAVIOUR_REQ, PROTOCOL.CHARACTER_CARD_BEHAVIOUR_ACK);
        add_blocking_protocols(PROTOCOL.DICE_JEWEL_BEHAVIOUR_REQ, PROTOCOL.DICE_JEWEL_BEHAVIOUR_ACK);
        add_blocking_protocols(PROTOCOL.MAIL_LIST_REQ, PROTOCOL.MAIL_LIST_ACK);
        add_blocking_protocols(PROTOCOL.CONTACT_MAIL_REQ, PROTOCOL.CONTACT_MAIL_ACK, PROTOCOL.ENTER_MULTIPLAYMODE_ACK);
        add_blocking_protocols(PROTOCOL.GAME_RESULT_PRIZE_EXIT_REQ, PROTOCOL.GAME_RESULT_PRIZE_EXIT_ACK);
        add_blocking_protocols(PROTOCOL.GAME_RESULT_PRIZE_OPEN_REQ, PROTOCOL.GAME_RESULT_PRIZE_OPEN_ACK);
        add_blocking_protocols(PROTOCOL.INVENTORY_EXTENSION_REQ, PROTOCOL.INVENTORY_EXTENSION_ACK);
        add_blocking_protocols(PROTOCOL.SOCIAL_BEHAVIOUR_REQ, PROTOCOL.SOCIAL_BEHAVIOUR_ACK);
        add_blocking_protocols(PROTOCOL.DONOT_ENTER_TUTORIAL_REQ, PROTOCOL.DONOT_ENTER_TUTORIAL_ACK);
        add_blocking_protocols(PROTOCOL.POST_TO_BAND_REQ, PROTOCOL.POST_TO_BAND_ACK, PROTOCOL.SOCIAL_BEHAVIOUR_ACK);
        add_blocking_protocols(PROTOCOL.SHOP_COOLTIME_INFO_REQ, PROTOCOL.SHOP_COOLTIME_INFO_ACK);
        add_blocking_protocols(PROTOCOL.NOT_CONSUME_ITEMLIST_REQ, PROTOCOL.NOT_CONSUME_ITEMLIST_ACK);

        // Starts with no current block and an empty sent list.
        clear();
    }



    public void clear()
    {
        current_blocking_protocol = PROTOCOL.NONE;
        sent_protocol_list.Clear();
    }

    void add_blocking_protocols(PROTOCOL key, params PROTOCOL[] unblock_protocols)
    {
        // Dictionary.Add throws on a duplicate key, so each request may be registered only once.
        protocols_blocking.Add(key, new List<PROTOCOL>());


        foreach (PROTOCOL protocol in unblock_protocols)
        {
            protocols_blocking[key].Add(protocol);
        }
    }

    #region 게임에 필요한 Wait 처리

    public void lock_protocol_waiting(PROTOCOL protocol_id)
    {
        // Requests not in the map pass through without showing the popup or changing the current
        // block.
        if (!protocols_blocking.ContainsKey(protocol_id))
        {
            return;
        }


        //이 패킷은 차단을 해야 한다면..
        //UI를 표시해서 사용할 수 없게끔 하고. 여기서 wait 처리한다.        
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_SYSTEM_TYPE_01, true);

        sent_protocol_list.Add(protocol_id);
        current_blocking_protocol = protocol_id;
    }


    public bool is_already_sent(PROTOCOL protocol_id)
    {
        return sent_protocol_list.Contains(protocol_id);
    }



    public void unlock_protocol_waiting(PROTOCOL id)
    {
        // With nothing locked, the current block is NONE, which is not a key in the map, so every
        // reply is ignored.
        if (!protocols_blocking.ContainsKey(current_blocking_protocol))
        {
            return;
        }

        //차단목록에 없으면 그냥 리턴
        if (!protocols_blocking[current_blocking_protocol].Contains(id))
        {
            return;
        }

        // Clearing empties the sent list as well, so is_already_sent turns false for the released
        // request before the popup closes.
        clear();

        //조작 차단 UI 닫는다..
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_SYSTEM_TYPE_01, false);
    }

    #endregion
}
