// Stand-in for the game server: the mailbox, friends' hearts and challenges, the social and national
// rankings and Band postings.
using System;
using System.Collections.Generic;
using System.Linq;
using MarbleGameServer.ReferenceData;
using BATTLE_STYLE = MarbleGameServer.Enums.SELECTABLES.BATTLE_STYLE;
using ROOM_MODE = MarbleGameServer.Enums.SELECTABLES.ROOM_MODE;

public partial class CGameServer
{
    const int MAIL_LIST_MAX = 25;             // a packet holds 255 values
    const int RANKING_ROWS_PER_PAGE = 10;
    const int NATIONS_PER_PAGE = 5;
    const short DAILY_POSTING_MAX = 3;
    const int POSTING_COOLTIME_SEC = 600;

    List<CAccount.CPlayer> world_players;

    partial void register_social_handlers()
    {
        handlers[PROTOCOL.MAIL_LIST_REQ] = on_mail_list_req;
        handlers[PROTOCOL.CONTACT_MAIL_REQ] = on_contact_mail_req;
        handlers[PROTOCOL.SOCIAL_BEHAVIOUR_REQ] = on_social_behaviour_req;
        handlers[PROTOCOL.RANKING_LIST_REQ] = on_ranking_list_req;
        handlers[PROTOCOL.NATIONAL_RANK_LIST_REQ] = on_national_rank_list_req;
        handlers[PROTOCOL.POST_TO_BAND_REQ] = on_post_to_band_req;
        handlers[PROTOCOL.GET_FRIENDS_RANKING_POINT_REQ] = on_friends_ranking_point_req;
    }

    // pops: byte REQ_TYPE; answers with every mail of the account, for the client clears its own before asking
    void on_mail_list_req(CSession session, CPacketParser request)
    {
        List<object> values = new List<object> { (byte)request.pop() };
        List<CAccount.CServerMail> mails = session.account.mails.Take(MAIL_LIST_MAX).ToList();
        values.Add((byte)mails.Count);
        mails.ForEach(obj => obj.write(values));
        send(session, PROTOCOL.MAIL_LIST_ACK, values.ToArray());
    }

    // pops: byte CONTACT_MAIL_SUB_TYPE, long mail_idx (but for CONTACT_ALL: every friend's heart). A mail taken gives
    // what it holds, a friend's request sends one of the stuff asked for, an accepted challenge enters the friend battle.
    void on_contact_mail_req(CSession session, CPacketParser request)
    {
        CAccount account = session.account;
        CONTACT_MAIL_SUB_TYPE type = (CONTACT_MAIL_SUB_TYPE)(byte)request.pop();
        long mail_idx = type == CONTACT_MAIL_SUB_TYPE.CONTACT_ALL ? 0 : (long)request.pop();
        List<CAccount.CServerMail> taken = account.mails.FindAll(obj => type == CONTACT_MAIL_SUB_TYPE.CONTACT_ALL
            ? obj.sender_type == MAIL_SENDER_TYPE.FRIEND && obj.mail_type == MAIL_TYPE.HEART : obj.idx == mail_idx);
        CAccount.CServerMail mail = taken.FirstOrDefault();
        if (type == CONTACT_MAIL_SUB_TYPE.CONTACT_SINGLE && mail != null && mail.sender_type == MAIL_SENDER_TYPE.FRIEND_FOR_BATTLE)
        {
            account.mails.Remove(mail);
            enter_friend_battle(session, mail.user_name);
            return;
        }
        CAccount.CServerJewel stuff = null;
        if (type == CONTACT_MAIL_SUB_TYPE.CONTACT_SINGLE && mail != null && mail.mail_type == MAIL_TYPE.REQUIRE_ITEM)
        {
            stuff = account.jewels.Find(obj => obj.refidx == mail.ref_item_idx);
            if (stuff == null)
            {
                send(session, PROTOCOL.CONTACT_MAIL_ACK, ERROR_CODE.JEWEL_ERR_NOT_ENOUGH_STUFF_QUANTITY);
                return;
            }
            if (--stuff.quantity == 0)
            {
                account.jewels.Remove(stuff);
            }
        }

        List<CAccount.CServerItem> items = new List<CAccount.CServerItem>();
        List<CAccount.CServerJewel> jewels = new List<CAccount.CServerJewel>();
        foreach (CAccount.CServerMail obj in taken)
        {
            account.mails.Remove(obj);
            if (type == CONTACT_MAIL_SUB_TYPE.REMOVE_SINGLE)
            {
                continue;
            }
            switch (obj.mail_type)
            {
                case MAIL_TYPE.HEART:
                    ++account.heart;
                    break;
                case MAIL_TYPE.CURRENCY:
                    account.star += obj.currency_type == CURRENCY_TYPE.STAR ? obj.money : 0;
                    account.money += obj.currency_type == CURRENCY_TYPE.GAME_MONEY ? obj.money : 0;
                    account.heart += obj.currency_type == CURRENCY_TYPE.HEART ? obj.money : 0;
                    break;
                case MAIL_TYPE.ITEM:
                    // a stuff is a jewel: it joins the stack of its kind
                    if (CSingletonMonobehaviour<CGameReferences>.Instance.ref_jewels.ContainsKey(obj.ref_item_idx))
                    {
                        CAccount.CServerJewel jewel = account.jewels.Find(j => j.refidx == obj.ref_item_idx) ?? account.add_jewel(obj.ref_item_idx, 0);
                        ++jewel.quantity;
                        jewels.Add(jewel);
                    }
                    else
                    {
                        items.Add(account.add_item(obj.ref_item_idx));
                    }
                    break;
            }
        }
        if (stuff != null)
        {
            jewels.Add(stuff);
        }

        // as CMailboxManager.on_contact_mail_ack reads it
        List<object> values = new List<object> { ERROR_CODE.OK, (byte)taken.Count };
        taken.ForEach(obj => values.Add(obj.idx));
        values.AddRange(new object[] { account.star, account.money, account.heart, (byte)items.Count });
        items.ForEach(obj => values.AddRange(new object[] { obj.dbid, obj.quantity, obj.refid, TimeSpan.MinValue.Ticks }));
        values.Add((byte)jewels.Count);
        jewels.ForEach(obj => CAccount.write_jewel(obj, values));
        send(session, PROTOCOL.CONTACT_MAIL_ACK, values.ToArray());
    }

    // The friend battle's waiting room, on the grade of the friends' channel (CGameModeSelectListener.enter_multiplaymode_ack),
    // then the room of a multiplay game with the friend, as matching does.
    void enter_friend_battle(CSession session, string friend_name)
    {
        RefBattleGrade grade = CSingletonMonobehaviour<CGameReferences>.Instance.ref_battlegrade.Find(obj => obj.code == GRADE_CODE.FRIEND);
        send(session, PROTOCOL.ENTER_MULTIPLAYMODE_ACK, ERROR_CODE.SUCCESS, grade.id, BATTLE_PEOPLE_TYPE.FRIEND);
        CBattle battle = new_battle(session, grade, ROOM_MODE.MULTIPLAY_MODE, BATTLE_STYLE.INDIVIDUAL);
        battle.people_type = BATTLE_PEOPLE_TYPE.FRIEND;
        battle.players[1].nickname = friend_name;
        later(battle, MATCHING_TIME, () => push(session, PROTOCOL.ENTER_MULTIPLAY_BATTLEROOM, room_values(battle).ToArray()));
    }

    // pops: byte SOCIAL_BEHAVIOUR_TYPE, then as COutsidePacketSender pushes it; answers as CMainMenuListener.on_social_behaviour_ack reads it
    void on_social_behaviour_req(CSession session, CPacketParser request)
    {
        CAccount account = session.account;
        SOCIAL_BEHAVIOUR_TYPE type = (SOCIAL_BEHAVIOUR_TYPE)(byte)request.pop();
        switch (type)
        {
            case SOCIAL_BEHAVIOUR_TYPE.MESSAGE_COUNT:
                // the posts of this kind today: a few a day, one in each cool time
                SOCIAL_MESSAGE_TYPE message_type = (SOCIAL_MESSAGE_TYPE)(byte)request.pop();
                List<DateTime> today = account.postings.Where(obj => obj.Key == message_type && obj.Value.Date == now.Date).Select(obj => obj.Value).ToList();
                int cooltime = today.Count == 0 ? 0 : Math.Max(0, (int)(today.Max().AddSeconds(POSTING_COOLTIME_SEC) - now).TotalSeconds);
                send(session, PROTOCOL.SOCIAL_BEHAVIOUR_ACK, type, message_type, (short)Math.Max(0, DAILY_POSTING_MAX - today.Count), cooltime);
                break;
            case SOCIAL_BEHAVIOUR_TYPE.INVITATION_REQ:
                // the invitation goes to the player through Band
                request.pop();
                request.pop();
                send(session, PROTOCOL.SOCIAL_BEHAVIOUR_ACK, type);
                break;
            case SOCIAL_BEHAVIOUR_TYPE.GIVE_HEART:
                // a heart for a player who is an account lands in its mailbox
                request.pop();
                string user_id = (string)request.pop();
                CAccount target;
                if (accounts.TryGetValue(user_id, out target))
                {
                    target.mails.Add(new CAccount.CServerMail { idx = target.new_dbid(), sender_type = MAIL_SENDER_TYPE.FRIEND, mail_type = MAIL_TYPE.HEART,
                        user_name = account.nickname, profile_image_url = account.as_player().profile_image_url });
                }
                send(session, PROTOCOL.SOCIAL_BEHAVIOUR_ACK, type, user_id);
                break;
            case SOCIAL_BEHAVIOUR_TYPE.REQUEST_FRIEND_BATTLE:
                // pops: byte REQUEST_FRIEND_BATTLE_SUBTYPE, string user_id, string nickname; a friend in a game cannot come
                request.pop();
                string friend_id = (string)request.pop();
                string friend_name = (string)request.pop();
                bool playing = account.friends.Exists(obj => obj.user_id == friend_id && obj.playing);
                send(session, PROTOCOL.SOCIAL_BEHAVIOUR_ACK, type, playing ? ERROR_CODE.ERROR_FRIENDBATTLE_ALREADY_PLAYING : ERROR_CODE.SUCCESS);
                if (!playing)
                {
                    enter_friend_battle(session, friend_name);
                }
                break;
        }
    }

    // pops: short refposting_rule_idx (the SOCIAL_MESSAGE_TYPE of the post), string band_key; the ACK carries nothing
    void on_post_to_band_req(CSession session, CPacketParser request)
    {
        SOCIAL_MESSAGE_TYPE type = (SOCIAL_MESSAGE_TYPE)(short)request.pop();
        session.account.postings.Add(new KeyValuePair<SOCIAL_MESSAGE_TYPE, DateTime>(type, now));
        send(session, PROTOCOL.POST_TO_BAND_ACK);
    }

    // pops: int page, int max_page, byte n, n x string user_id (a page of the bands' members); answers the page with each
    // known player's ranking point (this week's gain) and level, as CBandManager.on_friends_ranking_point_ack reads it
    void on_friends_ranking_point_req(CSession session, CPacketParser request)
    {
        int page = (int)request.pop();
        int max_page = (int)request.pop();
        byte count = (byte)request.pop();
        List<string> ids = Enumerable.Range(0, count).Select(obj => (string)request.pop()).ToList();
        List<CAccount.CPlayer> players = ranking_players(session.account, true).FindAll(obj => ids.Contains(obj.user_id));
        List<object> values = new List<object> { page, max_page, (byte)players.Count };
        players.ForEach(obj => values.AddRange(new object[] { obj.user_id, obj.weekly_gain, RefLevel.find_level(obj.exp).level }));
        send(session, PROTOCOL.GET_FRIENDS_RANKING_POINT_ACK, values.ToArray());
    }

    // The account and its friends; for the world, every player the server knows, once each.
    List<CAccount.CPlayer> ranking_players(CAccount account, bool world)
    {
        List<CAccount.CPlayer> players = new List<CAccount.CPlayer>(account.friends) { account.as_player() };
        if (world)
        {
            foreach (CAccount other in accounts.Values)
            {
                players.Add(other.as_player());
                players.AddRange(other.friends);
            }
            players.AddRange(world_players = world_players ?? make_world_players());
        }
        return players.GroupBy(obj => obj.user_id).Select(obj => obj.First()).ToList();
    }

    // Ten players of every country and level whom no account has for a friend.
    static List<CAccount.CPlayer> make_world_players()
    {
        CGameReferences refs = CSingletonMonobehaviour<CGameReferences>.Instance;
        string[] names = { "Ari", "Bora", "Chen", "Dana", "Emil", "Fumi", "Gus", "Hiro", "Ivy", "Jun" };
        return names.Select((name, i) => new CAccount.CPlayer
        {
            user_id = name.ToLower(),
            user_name = name,
            exp = refs.ref_levels[(names.Length - 1 - i) % refs.ref_levels.Count].exp,
            weekly_gain = (names.Length - i) * 9000,
            best_gain = (names.Length - i) * 4000,
            national_flag_idx = refs.ref_national_flags[i % refs.ref_national_flags.Count].idx,
        }).ToList();
    }

    // pops: byte rank_index (0/1: this week's gain of friends/world, 2/3: best gain of friends/world), int page
    void on_ranking_list_req(CSession session, CPacketParser request)
    {
        CAccount account = session.account;
        byte rank_index = (byte)request.pop();
        int page = (int)request.pop();
        bool best = rank_index >= 2;
        List<CAccount.CPlayer> players = ranking_players(account, rank_index % 2 == 1)
            .OrderByDescending(obj => best ? obj.best_gain : obj.weekly_gain).ThenBy(obj => obj.user_id).ToList();
        int max_page = (players.Count + RANKING_ROWS_PER_PAGE - 1) / RANKING_ROWS_PER_PAGE;
        page = Math.Max(1, Math.Min(page, max_page));
        List<int> rows = Enumerable.Range((page - 1) * RANKING_ROWS_PER_PAGE, RANKING_ROWS_PER_PAGE).Where(obj => obj < players.Count).ToList();

        // as CRankingDataManager.on_ranking_list_ack reads it
        List<object> values = new List<object> { rank_index, page, max_page };
        write_ranking_row(account, players, players.FindIndex(obj => obj.user_id == account.account_id), best, values);
        values.Add((byte)rows.Count);
        rows.ForEach(obj => write_ranking_row(account, players, obj, best, values));
        send(session, PROTOCOL.RANKING_LIST_ACK, values.ToArray());
    }

    // As CRankingSlotData.pop_slotdata reads it: the player at index i of the ranking, seen by the account.
    static void write_ranking_row(CAccount account, List<CAccount.CPlayer> players, int i, bool best, List<object> values)
    {
        CAccount.CPlayer player = players[i];
        CRankingSlotData.SLOT_USER_TYPE user_type = player.user_id == account.account_id ? CRankingSlotData.SLOT_USER_TYPE.ME
            : account.friends.Exists(obj => obj.user_id == player.user_id) ? CRankingSlotData.SLOT_USER_TYPE.IN_MY_CIRCLE : CRankingSlotData.SLOT_USER_TYPE.NOT_IN_MY_CIRCLE;
        values.AddRange(new object[] { player.user_id, player.user_name, player.profile_image_url, (byte)user_type, (i + 1).ToString(),
            best ? player.best_gain : player.weekly_gain, RefLevel.find_level(player.exp).level, player.national_flag_idx });
    }

    // pops: int page. The countries by what their players (all the server knows) gained this week; the stand-in
    // keeps no last week, so there is no last week's winner.
    void on_national_rank_list_req(CSession session, CPacketParser request)
    {
        int page = (int)request.pop();
        List<CAccount.CPlayer> players = ranking_players(session.account, true);
        Dictionary<short, long> gains = CSingletonMonobehaviour<CGameReferences>.Instance.ref_national_flags
            .ToDictionary(flag => flag.idx, flag => players.Where(obj => obj.national_flag_idx == flag.idx).Sum(obj => obj.weekly_gain));
        List<short> nations = gains.Keys.OrderByDescending(obj => gains[obj]).ThenBy(obj => obj).ToList();
        page = Math.Max(1, Math.Min(page, (nations.Count + NATIONS_PER_PAGE - 1) / NATIONS_PER_PAGE));
        List<short> shown = nations.Skip((page - 1) * NATIONS_PER_PAGE).Take(NATIONS_PER_PAGE).ToList();

        // as CNationalRankManager.on_national_rank_list_ack reads it
        List<object> values = new List<object> { page, (short)(nations.IndexOf(session.account.national_flag_idx) + 1), (short)0, (byte)shown.Count };
        shown.ForEach(obj => values.AddRange(new object[] { (short)(nations.IndexOf(obj) + 1), obj, gains[obj] }));
        send(session, PROTOCOL.NATIONAL_RANK_LIST_ACK, values.ToArray());
    }
}
