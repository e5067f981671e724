// Stand-in for the game's servers: it plays the gateway, the login server and the game server, in
// the order CNetworkManager walks them, handing out addresses of its own. It keeps an account per
// id, seeded from the reference data, and answers each request with the values the client's handler
// pops, computed from the request and the account. Settings: client_version (what the gateway
// reports), logged_on_elsewhere (ids already logged on), drop_after (seconds in the game server
// before the line is cut); the host reads them from MARBLE_CLIENT_VERSION, MARBLE_LOGGED_ON and
// MARBLE_DROP_AFTER.
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;

public partial class CGameServer : IPeerServer
{
    public const string GATEWAY = "127.0.0.1:7001";
    public const string LOGIN_SERVER = "127.0.0.1:7002";
    public const string GAME_SERVER = "127.0.0.1:7003";

    public int client_version = CClientVersionUI.db_client_version;
    public HashSet<string> logged_on_elsewhere = new HashSet<string>();
    public float drop_after = -1;

    // The server's one clock: the real time at the start, then game time, as the client counts.
    readonly DateTime started_at = DateTime.Now;
    DateTime now { get { return started_at.AddSeconds(Time.time); } }

    delegate void Handler(CSession session, CPacketParser request);

    Dictionary<PROTOCOL, Handler> handlers = new Dictionary<PROTOCOL, Handler>();
    Dictionary<PhotonPeer, CSession> sessions = new Dictionary<PhotonPeer, CSession>();
    Dictionary<string, CAccount> accounts = new Dictionary<string, CAccount>();

    // One connected client, on one of the three roles.
    public class CSession
    {
        public PhotonPeer peer;
        public string address;
        public CAccount account;
        public float entered_at;
    }

    // Listens on its own addresses.
    public CGameServer()
    {
        foreach (string address in new string[] { GATEWAY, LOGIN_SERVER, GAME_SERVER })
        {
            PhotonPeer.network[address] = this;
        }
        handlers[PROTOCOL.GATEWAY_LOGINSERVER_INFO_REQ] = on_gateway_loginserver_info_req;
        handlers[PROTOCOL.LOGIN_REQ] = on_login_req;
        register_game_handlers();
        register_account_handlers();
        register_shop_handlers();
        register_myroom_handlers();
        register_social_handlers();
        register_battle_handlers();
    }

    // Each area's requests, in a file of its own.
    partial void register_account_handlers();
    partial void register_shop_handlers();
    partial void register_myroom_handlers();
    partial void register_social_handlers();
    partial void register_battle_handlers();

    // What an area does once a frame (a battle's turns, ...).
    event Action frame_handlers;

    void IPeerServer.on_connect(PhotonPeer peer, string address)
    {
        CSession session = new CSession();
        session.peer = peer;
        session.address = address;
        session.entered_at = Time.time;
        sessions[peer] = session;
    }

    void IPeerServer.on_disconnect(PhotonPeer peer)
    {
        sessions.Remove(peer);
    }

    void IPeerServer.on_operation(PhotonPeer peer, byte code, Dictionary<byte, object> parameters)
    {
        CSession session;
        Handler handler;
        if (!sessions.TryGetValue(peer, out session) || !handlers.TryGetValue((PROTOCOL)code, out handler))
        {
            Debug.Log("[server] no answer to " + (PROTOCOL)code);
            return;
        }
        Debug.Log("[server] " + (PROTOCOL)code + (session.account == null ? "" : " from " + session.account.account_id));
        handler(session, CPacketParser.create(parameters));
    }

    // Runs once a frame: the areas' work, and cutting the line when the setting says so.
    public void update()
    {
        if (frame_handlers != null)
        {
            frame_handlers();
        }
        foreach (CSession session in new List<CSession>(sessions.Values))
        {
            if (drop_after >= 0 && session.address == GAME_SERVER && Time.time - session.entered_at >= drop_after)
            {
                sessions.Remove(session.peer);
                session.peer.drop();
            }
        }
    }

    // A reply to the session's request.
    static void send(CSession session, PROTOCOL protocol, params object[] values)
    {
        session.peer.answer((byte)protocol, pack(values));
    }

    // A message the server sends by itself (a battle's PLAY_DATA, a new mail, ...).
    static void push(CSession session, PROTOCOL protocol, params object[] values)
    {
        session.peer.notify((byte)protocol, pack(values));
    }

    // The values in order, enums as their underlying type, as CPacket sends them.
    static Dictionary<byte, object> pack(IList<object> values)
    {
        Dictionary<byte, object> data = new Dictionary<byte, object>();
        foreach (object value in values)
        {
            object v = value is Enum ? Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType())) : value;
            data.Add((byte)data.Count, v);
        }
        return data;
    }

    void on_gateway_loginserver_info_req(CSession session, CPacketParser request)
    {
        string ip_port = LOGIN_SERVER;
        send(session, PROTOCOL.GATEWAY_LOGINSERVER_INFO_ACK,
            ip_port.Split(':')[0], short.Parse(ip_port.Split(':')[1]), client_version);
    }

    void on_login_req(CSession session, CPacketParser request)
    {
        request.pop();
        string account_id = (string)request.pop();
        bool online = logged_on_elsewhere.Contains(account_id);
        foreach (CSession other in sessions.Values)
        {
            online |= other.address == GAME_SERVER && other.account != null && other.account.account_id == account_id;
        }
        if (online)
        {
            send(session, PROTOCOL.LOGIN_ACK, ERROR_CODE.ERROR_ALREADY_LOGGED_ON);
            return;
        }
        CAccount account;
        if (!accounts.TryGetValue(account_id, out account))
        {
            account = new CAccount(account_id);
            account.exp = account_exp;
            account.hearts_reset_at = now;
            accounts.Add(account_id, account);
        }
        account.certify_key = Guid.NewGuid().ToString("N");
        send(session, PROTOCOL.LOGIN_ACK, ERROR_CODE.NONE, account.certify_key, GAME_SERVER.Split(':')[0], int.Parse(GAME_SERVER.Split(':')[1]));
    }
}
