using System.Collections.Generic;
using UnityEngine;

// When each social free charge (Facebook, Google+) may be used again.
public class CSocialFreeChargeManager
{
    Dictionary<FREE_CHARGE_TYPE, float> available_at = new Dictionary<FREE_CHARGE_TYPE, float>();

    // pops: byte n, then n x (byte FREE_CHARGE_TYPE, int seconds until it may be used again)
    public void pop(CPacketParser parser)
    {
        byte count = (byte)parser.pop();
        for (byte i = 0; i < count; ++i)
        {
            FREE_CHARGE_TYPE type = (FREE_CHARGE_TYPE)(byte)parser.pop();
            available_at[type] = Time.time + (int)parser.pop();
        }
    }

    float get_remain_sec(FREE_CHARGE_TYPE type)
    {
        float at;
        return available_at.TryGetValue(type, out at) ? Mathf.Max(0, at - Time.time) : 0;
    }

    public bool is_need_to_waiting(FREE_CHARGE_TYPE type)
    {
        return get_remain_sec(type) > 0;
    }

    public string get_remain_time_str(FREE_CHARGE_TYPE type)
    {
        return CGameUtility.convert_to_time(Mathf.CeilToInt(get_remain_sec(type)));
    }
}
