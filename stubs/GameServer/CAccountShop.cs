// Stand-in for the game server's account store: what the charges, the attendance and the shop keep.
using System;
using System.Collections.Generic;

public partial class CAccount
{
    public long game_point = 1000;
    public int purchased_count;                   // star purchases made
    public DateTime hearts_reset_at;
    public Dictionary<FREE_CHARGE_TYPE, float> social_charge_available_at = new Dictionary<FREE_CHARGE_TYPE, float>();   // game time
    public Dictionary<short, int> free_gacha_used = new Dictionary<short, int>();          // by gacha idx, today
    public Dictionary<short, float> free_gacha_available_at = new Dictionary<short, float>();

    // As CSocialFreeChargeManager.pop reads it.
    public void write_social_charge_waits(List<object> values)
    {
        values.Add((byte)social_charge_available_at.Count);
        foreach (KeyValuePair<FREE_CHARGE_TYPE, float> charge in social_charge_available_at)
        {
            values.AddRange(new object[] { (byte)charge.Key, (int)Math.Max(0, charge.Value - UnityEngine.Time.time) });
        }
    }

    // Adds to (or, negative, takes from) the account's money of that currency; its new total.
    public long add_money(CURRENCY_TYPE currency, long amount)
    {
        switch (currency)
        {
            case CURRENCY_TYPE.STAR:
                return star += amount;
            case CURRENCY_TYPE.HEART:
                return heart += amount;
            case CURRENCY_TYPE.GAME_POINT:
                return game_point += amount;
        }
        return money += amount;
    }

    public long get_money(CURRENCY_TYPE currency)
    {
        return add_money(currency, 0);
    }
}
