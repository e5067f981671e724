/*
 * Owns the client connection and runs the login sequence as a state machine driven by status codes
 * from the Photon client net. The first connection goes to the gateway and, once encrypted, asks
 * for login server info. The gateway's disconnect moves on to the login server, whose encryption
 * starts the login UI. The login server's disconnect then connects to the game server address
 * stored by on_success_login. Responses and events are forwarded to whichever listener
 * change_listener last set. initialize must run before connect, send or disconnect, because it
 * fetches the client net and installs the callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using EXIT_STATUS_TYPE = MarbleGameServer.BattlePlay.CONSTS.EXIT_STATUS_TYPE;
using ExitGames.Client.Photon;
using UnityEngine;

// 접속 프로세스 설명.
// 1. main에서 initialize를 호출.
// 2. disconnected 상태가 되면, 로그인 서버 접속
// 3. 로그인 서버 접속 시, 계정 정보 확인후 게임서버 통신 정보 전달
// 4. 게임 서버 접속으로 통신 정보로 통신 시작.
//

public class CNetworkManager : CSingletonMonobehaviour<CNetworkManager>
{
    /// <summary>
    /// Current step of the gateway, login and game server sequence; the status callback branches on
    /// it and moves it forward.
    /// </summary>
    USER_CERTIFY_STATE user_state;
    INetworkMsgListener network_listener;
    IClientNet clientnet;

    // 접근 정보. NetworkReachability는 WAP 체크. 
    Dictionary<SERVER_TYPE, string> server_address;
    /// <summary>
    /// Snapshot taken in initialize; update_network_status compares the live reachability against
    /// it.
    /// </summary>
    NetworkReachability current_reachability;
    /// <summary>
    /// Last status code reported by the client net, read by is_disconnected.
    /// </summary>
    int network_statuscode;
    /// <summary>
    /// Chooses between a disconnect popup and a return to the title on an unexpected drop; it is
    /// turned on once game server encryption succeeds.
    /// </summary>
    bool is_visible_disconnect_popup;

    // 로그인 프로세스
    public USER_CONNECTION_STATE connection_state { get; private set; }
    public USER_CERTIFY_STATE UserState { get { return user_state; } }
    public Dictionary<SERVER_TYPE, string> ServerAddress { get { return server_address; } }

    // 백업해놓는 로그인서버 주소.
    public string saved_loginserver_ip { get; private set; }        
    public string saved_gameserver_ip { get; private set; }

    // 서버 타입 체크
    public SERVER_TYPE server_type { get; private set; }
    /// <summary>
    /// Key into server_address for the download host.
    /// </summary>
    SERVER_TYPE download_server;

    // 게임서버 접근 정보. 
    string gameserver_ip;       // 동적으로 바뀔 수 있는 gameserver ip.
    /// <summary>
    /// Set by on_success_login and used when the login server disconnects.
    /// </summary>
    int gameserver_port;        // 동적으로 바뀔 수 있는 gameserver port.

    public byte server_maintenance_flag { get; private set; }


    /// <summary>
    /// Each server type maps to a host, some followed by a path. server_type and download_server
    /// choose the entries that the two address getters read, and a type with no entry throws on
    /// lookup.
    /// </summary>
    void Awake()
    {
        connection_state = USER_CONNECTION_STATE.COMMON;
        user_state = USER_CERTIFY_STATE.TRY_TO_CONNECT_GATEWAY;

        server_address = new Dictionary<SERVER_TYPE, string>();
        server_address.Add(SERVER_TYPE.MIROTRA_PRIVATE_DEV, "203.0.113.1");
        server_address.Add(SERVER_TYPE.MIROTRA_PRIVATE_DEV_DOWNLOAD, "203.0.113.2/marbledownload_dev");

        server_address.Add(SERVER_TYPE.MIROTRA_TEST, "203.0.113.3");
        server_address.Add(SERVER_TYPE.MIROTRA_TEST_DOWNLOAD, "203.0.113.3/marbledownload_dev");

        server_address.Add(SERVER_TYPE.MIROTRA_LIVE_KT, "gate-kt.example");
        server_address.Add(SERVER_TYPE.MIROTRA_LIVE_DOWNLOAD_KT, "download-kt.example");

        server_address.Add(SERVER_TYPE.MIROTRA_LIVE_NCLOUD, "gate-ncloud.example");
        server_address.Add(SERVER_TYPE.MIROTRA_LIVE_DOWNLOAD_NCLOUD, "download-ncloud.example/files");

        server_address.Add(SERVER_TYPE.MIROTRA_TEST_TAIWAN, "203.0.113.4");
        server_address.Add(SERVER_TYPE.MIROTRA_TEST_TAIWAN_DOWNLOAD, "203.0.113.5/taiwan");

        server_address.Add(SERVER_TYPE.DALVANIA_CHINA_LIVE, "203.0.113.6");
        server_address.Add(SERVER_TYPE.DALVANIA_CHINA_LIVE_DOWNLOAD, "download-cn.example");

        server_address.Add(SERVER_TYPE.DALVANIA_CHINA_OFFICIAL_LIVE, "203.0.113.7");
        server_address.Add(SERVER_TYPE.DALVANIA_CHINA_OFFICIAL_LIVE_DOWNLOAD, "download-cn-official.example");
        

        server_type = SERVER_TYPE.DALVANIA_CHINA_OFFICIAL_LIVE;
        
        download_server = SERVER_TYPE.DALVANIA_CHINA_OFFICIAL_LIVE_DOWNLOAD;
    }

    public string get_build_server_address()
    {
        return server_address[server_type];
    }

    public string get_download_server_address()
    {
        return server_address[download_server];
    }

    public bool is_disconnected()
    {
        return network_statuscode == (int)StatusCode.Disconnect;
    }

    public void change_listener(INetworkMsgListener listener)
    {
        Debug.Log("change listener " + listener.GetType());
        network_listener = listener;
    }

    /// <summary>
    /// Polls every frame. Any change in reachability, for example from Wi-Fi to carrier data, is
    /// treated as a lost connection: the client disconnects and on_disconnect runs. move_to_title
    /// and login server encryption stop this loop through StopAllCoroutines.
    /// </summary>
    IEnumerator update_network_status()
    {
        while (true)
        {
            // 디바이스가 연결끊긴 건가?
            if (Application.internetReachability != current_reachability)
            {
                current_reachability = Application.internetReachability;
                clientnet.disconnect();
                on_disconnect();
            }
            yield return 0;
        }
    }

    public void set_visible_disconnect_popup(bool visible)
    {
        is_visible_disconnect_popup = visible;
    }

    void on_disconnect()
    {
        // During play a popup is shown; otherwise the client goes straight back to the title.
        if (is_visible_disconnect_popup)
        {
            CUIManager.get_uimanager().set_visible(UISTATE.POPUP_DISCONNECT_SERVER, true);
        }
        else
        {
            move_to_title();
        }
    }

    public void move_to_title()
    {
        CUIManager.get_uimanager().set_visible_loading_icon(false);
        // Resetting to the gateway step means the next connect repeats the whole sequence from the
        // start.
        user_state = USER_CERTIFY_STATE.TRY_TO_CONNECT_GATEWAY;               // 타이틀로 돌아옴.
        // Game resources are cleared only when the battle room UI is active.
        if (CUIManager.get_uimanager().get_object(UISTATE.BATTLE_PLAY_ROOM).activeSelf)
        {
            CSingletonMonobehaviour<CGameBoardManager>.Instance.clear_game_resources();        // 게임 중일 수도 있으니 정리.
        }
        CSingleton<CUserManager>.Instance.remove_owner();          // 우선 자기 자신 유저 데이터 지움

        CSingleton<CUserInputStateManager>.Instance.clear();
        CUIManager.get_uimanager().set_visible_all(false);
        CUIManager.get_uimanager().set_visible(UISTATE.LOGIN, true);
        CLoginUI login_ui = CUIManager.get_uimanager().get_object(UISTATE.LOGIN).GetComponent<CLoginUI>();
        login_ui.enter_ui();
        // Stops the reachability poll, the only coroutine this manager starts.
        StopAllCoroutines();
        login_ui.loading_completed();
    }

    public bool initialize()   // 네트워크가 기능중인지 파악한다.
    {
        current_reachability = Application.internetReachability;
        // With no network it returns false before the client net is set up; both reachable kinds
        // continue.
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:          // 연결 상태 미정.
               
                return false;
            case NetworkReachability.ReachableViaCarrierDataNetwork:    // 셀룰러 네트워크상
                
                break;
            case NetworkReachability.ReachableViaLocalAreaNetwork:      // 와이파이 상
               
                break;
        }
        
        // Uses the Photon client net component on this same object.
        clientnet = GetComponent<CPhotonClientNet>();
        clientnet.initialize();
        clientnet.set_status_changed((int code) =>
        {
            network_statuscode = code;
            switch ((StatusCode)code)
            {
                // Each connect step before login answers a new connection by starting encryption;
                // in TRY_TO_LOGIN and later states, Connect does nothing.
                case StatusCode.Connect:
                    switch (user_state)
                    {
                        case USER_CERTIFY_STATE.TRY_TO_CONNECT_GATEWAY:
                            clientnet.establish_encryption();
                            break;
                        case USER_CERTIFY_STATE.NOT_CERTIFIED:
                            clientnet.establish_encryption();
                            break;
                        case USER_CERTIFY_STATE.TRY_TO_CONNECT_GAMESERVER:
                            clientnet.establish_encryption();
                            break;
                    }
                    break;
                case StatusCode.Disconnect:
                    switch (user_state)
                    {
                        case USER_CERTIFY_STATE.TRY_TO_CONNECT_GATEWAY:     // 게이트웨이는 한번만 끊긴다.
                            {
                                Debug.Log("Disconnected! Now run to connect to login server.");
                                user_state = USER_CERTIFY_STATE.NOT_CERTIFIED;
                                // The gateway hands over by disconnecting, and this moves the
                                // client on to the login server.
                                CSingletonMonobehaviour<CNetworkManager>.Instance.connect(CLoginListener.loginserver_ip, CLoginListener.loginserver_port);
                            }
                            break;
                        case USER_CERTIFY_STATE.TRY_TO_LOGIN:       // 로그인 서버 -> 게임서버로 끊기는 시점
                            {
                                if (CLoginListener.certify_key.Length == 0)     // the login server refused: back to the title
                                {
                                    move_to_title();
                                    break;
                                }
                                // The game server ip and port must already be set by
                                // on_success_login when the login server disconnects.
                                user_state = USER_CERTIFY_STATE.TRY_TO_CONNECT_GAMESERVER;
                                CSingletonMonobehaviour<CNetworkManager>.Instance.connect(gameserver_ip, gameserver_port.ToString());
                            }
                            break;
                        default:          // 이외 : 게임서버로 어딘가에서 연결 종료 -> 끊김. 메인 화면.
                            {
                                // A pending room move reconnects through the login server saved by
                                // on_propose_job_received, using the usual login port. Any other
                                // drop goes to on_disconnect.
                                if (connection_state == USER_CONNECTION_STATE.PROPOSE_JOB)
                                {
                                    CUIManager.get_uimanager().set_visible(UISTATE.LOGIN, true);
                                    CUIManager.get_uimanager().get_object(UISTATE.LOGIN).GetComponent<CLoginUI>().enter_ui();
                                    user_state = USER_CERTIFY_STATE.NOT_CERTIFIED;
                                    CSingletonMonobehaviour<CNetworkManager>.Instance.connect(saved_loginserver_ip, CLoginListener.loginserver_port);
                                }
                                else
                                {
                                    on_disconnect();    // 거의 인게임 중에 끊기는 상황들이다.
                                }
                            }
                            break;
                    }
                    break;
                case StatusCode.EncryptionEstablished:
                    switch (user_state)
                    {
                        case USER_CERTIFY_STATE.TRY_TO_CONNECT_GATEWAY:
                            {
                                // The gateway request pushes plchid and then account_id, so the
                                // owner user must exist before the first connect.
                                CPacket req = CPacket.create(PROTOCOL.GATEWAY_LOGINSERVER_INFO_REQ);
                                string plchid = CSingleton<CUserManager>.Instance.Owner.plchid;
                                string account_id = CSingleton<CUserManager>.Instance.Owner.account_id;
                                req.push(plchid);
                                req.push(account_id);
                                req.send();
                            }                            
                            break;
                        case USER_CERTIFY_STATE.NOT_CERTIFIED:
                            // Login server encryption clears pending blocked protocols, moves to
                            // TRY_TO_LOGIN and restarts reachability polling as the only coroutine
                            // before starting the login.
                            CSingleton<CUIBlockingManager>.Instance.clear();
                            user_state = USER_CERTIFY_STATE.TRY_TO_LOGIN;
                            StopAllCoroutines();
                            StartCoroutine(update_network_status());
                            CUIManager.get_uimanager().get_object(UISTATE.LOGIN).GetComponent<CLoginUI>().login_to_our_loginserver();
                            break;
                        case USER_CERTIFY_STATE.TRY_TO_CONNECT_GAMESERVER:
                            Debug.Log("Succeeded gameserver encryption!");
                            connection_state = USER_CONNECTION_STATE.COMMON;     // a room move, if any, is done
                            // From now on an unexpected drop shows the popup instead of returning
                            // to the title.
                            set_visible_disconnect_popup(true);                            
                            CUIManager.get_uimanager().get_object(UISTATE.MAIN_MENU).GetComponent<CMainMenuUI>().enter_first();
                            break;
                    }                    
                    break;
                case StatusCode.EncryptionFailedToEstablish:
                    Debug.LogError("EncryptionFailedToEstablish.");
                    break;
                default:
                    Debug.Log((StatusCode)code);
                    break;
            }
        });
        
        clientnet.set_operation_response((OperationResponse response) =>
        {
            // Responses and events both go to the current listener, so change_listener must be
            // called before any traffic arrives.
            network_listener.on_receive(response.OperationCode, response.Parameters);            
        });

        clientnet.set_event_notify((byte protocol, Dictionary<byte, object> data) =>
        {
            network_listener.on_receive(protocol, data);
        });

        return true;
    }    

    //---------------------------------------------------------------------------
    // 네트워크 처리
    // 로그인서버(게이트웨이) -> 게임서버 접속 시.
    public void connect(string ip, string port)
    {
        clientnet.connect(ip, port);
    }

    public void disconnect()
    {
        clientnet.disconnect();
    }

    //---------------------------------------------------------------------------
    // REQUEST : 연결 후 요청.
    public void login_req(string id, string pw)
    {
        clientnet.send(PROTOCOL.LOGIN_REQ, id); // 로그인 서버로 ID 요청.
    }

    public void myinfo_req()
    {
    }

    public void send(PROTOCOL id, Dictionary<byte, object> param)   // 양쪽 다 보낼 수 있도록.
    {
        // 중복 전송 방지 매니저.
        if (CSingleton<CUIBlockingManager>.Instance.is_already_sent(id))
        {
            return;     // 지금은 무시.
        }

        if (clientnet.send(id, param))
        {
            CSingleton<CUIBlockingManager>.Instance.lock_protocol_waiting(id);
        }
        else
        {
            Debug.Log("[FATAL] Failed to send. " + id);
        }
    }

    public void on_success_login(string ip_address, int port)
    {
        // During a room move the game server ip comes from the propose-job message and ip_address
        // is ignored; the port always comes from the argument.
        if (connection_state == USER_CONNECTION_STATE.PROPOSE_JOB)
        {
            gameserver_ip = saved_gameserver_ip;     // 필요한 경우는 완전히 이 경우뿐이다. Client가 자체적으로 판단할 때에는 불필요하다.
            gameserver_port = port;
        }
        else    // 로그인 서버인 경우.
        {
            gameserver_ip = ip_address;
            gameserver_port = port;
        }
    }

    /// <summary>
    /// Records the room move so that the next game server disconnect reconnects through the saved
    /// login server instead of calling on_disconnect.
    /// </summary>
    public void on_propose_job_received(string target_loginserver_ip, string target_gameserver_ip)
    {
        connection_state = USER_CONNECTION_STATE.PROPOSE_JOB;      // Job (게임서버 -> 게임서버로 방 이동)
        saved_loginserver_ip = target_loginserver_ip;
        saved_gameserver_ip = target_gameserver_ip;
    }

    public void update_server_maintenance(byte flag)
    {
        // Set by CMsgListener when a maintenance info message arrives.
        server_maintenance_flag = flag;
    }
}
