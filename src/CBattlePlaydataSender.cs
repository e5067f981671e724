/*
 * Builds and sends the client's battle requests to the server. Each method creates a CPacket,
 * pushes its fields in a fixed order and calls send, so the server must read them in the same
 * order. Most requests go under PROTOCOL.PLAY_DATA, with a PLAY_DATA_TYPE as the first field to
 * pick the sub-request. Keep-alive and leaving the waiting room use their own protocols. The class
 * holds no state, so the calls can be made in any order through the shared Instance.
 */
using NetData;
using MarbleGameServer;
using MarbleGameServer.BattlePlay.CreditCard;
using MarbleGameServer.ReferenceData;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CBattlePlaydataSender : CSingletonMonobehaviour<CBattlePlaydataSender>
{
    public void send_game_result()
    {
        Debug.Log("game result end req.");
        CPacket pct = CPacket.create(PROTOCOL.PLAY_DATA);
        // Sub-type first, then the option, which is always BACKTO_MAIN here.
        pct.push(PLAY_DATA_TYPE.GAME_RESULT_END_REQ);
        pct.push(BATTLE_RESULT_OPTION.BACKTO_MAIN);
        pct.send();
    }

    public void exit_waitingroom_req(EXIT_WAITING_ROOM_TYPE type)
    {
        CPacket pct = CPacket.create(PROTOCOL.EXIT_WAITINGROOM_REQ);
        pct.push(type);
        pct.send();
    }

    public void add_new_friend_req(byte target_player_index)
    {
        CPacket pct = CPacket.create(PROTOCOL.PLAY_DATA);
        pct.push(PLAY_DATA_TYPE.ADD_NEW_FRIEND_REQ);
        pct.push(target_player_index);
        pct.send();
    }
    public void send_give_battle_gift_req(byte target_player_index, short gift_idx)
    {
        CPacket pct = CPacket.create(PROTOCOL.PLAY_DATA);
        pct.push(PLAY_DATA_TYPE.GIVE_BATTLE_GIFT_REQ);
        pct.push(target_player_index);
        pct.push(gift_idx);
        pct.send();
    }
    public void roll_dice_req(short ref_dice_skill_idx,byte control_percentage)
    {
        CPacket pct = CPacket.create(PROTOCOL.PLAY_DATA);
        pct.push(PLAY_DATA_TYPE.ROLL_DICE_REQ);
        // A flag byte goes out before the index: 1 when a dice skill index is given, 0 when it is
        // zero. The index is pushed either way, so the packet length stays the same.
        if (0 != ref_dice_skill_idx)
            pct.push((byte)1);
        else
            pct.push((byte)0);
        pct.push(ref_dice_skill_idx);
        pct.push(control_percentage);
        pct.send();
    }

    public void choice_escape_island_result(ESCAPE_TYPE type)
    {
        CPacket pct = CPacket.create(PROTOCOL.PLAY_DATA);
        pct.push(PLAY_DATA_TYPE.CHOICE_ESCAPE_ISLAND_RESULT);
        pct.push(type);
        pct.send();
    }

    public void send_keepalive()
    {
        // A bare packet with its own protocol and no PLAY_DATA sub-type or body.
        CPacket pkt = CPacket.create(PROTOCOL.KEEP_ALIVE);
        pkt.send();
    }

    public void send_tutorial_cancel()
    {
        CPacket pct = CPacket.create(PROTOCOL.PLAY_DATA);
        pct.push(PLAY_DATA_TYPE.TUTORIAL_CANCEL_REQ);
        pct.send();
    }

    public void send_insolvency_req()
    {
        CPacket pct = CPacket.create(PROTOCOL.PLAY_DATA);
        pct.push(PLAY_DATA_TYPE.INSOLVENCY_REQ);
        pct.send();
    }

    public void send_upgrade_to_starcity(bool is_upgrade)
    {
        // The bool goes out as one byte: true becomes 1 and false becomes 0.
        byte is_upgrade_value = is_upgrade == true ? (byte)1 : (byte)0;
        
        CPacket pct = CPacket.create(PROTOCOL.PLAY_DATA);

        pct.push(PLAY_DATA_TYPE.UPGRADE_TO_STARCITY);
        pct.push(is_upgrade_value);

        pct.send();
    }

    public void send_minigame_roll_pushed()
    {
        CPacket pct = CPacket.create(PROTOCOL.PLAY_DATA);
        pct.push(PLAY_DATA_TYPE.DICE_GAME_ROLL_REQ);
        pct.send();
    }

    public void send_minigame_finished()
    {
        CPacket pct = CPacket.create(PROTOCOL.PLAY_DATA);
        pct.push(PLAY_DATA_TYPE.DICE_GAME_FINISHED);
        pct.send();
    }

    public void send_cancel_buycity_req()
    {
        CPacket pct = CPacket.create(PROTOCOL.PLAY_DATA);

        pct.push(PLAY_DATA_TYPE.BUY_CITY_REQ);
        // A cancel uses the same BUY_CITY_REQ sub-type as a purchase and is told apart only by the
        // CANCEL_BUYCITY code in place of SUCCESS.
        pct.push(ERROR_CODE.CANCEL_BUYCITY);

        pct.send();
    }

    public void send_buycity_req(int slot_index)
    {
        CPacket msg = CPacket.create(PROTOCOL.PLAY_DATA);

        msg.push(PLAY_DATA_TYPE.BUY_CITY_REQ);
        msg.push(ERROR_CODE.SUCCESS);

        // The purchase goes out as four flag bytes, one per building slot, preceded by their
        // count. Flags 0 through slot_index - 1 are set to 1, so slot_index 2 sends count 4 and
        // then 1,1,0,0. Slot_index 0 sends all zeros. Slot_index must be at most 4, because the
        // loop writes into the four-entry list by index.
        List<byte> buy_info = new List<byte>();

        buy_info.Add(0);
        buy_info.Add(0);
        buy_info.Add(0);
        buy_info.Add(0);

        msg.push((byte)buy_info.Count);

        for (int i = 0; i < slot_index; ++i)
            buy_info[i] = 1;

        buy_info.ForEach((byte obj) => { msg.push(obj); });

        msg.send();
    }

    public void send_finished_pay_tollcost()
    {
        CPacket pkt = CPacket.create(PROTOCOL.PLAY_DATA);
        pkt.push(PLAY_DATA_TYPE.FINISHED_PAY_TOLLCOST);
        pkt.send();
    }
    public void send_charge_island(CHARGE_ISLAND_TYPE reply_type)
    {
        CPacket pct = CPacket.create(PROTOCOL.PLAY_DATA);
        pct.push(PLAY_DATA_TYPE.REPLY_CHARGE_ISLAND);
        pct.push(reply_type);
        pct.send();
    }

    public void send_buy_diceskill_req(short ref_diceskill_idx)
    {
        CPacket pct = CPacket.create(PROTOCOL.PLAY_DATA);
        pct.push(PLAY_DATA_TYPE.BUY_DICESKILL_REQ);
        pct.push(ref_diceskill_idx);
        pct.send();
    }

    public void send_exit_battleroom_req()
    {
        Debug.Log("send exit battleroom req");
        CPacket pct = CPacket.create(PROTOCOL.PLAY_DATA);
        pct.push(PLAY_DATA_TYPE.EXIT_BATTLEROOM_REQ);
        pct.send();
    }

    public void send_choice_ordering_player_card(byte slot_index)
    {
        CPacket pct = CPacket.create(PROTOCOL.PLAY_DATA);
        // Card choice and timeout share the PLAYER_ORDERING_NOTIFY sub-type and differ by the
        // PLAYER_ORDERING_TYPE that follows. Only the card choice adds a slot index.
        pct.push(PLAY_DATA_TYPE.PLAYER_ORDERING_NOTIFY);
        pct.push(PLAYER_ORDERING_TYPE.CARD_CHOSEN);
        pct.push(slot_index);
        pct.send();
    }

    public void send_choice_ordering_timeout_req()
    {
        CPacket pct = CPacket.create(PROTOCOL.PLAY_DATA);
        pct.push(PLAY_DATA_TYPE.PLAYER_ORDERING_NOTIFY);
        pct.push(PLAYER_ORDERING_TYPE.TIMEOUT_REQ);
        pct.send();
    }

    public void send_gm_cheat_command(CHEAT_COMMAND_TYPE type, short fixed_number)
    {
        CPacket pct = CPacket.create(PROTOCOL.PLAY_DATA);
        pct.push(PLAY_DATA_TYPE.GM_CHEAT_COMMAND_REQ);
        pct.push(type);
        pct.push(fixed_number);
        pct.send();
    }
}
