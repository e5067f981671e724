// Stand-in for the game server's my room: entering and leaving it, the active items, and the
// character cards (level-up, sell, class up and mix), answered from the account and the reference data.
using System.Collections.Generic;
using System.Linq;
using MarbleGameServer.ReferenceData;

public partial class CGameServer
{
    partial void register_myroom_handlers()
    {
        handlers[PROTOCOL.ENTER_MYROOM_REQ] = (session, request) => send(session, PROTOCOL.ENTER_MYROOM_ACK);
        handlers[PROTOCOL.EXIT_MYROOM_REQ] = on_exit_myroom_req;
        handlers[PROTOCOL.CHANGE_ACTIVE_ITEM_REQ] = on_change_active_item_req;
        handlers[PROTOCOL.CHARACTER_CARD_BEHAVIOUR_REQ] = on_character_card_behaviour_req;
    }

    static CGameReferences references
    {
        get { return CSingletonMonobehaviour<CGameReferences>.Instance; }
    }

    // The owned item becomes the active one of its category.
    static void activate(CAccount account, long dbid)
    {
        CAccount.CServerItem item = account.items.Find(obj => obj.dbid == dbid);
        if (item != null)
        {
            account.active_items[references.ref_items[item.refid].category] = dbid;
        }
    }

    // pops: long the active item to keep
    void on_exit_myroom_req(CSession session, CPacketParser request)
    {
        activate(session.account, (long)request.pop());
        send(session, PROTOCOL.EXIT_MYROOM_ACK);
    }

    // pops: long dbid of the new active item
    void on_change_active_item_req(CSession session, CPacketParser request)
    {
        activate(session.account, (long)request.pop());
        send(session, PROTOCOL.CHANGE_ACTIVE_ITEM_ACK);
    }

    // pops: byte CHARACTER_CARD_BEHAVIOUR_TYPE, then as COutsidePacketSender pushes that type
    void on_character_card_behaviour_req(CSession session, CPacketParser request)
    {
        CHARACTER_CARD_BEHAVIOUR_TYPE type = (CHARACTER_CARD_BEHAVIOUR_TYPE)(byte)request.pop();
        List<object> values = new List<object> { type, ERROR_CODE.SUCCESS };
        switch (type)
        {
            case CHARACTER_CARD_BEHAVIOUR_TYPE.LEVELUP:
                values[1] = levelup_character(session.account, request, values);
                break;
            case CHARACTER_CARD_BEHAVIOUR_TYPE.SELL:
                values[1] = sell_character(session.account, (long)request.pop(), values);
                break;
            case CHARACTER_CARD_BEHAVIOUR_TYPE.CLASSUP:
            case CHARACTER_CARD_BEHAVIOUR_TYPE.MIX:
                values[1] = classup_character(session.account, type, request, values);
                break;
        }
        send(session, PROTOCOL.CHARACTER_CARD_BEHAVIOUR_ACK, values.ToArray());
    }

    // byte n, n x long char_idx: the account's cards, null for one it hasn't, the active one or the excluded one
    static List<CAccount.CServerCharacter> pop_stuffs(CAccount account, CPacketParser request, long excluded_idx)
    {
        List<CAccount.CServerCharacter> stuffs = new List<CAccount.CServerCharacter>();
        for (byte n = (byte)request.pop(); n > 0; --n)
        {
            long idx = (long)request.pop();
            stuffs.Add(account.characters.Find(obj => obj.idx == idx && idx != excluded_idx && idx != account.active_items[ITEM_CATEGORY.CHARACTER]));
        }
        return stuffs;
    }

    // long target, then the materials: their experience is added, their cost taken
    static ERROR_CODE levelup_character(CAccount account, CPacketParser request, List<object> values)
    {
        long target_idx = (long)request.pop();
        CAccount.CServerCharacter target = account.characters.Find(obj => obj.idx == target_idx);
        List<CAccount.CServerCharacter> stuffs = pop_stuffs(account, request, target_idx);
        if (target == null || stuffs.Count == 0 || stuffs.Contains(null) || stuffs.Distinct().Count() != stuffs.Count)
        {
            return ERROR_CODE.SHOPERR_INVALID_ITEM;
        }
        long cost = RefVipData.calc_vip_apply_cost(account.vip_point, stuffs.Sum(obj => RefCharacterLevel.find_level(obj.grade, obj.exp).cost),
            RefVipData.VIP_BENEFIT_CODE.DISCOUNT_CHARACTER_LEVELUP_COST);
        if (account.money < cost)
        {
            return ERROR_CODE.NOT_ENOUGH_MONEY;
        }
        int added_exp = stuffs.Sum(obj => RefCharacterLevel.find_level(obj.grade, obj.exp).stuff_exp)
            * (100 + RefVipData.get_vip_option(account.vip_point, RefVipData.VIP_BENEFIT_CODE.INCREASE_CHARACTER_LEVELUP_EXP)) / 100;
        RefCharacterLevel max_level = references.ref_character_levels.Find(obj => obj.grade == target.grade
            && obj.level == RefCharacterUpgrade.get_maxlevel(target.grade));
        target.exp = System.Math.Min(target.exp + added_exp, max_level.exp);
        account.money -= cost;
        stuffs.ForEach(obj => remove_character(account, obj));

        values.Add(account.money);
        CAccount.write_character(target, values);
        values.Add(added_exp);
        write_stuffs(stuffs, values);
        return ERROR_CODE.SUCCESS;
    }

    System.Random mix_random = new System.Random();

    // the cards given up: two at the top level of one grade, below the top grade, make a card of the
    // next grade; of their own character for class up (both the same), of a drawn one for mix
    ERROR_CODE classup_character(CAccount account, CHARACTER_CARD_BEHAVIOUR_TYPE type, CPacketParser request, List<object> values)
    {
        List<CAccount.CServerCharacter> stuffs = pop_stuffs(account, request, 0);
        if (stuffs.Count != 2 || stuffs.Contains(null) || stuffs[0] == stuffs[1] || stuffs[0].grade != stuffs[1].grade
            || !references.ref_character_upgrade.ContainsKey((byte)(stuffs[0].grade + 1))
            || stuffs.Exists(obj => !RefCharacterUpgrade.is_maxlevel(obj.grade, RefCharacterLevel.find_level(obj.grade, obj.exp).level))
            || (type == CHARACTER_CARD_BEHAVIOUR_TYPE.CLASSUP && stuffs[0].refid != stuffs[1].refid))
        {
            return ERROR_CODE.SHOPERR_INVALID_ITEM;
        }
        short refid = type == CHARACTER_CARD_BEHAVIOUR_TYPE.CLASSUP ? stuffs[0].refid
            : references.characters_list[mix_random.Next(references.characters_list.Count)].id;
        stuffs.ForEach(obj => remove_character(account, obj));
        CAccount.CServerCharacter made = account.add_character(refid);
        made.grade = (byte)(stuffs[0].grade + 1);

        write_stuffs(stuffs, values);
        CAccount.write_character(made, values);
        return ERROR_CODE.SUCCESS;
    }

    static void write_stuffs(List<CAccount.CServerCharacter> stuffs, List<object> values)
    {
        values.Add((byte)stuffs.Count);
        stuffs.ForEach(obj => values.Add(obj.idx));
    }

    // long char_idx: the card is refunded at its grade's price; the active one can't be sold
    static ERROR_CODE sell_character(CAccount account, long char_idx, List<object> values)
    {
        CAccount.CServerCharacter character = account.characters.Find(obj => obj.idx == char_idx);
        if (character == null || account.active_items[ITEM_CATEGORY.CHARACTER] == char_idx)
        {
            return ERROR_CODE.SHOPERR_INVALID_ITEM;
        }
        account.money += RefCharacterSell.find(character.refid, character.grade).refund_price;
        remove_character(account, character);
        values.Add(char_idx);
        values.Add(account.money);
        return ERROR_CODE.SUCCESS;
    }

    static void remove_character(CAccount account, CAccount.CServerCharacter character)
    {
        account.characters.Remove(character);
        account.items.RemoveAll(obj => obj.dbid == character.idx);
    }
}
