// Stand-in for the game server's turn loop: the players' info, the turn-order cards, then turn after turn: roll,
// move (the salary when passing the start), and what the block asks (buy or build on a city, pay its toll, sell
// cities to pay, bankruptcy). Opponents play by the same rules on the server's own time. arrive() is where a block's
// own event begins.
using System;
using System.Collections.Generic;
using System.Linq;
using MarbleGameServer.ReferenceData;

public partial class CGameServer
{
    const float DECISION_TIME = 10.0f;      // the client answers for the player when it runs out
    const float OPPONENT_TIME = 1.0f;       // an opponent thinks this long
    const float TOLL_NOTICE_TIME = 2.0f;    // the toll popup, as the client shows it
    const float TURN_GAP = 0.5f;
    const long SALARY = 100000;             // before the grade's price rate

    // PLAY_DATA from the client: PLAY_DATA_TYPE byte, then the values of its type.
    void on_play_data(CSession session, CPacketParser request)
    {
        CBattle battle;
        if (!battles.TryGetValue(session, out battle))
        {
            return;
        }
        PLAY_DATA_TYPE type = (PLAY_DATA_TYPE)(byte)request.pop();
        UnityEngine.Debug.Log("[server] PLAY_DATA " + type);
        switch (type)
        {
            case PLAY_DATA_TYPE.BEGIN_PLAYER_INFO_REQ:
                on_begin_player_info_req(session, battle);
                break;
            case PLAY_DATA_TYPE.PLAYER_ORDERING_NOTIFY:
                on_ordering_card(session, battle, request);
                break;
            case PLAY_DATA_TYPE.ROLL_DICE_REQ:
                // byte uses a dice skill, short dice skill, byte gauge percentage
                request.pop();
                short dice_skill = (short)request.pop();
                byte percentage = (byte)request.pop();
                if (battle.waiting == WAIT.ROLL && !refuse_tutorial_roll(session, battle, percentage))
                {
                    roll(session, battle, percentage, 0, dice_skill);
                }
                break;
            case PLAY_DATA_TYPE.GM_CHEAT_COMMAND_REQ:
                // CHEAT_COMMAND_TYPE byte (ROLL_FIXED_DICE_REQ), short number: this roll moves that many blocks
                request.pop();
                if (battle.waiting == WAIT.ROLL)
                {
                    roll(session, battle, 0, (short)request.pop(), 0);
                }
                break;
            case PLAY_DATA_TYPE.FINISHED_BEHAVIOUR:
                if (battle.waiting == WAIT.MOVED)
                {
                    battle.waiting = WAIT.NONE;
                    arrive(session, battle, current_player(battle));
                }
                else
                {
                    on_event_data(session, battle, type, request);
                }
                break;
            case PLAY_DATA_TYPE.BUY_CITY_REQ:
                if (battle.waiting == WAIT.BUY)
                {
                    on_buy_city_req(session, battle, request);
                }
                break;
            case PLAY_DATA_TYPE.FINISHED_PAY_TOLLCOST:
                if (battle.waiting == WAIT.PAY_TOLL)
                {
                    pay_toll(session, battle, current_player(battle));
                }
                break;
            case PLAY_DATA_TYPE.CHOICE_CITY:
                // CHOICE_CITY_TYPE byte (FOR_TOLLCOST), byte n, n x short block; the other choices are the events'
                if (battle.waiting != WAIT.SELL)
                {
                    on_event_data(session, battle, type, request);
                }
                else
                {
                    request.pop();
                    List<short> blocks = new List<short>();
                    for (byte i = (byte)request.pop(); i > 0; --i)
                    {
                        blocks.Add((short)request.pop());
                    }
                    sell_cities(session, battle, current_player(battle), blocks);
                    pay_toll(session, battle, current_player(battle));
                }
                break;
            case PLAY_DATA_TYPE.INSOLVENCY_REQ:
                if (battle.waiting == WAIT.SELL)
                {
                    go_bankrupt(session, battle, current_player(battle));
                }
                break;
            case PLAY_DATA_TYPE.TUTORIAL_CANCEL_REQ:
                cancel_tutorial(session, battle);
                break;
            case PLAY_DATA_TYPE.GAME_RESULT_END_REQ:
                if (battle.waiting == WAIT.RESULT)
                {
                    on_game_result_end(session, battle);
                }
                break;
            default:
                on_event_data(session, battle, type, request);
                break;
        }
    }

    void push_play(CSession session, params object[] values)
    {
        push(session, PROTOCOL.PLAY_DATA, values);
    }

    CBattlePlayer current_player(CBattle battle)
    {
        return battle.players[battle.order[battle.turn_of]];
    }

    long rate(CBattle battle, long cost)
    {
        return (long)(cost * battle.grade.price_rate);
    }

    //--------------------------------------------------------------------------
    // the start

    // BEGIN_PLAYER_INFO_ACK: byte my player, byte n, n x (byte player, long money, string nickname, string profile_url,
    // int win_count, long account game money, string social id, short national flag); then the turn-order cards:
    // CHOICE_PLAYER_ORDERING_CARD: byte player count, float seconds to choose
    void on_begin_player_info_req(CSession session, CBattle battle)
    {
        List<object> values = new List<object> { PLAY_DATA_TYPE.BEGIN_PLAYER_INFO_ACK, (byte)0, (byte)battle.players.Count };
        foreach (CBattlePlayer player in battle.players)
        {
            values.AddRange(new object[] { player.index, battle.money[player.alliance], player.nickname, "", 0,
                player.account != null ? player.account.money : 0L, "", (short)1 });
        }
        push_play(session, values.ToArray());
        offer_actioncards(session, battle);

        battle.card_orders = Enumerable.Range(0, battle.players.Count).OrderBy(obj => battle.random.Next()).ToList();
        battle.players.ForEach(obj => obj.card = 0xff);
        push_play(session, PLAY_DATA_TYPE.CHOICE_PLAYER_ORDERING_CARD, (byte)battle.players.Count, DECISION_TIME);
        battle.waiting = WAIT.ORDER_CARD;
    }

    // pops: PLAYER_ORDERING_TYPE byte, CARD_CHOSEN: byte slot; TIMEOUT_REQ: the server chooses.
    // PLAYER_ORDERING_NOTIFY: PLAYER_ORDERING_TYPE byte, byte player, byte slot; each choice, then RESULT: the first player's card.
    void on_ordering_card(CSession session, CBattle battle, CPacketParser request)
    {
        if (battle.waiting != WAIT.ORDER_CARD)
        {
            return;
        }
        byte slot = (PLAYER_ORDERING_TYPE)(byte)request.pop() == PLAYER_ORDERING_TYPE.CARD_CHOSEN ? (byte)request.pop() : (byte)0xff;
        battle.waiting = WAIT.NONE;
        choose_card(session, battle, battle.players[0], slot);
    }

    // a player takes a card (0xff or a taken one: the first free one); opponents take one of the others after the player
    void choose_card(CSession session, CBattle battle, CBattlePlayer player, byte slot)
    {
        List<byte> free = Enumerable.Range(0, battle.players.Count).Select(obj => (byte)obj)
            .Where(obj => !battle.players.Exists(p => p.card == obj)).ToList();
        player.card = free.Contains(slot) ? slot : free[0];
        deal_tutorial_card(battle, player);
        push_play(session, PLAY_DATA_TYPE.PLAYER_ORDERING_NOTIFY, PLAYER_ORDERING_TYPE.CARD_CHOSEN, player.index, player.card);

        CBattlePlayer next = battle.players.Find(obj => obj.card == 0xff);
        if (next != null)
        {
            free.Remove(player.card);
            later(battle, TURN_GAP, () => choose_card(session, battle, next, free[battle.random.Next(free.Count)]));
            return;
        }
        battle.order = battle.players.OrderBy(obj => battle.card_orders[obj.card]).Select(obj => obj.index).ToList();
        CBattlePlayer first = battle.players[battle.order[0]];
        push_play(session, PLAY_DATA_TYPE.PLAYER_ORDERING_NOTIFY, PLAYER_ORDERING_TYPE.RESULT, first.index, first.card);
        push_play(session, PLAY_DATA_TYPE.BATTLE_START);
        battle.round = 1;
        battle.turn_of = -1;
        begin_battle_events(session, battle);
        start_turn(session, battle);
    }

    //--------------------------------------------------------------------------
    // a turn

    // UPDATE_TURN_INFO: short round, byte whose turn in the order; ALLOWED_ROLL_DICE: byte player, float seconds to roll
    void start_turn(CSession session, CBattle battle)
    {
        do
        {
            if (++battle.turn_of == battle.order.Count)
            {
                battle.turn_of = 0;
                ++battle.round;
            }
        } while (current_player(battle).bankrupt);
        if (battle.round > battle_turns)
        {
            finish_battle(session, battle);
            return;
        }
        CBattlePlayer player = current_player(battle);
        push_play(session, PLAY_DATA_TYPE.UPDATE_TURN_INFO, battle.round, (byte)battle.turn_of);
        if (!turn_event(session, battle, player))
        {
            allow_roll(session, battle, player, PLAY_DATA_TYPE.ALLOWED_ROLL_DICE);
        }
    }

    // ALLOWED_ROLL_DICE or ALLOWED_ESCAPEDICE: byte player, float seconds to roll
    void allow_roll(CSession session, CBattle battle, CBattlePlayer player, PLAY_DATA_TYPE type)
    {
        push_play(session, type, player.index, DECISION_TIME);
        battle.allowed_at = UnityEngine.Time.time;
        if (!played_by_server(player))
        {
            battle.waiting = WAIT.ROLL;
            return;
        }
        later(battle, OPPONENT_TIME, () => roll(session, battle, 0, 0, 0));
    }

    void end_turn(CSession session, CBattle battle)
    {
        if (clear_tutorial(session, battle))
        {
            return;
        }
        battle.waiting = WAIT.NONE;
        later(battle, TURN_GAP, () => start_turn(session, battle));
    }

    // Two dice. A held gauge (percentage above 0) aims at a total, 2 at the left end to 12 at the right: the second
    // die comes as near it as it can (normal control; accuracy control when it is met). The GM's fixed number (above 0)
    // is met, an even one as a double. A dice skill bought for the battle shapes the roll (dice_skill_roll).
    // ROLL_DICE_NOTIFY: byte player, byte n, n x short die, short dice skill, byte skill used, byte normal control,
    // byte accuracy control; the salary when passing the start (UPDATE_PLAYER_MONEYINFO, shown when the player
    // passes it), then MOVING: byte player, byte steps, short need time, LOAD_TYPE byte, short position, short tile.
    void roll(CSession session, CBattle battle, byte percentage, short fixed_number, short dice_skill)
    {
        CBattlePlayer player = current_player(battle);
        short first = (short)battle.random.Next(1, 7);
        short second = (short)battle.random.Next(1, 7);
        byte normal_control = 0;
        byte accuracy_control = 0;
        dice_skill = checked_dice_skill(player, dice_skill);
        if (fixed_number > 0)
        {
            first = (short)Math.Min(6, Math.Max(1, (fixed_number + 1) / 2));
            second = (short)Math.Max(0, fixed_number - first);
        }
        else if (dice_skill > 0 || player.double_next)
        {
            second = dice_skill_roll(player.double_next ? (short)1 : dice_skill, first, second);
            player.double_next = false;
        }
        else if (percentage > 0)
        {
            int target = 2 + percentage / 10;
            second = (short)Math.Min(6, Math.Max(1, target - first));
            normal_control = 1;
            accuracy_control = (byte)(first + second == target ? 1 : 0);
        }
        byte steps = (byte)(first + second);
        push_play(session, PLAY_DATA_TYPE.ROLL_DICE_NOTIFY, player.index, (byte)2, first, second, dice_skill, (byte)(dice_skill > 0 ? 1 : 0),
            normal_control, accuracy_control);
        if (!rolled(session, battle, player, first == second))
        {
            move_player(session, battle, player, steps, PLAY_DATA_TYPE.MOVING);
        }
    }

    // the salary when passing the start, then the move (MOVING, or SKILL_MOVING: short skill first)
    void move_player(CSession session, CBattle battle, CBattlePlayer player, byte steps, PLAY_DATA_TYPE type)
    {
        if (player.position + steps >= battle.blocks.Count)
        {
            battle.money[player.alliance] += rate(battle, SALARY);
            push_play(session, PLAY_DATA_TYPE.UPDATE_PLAYER_MONEYINFO, UPDATE_MONEY_REASON.ELSE, player.index,
                rate(battle, SALARY), battle.money[player.alliance], (byte)0);
        }
        player.position = (short)((player.position + steps) % battle.blocks.Count);
        List<object> values = new List<object> { type, player.index, steps, (short)(steps * 100), LOAD_TYPE.main, player.position, player.position };
        if (type == PLAY_DATA_TYPE.SKILL_MOVING)
        {
            values.Insert(1, skill_of(player).id);
        }
        push_play(session, values.ToArray());
        battle.waiting = WAIT.MOVED;
    }

    // The client has shown the move: what the block asks of the player.
    void arrive(CSession session, CBattle battle, CBattlePlayer player)
    {
        RefBlock block = battle.blocks[player.position];
        CBattleCity city;
        if (block_event(session, battle, player, block))
        {
            return;
        }
        if (block.build_limit == 0)
        {
            end_turn(session, battle);
        }
        else if (!battle.cities.TryGetValue(block.number, out city) || battle.players[city.owner].alliance == player.alliance)
        {
            offer_city(session, battle, player, block);
        }
        else
        {
            ask_toll(session, battle, player, block);
        }
    }

    //--------------------------------------------------------------------------
    // buying

    byte[] built_of(CBattle battle, short block)
    {
        CBattleCity city;
        return battle.cities.TryGetValue(block, out city) ? city.built : new byte[4];
    }

    // An empty city, or the player's own with room to build: ARRIVED_EMPTY_CITY or BUILD_MORE_OBJECTS: byte player,
    // short block, byte impulse buying, float stat discount, float action card discount, byte n, n x (byte built,
    // long buy cost, long toll). A player whose client decides and can't pay the next building hears NOT_ENOUGH_MONEY_TO_BUY_CITY.
    // Opponents build as much as they can pay.
    void offer_city(CSession session, CBattle battle, CBattlePlayer player, RefBlock block)
    {
        byte[] built = built_of(battle, block.number);
        int next = Array.IndexOf(built, (byte)0);
        if (next < 0 || next >= block.build_limit)
        {
            if (!offer_starcity(session, battle, player, block))
            {
                end_turn(session, battle);
            }
            return;
        }
        if (battle.money[player.alliance] < block.get_buycost(battle.grade.id, (byte)next))
        {
            if (!played_by_server(player))
            {
                push_play(session, PLAY_DATA_TYPE.NOT_ENOUGH_MONEY_TO_BUY_CITY);
            }
            end_turn(session, battle);
            return;
        }
        if (played_by_server(player))
        {
            byte[] wanted = (byte[])built.Clone();
            long cost = 0;
            for (byte i = (byte)next; i < block.build_limit && cost + block.get_buycost(battle.grade.id, i) <= battle.money[player.alliance]; ++i)
            {
                cost += block.get_buycost(battle.grade.id, i);
                wanted[i] = 1;
            }
            later(battle, OPPONENT_TIME, () => buy_city(session, battle, player, block, wanted));
            return;
        }
        List<object> values = new List<object> { battle.cities.ContainsKey(block.number) ? PLAY_DATA_TYPE.BUILD_MORE_OBJECTS : PLAY_DATA_TYPE.ARRIVED_EMPTY_CITY,
            player.index, block.number, (byte)0, 0.0f, 0.0f, (byte)built.Length };
        for (byte i = 0; i < built.Length; ++i)
        {
            values.AddRange(new object[] { built[i], block.get_buycost(battle.grade.id, i), block.get_tollcost(battle.grade.id, i) });
        }
        push_play(session, values.ToArray());
        battle.waiting = WAIT.BUY;
    }

    // pops: ERROR_CODE int (SUCCESS, CANCEL_BUYCITY), SUCCESS: byte n, n x byte building wanted
    void on_buy_city_req(CSession session, CBattle battle, CPacketParser request)
    {
        CBattlePlayer player = current_player(battle);
        if ((ERROR_CODE)(int)request.pop() != ERROR_CODE.SUCCESS)
        {
            push_play(session, PLAY_DATA_TYPE.BUY_CITY_ACK, ERROR_CODE.CANCEL_BUYCITY);
            end_turn(session, battle);
            return;
        }
        byte[] wanted = new byte[(byte)request.pop()];
        for (int i = 0; i < wanted.Length; ++i)
        {
            wanted[i] = (byte)request.pop();
        }
        buy_city(session, battle, player, battle.blocks[player.position], wanted);
    }

    // The buildings wanted and not built yet, within the block's limit, at the grade's prices.
    // BUY_CITY_ACK (the answer to the player's request): int ERROR_CODE; then UPDATE_PLAYER_MONEYINFO: UPDATE_MONEY_REASON byte, byte player, long cost,
    // long money, byte shown; BOUGHT_CITY: byte player, short block, byte n, n x byte built.
    void buy_city(CSession session, CBattle battle, CBattlePlayer player, RefBlock block, byte[] wanted)
    {
        byte[] built = built_of(battle, block.number);
        long cost = 0;
        for (byte i = 0; i < built.Length && i < block.build_limit; ++i)
        {
            if (wanted[i] == 1 && built[i] == 0)
            {
                cost += block.get_buycost(battle.grade.id, i);
            }
        }
        if (battle.money[player.alliance] < cost)
        {
            push_play(session, PLAY_DATA_TYPE.BUY_CITY_ACK, ERROR_CODE.NOT_ENOUGH_MONEY);
            end_turn(session, battle);
            return;
        }
        CBattleCity city;
        if (!battle.cities.TryGetValue(block.number, out city))
        {
            city = new CBattleCity { owner = player.index };
            battle.cities.Add(block.number, city);
        }
        int before = city.built.Count(obj => obj == 1);
        for (byte i = 0; i < block.build_limit; ++i)
        {
            city.built[i] |= wanted[i];
        }
        battle.money[player.alliance] -= cost;
        if (player.account != null)
        {
            push_play(session, PLAY_DATA_TYPE.BUY_CITY_ACK, ERROR_CODE.SUCCESS);
        }
        push_play(session, PLAY_DATA_TYPE.UPDATE_PLAYER_MONEYINFO, UPDATE_MONEY_REASON.ELSE, player.index, cost, battle.money[player.alliance], (byte)1);
        List<object> values = new List<object> { PLAY_DATA_TYPE.BOUGHT_CITY, player.index, block.number, (byte)city.built.Length };
        values.AddRange(city.built.Cast<object>());
        push_play(session, values.ToArray());
        city_bought(session, battle, player, block, city.built.Count(obj => obj == 1) - before);
        end_turn(session, battle);
    }

    //--------------------------------------------------------------------------
    // tolls

    // a cost of each building on the block (RefBlock.get_tollcost, get_buycost), summed at the grade's price
    long built_cost(CBattle battle, short block, Func<short, byte, long> cost)
    {
        byte[] built = built_of(battle, block);
        long sum = 0;
        for (byte i = 0; i < built.Length; ++i)
        {
            sum += built[i] == 1 ? cost(battle.grade.id, i) : 0;
        }
        return sum;
    }

    // what the city was bought for
    long city_worth(CBattle battle, short block)
    {
        return built_cost(battle, block, battle.blocks[block].get_buycost);
    }

    List<short> cities_of(CBattle battle, CBattlePlayer player)
    {
        return battle.cities.Where(obj => battle.players[obj.Value.owner].alliance == player.alliance).Select(obj => obj.Key).ToList();
    }

    // ARRIVED_OTHERPLAYER_CITY: byte player, short block, long toll. The player's client answers FINISHED_PAY_TOLLCOST
    // once it has shown it; an opponent pays when the popup is over.
    void ask_toll(CSession session, CBattle battle, CBattlePlayer player, RefBlock block)
    {
        battle.toll = city_toll(battle, block.number);
        if (!toll_cards(session, battle, player, block))
        {
            notice_toll(session, battle, player, block);
        }
    }

    void notice_toll(CSession session, CBattle battle, CBattlePlayer player, RefBlock block)
    {
        push_play(session, PLAY_DATA_TYPE.ARRIVED_OTHERPLAYER_CITY, player.index, block.number, battle.toll);
        if (!played_by_server(player))
        {
            battle.waiting = WAIT.PAY_TOLL;
            return;
        }
        later(battle, TOLL_NOTICE_TIME, () => pay_toll(session, battle, player));
    }

    // The toll goes to the city's owner (UPDATE_PLAYER_MONEYINFO PAY_TOLLCOST, TAKE_TOLLCOST). Short of money: the
    // player sells cities (CHOICE_CITY FOR_TOLLCOST: long money missing, float sale option), opponents the first ones;
    // when even all of them would not do, bankruptcy.
    void pay_toll(CSession session, CBattle battle, CBattlePlayer player)
    {
        CBattlePlayer owner = battle.players[battle.cities[player.position].owner];
        long missing = battle.toll - battle.money[player.alliance];
        if (missing > 0)
        {
            List<short> cities = cities_of(battle, player);
            if (cities.Sum(obj => city_worth(battle, obj) / 2) < missing)
            {
                go_bankrupt(session, battle, player);
            }
            else if (!played_by_server(player))
            {
                push_play(session, PLAY_DATA_TYPE.CHOICE_CITY, CHOICE_CITY_TYPE.FOR_TOLLCOST, missing, 0.0f);
                battle.waiting = WAIT.SELL;
            }
            else
            {
                long gain = 0;
                sell_cities(session, battle, player, cities.TakeWhile(obj =>
                {
                    bool needed = gain < missing;
                    gain += city_worth(battle, obj) / 2;
                    return needed;
                }).ToList());
                pay_toll(session, battle, player);
            }
            return;
        }
        battle.money[player.alliance] -= battle.toll;
        battle.money[owner.alliance] += battle.toll;
        push_play(session, PLAY_DATA_TYPE.UPDATE_PLAYER_MONEYINFO, UPDATE_MONEY_REASON.PAY_TOLLCOST, player.index, battle.toll, battle.money[player.alliance], (byte)1);
        push_play(session, PLAY_DATA_TYPE.UPDATE_PLAYER_MONEYINFO, UPDATE_MONEY_REASON.TAKE_TOLLCOST, owner.index, battle.toll, battle.money[owner.alliance], (byte)1);
        if (!offer_charge_island(session, battle, player, owner))
        {
            end_turn(session, battle);
        }
    }

    // Half of what a city was bought for. UPDATE_PLAYER_CITIES_TO_REMOVE: byte player, byte n, n x short block.
    void sell_cities(CSession session, CBattle battle, CBattlePlayer player, List<short> blocks)
    {
        List<short> own = cities_of(battle, player);
        blocks = blocks.Where(own.Contains).Distinct().ToList();
        long gain = blocks.Sum(obj => city_worth(battle, obj) / 2);
        blocks.ForEach(obj => battle.cities.Remove(obj));
        battle.money[player.alliance] += gain;
        List<object> values = new List<object> { PLAY_DATA_TYPE.UPDATE_PLAYER_CITIES_TO_REMOVE, player.index, (byte)blocks.Count };
        values.AddRange(blocks.Cast<object>());
        push_play(session, values.ToArray());
        push_play(session, PLAY_DATA_TYPE.UPDATE_PLAYER_MONEYINFO, UPDATE_MONEY_REASON.ELSE, player.index, gain, battle.money[player.alliance], (byte)1);
    }

    // The player's money goes to the city's owner, the team's cities are gone.
    // PLAYER_INSOLVENCY: byte creditor, byte n, n x byte player. The battle ends when one team is left or the
    // account's player is out.
    void go_bankrupt(CSession session, CBattle battle, CBattlePlayer player)
    {
        CBattlePlayer owner = battle.players[battle.cities[player.position].owner];
        long paid = battle.money[player.alliance];
        battle.money[player.alliance] = 0;
        battle.money[owner.alliance] += paid;
        push_play(session, PLAY_DATA_TYPE.UPDATE_PLAYER_MONEYINFO, UPDATE_MONEY_REASON.PAY_TOLLCOST, player.index, paid, 0L, (byte)1);
        push_play(session, PLAY_DATA_TYPE.UPDATE_PLAYER_MONEYINFO, UPDATE_MONEY_REASON.TAKE_TOLLCOST, owner.index, paid, battle.money[owner.alliance], (byte)1);
        cities_of(battle, player).ForEach(obj => battle.cities.Remove(obj));
        List<CBattlePlayer> out_players = battle.players.Where(obj => obj.alliance == player.alliance).ToList();
        out_players.ForEach(obj => obj.bankrupt = true);
        List<object> values = new List<object> { PLAY_DATA_TYPE.PLAYER_INSOLVENCY, owner.index, (byte)out_players.Count };
        values.AddRange(out_players.Select(obj => (object)obj.index));
        push_play(session, values.ToArray());

        if (battle.players[0].bankrupt || battle.players.Where(obj => !obj.bankrupt).Select(obj => obj.alliance).Distinct().Count() < 2)
        {
            battle.waiting = WAIT.NONE;
            later(battle, TURN_GAP, () => finish_battle(session, battle));
            return;
        }
        end_turn(session, battle);
    }
}
