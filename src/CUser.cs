using System.Collections.Generic;
using MarbleGameServer.BattlePlay.CreditCard;
using MarbleGameServer.Character;
using MarbleGameServer.Dice;
using MarbleGameServer.Item;
using MarbleGameServer.ReferenceData;

// The logged-in user: account, money, items and the managers of its mails and charges.
public class CUser
{
    public string account_id { get; private set; }
    public string plchid { get; private set; }
    public string plappid { get; private set; }
    public string nickname { get; private set; }

    public long money { get; private set; }
    public long prev_money { get; private set; }
    public long star_money { get; private set; }
    public long heart { get; private set; }
    public long game_point { get; private set; }
    public long vip_point { get; private set; }
    public int account_exp { get; private set; }
    public short national_flag_idx { get; private set; }
    public int purchased_count { get; private set; }
    int remain_purchase_count;    // purchases paid for, not yet handed out
    public int posting_cooltime { get; private set; }

    public Dictionary<ITEM_CATEGORY, CItem> ActiveItems { get; private set; }
    public CInventory Inventory { get; private set; }
    public CJewelInventory jewel_inventory { get; private set; }
    public CMailboxManager mailbox_manager { get; private set; }
    public CGamePointManager game_point_manager { get; private set; }
    public CSocialFreeChargeManager social_free_charge_manager { get; private set; }

    List<CCharacter> characters = new List<CCharacter>();
    List<CUserDice> dices = new List<CUserDice>();
    List<CCreditCard> creditcards = new List<CCreditCard>();
    Dictionary<long, CJewel> jewels = new Dictionary<long, CJewel>();   // every jewel stack: in the inventory, in dice slots or both

    /// <summary>
    /// plappid starts empty, and every money field starts at zero until an update call sets it.
    /// </summary>
    public CUser(string account_id, string plchid, string nickname)
    {
        this.account_id = account_id;
        this.plchid = plchid;
        this.plappid = string.Empty;
        this.nickname = nickname;
        ActiveItems = new Dictionary<ITEM_CATEGORY, CItem>();
        Inventory = new CInventory();
        jewel_inventory = new CJewelInventory();
        mailbox_manager = new CMailboxManager();
        game_point_manager = new CGamePointManager();
        social_free_charge_manager = new CSocialFreeChargeManager();
    }

    // pops: string nickname, int account_exp, long vip_point, short national_flag_idx,
    // byte n, n x item (Inventory.add_one_item), the inventory extensions (ext_manager.pop),
    // byte n, n x character (CCharacter.pop_character_info), byte n, n x dice (CUserDice.pop_diceinfo),
    // byte n, n x jewel (CJewel.pop_jewelinfo: the quantity in the inventory; a dice slot naming it holds one more),
    // byte n, n x active item (byte ITEM_CATEGORY, long item dbid)
    public void pop_account_info(CPacketParser parser)
    {
        nickname = (string)parser.pop();
        account_exp = (int)parser.pop();
        vip_point = (long)parser.pop();
        national_flag_idx = (short)parser.pop();
        // Each count is read as a byte, so a message carries at most 255 entries per list.
        for (byte n = (byte)parser.pop(); n > 0; --n)
        {
            Inventory.add_one_item(parser);
        }
        Inventory.ext_manager.pop(parser);
        for (byte n = (byte)parser.pop(); n > 0; --n)
        {
            add_character(CCharacter.pop_character_info(parser));
        }
        for (byte n = (byte)parser.pop(); n > 0; --n)
        {
            add_dice(CUserDice.pop_diceinfo(parser));
        }
        for (byte n = (byte)parser.pop(); n > 0; --n)
        {
            CJewel jewel = CJewel.pop_jewelinfo(parser);
            // A jewel with quantity 0 sits only in dice slots. It is registered in jewels but kept
            // out of the inventory.
            if (jewel.quantity > 0)
            {
                add_jewel_to_inventory(jewel);
            }
            else
            {
                add_jewel(jewel);
            }
        }
        for (byte n = (byte)parser.pop(); n > 0; --n)
        {
            ITEM_CATEGORY category = (ITEM_CATEGORY)(byte)parser.pop();
            // Depends on the items popped above, because the dbid is looked up in the inventory.
            ActiveItems[category] = Inventory.find_item_by_dbid((long)parser.pop());
        }
    }

    // pops: int count of purchases paid for but not yet handed out
    public void pop_purchase_list(CPacketParser parser)
    {
        remain_purchase_count = (int)parser.pop();
    }

    public void update_starmoney(long star_money)
    {
        this.star_money = star_money;
    }

    public void update_starmoney(CPacketParser parser)
    {
        update_starmoney((long)parser.pop());
    }

    public void update_gamemoney(long money)
    {
        // prev_money keeps the value from before this update: 1000 followed by an update to 1500
        // leaves prev_money at 1000.
        prev_money = this.money;
        this.money = money;
    }

    public void update_heart(long heart)
    {
        this.heart = heart;
    }

    public void update_game_point(long game_point)
    {
        this.game_point = game_point;
    }

    public void update_vippoint(long vip_point)
    {
        this.vip_point = vip_point;
    }

    public void update_account_exp(int account_exp)
    {
        this.account_exp = account_exp;
    }

    // pops: long game money, long stars, long hearts
    public void update_user_money(CPacketParser parser)
    {
        // Pop order must match the message: game money, then stars, then hearts.
        update_gamemoney((long)parser.pop());
        update_starmoney((long)parser.pop());
        update_heart((long)parser.pop());
    }

    public long get_current_money(CURRENCY_TYPE currency)
    {
        switch (currency)
        {
            case CURRENCY_TYPE.STAR:
                return star_money;
            case CURRENCY_TYPE.HEART:
                return heart;
            case CURRENCY_TYPE.GAME_POINT:
                return game_point;
        }
        // Any other currency, game money included, falls through to money.
        return money;
    }

    // Star purchases made so far.
    public void update_purchased_count(int purchased_count)
    {
        this.purchased_count = purchased_count;
    }

    // Purchases paid for on the device that the server has not yet handed out.
    public bool has_remain_purchase_list()
    {
        return remain_purchase_count > 0;
    }

    public void send_consume_req()
    {
        CSingletonMonobehaviour<CBillingManager>.Instance.commit();
    }

    public void update_posting_cooltime(int remain_cooltime_sec)
    {
        posting_cooltime = remain_cooltime_sec;
    }

    public CItem get_active_item(ITEM_CATEGORY category)
    {
        CItem item;
        // Null when the category has no active item.
        ActiveItems.TryGetValue(category, out item);
        return item;
    }

    public void change_active_item(ITEM_CATEGORY category, long item_dbid)
    {
        ActiveItems[category] = Inventory.find_item_by_dbid(item_dbid);
    }

    public void add_character(CCharacter character)
    {
        // A character with the same char_idx is replaced rather than duplicated, and the new one
        // goes to the end.
        characters.RemoveAll(obj => obj.char_idx == character.char_idx);
        characters.Add(character);
    }

    public void remove_character(long char_idx)
    {
        characters.RemoveAll(obj => obj.char_idx == char_idx);
    }

    public CCharacter find_character(long char_idx)
    {
        return characters.Find(obj => obj.char_idx == char_idx);
    }

    public CCharacter get_active_character()
    {
        // Requires an active character item, since get_active_item gives null otherwise.
        return find_character(get_active_item(ITEM_CATEGORY.CHARACTER).ItemDBID);
    }

    public void add_dice(CUserDice dice)
    {
        // A dice with the same dice_idx is replaced rather than duplicated.
        dices.RemoveAll(obj => obj.dice_idx == dice.dice_idx);
        dices.Add(dice);
    }

    public CUserDice find_dice(long dice_idx)
    {
        return dices.Find(obj => obj.dice_idx == dice_idx);
    }

    public CUserDice find_dice_by_refid(short refitem_id)
    {
        // The first dice with that reference id, or null if there is none.
        return dices.Find(obj => obj.refitem.id == refitem_id);
    }

    public CUserDice get_active_dice()
    {
        // Requires an active dice item, since get_active_item gives null otherwise.
        return find_dice(get_active_item(ITEM_CATEGORY.DICE).ItemDBID);
    }

    public void add_creditcard(CCreditCard card)
    {
        // Unlike characters and dice, cards are not de-duplicated.
        creditcards.Add(card);
    }

    // A jewel in the inventory or in a dice slot.
    public CJewel find_jewel(long jewel_idx)
    {
        CJewel jewel;
        // jewels is checked first; the inventory is the fallback for a stack not registered there.
        return jewels.TryGetValue(jewel_idx, out jewel) ? jewel : jewel_inventory.get_item(jewel_idx);
    }

    public void add_jewel(CJewel jewel)
    {
        // Replaces any entry with the same jewel_idx.
        jewels[jewel.jewel_idx] = jewel;
    }

    public void add_jewel_to_inventory(CJewel jewel)
    {
        add_jewel(jewel);
        // Removed and then added, so a stack already in the inventory is replaced, not doubled.
        jewel_inventory.remove(jewel.jewel_idx);
        jewel_inventory.add(jewel);
    }

    // Takes jewels out of the user's hands: one out of a slot of the dice (dice_idx 0: the inventory's stack).
    public void remove_jewel(long dice_idx, long jewel_idx)
    {
        if (dice_idx == 0)
        {
            jewel_inventory.remove(jewel_idx);
        }
        // Still called for dice_idx 0. It does nothing when no dice with that idx holds the jewel.
        takeoff_jewel(dice_idx, jewel_idx);
    }

    public void move_jewel_to_inventory(long jewel_idx, long dice_idx)
    {
        takeoff_jewel(dice_idx, jewel_idx);
        // The jewel must be known to jewels or to the inventory, because put_one_into_inventory
        // reads it without a null check.
        put_one_into_inventory(find_jewel(jewel_idx));
    }

    // One jewel out of a dice slot joins its stack in the inventory.
    public void put_one_into_inventory(CJewel jewel)
    {
        bool in_inventory = jewel_inventory.get_item(jewel.jewel_idx) != null;
        // A stack of 2 in the inventory becomes 3. A jewel held only by a slot becomes a new stack
        // of 1.
        jewel.overwrite_quantity((short)(in_inventory ? jewel.quantity + 1 : 1));
        if (!in_inventory)
        {
            jewel_inventory.add(jewel);
        }
    }

    // One jewel of the stack leaves the inventory for a dice slot.
    public void take_one_from_inventory(CJewel jewel)
    {
        // A stack of 3 becomes 2. From 1 it drops to 0 and leaves the inventory but stays in
        // jewels, so find_jewel still finds it for the slot.
        jewel.overwrite_quantity((short)(jewel.quantity - 1));
        if (jewel.quantity <= 0)
        {
            jewel_inventory.remove(jewel.jewel_idx);
        }
    }

    void takeoff_jewel(long dice_idx, long jewel_idx)
    {
        CUserDice dice = find_dice(dice_idx);
        // Nothing happens when the dice or a slot holding the jewel is missing, and only the first
        // matching slot is cleared.
        CJewelSlot slot = dice == null ? null : dice.jewel_slots.Find(obj => obj.jewel_idx == jewel_idx);
        if (slot != null)
        {
            slot.takeoff();
            slot.save();
        }
    }

    // Whether the inventory holds as many of this stuff as the recipe asks.
    public bool has_enough_jewel_to_make(RefJewel stuff, RefJewelRecipe recipe)
    {
        CJewel jewel = jewel_inventory.get_item_by_refidx(stuff.idx);
        // stuff must be one of recipe.ref_stuffs, because IndexOf gives -1 otherwise. With
        // ref_stuffs [A, B] and stuff_quantity [2, 5], stuff B needs 5 or more.
        return jewel != null && jewel.quantity >= recipe.stuff_quantity[recipe.ref_stuffs.IndexOf(stuff)];
    }
}
