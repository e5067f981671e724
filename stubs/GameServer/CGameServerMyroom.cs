// Stand-in for the game server's my room: entering and leaving it, the active items, the character
// cards (level-up, sell, class up and mix), the dice (buying, level-up) and the jewels (slots, removing,
// returning, stuffs, making, breaking, selling), answered from the account and the reference data.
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
        handlers[PROTOCOL.DICE_JEWEL_BEHAVIOUR_REQ] = on_dice_jewel_behaviour_req;
        // a dice is bought here; anything else goes on to the shop's handler
        Handler shop_buy;
        handlers.TryGetValue(PROTOCOL.BUY_ITEM_REQ, out shop_buy);
        handlers[PROTOCOL.BUY_ITEM_REQ] = (session, request) =>
        {
            object[] values = { (short)request.pop(), (int)request.pop(), (byte)request.pop() };
            if (shop_buy != null && references.ref_items[(short)values[0]].category != ITEM_CATEGORY.DICE)
            {
                shop_buy(session, CPacketParser.create(pack(values)));
                return;
            }
            buy_dice(session, references.ref_items[(short)values[0]], (CURRENCY_TYPE)(byte)values[2]);
        };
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
            case CHARACTER_CARD_BEHAVIOUR_TYPE.GACHA:
                values[1] = gacha_character(session.account, (short)request.pop(), values);
                break;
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

    System.Random random = new System.Random();

    // the cards given up: two at the top level of one grade, below the top grade, make a card of the
    // next grade; of their own character for class up (both the same), of a drawn one for mix
    ERROR_CODE classup_character(CAccount account, CHARACTER_CARD_BEHAVIOUR_TYPE type, CPacketParser request, List<object> values)
    {
        List<CAccount.CServerCharacter> stuffs = pop_stuffs(account, request, 0);
        if (stuffs.Count != CCharacterClassUpUI.STUFF_COUNT || stuffs.Contains(null) || stuffs[0] == stuffs[1] || stuffs[0].grade != stuffs[1].grade
            || !references.ref_character_upgrade.ContainsKey((byte)(stuffs[0].grade + 1))
            || stuffs.Exists(obj => !RefCharacterUpgrade.is_maxlevel(obj.grade, RefCharacterLevel.find_level(obj.grade, obj.exp).level))
            || (type == CHARACTER_CARD_BEHAVIOUR_TYPE.CLASSUP && stuffs[0].refid != stuffs[1].refid))
        {
            return ERROR_CODE.SHOPERR_INVALID_ITEM;
        }
        short refid = type == CHARACTER_CARD_BEHAVIOUR_TYPE.CLASSUP ? stuffs[0].refid
            : references.characters_list[random.Next(references.characters_list.Count)].id;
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

    // as ENTER_GAME_SERVER_ACK's extras tell the client (CGameServerMain): the stars a stuff draw and a
    // jewel's return to the inventory cost
    const long STUFF_GACHA_COST = 10;
    const long JEWEL_RETURN_COST = 3;
    const int STUFF_GACHA_COUNT = 3;

    // pops: short refitem id, int count, byte CURRENCY_TYPE; a dice is owned once, with empty jewel slots
    void buy_dice(CSession session, RefItem refitem, CURRENCY_TYPE currency)
    {
        CAccount account = session.account;
        bool by_money = currency == CURRENCY_TYPE.GAME_MONEY && RefLevel.find_level(account.exp).level >= refitem.level_limit;
        long price = by_money ? refitem.buy_game_money : refitem.discountprice_star;
        if (account.dices.Exists(obj => obj.refid == refitem.id) || (!by_money && currency != CURRENCY_TYPE.STAR))
        {
            send(session, PROTOCOL.BUY_ITEM_ACK, ERROR_CODE.SHOPERR_CANNOT_PURCHASE_THIS_ITEM);
            return;
        }
        if ((by_money ? account.money : account.star) < price)
        {
            send(session, PROTOCOL.BUY_ITEM_ACK, ERROR_CODE.SHOPERR_NOT_ENOUGH_MONEY, currency);
            return;
        }
        if (by_money)
        {
            account.money -= price;
        }
        else
        {
            account.star -= price;
        }
        CAccount.CServerDice dice = account.add_dice(refitem.id);
        send(session, PROTOCOL.BUY_ITEM_ACK, ERROR_CODE.SUCCESS, ITEM_CATEGORY.DICE, currency, price, account.star, account.money, account.game_point,
            1, dice.idx, 1, refitem.id, System.TimeSpan.MinValue.Ticks, (short)dice.slots.Length);
    }

    static bool in_slot(CAccount account, long jewel_idx)
    {
        return account.dices.Exists(obj => System.Array.IndexOf(obj.slots, jewel_idx) >= 0);
    }

    // the inventory's stack of a jewel kind
    static CAccount.CServerJewel find_inventory_jewel(CAccount account, short refidx)
    {
        return account.jewels.Find(obj => obj.refidx == refidx && obj.quantity > 0);
    }

    // a stack none of which is left, in the inventory or a dice slot, is gone
    static void drop_if_gone(CAccount account, CAccount.CServerJewel jewel)
    {
        if (jewel.quantity <= 0 && !in_slot(account, jewel.idx))
        {
            account.jewels.Remove(jewel);
        }
    }

    static CAccount.CServerJewel add_to_inventory(CAccount account, short refidx, short quantity)
    {
        CAccount.CServerJewel stack = find_inventory_jewel(account, refidx);
        if (stack == null)
        {
            return account.add_jewel(refidx, quantity);
        }
        stack.quantity += quantity;
        return stack;
    }

    // pops: byte DICE_JEWEL_BEHAVIOUR, then as COutsidePacketSender pushes that sub-type
    void on_dice_jewel_behaviour_req(CSession session, CPacketParser request)
    {
        CAccount account = session.account;
        DICE_JEWEL_BEHAVIOUR type = (DICE_JEWEL_BEHAVIOUR)(byte)request.pop();
        List<object> values = new List<object> { type };
        switch (type)
        {
            case DICE_JEWEL_BEHAVIOUR.MAKE_JEWEL:
                make_jewel(session, (short)request.pop());
                return;
            case DICE_JEWEL_BEHAVIOUR.SAVE_JEWEL_SLOTS:
                save_jewel_slots(account, request);
                break;
            case DICE_JEWEL_BEHAVIOUR.DELETE_JEWEL_IN_SLOT:
            case DICE_JEWEL_BEHAVIOUR.MOVE_JEWEL_TO_INVEN:
                take_jewel_out(account, type, (long)request.pop(), (long)request.pop(), values);
                break;
            case DICE_JEWEL_BEHAVIOUR.GACHA_JEWEL_STUFFS:
            case DICE_JEWEL_BEHAVIOUR.MAKE_STUFF:
                give_stuffs(account, type == DICE_JEWEL_BEHAVIOUR.MAKE_STUFF ? (short)request.pop() : (short)0, values);
                break;
            case DICE_JEWEL_BEHAVIOUR.COOKING_JEWEL:
                cook_jewel(account, (short)request.pop(), values);
                break;
            case DICE_JEWEL_BEHAVIOUR.BREAKDOWN_JEWEL:
                breakdown_jewel(account, (long)request.pop(), values);
                break;
            case DICE_JEWEL_BEHAVIOUR.SELL_JEWEL:
                sell_jewel(account, (long)request.pop(), (short)request.pop(), values);
                break;
            case DICE_JEWEL_BEHAVIOUR.DICE_LEVELUP:
                levelup_dice(account, (short)request.pop(), values);
                break;
        }
        send(session, PROTOCOL.DICE_JEWEL_BEHAVIOUR_ACK, values.ToArray());
    }

    // long dice_idx, byte n, n x (byte slot_number, long jewel_idx; 0: empty): a jewel put in comes off its
    // stack, one a slot, one taken out goes back; kept when the stacks have them; nothing more is answered
    static void save_jewel_slots(CAccount account, CPacketParser request)
    {
        long dice_idx = (long)request.pop();
        CAccount.CServerDice dice = account.dices.Find(obj => obj.idx == dice_idx);
        Dictionary<byte, long> wanted = new Dictionary<byte, long>();
        for (byte n = (byte)request.pop(); n > 0; --n)
        {
            byte number = (byte)request.pop();
            wanted[number] = (long)request.pop();
        }
        if (dice == null || wanted.Keys.Any(number => number < 1 || number > dice.slots.Length))
        {
            return;
        }
        long[] slots = (long[])dice.slots.Clone();
        foreach (KeyValuePair<byte, long> slot in wanted)
        {
            slots[slot.Key - 1] = slot.Value;
        }
        // per jewel: how many more slots hold it than before
        Dictionary<long, int> added = slots.Concat(dice.slots).Where(idx => idx != 0).Distinct()
            .ToDictionary(idx => idx, idx => slots.Count(obj => obj == idx) - dice.slots.Count(obj => obj == idx));
        if (added.Any(pair => pair.Value > 0 && !account.jewels.Exists(obj => obj.idx == pair.Key && obj.quantity >= pair.Value)))
        {
            return;
        }
        account.jewels.ForEach(obj => obj.quantity -= (short)(added.ContainsKey(obj.idx) ? added[obj.idx] : 0));
        dice.slots = slots;
    }

    // one jewel out of a dice slot: removing breaks it for its refund (long dice_idx, long jewel_idx, long game
    // money), returning puts it on its stack in the inventory for stars (long jewel_idx, long dice_idx, long stars)
    static void take_jewel_out(CAccount account, DICE_JEWEL_BEHAVIOUR type, long dice_idx, long jewel_idx, List<object> values)
    {
        CAccount.CServerDice dice = account.dices.Find(obj => obj.idx == dice_idx);
        CAccount.CServerJewel jewel = account.jewels.Find(obj => obj.idx == jewel_idx);
        int slot = dice == null ? -1 : System.Array.IndexOf(dice.slots, jewel_idx);
        bool returning = type == DICE_JEWEL_BEHAVIOUR.MOVE_JEWEL_TO_INVEN;
        if (slot >= 0 && jewel != null && (!returning || account.star >= JEWEL_RETURN_COST))
        {
            dice.slots[slot] = 0;
            if (returning)
            {
                account.star -= JEWEL_RETURN_COST;
                ++jewel.quantity;
            }
            else
            {
                account.money += references.ref_jewels[jewel.refidx].refund_price;
                drop_if_gone(account, jewel);
            }
        }
        values.AddRange(returning ? new object[] { jewel_idx, dice_idx, account.star } : new object[] { dice_idx, jewel_idx, account.money });
    }

    // stuffs for the stars of a draw: a draw gives STUFF_GACHA_COUNT drawn kinds, making gives one of the asked
    // kind; long game money, long stars, long hearts, byte n, n x short stuff id given, byte m, m x (long jewel_idx,
    // int quantity, short refitem id) of the stacks they went to
    void give_stuffs(CAccount account, short made_idx, List<object> values)
    {
        List<short> given = new List<short>();
        for (int i = 0; i < (made_idx == 0 ? STUFF_GACHA_COUNT : 1) && account.star >= STUFF_GACHA_COST; ++i)
        {
            given.Add(made_idx == 0 ? references.ref_stuffs[random.Next(references.ref_stuffs.Count)].idx : made_idx);
        }
        if (given.Count > 0 && references.ref_stuffs.Exists(obj => obj.idx == given[0]))
        {
            account.star -= STUFF_GACHA_COST;
        }
        else
        {
            given.Clear();
        }
        List<CAccount.CServerJewel> stacks = given.Select(idx => add_to_inventory(account, idx, 1)).Distinct().ToList();
        values.AddRange(new object[] { account.money, account.star, account.heart, (byte)given.Count });
        given.ForEach(idx => values.Add(idx));
        values.Add((byte)stacks.Count);
        stacks.ForEach(obj => values.AddRange(new object[] { obj.idx, (int)obj.quantity, obj.refidx }));
    }

    // short recipe idx: its stuffs and game money, as CJewelRecipeSlotUI checks them, make its jewel; byte
    // MAKE_JEWEL_SUB_TYPE, int ERROR_CODE, then on SUCCESS as CItemShopListener.on_make_jewel_ack reads it
    static void cook_jewel(CAccount account, short recipe_idx, List<object> values)
    {
        RefJewelRecipe recipe = references.ref_jewelrecipe.Find(obj => obj.idx == recipe_idx);
        List<CAccount.CServerJewel> stuffs = recipe == null ? null : recipe.ref_stuffs.ConvertAll(obj => find_inventory_jewel(account, obj.idx));
        long cost = recipe == null ? 0 : RefVipData.calc_vip_apply_cost(account.vip_point, recipe.cost, RefVipData.VIP_BENEFIT_CODE.DISCOUNT_JEWEL_RECIPE);
        ERROR_CODE result = recipe == null ? ERROR_CODE.JEWEL_ERR_CANNOT_FIND_RECIPE
            : account.money < cost ? ERROR_CODE.NOT_ENOUGH_MONEY
            : stuffs.Contains(null) ? ERROR_CODE.JEWEL_ERR_NOT_ENOUGH_STUFF
            : stuffs.Where((obj, i) => obj.quantity < recipe.stuff_quantity[i]).Any() ? ERROR_CODE.JEWEL_ERR_NOT_ENOUGH_STUFF_QUANTITY
            : ERROR_CODE.SUCCESS;
        values.AddRange(new object[] { MAKE_JEWEL_SUB_TYPE.COOKING, result });
        if (result != ERROR_CODE.SUCCESS)
        {
            return;
        }
        account.money -= cost;
        for (int i = 0; i < stuffs.Count; ++i)
        {
            stuffs[i].quantity -= recipe.stuff_quantity[i];
        }
        stuffs.ForEach(obj => drop_if_gone(account, obj));
        CAccount.CServerJewel made = add_to_inventory(account, recipe.refjewel.idx, 1);
        values.AddRange(new object[] { CURRENCY_TYPE.GAME_MONEY, account.money, (byte)1 });
        CAccount.write_jewel(made, values);
        values.Add((byte)1);
        CAccount.write_jewel(made, values);
        values.Add(recipe.idx);
        values.Add((byte)stuffs.Count);
        stuffs.ForEach(obj => values.AddRange(new object[] { obj.idx, obj.quantity }));
    }

    // long jewel_idx of an inventory jewel that a recipe makes: the whole stack breaks into the recipe's first
    // stuff; int ERROR_CODE, then on SUCCESS short stuff id, long its stack, int the stack's quantity,
    // short the quantity given (shown as the result), long the broken jewel
    static void breakdown_jewel(CAccount account, long jewel_idx, List<object> values)
    {
        CAccount.CServerJewel jewel = account.jewels.Find(obj => obj.idx == jewel_idx && obj.quantity > 0);
        RefJewelRecipe recipe = jewel == null ? null : references.ref_jewelrecipe.Find(obj => obj.refjewel.idx == jewel.refidx);
        if (recipe == null)
        {
            values.Add(ERROR_CODE.JEWEL_ERR_CANNOT_FIND_RECIPE);
            return;
        }
        short given = (short)(recipe.stuff_quantity[0] * jewel.quantity);
        jewel.quantity = 0;
        drop_if_gone(account, jewel);
        CAccount.CServerJewel stack = add_to_inventory(account, recipe.ref_stuffs[0].idx, given);
        values.AddRange(new object[] { ERROR_CODE.SUCCESS, stack.refidx, stack.idx, (int)stack.quantity, given, jewel_idx });
    }

    // long jewel_idx, short quantity of an inventory stack, for its refund each; long jewel_idx, short the
    // quantity left, byte CURRENCY_TYPE, long that currency's total
    static void sell_jewel(CAccount account, long jewel_idx, short quantity, List<object> values)
    {
        CAccount.CServerJewel jewel = account.jewels.Find(obj => obj.idx == jewel_idx && obj.quantity > 0);
        short left = jewel == null ? (short)0 : jewel.quantity;
        if (jewel != null && quantity >= 1 && quantity <= jewel.quantity)
        {
            account.money += references.ref_jewels[jewel.refidx].refund_price * quantity;
            left = jewel.quantity -= quantity;
            drop_if_gone(account, jewel);
        }
        values.AddRange(new object[] { jewel_idx, left, CURRENCY_TYPE.GAME_MONEY, account.money });
    }

    // short refitem id of an owned dice: the level's cost (less the VIP discount) for the next level;
    // long game money, long dice_idx, short level
    static void levelup_dice(CAccount account, short refid, List<object> values)
    {
        CAccount.CServerDice dice = account.dices.Find(obj => obj.refid == refid);
        RefDiceLevel level = dice == null ? null : RefDiceLevel.find_level(dice.level);
        long cost = level == null ? 0 : RefVipData.calc_vip_apply_cost(account.vip_point, level.cost, RefVipData.VIP_BENEFIT_CODE.DISCOUNT_DICE_UPGRADE_COST);
        if (level != null && account.money >= cost)
        {
            account.money -= cost;
            ++dice.level;
        }
        values.AddRange(new object[] { account.money, dice == null ? 0L : dice.idx, dice == null ? (short)0 : dice.level });
    }
}
