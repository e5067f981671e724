// Stand-in for the game server: entering it and the main menu's background requests.
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class CGameServer
{
    public byte maintenance_flag;

    void register_game_handlers()
    {
        handlers[PROTOCOL.TELL_PACKET_VERSION_REQ] = on_tell_packet_version_req;
        handlers[PROTOCOL.SERVER_MAINTENANCE_INFO_REQ] = (session, request) => send(session, PROTOCOL.SERVER_MAINTENANCE_INFO_ACK, maintenance_flag);
        handlers[PROTOCOL.HEART_RESET_ESTIMATED_TIME_REQ] = on_heart_reset_estimated_time_req;
        handlers[PROTOCOL.PERIOD_EVENT_DATA_REQ] = (session, request) => send(session, PROTOCOL.PERIOD_EVENT_DATA_ACK, (byte)0);
        handlers[PROTOCOL.REGISTER_DEVICE_ID] = on_register_device_id;
    }

    // The client names its account and the key the login server gave it.
    void on_tell_packet_version_req(CSession session, CPacketParser request)
    {
        string account_id = (string)request.pop();
        string certify_key = (string)request.pop();
        CAccount account;
        if (!accounts.TryGetValue(account_id, out account) || account.certify_key != certify_key)
        {
            session.peer.drop();
            return;
        }
        session.account = account;
        session.entered_at = Time.time;
        List<object> values = new List<object>();
        values.AddRange(new object[] { (byte)CURRENCY_TYPE.STAR, STUFF_GACHA_COST, 50, 1000.0f, INVENTORY_EXTENSION_STARS, (byte)CURRENCY_TYPE.STAR, 3, 20 });
        account.write_account_info(values);
        account.write_account_data(values);
        values.Add((byte)(account.tutorial_cleared ? 1 : 0));
        send(session, PROTOCOL.ENTER_GAME_SERVER_ACK, values.ToArray());
    }

    // pops: OS_TYPE, string device id, string language; nothing is answered
    void on_register_device_id(CSession session, CPacketParser request)
    {
        request.pop();
        session.account.device_id = (string)request.pop();
    }

    // Hearts are reset on the hour: the ticks until the next one.
    void on_heart_reset_estimated_time_req(CSession session, CPacketParser request)
    {
        send(session, PROTOCOL.HEART_RESET_ESTIMATED_TIME_ACK, (now.Date.AddHours(now.Hour + 1) - now).Ticks);
    }
}
