// Stand-in for the game server's battle events, on the turn loop of CGameServerBattleTurn.cs: the action cards and
// the dice skill bought before the start, the desert island (escape) and the islands (taking one over), star cities,
// chance cards (kept ones used later), the active skill, missions, the world tour and the tax office, line monopoly
// alerts, the lucky dice game on the treasure vault, gifts and emoticons, keep-alive and autoplay.
// A question to the account's player waits for the client's answer (ask); opponents and an autoplayed player are
// answered by the server at once.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MarbleGameServer.ReferenceData;
using MarbleGameServer.BattlePlay.MiniGame;

public partial class CGameServer
{
    const long ESCAPE_PRICE = 100000;       // leaving the desert island; before the grade's price rate, as the amounts below
    const int JAIL_TURNS = 3;
    const float CHARGE_RATIO = 2.0f;        // taking over a rival's island costs what it was bought for, times this
    const float STARCITY_RATIO = 2.0f;      // a star city's toll, and what it costs: what the city was bought for
    const float TOLL_HIKE_RATIO = 2.0f;     // a city's toll after the toll hike skill
    const float TAX_RATE = 0.1f;            // of the assets, at the tax office
    const float AUDIT_RATE = 0.05f;
    const long BONUS_FUND = 50000;
    const long MISSION_REWARD = 100000;
    const int MISSION_ROUNDS = 3;           // a mission no one has done by then is canceled
    const long MINIGAME_COST = 20000;
    const float MINIGAME_ROLL_TIME = 3.0f;  // an opponent's roll in the lucky game, as the client shows one
    const float KEEP_ALIVE_TIME = 5.0f;     // a client that sent KEEP_ALIVE this recently is there
    static readonly long[] ACTIONCARD_PRICES = { 10000, 20000 };    // the first and the second card, in account game money

    // the chance cards (chancecard_worldtour.xml) and action cards (action_card.xml) by what they do
    const short FREE_PASS = 1, TOLL_DISCOUNT = 2, WORLD_TOUR = 3, BONUS_FUND_CARD = 4, TAX_AUDIT = 5, EARTHQUAKE = 6;
    const short SHIELD = 1, HALF_PRICE = 2, ANGEL = 3, ESCAPE = 4, DOUBLE_DICE = 5, BULLDOZER = 6;

    partial class CBattlePlayer
    {
        public int jail_turns;                  // turns left on the desert island
        public bool travel;                     // the world tour: the next turn goes where the player chooses
        public short kept_card;                 // a chance card kept for later
        public List<short> actioncards = new List<short>();
        public short dice_skill;                // bought for the battle, used once
        public bool double_next;
        public int cooltime;                    // turns until the active skill is ready
        public bool stunned;                    // hit by a skill: the next roll is skipped
        public int mission_count;
        public int idle_turns;                  // rolls in a row that came only when their time ran out
        public bool auto_play;
    }

    partial class CBattle
    {
        public System.Random event_random;      // cards, missions and the lucky game; the turn loop's random stays as it was
        public Action<PLAY_DATA_TYPE, CPacketParser> answer;
        public PLAY_DATA_TYPE[] answer_types;
        public float allowed_at;
        public float keepalive_at;
        public RefMission mission;
        public int missions_given;
        public short mission_round;
        public List<short> mission_blocks = new List<short>();
        public int minigame_rolls;
    }

    bool played_by_server(CBattlePlayer player)
    {
        return player.account == null || player.auto_play;
    }

    // waits for the client's answer, one of types
    void ask(CBattle battle, Action<PLAY_DATA_TYPE, CPacketParser> answer, params PLAY_DATA_TYPE[] types)
    {
        battle.answer = answer;
        battle.answer_types = types;
        battle.waiting = WAIT.ANSWER;
    }

    void on_keep_alive(CSession session, CPacketParser request)
    {
        CBattle battle;
        if (battles.TryGetValue(session, out battle))
        {
            battle.keepalive_at = Time.time;
        }
    }

    // PLAY_DATA that the turn loop leaves: purchases before the start, gifts, emoticons, and answers.
    void on_event_data(CSession session, CBattle battle, PLAY_DATA_TYPE type, CPacketParser request)
    {
        switch (type)
        {
            case PLAY_DATA_TYPE.BUY_ACTIONCARD_REQ:
                buy_actioncard(session, battle, (byte)request.pop());
                return;
            case PLAY_DATA_TYPE.BUY_DICESKILL_REQ:
                buy_diceskill(session, battle, (short)request.pop());
                return;
            case PLAY_DATA_TYPE.GIVE_BATTLE_GIFT_REQ:
                give_gift(session, battle, (byte)request.pop(), (short)request.pop());
                return;
            case PLAY_DATA_TYPE.PRINT_EMOTICON:
                // short emoticon item: everyone sees it (byte player, short item)
                push_play(session, PLAY_DATA_TYPE.PRINT_EMOTICON, battle.players[0].index, (short)request.pop());
                return;
        }
        if (battle.waiting == WAIT.ANSWER && Array.IndexOf(battle.answer_types, type) >= 0)
        {
            Action<PLAY_DATA_TYPE, CPacketParser> answer = battle.answer;
            battle.answer = null;
            battle.waiting = WAIT.NONE;
            answer(type, request);
        }
    }

    RefSkill skill_of(CBattlePlayer player)
    {
        byte grade = player.account != null ? player.account.characters.Find(obj => obj.refid == player.refchar_id).grade : (byte)1;
        return RefSkill.find_skill(player.refchar_id, grade);
    }

    CReferenceDataSet dataset(CBattle battle)
    {
        return CSingletonMonobehaviour<CGameReferences>.Instance.dataset_by_mapstyle[battle.grade.map_code];
    }

    void add_money(CSession session, CBattle battle, CBattlePlayer player, long amount)
    {
        battle.money[player.alliance] += amount;
        push_play(session, PLAY_DATA_TYPE.UPDATE_PLAYER_MONEYINFO, UPDATE_MONEY_REASON.ELSE, player.index, Math.Abs(amount),
            battle.money[player.alliance], (byte)1);
    }

    // CHOICE_CITY answer: CHOICE_CITY_TYPE byte, byte 1, short block
    static short chosen_block(CPacketParser request)
    {
        request.pop();
        request.pop();
        return (short)request.pop();
    }

    // UPDATE_PLAYER_CITIES: byte player, byte n, n x (short block, byte k, k x byte built)
    void push_player_cities(CSession session, CBattle battle, CBattlePlayer player)
    {
        List<short> cities = cities_of(battle, player).Where(obj => battle.cities[obj].owner == player.index).ToList();
        List<object> values = new List<object> { PLAY_DATA_TYPE.UPDATE_PLAYER_CITIES, player.index, (byte)cities.Count };
        foreach (short block in cities)
        {
            values.Add(block);
            values.Add((byte)4);
            values.AddRange(battle.cities[block].built.Cast<object>());
        }
        push_play(session, values.ToArray());
    }

    // the toll of a city: its buildings', twice a star city's, times a toll hike's
    long city_toll(CBattle battle, short block)
    {
        long toll = (long)(built_cost(battle, block, battle.blocks[block].get_tollcost) * battle.cities[block].hike);
        return battle.cities[block].star ? (long)(toll * STARCITY_RATIO) : toll;
    }

    //--------------------------------------------------------------------------
    // before the start: action cards and the dice skill, bought with the account's game money

    // CHOICE_ACTIONCARD: float seconds spent, byte n, n x long price (before the VIP discount)
    void offer_actioncards(CSession session, CBattle battle)
    {
        push_play(session, PLAY_DATA_TYPE.CHOICE_ACTIONCARD, 0.0f, (byte)ACTIONCARD_PRICES.Length, ACTIONCARD_PRICES[0], ACTIONCARD_PRICES[1]);
    }

    // byte slot, the first one first; a card drawn from RefActionCard. BUY_ACTIONCARD_ACK: byte slot, short card, long game money
    void buy_actioncard(CSession session, CBattle battle, byte slot)
    {
        CBattlePlayer me = battle.players[0];
        CAccount account = me.account;
        if (battle.round > 0 || slot != me.actioncards.Count || slot >= ACTIONCARD_PRICES.Length)
        {
            return;
        }
        long price = RefVipData.calc_vip_apply_cost(account.vip_point, ACTIONCARD_PRICES[slot], RefVipData.VIP_BENEFIT_CODE.DISCOUNT_ACTIONCARD);
        if (account.money < price)
        {
            return;
        }
        account.money -= price;
        Dictionary<short, RefActionCard> cards = CSingletonMonobehaviour<CGameReferences>.Instance.ref_actioncards;
        short card = cards.Keys.ElementAt(battle.event_random.Next(cards.Count));
        me.actioncards.Add(card);
        push_play(session, PLAY_DATA_TYPE.BUY_ACTIONCARD_ACK, slot, card, account.money);
    }

    // short dice skill (RefDiceSkill), one a battle. BUY_DICESKILL_ACK: short dice skill, long game money
    void buy_diceskill(CSession session, CBattle battle, short idx)
    {
        CBattlePlayer me = battle.players[0];
        RefDiceSkill refskill;
        if (battle.round > 0 || me.dice_skill != 0 || !CSingletonMonobehaviour<CGameReferences>.Instance.ref_dice_skills.TryGetValue(idx, out refskill))
        {
            return;
        }
        long price = RefVipData.calc_vip_apply_cost(me.account.vip_point, refskill.price, RefVipData.VIP_BENEFIT_CODE.DISCOUNT_SPECIAL_DICE_COST);
        if (me.account.money < price)
        {
            return;
        }
        me.account.money -= price;
        me.dice_skill = idx;
        push_play(session, PLAY_DATA_TYPE.BUY_DICESKILL_ACK, idx, me.account.money);
    }

    // the bought dice skill, if the roll asks for it (then it is used)
    static short checked_dice_skill(CBattlePlayer player, short dice_skill)
    {
        if (dice_skill == 0 || dice_skill != player.dice_skill)
        {
            return 0;
        }
        player.dice_skill = 0;
        return dice_skill;
    }

    // the second die of a dice skill's roll: 1 a double, 2 an odd total, 3 an even total
    static short dice_skill_roll(short dice_skill, short first, short second)
    {
        if (dice_skill == 1)
        {
            return first;
        }
        if ((first + second) % 2 != (dice_skill - 1) % 2)
        {
            second = (short)(second % 6 + 1);
        }
        return second;
    }

    // USE_ACTIONCARD_REQ answer: byte 1 to use the card now. ASK_USE_ACTIONCARD: short card, byte 1, short item type, long money
    // at stake; a used card leaves the player (UPDATE_PLAYER_ACTIONCARD: byte player, short card).
    void ask_actioncard(CSession session, CBattle battle, CBattlePlayer player, short card, long money, Action<bool> then)
    {
        push_play(session, PLAY_DATA_TYPE.ASK_USE_ACTIONCARD, card, (byte)1, (short)0, money);
        ask(battle, (type, request) =>
        {
            bool use = (byte)request.pop() == 1;
            if (use)
            {
                player.actioncards.Remove(card);
                push_play(session, PLAY_DATA_TYPE.UPDATE_PLAYER_ACTIONCARD, player.index, card);
            }
            then(use);
        }, PLAY_DATA_TYPE.USE_ACTIONCARD_REQ);
    }

    // WANTTO_USE_YOUR_KEEPING_CARD: short card, long money at stake, short cards kept; answer: byte 1 to use it.
    // UPDATE_CARDLIST: byte player; CHANCECARD_RESULT: byte player.
    void ask_keeping_card(CSession session, CBattle battle, CBattlePlayer player, long money, Action<bool> then)
    {
        push_play(session, PLAY_DATA_TYPE.WANTTO_USE_YOUR_KEEPING_CARD, player.kept_card, money, (short)1);
        ask(battle, (type, request) =>
        {
            bool use = (byte)request.pop() == 1;
            if (use)
            {
                player.kept_card = 0;
                push_play(session, PLAY_DATA_TYPE.UPDATE_CARDLIST, player.index);
            }
            push_play(session, PLAY_DATA_TYPE.CHANCECARD_RESULT, player.index);
            then(use);
        }, PLAY_DATA_TYPE.WANTTO_USE_YOUR_KEEPING_CARD);
    }

    //--------------------------------------------------------------------------
    // the start and each turn

    // ACTIONCARD_RESULT: byte n, n x (byte player, byte k, k x short card); UPDATE_SKILLCOOLTIME: byte n, n x (byte player,
    // byte turns): each skill starts cooling down; then the first mission.
    void begin_battle_events(CSession session, CBattle battle)
    {
        List<object> cards = new List<object> { PLAY_DATA_TYPE.ACTIONCARD_RESULT, (byte)battle.players.Count };
        List<object> cooltimes = new List<object> { PLAY_DATA_TYPE.UPDATE_SKILLCOOLTIME, (byte)battle.players.Count };
        foreach (CBattlePlayer player in battle.players)
        {
            cards.AddRange(new object[] { player.index, (byte)player.actioncards.Count });
            cards.AddRange(player.actioncards.Cast<object>());
            player.cooltime = skill_of(player).cooltime;
            cooltimes.AddRange(new object[] { player.index, (byte)player.cooltime });
        }
        push_play(session, cards.ToArray());
        push_play(session, cooltimes.ToArray());
        new_mission(session, battle);
    }

    // Before the roll: autoplay ends for a player whose client is there, the mission of the round, the skill cools down;
    // a player stunned by a skill skips the turn; then the desert island, the world tour, a ready skill or the double dice
    // card may take the turn.
    bool turn_event(CSession session, CBattle battle, CBattlePlayer player)
    {
        if (player.auto_play && Time.time - battle.keepalive_at < KEEP_ALIVE_TIME)
        {
            player.auto_play = false;
            player.idle_turns = 0;
            push_play(session, PLAY_DATA_TYPE.AUTOPLAY_NOTICE, AUTOPLAY_NOTICE_TYPE.RESTORE_TO_REAL_PLAYER);
        }
        if (battle.turn_of == 0)
        {
            mission_round(session, battle);
        }
        if (player.cooltime > 0)
        {
            push_play(session, PLAY_DATA_TYPE.UPDATE_SKILLCOOLTIME, (byte)1, player.index, (byte)--player.cooltime);
        }
        if (player.stunned)
        {
            player.stunned = false;
            end_turn(session, battle);
            return true;
        }
        if (player.jail_turns > 0)
        {
            escape(session, battle, player);
            return true;
        }
        if (player.travel)
        {
            travel(session, battle, player);
            return true;
        }
        if (played_by_server(player))
        {
            return false;
        }
        if (player.cooltime == 0 && offer_skill(session, battle, player))
        {
            return true;
        }
        if (player.actioncards.Contains(DOUBLE_DICE))
        {
            ask_actioncard(session, battle, player, DOUBLE_DICE, 0, use =>
            {
                player.double_next = use;
                allow_roll(session, battle, player, PLAY_DATA_TYPE.ALLOWED_ROLL_DICE);
            });
            return true;
        }
        return false;
    }

    // After the dice: a roll that came only when its time ran out, twice in a row, hands the player to autoplay
    // (AUTOPLAY_NOTICE: AUTOPLAY_NOTICE_TYPE byte); doubles count for the mission; on the desert island only a double
    // leaves (true: the player stays).
    bool rolled(CSession session, CBattle battle, CBattlePlayer player, bool is_double)
    {
        if (!played_by_server(player))
        {
            player.idle_turns = Time.time - battle.allowed_at >= DECISION_TIME - 0.5f ? player.idle_turns + 1 : 0;
            if (player.idle_turns >= 2)
            {
                player.auto_play = true;
                push_play(session, PLAY_DATA_TYPE.AUTOPLAY_NOTICE, AUTOPLAY_NOTICE_TYPE.CHANGED_TO_AUTO_PLAYER);
            }
        }
        if (is_double)
        {
            mission_progress(session, battle, player, MISSION_TYPE.DICE_DOUBLE, 1);
        }
        if (player.jail_turns == 0 || is_double)
        {
            player.jail_turns = 0;
            return false;
        }
        --player.jail_turns;
        end_turn(session, battle);
        return true;
    }

    // What some blocks do on their own (true: the block's event took the turn).
    bool block_event(CSession session, CBattle battle, CBattlePlayer player, RefBlock block)
    {
        if (battle.mission != null && (battle.mission.mission_type == MISSION_TYPE.VISIT && block.resource == battle.mission.data1.data_str
            || battle.mission.mission_type == MISSION_TYPE.MISSION_CITY && battle.mission_blocks.Contains(block.number)))
        {
            mission_progress(session, battle, player, battle.mission.mission_type, 1);
        }
        switch (block.feature_type)
        {
            case FEATURE.Jail:
                player.jail_turns = JAIL_TURNS;
                end_turn(session, battle);
                return true;
            case FEATURE.FORTUNE:
            case FEATURE.Spell:
                draw_chancecard(session, battle, player);
                return true;
            case FEATURE.Portal:
                player.travel = true;
                end_turn(session, battle);
                return true;
            case FEATURE.Tax:
                pay_tax(session, battle, player, (long)(assets(battle, player.alliance) * TAX_RATE));
                return true;
            case FEATURE.Treasure:
                begin_minigame(session, battle, player);
                return true;
        }
        return false;
    }

    //--------------------------------------------------------------------------
    // the desert island and the islands

    // The Free Pass or the Escape card first, then CHOICE_ESCAPE_ISLAND_NOTIFY: long price; answer CHOICE_ESCAPE_ISLAND_RESULT:
    // NetData.ESCAPE_TYPE byte. Paying (when the money does) leaves at once; else a roll for a double (ALLOWED_ESCAPEDICE).
    void escape(CSession session, CBattle battle, CBattlePlayer player)
    {
        long price = rate(battle, ESCAPE_PRICE);
        Action<bool> leave = use =>
        {
            if (!use)
            {
                push_play(session, PLAY_DATA_TYPE.CHOICE_ESCAPE_ISLAND_NOTIFY, price);
                ask(battle, (type, request) =>
                {
                    bool pays = (NetData.ESCAPE_TYPE)(byte)request.pop() == NetData.ESCAPE_TYPE.PAY_GAME_MONEY && battle.money[player.alliance] >= price;
                    if (pays)
                    {
                        add_money(session, battle, player, -price);
                        player.jail_turns = 0;
                    }
                    allow_roll(session, battle, player, pays ? PLAY_DATA_TYPE.ALLOWED_ROLL_DICE : PLAY_DATA_TYPE.ALLOWED_ESCAPEDICE);
                }, PLAY_DATA_TYPE.CHOICE_ESCAPE_ISLAND_RESULT);
                return;
            }
            player.jail_turns = 0;
            allow_roll(session, battle, player, PLAY_DATA_TYPE.ALLOWED_ROLL_DICE);
        };
        if (played_by_server(player))
        {
            allow_roll(session, battle, player, PLAY_DATA_TYPE.ALLOWED_ESCAPEDICE);
        }
        else if (player.kept_card == FREE_PASS)
        {
            ask_keeping_card(session, battle, player, price, leave);
        }
        else if (player.actioncards.Contains(ESCAPE))
        {
            ask_actioncard(session, battle, player, ESCAPE, price, use =>
            {
                if (use)
                {
                    push_play(session, PLAY_DATA_TYPE.USE_ACTIONCARD_NOTIFY, CARD_FEATURE.escape, price);
                }
                leave(use);
            });
        }
        else
        {
            leave(false);
        }
    }

    // After paying the toll of a rival's island, the player may take it over: WANTTO_CHARGE_ISLAND: short block, string owner,
    // long price, float ratio of the price to what it was bought for, long toll; answer REPLY_CHARGE_ISLAND: CHARGE_ISLAND_TYPE byte.
    // The owners' cities (UPDATE_PLAYER_CITIES) and ISLAND_OWNER_CHANGED: byte alliance.
    bool offer_charge_island(CSession session, CBattle battle, CBattlePlayer player, CBattlePlayer owner)
    {
        RefBlock block = battle.blocks[player.position];
        long price = (long)(city_worth(battle, block.number) * CHARGE_RATIO);
        if (block.feature_type != FEATURE.Island || played_by_server(player) || battle.money[player.alliance] < price)
        {
            return false;
        }
        push_play(session, PLAY_DATA_TYPE.WANTTO_CHARGE_ISLAND, block.number, owner.nickname, price, CHARGE_RATIO, battle.toll);
        ask(battle, (type, request) =>
        {
            if ((CHARGE_ISLAND_TYPE)(byte)request.pop() == CHARGE_ISLAND_TYPE.CHARGE)
            {
                battle.money[player.alliance] -= price;
                battle.money[owner.alliance] += price;
                battle.cities[block.number].owner = player.index;
                push_play(session, PLAY_DATA_TYPE.UPDATE_PLAYER_MONEYINFO, UPDATE_MONEY_REASON.PAY_TOLLCOST, player.index, price, battle.money[player.alliance], (byte)1);
                push_play(session, PLAY_DATA_TYPE.UPDATE_PLAYER_MONEYINFO, UPDATE_MONEY_REASON.TAKE_TOLLCOST, owner.index, price, battle.money[owner.alliance], (byte)1);
                push_player_cities(session, battle, owner);
                push_player_cities(session, battle, player);
                push_play(session, PLAY_DATA_TYPE.ISLAND_OWNER_CHANGED, player.alliance);
            }
            end_turn(session, battle);
        }, PLAY_DATA_TYPE.REPLY_CHARGE_ISLAND);
        return true;
    }

    //--------------------------------------------------------------------------
    // cities

    // A whole city of the player's may become a star city: WANTTO_UPGRADE_TO_STARCITY: long price, long toll after;
    // answer UPGRADE_TO_STARCITY: byte 1 to build. BUY_CITY_ACK: int ERROR_CODE (NOT_ENOUGH_MONEY when the money
    // doesn't do), then ADD_TO_SPECIAL_CITY: short block, STATUS_TYPE byte, float toll ratio, and SHOW_NOTIFY_POPUP: byte 0
    // (the star city notice), short block.
    bool offer_starcity(CSession session, CBattle battle, CBattlePlayer player, RefBlock block)
    {
        CBattleCity city = battle.cities[block.number];
        if (played_by_server(player) || block.feature_type != FEATURE.City || city.star)
        {
            return false;
        }
        long price = city_worth(battle, block.number);
        push_play(session, PLAY_DATA_TYPE.WANTTO_UPGRADE_TO_STARCITY, price, (long)(city_toll(battle, block.number) * STARCITY_RATIO));
        ask(battle, (type, request) =>
        {
            if ((byte)request.pop() == 0)
            {
                push_play(session, PLAY_DATA_TYPE.BUY_CITY_ACK, ERROR_CODE.CANCEL_BUYCITY);
            }
            else if (battle.money[player.alliance] < price)
            {
                push_play(session, PLAY_DATA_TYPE.BUY_CITY_ACK, ERROR_CODE.NOT_ENOUGH_MONEY);
            }
            else
            {
                city.star = true;
                push_play(session, PLAY_DATA_TYPE.BUY_CITY_ACK, ERROR_CODE.SUCCESS);
                add_money(session, battle, player, -price);
                push_play(session, PLAY_DATA_TYPE.ADD_TO_SPECIAL_CITY, block.number, STATUS_TYPE.STARCITY, STARCITY_RATIO);
                push_play(session, PLAY_DATA_TYPE.SHOW_NOTIFY_POPUP, (byte)0, block.number);
            }
            end_turn(session, battle);
        }, PLAY_DATA_TYPE.UPGRADE_TO_STARCITY);
        return true;
    }

    // After a purchase: an island's new owner (ISLAND_OWNER_CHANGED), the buildings for the mission, and the line:
    // one city short of the whole line, LINE_MONOPOLY_ALERT: byte n, n x short block (the alliance's cities of the line);
    // the whole line, LINE_MONOPOLY: byte player.
    void city_bought(CSession session, CBattle battle, CBattlePlayer player, RefBlock block, int new_buildings)
    {
        mission_progress(session, battle, player, MISSION_TYPE.BUILD_CITY, new_buildings);
        if (new_buildings != battle.cities[block.number].built.Count(obj => obj == 1))
        {
            return;
        }
        if (block.feature_type == FEATURE.Island)
        {
            push_play(session, PLAY_DATA_TYPE.ISLAND_OWNER_CHANGED, player.alliance);
        }
        int blocks_of_line = battle.blocks.Count / 4;
        List<short> line = battle.blocks.Where(obj => obj.number / blocks_of_line == block.number / blocks_of_line
            && (obj.feature_type == FEATURE.City || obj.feature_type == FEATURE.Island)).Select(obj => obj.number).ToList();
        List<short> owned = line.Intersect(cities_of(battle, player)).ToList();
        if (owned.Count == line.Count - 1)
        {
            List<object> values = new List<object> { PLAY_DATA_TYPE.LINE_MONOPOLY_ALERT, (byte)owned.Count };
            values.AddRange(owned.Cast<object>());
            push_play(session, values.ToArray());
        }
        else if (owned.Count == line.Count)
        {
            push_play(session, PLAY_DATA_TYPE.LINE_MONOPOLY, player.index);
        }
    }

    // The top building of a city falls; the last one takes the city with it.
    void tear_down(CSession session, CBattle battle, short block)
    {
        CBattleCity city = battle.cities[block];
        city.built[Array.LastIndexOf(city.built, (byte)1)] = 0;
        if (!city.built.Contains((byte)1))
        {
            battle.cities.Remove(block);
        }
        push_player_cities(session, battle, battle.players[city.owner]);
    }

    // On a rival's city, before the toll: a toll card (Shield, Angel: no toll; Half Price: half; Bulldozer: the top building
    // falls), else the kept Toll Discount (half). USE_ACTIONCARD_NOTIFY: CARD_FEATURE byte, long money saved.
    bool toll_cards(CSession session, CBattle battle, CBattlePlayer player, RefBlock block)
    {
        if (played_by_server(player))
        {
            return false;
        }
        bool can_bulldoze = battle.cities[block.number].built.Count(obj => obj == 1) > 1;
        short card = player.actioncards.FirstOrDefault(obj => obj == SHIELD || obj == HALF_PRICE || obj == ANGEL || obj == BULLDOZER && can_bulldoze);
        if (card != 0)
        {
            ask_actioncard(session, battle, player, card, battle.toll, use =>
            {
                if (use)
                {
                    long toll = battle.toll;
                    if (card == BULLDOZER)
                    {
                        tear_down(session, battle, block.number);
                    }
                    battle.toll = card == HALF_PRICE ? toll / 2 : card == BULLDOZER ? city_toll(battle, block.number) : 0;
                    push_play(session, PLAY_DATA_TYPE.USE_ACTIONCARD_NOTIFY, CARD_FEATURE.tollcost, toll - battle.toll);
                }
                notice_toll(session, battle, player, block);
            });
            return true;
        }
        if (player.kept_card == TOLL_DISCOUNT)
        {
            ask_keeping_card(session, battle, player, battle.toll / 2, use =>
            {
                battle.toll -= use ? battle.toll / 2 : 0;
                notice_toll(session, battle, player, block);
            });
            return true;
        }
        return false;
    }

    //--------------------------------------------------------------------------
    // chance cards

    // OPEN_SPELL_CARD: byte player, short card (RefChanceCard); the player's client answers FINISHED_BEHAVIOUR once it is read.
    void draw_chancecard(CSession session, CBattle battle, CBattlePlayer player)
    {
        Dictionary<short, RefChanceCard> cards = dataset(battle).ref_chancecards;
        short card = cards.Keys.ElementAt(battle.event_random.Next(cards.Count));
        push_play(session, PLAY_DATA_TYPE.OPEN_SPELL_CARD, player.index, card);
        mission_progress(session, battle, player, MISSION_TYPE.CHANCE_CARD, 1);
        if (played_by_server(player))
        {
            later(battle, TOLL_NOTICE_TIME, () => chancecard_effect(session, battle, player, card));
            return;
        }
        ask(battle, (type, request) => chancecard_effect(session, battle, player, card), PLAY_DATA_TYPE.FINISHED_BEHAVIOUR);
    }

    // What the card does, then CHANCECARD_RESULT: byte player. A card that may be kept asks KEEP_YOUR_CARD: short card;
    // answer KEEP_YOUR_CARD_APPLY_REQ: byte 1 to keep it (UPDATE_CARDLIST: byte player). The world tour jumps there
    // (JUMP: byte player, LOAD_TYPE byte, short block). The earthquake asks for a rival's city: CHOICE_CITY FOR_CHANCECARD:
    // byte n, n x short block.
    void chancecard_effect(CSession session, CBattle battle, CBattlePlayer player, short card)
    {
        Action finish = () =>
        {
            push_play(session, PLAY_DATA_TYPE.CHANCECARD_RESULT, player.index);
            end_turn(session, battle);
        };
        List<short> rival_cities = battle.cities.Where(obj => battle.players[obj.Value.owner].alliance != player.alliance).Select(obj => obj.Key).ToList();
        switch (card)
        {
            case FREE_PASS:
            case TOLL_DISCOUNT:
                if (played_by_server(player))
                {
                    player.kept_card = card;
                    push_play(session, PLAY_DATA_TYPE.UPDATE_CARDLIST, player.index);
                    break;
                }
                push_play(session, PLAY_DATA_TYPE.KEEP_YOUR_CARD, card);
                ask(battle, (type, request) =>
                {
                    if ((byte)request.pop() == 1)
                    {
                        player.kept_card = card;
                        push_play(session, PLAY_DATA_TYPE.UPDATE_CARDLIST, player.index);
                    }
                    finish();
                }, PLAY_DATA_TYPE.KEEP_YOUR_CARD_APPLY_REQ);
                return;
            case WORLD_TOUR:
                push_play(session, PLAY_DATA_TYPE.CHANCECARD_RESULT, player.index);
                player.position = battle.blocks.Find(obj => obj.feature_type == FEATURE.Portal).number;
                push_play(session, PLAY_DATA_TYPE.JUMP, player.index, LOAD_TYPE.main, player.position);
                battle.waiting = WAIT.MOVED;
                return;
            case BONUS_FUND_CARD:
                add_money(session, battle, player, rate(battle, BONUS_FUND));
                break;
            case TAX_AUDIT:
                add_money(session, battle, player, -Math.Min(battle.money[player.alliance], (long)(assets(battle, player.alliance) * AUDIT_RATE)));
                break;
            case EARTHQUAKE:
                if (rival_cities.Count == 0)
                {
                    break;
                }
                if (played_by_server(player))
                {
                    tear_down(session, battle, rival_cities[0]);
                    break;
                }
                List<object> values = new List<object> { PLAY_DATA_TYPE.CHOICE_CITY, CHOICE_CITY_TYPE.FOR_CHANCECARD, (byte)rival_cities.Count };
                values.AddRange(rival_cities.Cast<object>());
                push_play(session, values.ToArray());
                ask(battle, (type, request) =>
                {
                    short block = chosen_block(request);
                    tear_down(session, battle, rival_cities.Contains(block) ? block : rival_cities[0]);
                    finish();
                }, PLAY_DATA_TYPE.CHOICE_CITY);
                return;
        }
        finish();
    }

    //--------------------------------------------------------------------------
    // the world tour, the tax office, the active skill

    // CHOICE_CITY FOR_TRAVEL (no values); the move there (MOVING, the salary when passing the start). Opponents go to
    // the first empty city ahead.
    void travel(CSession session, CBattle battle, CBattlePlayer player)
    {
        player.travel = false;
        int count = battle.blocks.Count;
        Action<short> go = block => move_player(session, battle, player, (byte)((block - player.position + count) % count), PLAY_DATA_TYPE.MOVING);
        if (played_by_server(player))
        {
            go(battle.blocks.Select(obj => battle.blocks[(player.position + 1 + obj.number) % count])
                .First(obj => obj.build_limit > 0 && !battle.cities.ContainsKey(obj.number) || obj.number == player.position).number);
            return;
        }
        push_play(session, PLAY_DATA_TYPE.CHOICE_CITY, CHOICE_CITY_TYPE.FOR_TRAVEL);
        ask(battle, (type, request) =>
        {
            short block = chosen_block(request);
            go(block != player.position ? block : (short)((block + 1) % count));
        }, PLAY_DATA_TYPE.CHOICE_CITY);
    }

    // A tenth of the assets: UPDATE_PLAYER_MONEYINFO, then PAY_TAX: byte player, long tax, byte teammates pay too, byte to the fund.
    // A player short of money sells a city first: CHOICE_CITY FOR_TAX: byte alliance, long assets, float tax rate, byte n,
    // n x short block (opponents sell their first one); with no city left the player pays what is left.
    void pay_tax(CSession session, CBattle battle, CBattlePlayer player, long tax)
    {
        List<short> cities = cities_of(battle, player);
        if (battle.money[player.alliance] < tax && cities.Count > 0)
        {
            if (played_by_server(player))
            {
                sell_cities(session, battle, player, cities.Take(1).ToList());
                pay_tax(session, battle, player, tax);
                return;
            }
            List<object> values = new List<object> { PLAY_DATA_TYPE.CHOICE_CITY, CHOICE_CITY_TYPE.FOR_TAX, player.alliance,
                assets(battle, player.alliance), TAX_RATE, (byte)cities.Count };
            values.AddRange(cities.Cast<object>());
            push_play(session, values.ToArray());
            ask(battle, (type, request) =>
            {
                short block = chosen_block(request);
                sell_cities(session, battle, player, new List<short> { cities.Contains(block) ? block : cities[0] });
                pay_tax(session, battle, player, tax);
            }, PLAY_DATA_TYPE.CHOICE_CITY);
            return;
        }
        tax = Math.Min(tax, battle.money[player.alliance]);
        battle.money[player.alliance] -= tax;
        push_play(session, PLAY_DATA_TYPE.UPDATE_PLAYER_MONEYINFO, UPDATE_MONEY_REASON.ELSE, player.index, tax, battle.money[player.alliance], (byte)0);
        push_play(session, PLAY_DATA_TYPE.PAY_TAX, player.index, tax, (byte)0, (byte)0);
        end_turn(session, battle);
    }

    // A ready active skill (RefSkill) with something to reach: CHOICE_PLAYER_SKILL: byte player, SKILL_TYPE byte, short skill,
    // byte n, n x short block it reaches. USE_ACTIVE_SKILL_REQ: USE_ACTIVE_SKILL_ACK: int ERROR_CODE, RUN_ACTIVESKILL: byte player,
    // SKILL_TYPE byte, the cool-down, then the skill (use_skill). FINISHED_BEHAVIOUR (not now): the roll as usual.
    bool offer_skill(CSession session, CBattle battle, CBattlePlayer player)
    {
        RefSkill refskill = skill_of(player);
        short reach = (short)(4 + 2 * refskill.level);
        List<short> blocks = skill_blocks(battle, player, refskill.type, reach);
        if (blocks.Count == 0)
        {
            return false;
        }
        List<object> values = new List<object> { PLAY_DATA_TYPE.CHOICE_PLAYER_SKILL, player.index, refskill.type, refskill.id, (byte)blocks.Count };
        values.AddRange(blocks.Cast<object>());
        push_play(session, values.ToArray());
        ask(battle, (type, request) =>
        {
            if (type == PLAY_DATA_TYPE.FINISHED_BEHAVIOUR)
            {
                allow_roll(session, battle, player, PLAY_DATA_TYPE.ALLOWED_ROLL_DICE);
                return;
            }
            player.cooltime = refskill.cooltime;
            push_play(session, PLAY_DATA_TYPE.USE_ACTIVE_SKILL_ACK, ERROR_CODE.SUCCESS);
            push_play(session, PLAY_DATA_TYPE.RUN_ACTIVESKILL, player.index, refskill.type);
            push_play(session, PLAY_DATA_TYPE.UPDATE_SKILLCOOLTIME, (byte)1, player.index, (byte)player.cooltime);
            use_skill(session, battle, player, refskill, reach, blocks);
        }, PLAY_DATA_TYPE.USE_ACTIVE_SKILL_REQ, PLAY_DATA_TYPE.FINISHED_BEHAVIOUR);
        return true;
    }

    // What a skill reaches: a move and a typhoon the blocks ahead within its reach (while a rival is left for the typhoon),
    // a toll hike the player's own cities, an uppercut the blocks of the rivals within its reach; the other types nothing.
    List<short> skill_blocks(CBattle battle, CBattlePlayer player, SKILL_TYPE type, short reach)
    {
        List<short> ahead = Enumerable.Range(1, reach).Select(step => (short)((player.position + step) % battle.blocks.Count)).ToList();
        switch (type)
        {
            case SKILL_TYPE.MOVE_RANGE:
                return ahead;
            case SKILL_TYPE.TYPHOON:
                return rivals(battle, player).Count > 0 ? ahead : new List<short>();
            case SKILL_TYPE.TOLLCOST:
                return battle.cities.Where(obj => obj.Value.owner == player.index).Select(obj => obj.Key).ToList();
            case SKILL_TYPE.UPPERCUT:
                return rivals(battle, player).Select(obj => obj.position).Where(ahead.Contains).Distinct().ToList();
        }
        return new List<short>();
    }

    List<CBattlePlayer> rivals(CBattle battle, CBattlePlayer player)
    {
        return battle.players.FindAll(obj => obj.alliance != player.alliance && !obj.bankrupt);
    }

    // A move: CHOICE_CITY FOR_SKILL_MOVE_RANGE: short nearest, short farthest step; the chosen block is reached with
    // SKILL_MOVING. A toll hike: CHOICE_CITY FOR_SKILL_TOLLCOST: short LOAD_TYPE, byte n, n x short city; the chosen city's
    // SKILL_RESULT: byte player, byte target, short skill, byte 1, short city, its toll raised (ADD_TO_SPECIAL_CITY, and
    // SHOW_NOTIFY_POPUP: byte 1, the raised toll's notice), then the roll. A typhoon: CHOICE_CITY FOR_SKILL_TYPHOON as the
    // toll hike's, the rivals pulled to the chosen block; an uppercut knocks the rivals in reach as far ahead (fly).
    void use_skill(CSession session, CBattle battle, CBattlePlayer player, RefSkill refskill, short reach, List<short> blocks)
    {
        int count = battle.blocks.Count;
        switch (refskill.type)
        {
            case SKILL_TYPE.MOVE_RANGE:
                push_play(session, PLAY_DATA_TYPE.CHOICE_CITY, CHOICE_CITY_TYPE.FOR_SKILL_MOVE_RANGE, (short)1, reach);
                ask(battle, (choice, answer) =>
                {
                    int steps = (chosen_block(answer) - player.position + count) % count;
                    move_player(session, battle, player, (byte)(steps >= 1 && steps <= reach ? steps : 1), PLAY_DATA_TYPE.SKILL_MOVING);
                }, PLAY_DATA_TYPE.CHOICE_CITY);
                return;
            case SKILL_TYPE.UPPERCUT:
                fly(session, battle, player, rivals(battle, player).FindAll(obj => blocks.Contains(obj.position)), obj => (short)((obj.position + reach) % count));
                return;
        }
        List<object> values = new List<object> { PLAY_DATA_TYPE.CHOICE_CITY, refskill.type == SKILL_TYPE.TOLLCOST ? CHOICE_CITY_TYPE.FOR_SKILL_TOLLCOST
            : CHOICE_CITY_TYPE.FOR_SKILL_TYPHOON, (short)LOAD_TYPE.main, (byte)blocks.Count };
        values.AddRange(blocks.Cast<object>());
        push_play(session, values.ToArray());
        ask(battle, (choice, answer) =>
        {
            short block = chosen_block(answer);
            block = blocks.Contains(block) ? block : blocks[0];
            if (refskill.type == SKILL_TYPE.TYPHOON)
            {
                fly(session, battle, player, rivals(battle, player), obj => block);
                return;
            }
            battle.cities[block].hike = TOLL_HIKE_RATIO;
            push_play(session, PLAY_DATA_TYPE.SKILL_RESULT, player.index, player.index, refskill.id, (byte)1, block);
            push_play(session, PLAY_DATA_TYPE.ADD_TO_SPECIAL_CITY, block, STATUS_TYPE.SKILL_INCREASE_COST, TOLL_HIKE_RATIO);
            push_play(session, PLAY_DATA_TYPE.SHOW_NOTIFY_POPUP, (byte)1, block);
            allow_roll(session, battle, player, PLAY_DATA_TYPE.ALLOWED_ROLL_DICE);
        }, PLAY_DATA_TYPE.CHOICE_CITY);
    }

    // SKILL_FLYING: byte player, byte n, n x (byte rival, short block it lands on); the rivals hit leave the desert island
    // and skip their next roll. The client answers FINISHED_BEHAVIOUR once they have landed: then the roll.
    void fly(CSession session, CBattle battle, CBattlePlayer player, List<CBattlePlayer> victims, Func<CBattlePlayer, short> landing)
    {
        List<object> values = new List<object> { PLAY_DATA_TYPE.SKILL_FLYING, player.index, (byte)victims.Count };
        foreach (CBattlePlayer victim in victims)
        {
            victim.position = landing(victim);
            victim.jail_turns = 0;
            victim.stunned = true;
            values.AddRange(new object[] { victim.index, victim.position });
        }
        push_play(session, values.ToArray());
        ask(battle, (type, request) => allow_roll(session, battle, player, PLAY_DATA_TYPE.ALLOWED_ROLL_DICE), PLAY_DATA_TYPE.FINISHED_BEHAVIOUR);
    }

    //--------------------------------------------------------------------------
    // missions (RefMission): one at a time, in the table's order; MISSION_NOTIFY: MISSION_NOTIFY_TYPE byte, then
    // NOTICE: long reward, short mission, MISSION_TYPE byte, [MISSION_CITY: byte n, n x short block], byte already shown, short round;
    // REFRESH_PLAYER_STATE: byte player, byte done, byte goal; SUCCEEDED, CANCELED: byte player.

    void new_mission(CSession session, CBattle battle)
    {
        List<RefMission> missions = dataset(battle).ref_missions;
        battle.mission = missions[battle.missions_given++ % missions.Count];
        battle.mission_round = battle.round;
        battle.players.ForEach(obj => obj.mission_count = 0);
        List<object> values = new List<object> { PLAY_DATA_TYPE.MISSION_NOTIFY, MISSION_NOTIFY_TYPE.NOTICE, rate(battle, MISSION_REWARD),
            battle.mission.idx, battle.mission.mission_type };
        if (battle.mission.mission_type == MISSION_TYPE.MISSION_CITY)
        {
            battle.mission_blocks = battle.blocks.Where(obj => obj.feature_type == FEATURE.City && !battle.cities.ContainsKey(obj.number))
                .OrderBy(obj => battle.event_random.Next()).Take(3).Select(obj => obj.number).ToList();
            values.Add((byte)battle.mission_blocks.Count);
            values.AddRange(battle.mission_blocks.Cast<object>());
        }
        values.AddRange(new object[] { (byte)0, battle.round });
        push_play(session, values.ToArray());
    }

    // A new round: a new mission after the last one was done, or in place of one no one did in time (canceled by the
    // last round's last player).
    void mission_round(CSession session, CBattle battle)
    {
        if (battle.mission == null && battle.round > battle.mission_round)
        {
            new_mission(session, battle);
        }
        else if (battle.mission != null && battle.round - battle.mission_round >= MISSION_ROUNDS)
        {
            push_play(session, PLAY_DATA_TYPE.MISSION_NOTIFY, MISSION_NOTIFY_TYPE.CANCELED, battle.order.Last());
            new_mission(session, battle);
        }
    }

    void mission_progress(CSession session, CBattle battle, CBattlePlayer player, MISSION_TYPE type, int count)
    {
        if (battle.mission == null || battle.mission.mission_type != type || count <= 0)
        {
            return;
        }
        short goal = Math.Max((short)1, battle.mission.data2.data_short);
        player.mission_count += count;
        push_play(session, PLAY_DATA_TYPE.MISSION_NOTIFY, MISSION_NOTIFY_TYPE.REFRESH_PLAYER_STATE, player.index,
            (byte)Math.Min(player.mission_count, goal), (byte)goal);
        if (player.mission_count >= goal)
        {
            battle.mission = null;
            battle.mission_round = battle.round;
            push_play(session, PLAY_DATA_TYPE.MISSION_NOTIFY, MISSION_NOTIFY_TYPE.SUCCEEDED, player.index);
            add_money(session, battle, player, rate(battle, MISSION_REWARD));
        }
    }

    //--------------------------------------------------------------------------
    // the lucky dice game on the treasure vault: the hero pays the cost, three lucky numbers, three rolls of two dice
    // (rolled in advance); the prize (RefDiceGamePrize rate times the cost) by the lucky numbers met: all three FIRST,
    // two SECOND, one THIRD, none but a double FOURTH, else FIFTH.
    // DICE_GAME_BEGAN: byte hero, long cost, 3 x short lucky number, 3 x (short die, short die), byte rolls done,
    // 5 x long prize, long the prize won. DICE_GAME_ROLL_REQ (the hero's client): DICE_GAME_ROLL_NOTIFY: byte hero,
    // byte rolls done, byte 0. After the third the client answers FINISHED_BEHAVIOUR and the prize is paid.

    void begin_minigame(CSession session, CBattle battle, CBattlePlayer player)
    {
        long cost = rate(battle, MINIGAME_COST);
        if (battle.money[player.alliance] < cost)
        {
            end_turn(session, battle);
            return;
        }
        add_money(session, battle, player, -cost);
        System.Random random = battle.event_random;
        List<short> lucky = Enumerable.Range(2, 11).OrderBy(obj => random.Next()).Take(3).Select(obj => (short)obj).ToList();
        List<short> dice = Enumerable.Range(0, 6).Select(obj => (short)random.Next(1, 7)).ToList();
        int met = Enumerable.Range(0, 3).Count(obj => lucky.Contains((short)(dice[obj * 2] + dice[obj * 2 + 1])));
        bool has_double = Enumerable.Range(0, 3).Any(obj => dice[obj * 2] == dice[obj * 2 + 1]);
        CDiceGameManager.PRIZE_TYPE won = met > 0 ? (CDiceGameManager.PRIZE_TYPE)(3 - met) : has_double ? CDiceGameManager.PRIZE_TYPE.FOURTH : CDiceGameManager.PRIZE_TYPE.FIFTH;
        Dictionary<CDiceGameManager.PRIZE_TYPE, RefDiceGamePrize> prizes = CSingletonMonobehaviour<CGameReferences>.Instance.ref_dicegame_prize;
        long prize = (long)(cost * prizes[won].rate);

        List<object> values = new List<object> { PLAY_DATA_TYPE.DICE_GAME_BEGAN, player.index, cost };
        values.AddRange(lucky.Cast<object>());
        values.AddRange(dice.Cast<object>());
        values.Add((byte)0);
        values.AddRange(prizes.Values.OrderBy(obj => obj.prize_type).Select(obj => (object)(long)(cost * obj.rate)));
        values.Add(prize);
        push_play(session, values.ToArray());
        battle.minigame_rolls = 0;
        next_minigame_roll(session, battle, player, prize);
    }

    void next_minigame_roll(CSession session, CBattle battle, CBattlePlayer player, long prize)
    {
        Action roll_now = () =>
        {
            push_play(session, PLAY_DATA_TYPE.DICE_GAME_ROLL_NOTIFY, player.index, (byte)++battle.minigame_rolls, (byte)0);
            next_minigame_roll(session, battle, player, prize);
        };
        if (battle.minigame_rolls == 3)
        {
            ask(battle, (type, request) =>
            {
                add_money(session, battle, player, prize);
                end_turn(session, battle);
            }, PLAY_DATA_TYPE.FINISHED_BEHAVIOUR);
        }
        else if (played_by_server(player))
        {
            later(battle, MINIGAME_ROLL_TIME, roll_now);
        }
        else
        {
            ask(battle, (type, request) => roll_now(), PLAY_DATA_TYPE.DICE_GAME_ROLL_REQ);
        }
    }

    //--------------------------------------------------------------------------
    // gifts

    // byte target, short gift (RefBattleGift), from the account's game money; one it can't pay is not given.
    // GIVE_BATTLE_GIFT_REQ to everyone: byte giver, byte target, short gift, long the giver's game money.
    void give_gift(CSession session, CBattle battle, byte target, short idx)
    {
        CAccount account = battle.players[0].account;
        RefBattleGift gift = CSingletonMonobehaviour<CGameReferences>.Instance.ref_battle_gift.Find(obj => obj.idx == idx);
        if (gift == null || target >= battle.players.Count || account.money < gift.price)
        {
            return;
        }
        account.money -= gift.price;
        push_play(session, PLAY_DATA_TYPE.GIVE_BATTLE_GIFT_REQ, battle.players[0].index, target, idx, account.money);
    }
}
