// Stand-in for the game server's item shop: entering and leaving it, the packs' free draws, drawing
// character and jewel packs, buying items (a star-card pack is opened at once), each answered from
// the request, the account and the reference data.
using System;
using System.Collections.Generic;
using System.Linq;
using MarbleGameServer.BattlePlay.CreditCard;
using MarbleGameServer.ReferenceData;
using UnityEngine;
using Random = UnityEngine.Random;

public partial class CGameServer
{
    const byte FREE_GACHA_DAILY = 3;
    const float FREE_GACHA_COOLTIME = 600;
    const int STARCARDS_A_PACK = 3;

    partial void register_shop_handlers()
    {
        handlers[PROTOCOL.ENTER_ITEMSHOP_REQ] = (session, request) => send(session, PROTOCOL.ENTER_ITEMSHOP_ACK);
        handlers[PROTOCOL.EXIT_ITEMSHOP_REQ] = (session, request) => send(session, PROTOCOL.EXIT_ITEMSHOP_ACK);
        handlers[PROTOCOL.SHOP_COOLTIME_INFO_REQ] = on_shop_cooltime_info_req;
        // the packs' sub-types (GACHA, MAKE_JEWEL); the others are the my room's
        handlers[PROTOCOL.BUY_ITEM_REQ] = on_buy_item_req;
    }

    static byte free_gacha_max(CAccount account, RefCharacterGacha gacha)
    {
        return (byte)(FREE_GACHA_DAILY + RefVipData.get_vip_option(account.vip_point, gacha.vipcode_limit_count));
    }

    // pops: byte ITEM_CATEGORY; each free pack of that category: byte ITEM_CATEGORY, short gacha idx,
    // byte draws used today, byte draws a day, long seconds until the next free draw
    void on_shop_cooltime_info_req(CSession session, CPacketParser request)
    {
        ITEM_CATEGORY category = (ITEM_CATEGORY)(byte)request.pop();
        CAccount account = session.account;
        List<RefCharacterGacha> gachas = CSingletonMonobehaviour<CGameReferences>.Instance.ref_shoplayouts[category]
            .Where(obj => obj.ref_free_gacha != null).Select(obj => obj.ref_free_gacha).ToList();
        List<object> values = new List<object> { (byte)gachas.Count };
        foreach (RefCharacterGacha gacha in gachas)
        {
            int used;
            float available_at;
            account.free_gacha_used.TryGetValue(gacha.idx, out used);
            account.free_gacha_available_at.TryGetValue(gacha.idx, out available_at);
            values.AddRange(new object[] { category, gacha.idx, (byte)used, free_gacha_max(account, gacha), (long)Math.Max(0, available_at - Time.time) });
        }
        send(session, PROTOCOL.SHOP_COOLTIME_INFO_ACK, values.ToArray());
    }

    // The pack's price taken (a free pack: one of today's free draws, after its cool time), or why not.
    static ERROR_CODE pay_for_gacha(CAccount account, RefCharacterGacha gacha)
    {
        long cost = gacha.calc_apply_cost(account.vip_point);
        if (account.get_money(gacha.currency_type) < cost)
        {
            return gacha.currency_type == CURRENCY_TYPE.STAR ? ERROR_CODE.NOT_ENOUGH_STAR : ERROR_CODE.NOT_ENOUGH_MONEY;
        }
        if (CSingletonMonobehaviour<CGameReferences>.Instance.ref_shoplayouts[gacha.category].Exists(obj => obj.ref_free_gacha == gacha))
        {
            int used;
            float available_at;
            account.free_gacha_used.TryGetValue(gacha.idx, out used);
            account.free_gacha_available_at.TryGetValue(gacha.idx, out available_at);
            if (used >= free_gacha_max(account, gacha) || available_at > Time.time)
            {
                return ERROR_CODE.OVER_MAX_LIMIT;
            }
            account.free_gacha_used[gacha.idx] = used + 1;
            account.free_gacha_available_at[gacha.idx] = Time.time + FREE_GACHA_COOLTIME;
        }
        account.add_money(gacha.currency_type, -cost);
        return ERROR_CODE.SUCCESS;
    }

    // pops: byte CHARACTER_CARD_BEHAVIOUR_TYPE (GACHA), short gacha idx
    // A character pack drawn: its normal cards of the first grade, its special cards of the second, each
    // a character of the shop; values gets byte CURRENCY_TYPE, long its total, byte n, n x character
    static ERROR_CODE gacha_character(CAccount account, short gacha_idx, List<object> values)
    {
        RefCharacterGacha gacha;
        if (!CSingletonMonobehaviour<CGameReferences>.Instance.ref_character_gachas.TryGetValue(gacha_idx, out gacha) || gacha.category != ITEM_CATEGORY.CHARACTER)
        {
            return ERROR_CODE.SHOPERR_INVALID_ITEM;
        }
        int count = gacha.normal_card_count + gacha.special_card_count;
        if (account.characters.Count + count > account.inventory_slots[ITEM_CATEGORY.CHARACTER])
        {
            return ERROR_CODE.NOT_ENOUGH_INVENTORY_SLOT;
        }
        ERROR_CODE result = pay_for_gacha(account, gacha);
        if (result != ERROR_CODE.SUCCESS)
        {
            return result;
        }
        List<RefItem> pool = CSingletonMonobehaviour<CGameReferences>.Instance.ref_items.Values.Where(obj => obj.category == ITEM_CATEGORY.CHARACTER).ToList();
        values.AddRange(new object[] { gacha.currency_type, account.get_money(gacha.currency_type), (byte)count });
        for (int i = 0; i < count; ++i)
        {
            CAccount.CServerCharacter character = account.add_character(pool[Random.Range(0, pool.Count)].id);
            character.grade = (byte)(i < gacha.normal_card_count ? 1 : 2);
            CAccount.write_character(character, values);
        }
        return ERROR_CODE.SUCCESS;
    }

    // A jewel pack drawn (MAKE_JEWEL); answers byte MAKE_JEWEL, byte MAKE_JEWEL_SUB_TYPE.GACHA, int ERROR_CODE, then
    // on SUCCESS: byte CURRENCY_TYPE, long its total, byte n, n x jewel made, byte n, n x jewel of the inventory
    // it went to, short recipe idx (0)
    void make_jewel(CSession session, short gacha_idx)
    {
        CAccount account = session.account;
        List<object> values = new List<object> { DICE_JEWEL_BEHAVIOUR.MAKE_JEWEL, MAKE_JEWEL_SUB_TYPE.GACHA, ERROR_CODE.SUCCESS };
        RefCharacterGacha gacha;
        if (!CSingletonMonobehaviour<CGameReferences>.Instance.ref_character_gachas.TryGetValue(gacha_idx, out gacha) || gacha.category != ITEM_CATEGORY.JEWEL)
        {
            values[2] = ERROR_CODE.SHOPERR_INVALID_ITEM;
        }
        else if (account.jewels.Count(obj => obj.quantity > 0) + gacha.normal_card_count + gacha.special_card_count
            > account.inventory_slots[ITEM_CATEGORY.JEWEL])
        {
            values[2] = ERROR_CODE.NOT_ENOUGH_INVENTORY_SLOT;
        }
        else
        {
            values[2] = pay_for_gacha(account, gacha);
        }
        if ((ERROR_CODE)values[2] == ERROR_CODE.SUCCESS)
        {
            // normal draws from every jewel, special ones from those above the cheapest
            List<RefJewel> pool = CSingletonMonobehaviour<CGameReferences>.Instance.ref_jewels.Values.ToList();
            long cheapest = pool.Min(obj => obj.refund_price);
            List<RefJewel> special_pool = pool.Where(obj => obj.refund_price > cheapest).ToList();
            List<CAccount.CServerJewel> made = new List<CAccount.CServerJewel>();
            for (int i = 0; i < gacha.normal_card_count + gacha.special_card_count; ++i)
            {
                RefJewel refjewel = gacha.fixed_ref_jewel ?? (i < gacha.normal_card_count ? pool[Random.Range(0, pool.Count)] : special_pool[Random.Range(0, special_pool.Count)]);
                CAccount.CServerJewel jewel = find_inventory_jewel(account, refjewel.idx);
                if (jewel == null)
                {
                    jewel = account.add_jewel(refjewel.idx, 0);
                }
                jewel.quantity++;
                made.Add(jewel);
            }
            values.AddRange(new object[] { gacha.currency_type, account.get_money(gacha.currency_type), (byte)made.Count });
            made.ForEach(obj => CAccount.write_jewel(obj, values));
            values.Add((byte)made.Distinct().Count());
            made.Distinct().ToList().ForEach(obj => CAccount.write_jewel(obj, values));
            values.Add((short)0);
        }
        send(session, PROTOCOL.DICE_JEWEL_BEHAVIOUR_ACK, values.ToArray());
    }

    // pops: short refitem id, int count (1), byte CURRENCY_TYPE; the item's price in that currency taken
    // and the item added; answers as CItemShopListener.on_buyitem_ack reads it
    void on_buy_item_req(CSession session, CPacketParser request)
    {
        RefItem refitem;
        CSingletonMonobehaviour<CGameReferences>.Instance.ref_items.TryGetValue((short)request.pop(), out refitem);
        request.pop();
        CURRENCY_TYPE currency = (CURRENCY_TYPE)(byte)request.pop();
        CAccount account = session.account;
        if (refitem == null || refitem.category == ITEM_CATEGORY.JEWEL)
        {
            send(session, PROTOCOL.BUY_ITEM_ACK, ERROR_CODE.SHOPERR_INVALID_ITEM);
            return;
        }
        long price = currency == CURRENCY_TYPE.STAR ? refitem.discountprice_star
            : currency == CURRENCY_TYPE.GAME_MONEY ? refitem.buy_game_money
            : currency == CURRENCY_TYPE.GAME_POINT ? refitem.buy_game_point : 0;
        if (price <= 0)
        {
            send(session, PROTOCOL.BUY_ITEM_ACK, ERROR_CODE.SHOPERR_CANNOT_PURCHASE_THIS_ITEM);
            return;
        }
        if (!refitem.available_purchase_duplication() && account.items.Exists(obj => obj.refid == refitem.id))
        {
            send(session, PROTOCOL.BUY_ITEM_ACK, ERROR_CODE.SHOPERR_ALREADY_HAVE_ITEM);
            return;
        }
        if (account.get_money(currency) < price)
        {
            send(session, PROTOCOL.BUY_ITEM_ACK, ERROR_CODE.SHOPERR_NOT_ENOUGH_MONEY, currency);
            return;
        }
        account.add_money(currency, -price);
        account.money += refitem.bonus_game_money;
        if (refitem.category == ITEM_CATEGORY.DICE)
        {
            account.add_dice(refitem.id);   // with its item, the last one added
        }
        CAccount.CServerItem item = refitem.category == ITEM_CATEGORY.GAME_MONEY ? new CAccount.CServerItem { dbid = account.new_dbid(), refid = refitem.id }
            : refitem.category == ITEM_CATEGORY.DICE ? account.items.Last() : account.add_item(refitem.id);
        List<object> values = new List<object> { ERROR_CODE.SUCCESS, refitem.category, currency, price, account.star, account.money, account.game_point, 1 };
        write_item(refitem, item, values);
        if (refitem.category == ITEM_CATEGORY.DICE)
        {
            values.Add((short)account.dices.Last().slots.Length);
        }
        send(session, PROTOCOL.BUY_ITEM_ACK, values.ToArray());
        if (refitem.category == ITEM_CATEGORY.CREDITCARD_PACK)
        {
            open_starcard_pack(session, item);
        }
    }

    // As CInventory.add_one_item reads it: the term, if the item has one, in ticks.
    static void write_item(RefItem refitem, CAccount.CServerItem item, List<object> values)
    {
        values.AddRange(new object[] { item.dbid, item.quantity, item.refid, refitem.duration == 0 ? TimeSpan.MinValue.Ticks : TimeSpan.FromDays(refitem.duration).Ticks });
    }

    // The pack gives way to its star cards, each an item of the CREDITCARD category with a random look and
    // ability; as CItemShopListener.on_open_starcard_ack reads it
    static void open_starcard_pack(CSession session, CAccount.CServerItem pack)
    {
        CGameReferences refs = CSingletonMonobehaviour<CGameReferences>.Instance;
        CAccount account = session.account;
        account.items.Remove(pack);
        RefItem refcard = refs.ref_items.Values.First(obj => obj.category == ITEM_CATEGORY.CREDITCARD);
        List<short> looks = refs.ref_creditcards.Keys.ToList();
        List<CAccount.CServerItem> cards = Enumerable.Range(0, STARCARDS_A_PACK).Select(i => account.add_item(refcard.id)).ToList();
        List<object> values = new List<object> { ERROR_CODE.SUCCESS, pack.dbid, cards.Count };
        cards.ForEach(obj => write_item(refcard, obj, values));
        foreach (CAccount.CServerItem card in cards)
        {
            values.AddRange(new object[] { card.dbid, looks[Random.Range(0, looks.Count)], (short)0, (byte)1, COP_CREDITCARD.cop_buy,
                (short)Random.Range(1, refs.ref_creditcard_feature[COP_CREDITCARD.cop_buy].max_ability + 1) });
        }
        push(session, PROTOCOL.OPEN_CREDITCARD_PACK_ACK, values.ToArray());
    }
}
