// Stand-in for the game server's battles: entering a grade (its hearts and game money taken), the waiting room
// and matching with stand-in opponents, the room the client loads, the result and the prize boxes. The turn loop
// itself is in CGameServerBattleTurn.cs. Settings: battle_money (each player's money at the start, before the
// grade's price rate), battle_turns (rounds before the result) and account_exp (a new account's experience); the
// host reads them from MARBLE_BATTLE_MONEY, MARBLE_BATTLE_TURNS and MARBLE_ACCOUNT_EXP.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MarbleGameServer.ReferenceData;
using BATTLE_STYLE = MarbleGameServer.Enums.SELECTABLES.BATTLE_STYLE;
using ROOM_MODE = MarbleGameServer.Enums.SELECTABLES.ROOM_MODE;

public partial class CGameServer
{
    public long battle_money = 500000;
    public int battle_turns = 20;
    public int account_exp;

    const float MATCHING_TIME = 2.0f;

    Dictionary<CSession, CBattle> battles = new Dictionary<CSession, CBattle>();

    partial void register_battle_handlers()
    {
        handlers[PROTOCOL.ENTER_STAGEMODE_REQ] = on_enter_stagemode_req;
        handlers[PROTOCOL.ENTER_MULTIPLAYMODE_REQ] = on_enter_multiplaymode_req;
        handlers[PROTOCOL.EXIT_WAITINGROOM_REQ] = on_exit_waitingroom_req;
        handlers[PROTOCOL.PLAY_DATA] = on_play_data;
        handlers[PROTOCOL.KEEP_ALIVE] = on_keep_alive;
        handlers[PROTOCOL.GAME_RESULT_PRIZE_OPEN_REQ] = on_game_result_prize_open_req;
        handlers[PROTOCOL.GAME_RESULT_PRIZE_EXIT_REQ] = on_game_result_prize_exit_req;
        handlers[PROTOCOL.ENTER_TUTORIAL_MODE_REQ] = on_enter_tutorial_mode_req;
        handlers[PROTOCOL.DONOT_ENTER_TUTORIAL_REQ] = on_donot_enter_tutorial_req;
        frame_handlers += run_battles;
    }

    // One player of a battle: the account's, or a stand-in opponent's (account null).
    partial class CBattlePlayer
    {
        public byte index;
        public byte alliance;
        public string nickname;
        public short refchar_id;
        public short refdice_id;
        public CAccount account;
        public short position;
        public bool bankrupt;
        public byte card;           // the turn-order card's slot
    }

    // A bought block: its owner and its building slots (1: built).
    class CBattleCity
    {
        public byte owner;
        public byte[] built = new byte[4];
        public bool star;
        public float hike = 1;      // a toll hike skill's ratio
    }

    // What a battle waits for: a message of the client, or its own time (an opponent's move).
    enum WAIT
    {
        NONE, ORDER_CARD, ROLL, MOVED, BUY, PAY_TOLL, SELL, RESULT, PRIZE, ANSWER
    }

    partial class CBattle
    {
        public RefBattleGrade grade;
        public ROOM_MODE mode;
        public BATTLE_STYLE style;
        public BATTLE_PEOPLE_TYPE people_type;  // FRIEND: a friend battle
        public List<CBattlePlayer> players = new List<CBattlePlayer>();
        public long[] money;                   // by alliance: teammates share their money
        public Dictionary<short, CBattleCity> cities = new Dictionary<short, CBattleCity>();
        public List<RefBlock> blocks;
        public System.Random random;
        public WAIT waiting;
        public Action due_action;               // run by the frame handler at due_time
        public float due_time;
        public List<int> card_orders;           // the order number behind each turn-order card
        public List<byte> order = new List<byte>();
        public int turn_of = -1;
        public short round;
        public long toll;                      // owed by the player at turn while selling
        public byte[] prize_boxes;             // the prize index behind each box, 0xff once opened
        public List<object[]> prizes;
        public long entry_heart;               // what the entry took, given back if the player leaves before the match
        public long entry_money;
    }

    // The grade's hearts (its channel's ticket) and game money (VIP discount applied), or the error the client shows.
    ERROR_CODE take_entry_cost(CAccount account, RefBattleGrade grade)
    {
        RefBattleChannel channel = CSingletonMonobehaviour<CGameReferences>.Instance.ref_battlechannels.Find(obj => obj.channel_idx == grade.channel_id);
        long money = RefVipData.calc_vip_apply_cost(account.vip_point, grade.need_gamemoney, RefVipData.VIP_BENEFIT_CODE.DISCOUNT_CHANNEL_COST);
        if (account.heart < channel.ticket)
        {
            return ERROR_CODE.NOT_ENOUGH_HEART;
        }
        if (account.money < money)
        {
            return ERROR_CODE.NOT_ENOUGH_MONEY;
        }
        account.heart -= channel.ticket;
        account.money -= money;
        return ERROR_CODE.SUCCESS;
    }

    // pops: byte grade_id. A refusal comes as ENTER_MULTIPLAYMODE_ACK, the only entry answer with an error the client shows.
    void on_enter_stagemode_req(CSession session, CPacketParser request)
    {
        RefBattleGrade grade = RefBattleGrade.find_battlegrade_by_grade_id((byte)request.pop());
        ERROR_CODE result = take_entry_cost(session.account, grade);
        if (result != ERROR_CODE.SUCCESS)
        {
            send(session, PROTOCOL.ENTER_MULTIPLAYMODE_ACK, result);
            return;
        }
        send_account_data(session);
        CBattle battle = new_battle(session, grade, ROOM_MODE.STAGE_MODE, BATTLE_STYLE.INDIVIDUAL);
        send(session, PROTOCOL.ENTER_SINGLEPLAY_BATTLEROOM, room_values(battle).ToArray());
    }

    // pops: BATTLE_STYLE byte, byte grade_id, BATTLE_PEOPLE_TYPE byte; the waiting room, then the room once matched
    void on_enter_multiplaymode_req(CSession session, CPacketParser request)
    {
        BATTLE_STYLE style = (BATTLE_STYLE)(byte)request.pop();
        RefBattleGrade grade = RefBattleGrade.find_battlegrade_by_grade_id((byte)request.pop());
        BATTLE_PEOPLE_TYPE people_type = (BATTLE_PEOPLE_TYPE)(byte)request.pop();
        long heart = session.account.heart, money = session.account.money;
        ERROR_CODE result = take_entry_cost(session.account, grade);
        if (result != ERROR_CODE.SUCCESS)
        {
            send(session, PROTOCOL.ENTER_MULTIPLAYMODE_ACK, result);
            return;
        }
        send_account_data(session);
        send(session, PROTOCOL.ENTER_MULTIPLAYMODE_ACK, ERROR_CODE.SUCCESS, grade.id, people_type);
        CBattle battle = new_battle(session, grade, ROOM_MODE.MULTIPLAY_MODE, style);
        battle.entry_heart = heart - session.account.heart;
        battle.entry_money = money - session.account.money;
        later(battle, MATCHING_TIME, () => push(session, PROTOCOL.ENTER_MULTIPLAY_BATTLEROOM, room_values(battle).ToArray()));
    }

    // pops: EXIT_WAITING_ROOM_TYPE byte; the waiting player leaves before the match: the battle is dropped and what
    // the entry took is given back (a friend battle's entry took nothing). The ACK carries nothing.
    void on_exit_waitingroom_req(CSession session, CPacketParser request)
    {
        CBattle battle;
        if (battles.TryGetValue(session, out battle) && battle.people_type != BATTLE_PEOPLE_TYPE.FRIEND)
        {
            session.account.heart += battle.entry_heart;
            session.account.money += battle.entry_money;
            send_account_data(session);
        }
        battles.Remove(session);
        send(session, PROTOCOL.EXIT_WAITINGROOM_ACK);
    }

    // As CMainMenuListener.on_update_account_data reads it: the hearts and money the entry took.
    // The account's player first, then stand-in opponents with the other characters; in a team battle
    // players 0 and 1 play against 2 and 3.
    CBattle new_battle(CSession session, RefBattleGrade grade, ROOM_MODE mode, BATTLE_STYLE style)
    {
        CBattle battle = new CBattle { grade = grade, mode = mode, style = style };
        battle.random = new System.Random(grade.id);
        battle.event_random = new System.Random(grade.id);
        battle.blocks = CSingletonMonobehaviour<CGameReferences>.Instance.dataset_by_mapstyle[grade.map_code].block_datas.ref_blocks[LOAD_TYPE.main]
            .OrderBy(obj => obj.number).ToList();
        Dictionary<short, RefItem> refitems = CSingletonMonobehaviour<CGameReferences>.Instance.ref_items;
        CAccount account = session.account;
        List<RefItem> characters = refitems.Values.Where(obj => obj.category == ITEM_CATEGORY.CHARACTER).ToList();
        short my_character = account.characters.Find(obj => obj.idx == account.active_items[ITEM_CATEGORY.CHARACTER]).refid;
        short my_dice = account.dices.Find(obj => obj.idx == account.active_items[ITEM_CATEGORY.DICE]).refid;
        for (byte i = 0; i < grade.player_count; ++i)
        {
            CBattlePlayer player = new CBattlePlayer { index = i, alliance = i };
            if (style == BATTLE_STYLE.TEAM_SHARING_ASSETS)
            {
                player.alliance = (byte)(i / 2);
            }
            if (i == 0)
            {
                player.account = account;
                player.nickname = account.nickname;
                player.refchar_id = my_character;
                player.refdice_id = my_dice;
            }
            else
            {
                player.nickname = "Rival " + i;
                player.refchar_id = characters.Where(obj => obj.id != my_character).ElementAt((i - 1) % (characters.Count - 1)).id;
                player.refdice_id = refitems.Values.First(obj => obj.category == ITEM_CATEGORY.DICE).id;
            }
            battle.players.Add(player);
        }
        battle.money = new long[grade.player_count];
        for (int i = 0; i < battle.money.Length; ++i)
        {
            battle.money[i] = (long)(battle_money * grade.price_rate);
        }
        battles[session] = battle;
        return battle;
    }

    // As CBattleLoadingUI.loading_async reads it.
    List<object> room_values(CBattle battle)
    {
        List<object> values = new List<object> { battle.mode, battle.style, battle.grade.id, battle.people_type, (byte)battle.players.Count };
        foreach (CBattlePlayer player in battle.players)
        {
            CAccount.CServerCharacter character = player.account != null
                ? player.account.characters.Find(obj => obj.refid == player.refchar_id)
                : new CAccount.CServerCharacter { refid = player.refchar_id };
            CAccount.CServerDice dice = player.account != null
                ? player.account.dices.Find(obj => obj.refid == player.refdice_id)
                : new CAccount.CServerDice { refid = player.refdice_id };
            values.AddRange(new object[] { (byte)0, player.index, player.nickname, "", player.alliance, player.alliance,
                player.refchar_id, player.refdice_id, (byte)0, player.account != null ? player.account.money : 0L, (short)1 });
            CAccount.write_character(character, values);
            CAccount.write_dice(dice, values);
            values.AddRange(new object[] { (byte)0, (byte)0 });     // no dice stats, no special skills
        }
        return values;
    }

    // The battle does this in seconds.
    void later(CBattle battle, float seconds, Action action)
    {
        battle.due_action = action;
        battle.due_time = Time.time + seconds;
    }

    void run_battles()
    {
        foreach (KeyValuePair<CSession, CBattle> pair in battles.ToList())
        {
            CBattle battle = pair.Value;
            if (!sessions.ContainsValue(pair.Key))
            {
                battles.Remove(pair.Key);
            }
            else if (battle.due_action != null && Time.time >= battle.due_time)
            {
                Action action = battle.due_action;
                battle.due_action = null;
                action();
            }
        }
    }

    //--------------------------------------------------------------------------
    // the result

    // The players' worth: money and the cities' buy costs.
    long assets(CBattle battle, byte alliance)
    {
        long sum = battle.money[alliance];
        foreach (KeyValuePair<short, CBattleCity> city in battle.cities)
        {
            if (battle.players[city.Value.owner].alliance == alliance)
            {
                sum += city_worth(battle, city.Key);
            }
        }
        return sum;
    }

    // PRE_GAME_RESULT: byte winner; GAME_RESULT: byte n, n x (byte player, byte rank, long reward),
    // int prev_account_exp, int current_account_exp, byte is_levelup, the character slots (ext_manager.pop). The winner takes
    // the entry money of all, which counts to the account's gain of the week and its best; each account level reached gives
    // its stars, game money and character slots (RefLevel).
    void finish_battle(CSession session, CBattle battle)
    {
        List<CBattlePlayer> ranking = battle.players.OrderBy(obj => obj.bankrupt).ThenByDescending(obj => assets(battle, obj.alliance)).ToList();
        byte winner = ranking[0].alliance;
        push(session, PROTOCOL.PLAY_DATA, PLAY_DATA_TYPE.PRE_GAME_RESULT, ranking[0].index);

        CAccount account = session.account;
        bool is_win = battle.players[0].alliance == winner;
        long reward = is_win ? battle.grade.need_gamemoney * battle.players.Count / (battle.style == BATTLE_STYLE.TEAM_SHARING_ASSETS ? 2 : 1) : 0;
        int prev_exp = account.exp;
        account.exp += is_win ? 20 : 10;
        account.money += reward;
        account.weekly_gain += reward;
        account.best_gain = Math.Max(account.best_gain, reward);
        List<RefLevel> reached = CSingletonMonobehaviour<CGameReferences>.Instance.ref_levels.FindAll(obj => obj.exp > prev_exp && obj.exp <= account.exp);
        reached.ForEach(obj => { account.star += obj.reward_star; account.money += obj.reward_gamemoney; account.inventory_slots[ITEM_CATEGORY.CHARACTER] += obj.reward_inventory; });
        byte is_levelup = (byte)(reached.Count > 0 ? 1 : 0);

        List<object> values = new List<object> { PLAY_DATA_TYPE.GAME_RESULT, (byte)ranking.Count };
        for (int i = 0; i < ranking.Count; ++i)
        {
            values.AddRange(new object[] { ranking[i].index, (byte)(i + 1), ranking[i] == battle.players[0] ? reward : 0L });
        }
        values.AddRange(new object[] { prev_exp, account.exp, is_levelup, (byte)1, ITEM_CATEGORY.CHARACTER, account.inventory_slots[ITEM_CATEGORY.CHARACTER] });
        push(session, PROTOCOL.PLAY_DATA, values.ToArray());
        battle.waiting = WAIT.RESULT;
    }

    // GAME_RESULT_END_REQ: BACK_TO_OUTSIDE_AFTER_FINISH_BATTLE with the account's money and stars, and the prize page:
    // byte n, n x the prizes (CBattlePrizeSlot.generate), one behind each box.
    void on_game_result_end(CSession session, CBattle battle)
    {
        if (end_tutorial(session, battle))
        {
            return;
        }
        List<object> values = new List<object> { PLAY_DATA_TYPE.BACK_TO_OUTSIDE_AFTER_FINISH_BATTLE,
            session.account.money, session.account.star, BATTLE_RESULT_OPTION.MOVETO_PRIZE_PAGE };
        battle.prizes = new List<object[]>();
        for (int i = 0; i < CGameResultPrizeUI.MAX_SLOT; ++i)
        {
            battle.prizes.Add(new object[] { MAIL_TYPE.CURRENCY, (long)(1000 * (i + 1) * battle.grade.price_rate) });
        }
        battle.prize_boxes = Enumerable.Range(0, battle.prizes.Count).Select(obj => (byte)obj).OrderBy(obj => battle.random.Next()).ToArray();
        values.Add((byte)battle.prizes.Count);
        battle.prizes.ForEach(obj => values.AddRange(obj));
        push(session, PROTOCOL.PLAY_DATA, values.ToArray());
        battle.waiting = WAIT.PRIZE;
    }

    // pops: byte box. The first box is free, each other costs the grade's prizebox_cost in stars; the prize's money
    // goes to the account. GAME_RESULT_PRIZE_OPEN_ACK: int ERROR_CODE, then as the listener hands them on: short cost of
    // the next box, byte 1 if no box is left, CURRENCY_TYPE byte, long stars left, byte box, the prize.
    void on_game_result_prize_open_req(CSession session, CPacketParser request)
    {
        CBattle battle;
        byte box = (byte)request.pop();
        if (!battles.TryGetValue(session, out battle) || battle.waiting != WAIT.PRIZE || battle.prize_boxes[box] == 0xff)
        {
            send(session, PROTOCOL.GAME_RESULT_PRIZE_OPEN_ACK, ERROR_CODE.OVER_MAX_LIMIT);
            return;
        }
        CAccount account = session.account;
        int opened = battle.prize_boxes.Count(obj => obj == 0xff);
        long cost = opened == 0 ? 0 : battle.grade.prizebox_cost;
        if (account.star < cost)
        {
            send(session, PROTOCOL.GAME_RESULT_PRIZE_OPEN_ACK, ERROR_CODE.NOT_ENOUGH_STAR);
            return;
        }
        account.star -= cost;
        object[] prize = battle.prizes[battle.prize_boxes[box]];
        account.money += (long)prize[1];
        battle.prize_boxes[box] = 0xff;
        byte is_final = (byte)(opened + 1 == battle.prize_boxes.Length ? 1 : 0);
        List<object> values = new List<object> { ERROR_CODE.OK, (short)battle.grade.prizebox_cost, is_final,
            CURRENCY_TYPE.STAR, account.star, box };
        values.AddRange(prize);
        send(session, PROTOCOL.GAME_RESULT_PRIZE_OPEN_ACK, values.ToArray());
        push(session, PROTOCOL.UPDATE_GAME_MONEY, account.money, account.star, account.heart);
    }

    // No values; the battle is over.
    void on_game_result_prize_exit_req(CSession session, CPacketParser request)
    {
        battles.Remove(session);
        send(session, PROTOCOL.GAME_RESULT_PRIZE_EXIT_ACK);
    }
}
