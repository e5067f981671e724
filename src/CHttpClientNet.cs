/*
 * Implements the client network interface over HTTP requests run as Unity coroutines. connect
 * builds a base address from the ip and requests a hello page under it. The reply text, parsed as
 * an integer, goes to the callback stored by set_status_changed, so that callback must be set
 * before connect. A login request posts form fields to a page under the same base address, so
 * connect must run first to set server_address.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;

// 사용자 -> 서버로 요청
//              request는 POST를 이용한다.
// 서버 -> 사용자로 응답

public class CHttpClientNet : MonoBehaviour, IClientNet
{
    string server_address;
    DefaultCallback fn_status_changed;

    void IClientNet.initialize()
    {

    }

    void IClientNet.connect(string ip, string port)
    {
        StartCoroutine(connect_to_server(ip));
    }

    void IClientNet.disconnect()
    {

    }

    bool IClientNet.send(PROTOCOL protocol_id, string data)
    {
        switch (protocol_id)
        {
            case PROTOCOL.LOGIN_REQ:
                StartCoroutine(send_login(data, data));               
                break;
        }
        return true;
    }

    bool IClientNet.send(PROTOCOL protocol_id, Dictionary<byte, object> parameters)
    {
        return true;
    }

    void IClientNet.set_status_changed(DefaultCallback fn)
    {
        fn_status_changed = fn;
    }

    void IClientNet.set_operation_response(ResponseCallback fn)
    {        
    }

    void IClientNet.set_event_notify(EventCallback fn)
    {
    }

    void IClientNet.establish_encryption()
    {
      
    }

    IEnumerator connect_to_server(string ip)
    {
        server_address = string.Format("https://{0}/DiceProjectTest/", ip);
        WWW www = new WWW(server_address + "hello.php");
        yield return www;       // Wait for request to complete

        int code;
        // A transport error and a reply that is not an integer both report ExceptionOnConnect, so
        // the callback gets a code in either case; for example, a reply of "abc" yields
        // ExceptionOnConnect.
        if (!string.IsNullOrEmpty(www.error) || !int.TryParse(www.text, out code))
            code = (int)StatusCode.ExceptionOnConnect;
        fn_status_changed(code);
    }

    IEnumerator send_login(string id, string pw)
    {
        WWWForm form = new WWWForm();
        form.AddField("id", id);
        form.AddField("pw", pw);        
        WWW www = new WWW(server_address + "login_req.php", form);
        yield return www;
    }    
}
