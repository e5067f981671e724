/*
 * Handles the login-related server replies: gateway info, login result and account creation.
 * initialize must run before packets arrive, because it registers the three handlers and caches
 * the login UI. Results go into static fields that other code reads: the login server address and
 * port from the gateway, and the certify key from a successful login.
 */
using System.Collections.Generic;
using UnityEngine;

public class CLoginListener : CMsgListener
{
    public static string loginserver_ip;
    public static string loginserver_port;

    CLoginUI login_ui;


    public static string certify_key;

    public CLoginListener()
    {
    }

    public void initialize()
    {
        certify_key = string.Empty;

        register_function(PROTOCOL.GATEWAY_LOGINSERVER_INFO_ACK, on_gateway_loginserver_info_ack);
        register_function(PROTOCOL.LOGIN_ACK, login_ack);
        register_function(PROTOCOL.CREATE_ACCOUNT_ACK, create_account_ack);

        login_ui = CUIManager.get_uimanager().get_object(UISTATE.LOGIN).GetComponent<CLoginUI>();
    }

    private void on_gateway_loginserver_info_ack(Dictionary<byte, object> data)
    {
        CPacketParser pp = CPacketParser.create(data);
        // Values are popped in the order the packet carries them: address, port, client version.
        // This local address shadows the static field of the same name.
        string loginserver_ip = (string) pp.pop();
        short loginserver_port = (short) pp.pop();
        int client_version = (int)pp.pop();
        pp.destroy();

        // A server version newer than the local one stops here with the update popup. Nothing is
        // stored and the connection is not closed.
        if (client_version > CClientVersionUI.db_client_version)
        {
            CHelper.show_clientupdate_popup();
            return;
        }
        // if propse job, set saved loginserver info
        if (CSingletonMonobehaviour<CNetworkManager>.Instance.connection_state == USER_CONNECTION_STATE.PROPOSE_JOB)
        {
            // In the PROPOSE_JOB state the saved address is kept, but the port still comes from
            // this packet.
            CLoginListener.loginserver_ip = CSingletonMonobehaviour<CNetworkManager>.Instance.saved_loginserver_ip;
            CLoginListener.loginserver_port = loginserver_port.ToString();
        }
        else
        {
            CLoginListener.loginserver_ip = loginserver_ip;
            CLoginListener.loginserver_port = loginserver_port.ToString();
        }
        // Gateway서버에서 LoginServer의 정보를 받았으므로 Disconnect()한다.
        CSingletonMonobehaviour<CNetworkManager>.Instance.disconnect();
    }

    public static void login_ack(Dictionary<byte, object> data)
    {
        CPacketParser pp = CPacketParser.create(data);
        ERROR_CODE errorcode = (ERROR_CODE)(int)pp.pop();
        Debug.Log(errorcode);
        if (errorcode == ERROR_CODE.NONE)
        {
            // On success the packet continues with the certify key, then the game server address
            // and port. These go to the network manager before this connection is closed.
            certify_key = (string)pp.pop();

            string server_ip = (string)pp.pop();
            int server_port = (int)pp.pop();
            
            CSingletonMonobehaviour<CNetworkManager>.Instance.on_success_login( server_ip, server_port);
            pp.destroy();
            CSingletonMonobehaviour<CNetworkManager>.Instance.disconnect();
            CUIManager.get_uimanager().get_object(UISTATE.LOGIN).GetComponent<CLoginUI>().clear_test_gui();
        }
        else
        {
            certify_key = string.Empty;
            pp.destroy();
            //-로그인 창에서 띄우는 메시지..
            CUIManager.get_uimanager().get_object(UISTATE.LOGIN).GetComponent<CLoginUI>().on_failed_from_server(errorcode);
        }
    }

    void create_account_ack(Dictionary<byte, object> data)
    {
        CPacketParser pp = CPacketParser.create(data);
        ERROR_CODE errorcode = (ERROR_CODE)(int)pp.pop();
        pp.destroy();

        if (errorcode != ERROR_CODE.NONE)
        {
            login_ui.on_failed_from_server(errorcode);
        }
    }
}
