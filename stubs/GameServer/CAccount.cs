// Stand-in for the game server's account store: one account per id, seeded from the reference
// data (a character, a dice, some jewels, money, stars and hearts), kept for the run.
using System.Collections.Generic;
using System.Linq;
using MarbleGameServer.ReferenceData;

public partial class CAccount
{
    public class CServerItem
    {
        public long dbid;
        public short refid;
        public int quantity = 1;
    }

    public class CServerCharacter
    {
        public long idx;
        public short refid;
        public byte grade = 1;
        public int exp;
    }

    public class CServerDice
    {
        public long idx;
        public short refid;
        public short level = 1;
        // jewel idx per slot number of the reference data (jewel_slot.xml); 0: empty
        public long[] slots = new long[CSingletonMonobehaviour<CGameReferences>.Instance.ref_jewelslots.Count];
    }

    // a stack of jewels in the inventory (quantity); a dice slot that names its idx holds one more of it
    public class CServerJewel
    {
        public long idx;
        public short refidx;
        public short quantity = 1;
    }

    public string account_id;
    public string nickname;
    public string certify_key;
    public string device_id;
    public long money = 200000;
    public long star = 50;
    public long heart = 5;
    public long vip_point;
    public int exp;
    public short national_flag_idx = 1;
    public short free_charge_max = 3;
    public short free_charge_remain = 3;
    public byte attendance_days;
    public bool attended_today;
    public bool tutorial_cleared;

    public List<CServerItem> items = new List<CServerItem>();
    public List<CServerCharacter> characters = new List<CServerCharacter>();
    public List<CServerDice> dices = new List<CServerDice>();
    public List<CServerJewel> jewels = new List<CServerJewel>();
    public Dictionary<ITEM_CATEGORY, long> active_items = new Dictionary<ITEM_CATEGORY, long>();
    public Dictionary<ITEM_CATEGORY, short> inventory_slots = new Dictionary<ITEM_CATEGORY, short>();

    long last_dbid;

    public CAccount(string account_id)
    {
        this.account_id = account_id;
        nickname = account_id + "_nick";
        Dictionary<short, RefItem> refitems = CSingletonMonobehaviour<CGameReferences>.Instance.ref_items;
        RefItem character = refitems.Values.First(obj => obj.category == ITEM_CATEGORY.CHARACTER);
        RefItem dice = refitems.Values.First(obj => obj.category == ITEM_CATEGORY.DICE);
        active_items[ITEM_CATEGORY.CHARACTER] = add_character(character.id).idx;
        active_items[ITEM_CATEGORY.DICE] = add_dice(dice.id).idx;
        foreach (RefItem jewel in refitems.Values.Where(obj => obj.category == ITEM_CATEGORY.JEWEL).Take(3))
        {
            add_jewel(jewel.id, 3);
        }
        inventory_slots[ITEM_CATEGORY.CHARACTER] = 20;
        inventory_slots[ITEM_CATEGORY.JEWEL] = 30;
        seed_social();
        seed_battle();
        seed_myroom();
    }

    // Each area's part of a new account, in a file of its own.
    partial void seed_social();
    partial void seed_battle();
    partial void seed_myroom();

    public long new_dbid()
    {
        return ++last_dbid;
    }

    public CServerItem add_item(short refid)
    {
        CServerItem item = new CServerItem { dbid = new_dbid(), refid = refid };
        items.Add(item);
        return item;
    }

    public CServerCharacter add_character(short refid)
    {
        CServerCharacter character = new CServerCharacter { idx = add_item(refid).dbid, refid = refid };
        characters.Add(character);
        return character;
    }

    public CServerDice add_dice(short refid)
    {
        CServerDice dice = new CServerDice { idx = add_item(refid).dbid, refid = refid };
        dices.Add(dice);
        return dice;
    }

    public CServerJewel add_jewel(short refidx, short quantity)
    {
        CServerJewel jewel = new CServerJewel { idx = new_dbid(), refidx = refidx, quantity = quantity };
        jewels.Add(jewel);
        return jewel;
    }

    // As CUser.pop_account_info reads it.
    public void write_account_info(List<object> values)
    {
        values.AddRange(new object[] { nickname, exp, vip_point, national_flag_idx });
        values.Add((byte)items.Count);
        foreach (CServerItem item in items)
        {
            values.AddRange(new object[] { item.dbid, item.quantity, item.refid, System.TimeSpan.MinValue.Ticks });
        }
        values.Add((byte)inventory_slots.Count);
        foreach (KeyValuePair<ITEM_CATEGORY, short> slot in inventory_slots)
        {
            values.AddRange(new object[] { (byte)slot.Key, slot.Value });
        }
        values.Add((byte)characters.Count);
        characters.ForEach(obj => write_character(obj, values));
        values.Add((byte)dices.Count);
        dices.ForEach(obj => write_dice(obj, values));
        values.Add((byte)jewels.Count);
        jewels.ForEach(obj => write_jewel(obj, values));
        values.Add((byte)active_items.Count);
        foreach (KeyValuePair<ITEM_CATEGORY, long> active in active_items)
        {
            values.AddRange(new object[] { (byte)active.Key, active.Value });
        }
    }

    // As CCharacter.pop_character_info reads it: no stats and no passive skills opened yet.
    public static void write_character(CServerCharacter character, List<object> values)
    {
        values.AddRange(new object[] { character.idx, character.refid, character.grade, character.exp, (byte)0, (byte)0 });
    }

    // As CUserDice.pop_diceinfo reads it.
    public static void write_dice(CServerDice dice, List<object> values)
    {
        values.AddRange(new object[] { dice.idx, dice.refid, dice.level, (byte)dice.slots.Length });
        for (int i = 0; i < dice.slots.Length; ++i)
        {
            values.AddRange(new object[] { (byte)(i + 1), dice.slots[i] });
        }
    }

    // As CJewel.pop_jewelinfo reads it: no special skills.
    public static void write_jewel(CServerJewel jewel, List<object> values)
    {
        values.AddRange(new object[] { jewel.idx, jewel.refidx, jewel.quantity, (byte)0 });
    }

    // As CMainMenuUI.pop_account_data reads it.
    public void write_account_data(List<object> values)
    {
        values.AddRange(new object[] { money, star, heart, free_charge_max, free_charge_remain, attendance_days, (byte)(attended_today ? 1 : 0) });
        write_social_charge_waits(values);
    }
}
