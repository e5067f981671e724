// Stand-in for the game server's tutorial: a room of the tutorial channel's grade (ROOM_MODE.TUTORIAL) against a
// stand-in opponent, on the battle's turn loop, where the player's turn card comes first. A roll whose gauge is
// outside the range the tutorial's dice-control speech asks for is refused; the end of the player's first turn
// clears the tutorial (TUTORIAL_CLEAR, the first clear rewarded) and the room leads back to the main menu.
// Leaving it (TUTORIAL_CANCEL_REQ) and declining it (DONOT_ENTER_TUTORIAL_REQ).
using System.Collections.Generic;
using System.Linq;
using MarbleGameServer.ReferenceData;
using BATTLE_STYLE = MarbleGameServer.Enums.SELECTABLES.BATTLE_STYLE;
using ROOM_MODE = MarbleGameServer.Enums.SELECTABLES.ROOM_MODE;

public partial class CGameServer
{
    // the first clear's reward, as TUTORIAL_REWARD_TEXT tells it
    const int TUTORIAL_REWARD_MONEY = 10000;
    const long TUTORIAL_REWARD_STAR = 5;

    // No values: the tutorial's room, free, as ENTER_SINGLEPLAY_BATTLEROOM.
    void on_enter_tutorial_mode_req(CSession session, CPacketParser request)
    {
        RefBattleGrade grade = CSingletonMonobehaviour<CGameReferences>.Instance.ref_battlegrade.Find(obj => obj.channel_id == 0);
        CBattle battle = new_battle(session, grade, ROOM_MODE.TUTORIAL, BATTLE_STYLE.INDIVIDUAL);
        send(session, PROTOCOL.ENTER_SINGLEPLAY_BATTLEROOM, room_values(battle).ToArray());
    }

    // No values: the tutorial is not offered again. DONOT_ENTER_TUTORIAL_ACK: no values.
    void on_donot_enter_tutorial_req(CSession session, CPacketParser request)
    {
        session.account.tutorial_cleared = true;
        send(session, PROTOCOL.DONOT_ENTER_TUTORIAL_ACK);
    }

    // the tutorial's player takes the card that plays first
    void deal_tutorial_card(CBattle battle, CBattlePlayer player)
    {
        if (battle.mode == ROOM_MODE.TUTORIAL && player.account != null)
        {
            int first = battle.card_orders.IndexOf(0);
            battle.card_orders[first] = battle.card_orders[player.card];
            battle.card_orders[player.card] = 0;
        }
    }

    // A roll of the tutorial outside the range of its check_dicecontrol speech ("min~max" percent): rolled again.
    bool refuse_tutorial_roll(CSession session, CBattle battle, byte percentage)
    {
        if (battle.mode != ROOM_MODE.TUTORIAL)
        {
            return false;
        }
        COperatorSpeechData check = CSingletonMonobehaviour<CGameReferences>.Instance.ref_tutorial_scenes.SelectMany(obj => obj.speeches)
            .First(obj => obj.method_name == "check_dicecontrol");
        List<byte> range = CMirotraHelper.split_bytes(check.parameter, '~');
        if (percentage >= range[0] && percentage <= range[1])
        {
            return false;
        }
        allow_roll(session, battle, current_player(battle), PLAY_DATA_TYPE.ALLOWED_ROLL_DICE);
        return true;
    }

    // The player's first turn is over: TUTORIAL_CLEAR: byte 1, byte 1 if it is the first clear, int reward game money.
    bool clear_tutorial(CSession session, CBattle battle)
    {
        if (battle.mode != ROOM_MODE.TUTORIAL || current_player(battle).account == null)
        {
            return false;
        }
        CAccount account = session.account;
        byte first_clear = (byte)(account.tutorial_cleared ? 0 : 1);
        account.tutorial_cleared = true;
        account.money += first_clear * TUTORIAL_REWARD_MONEY;
        account.star += first_clear * TUTORIAL_REWARD_STAR;
        push_play(session, PLAY_DATA_TYPE.TUTORIAL_CLEAR, (byte)1, first_clear, first_clear * TUTORIAL_REWARD_MONEY);
        battle.waiting = WAIT.RESULT;
        return true;
    }

    // TUTORIAL_CANCEL_REQ: TUTORIAL_CLEAR: byte 0, no reward.
    void cancel_tutorial(CSession session, CBattle battle)
    {
        if (battle.mode != ROOM_MODE.TUTORIAL)
        {
            return;
        }
        push_play(session, PLAY_DATA_TYPE.TUTORIAL_CLEAR, (byte)0, (byte)0, 0);
        battle.due_action = null;
        battle.waiting = WAIT.RESULT;
    }

    // GAME_RESULT_END_REQ of the tutorial: BACK_TO_OUTSIDE_AFTER_FINISH_BATTLE with the account's money and stars, to the main menu.
    bool end_tutorial(CSession session, CBattle battle)
    {
        if (battle.mode != ROOM_MODE.TUTORIAL)
        {
            return false;
        }
        push_play(session, PLAY_DATA_TYPE.BACK_TO_OUTSIDE_AFTER_FINISH_BATTLE, session.account.money, session.account.star, BATTLE_RESULT_OPTION.BACKTO_MAIN);
        battles.Remove(session);
        return true;
    }
}
