/*
 * Base message listener that routes each received protocol byte to a registered handler.
 * Subclasses add handlers through register_function. The constructor registers the heart reset
 * time and server maintenance handlers for every listener. on_receive ignores protocols that have
 * no handler, and otherwise releases the UI blocking wait for that protocol before calling its
 * handler.
 */
using UnityEngine;
using System.Collections.Generic;

// 메시지 리스너
// 서버에서 패킷이 왔을 때,
// client/src 내에서 처리하기 때문에 extern 방식을 이용.
// ServiceCommon의 CNetworkManager 내부.
// 여러개가 상속되면 안됨.


//-------------------------------------------------------
// 서버의 공용 처리를 하는게 맞는듯.

public abstract class CMsgListener : INetworkMsgListener
{
    public delegate void RecvFunc(Dictionary<byte, object> data);

    Dictionary<byte, RecvFunc> recv_funcs;

    public CMsgListener()
    {
        recv_funcs = new Dictionary<byte, RecvFunc>();

        // 기본적으로 항시 리스닝해야하는 것들
        register_function(PROTOCOL.HEART_RESET_ESTIMATED_TIME_ACK, on_heart_reset_time_ack);
        register_function(PROTOCOL.SERVER_MAINTENANCE_INFO_ACK, on_server_maintenance_info_ack);
    }

    void INetworkMsgListener.on_receive(byte protocol, Dictionary<byte, object> data)
    {
        // 받을 수 없는 프로토콜!!!
        if (!recv_funcs.ContainsKey(protocol))
        {
            return;
        }

        CSingleton<CUIBlockingManager>.Instance.unlock_protocol_waiting((PROTOCOL)protocol);
        recv_funcs[protocol](data);
    }

    public void register_function(PROTOCOL protocol, RecvFunc fn)
    {
        // Dictionary.Add throws on a duplicate key, so each protocol can have only one handler,
        // including the two registered by the constructor.
        recv_funcs.Add((byte)protocol, fn);
    }

    void on_heart_reset_time_ack(Dictionary<byte, object> data)
    {
        CPacketParser parser = CPacketParser.create(data);
        // Handlers pop values in the order the server pushed them and destroy the parser before
        // acting on the result.
        long server_current_tick = (long)parser.pop();
        parser.destroy();
        CSingletonMonobehaviour<CHeartResetTimeManager>.Instance.refresh_estimated_tick(server_current_tick);
    }

    void on_server_maintenance_info_ack(Dictionary<byte, object> data)
    {
        CPacketParser parser = CPacketParser.create(data);
        byte flag = (byte)parser.pop();
        parser.destroy();
        CSingletonMonobehaviour<CNetworkManager>.Instance.update_server_maintenance(flag);
        CMainMenuUI.check_server_maintenance();
    }
}
