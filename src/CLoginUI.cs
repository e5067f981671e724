/*
 * Runs the login screen and the sign-in flow around it. Awake builds its own CLoginListener and
 * wires the sign-in button. The screen then moves through before_loading, loading_started and
 * loading_completed, after which the policy check decides whether sign-in is offered. A sign-in
 * press goes to the platform SDK on Android and to a test id path elsewhere, and both paths set
 * the auth state to SIGNIN_REQUIRED. connect_to_gateway, enter_ui and login_to_our_loginserver
 * drive the server side, and server errors come back through on_failed_from_server.
 */
using UnityEngine;
using System.Collections;

public class CLoginUI : MonoBehaviour
{
    public CLoginListener Listener
    {
        get { return listener; }
    }

    CLoginListener listener;

    // button & input box
    GameObject signin_button;
    UIInput inputbox_id;

    CLoadingStatusTextUI status_text_ui;
    UILabel copyright_text;
    UILabel allrights_reserved_text;
    GameObject running_icon;
    
    string taiwan_test_id;
    string taiwan_display_name;

    delegate void GuiFunc();
    GuiFunc on_gui_func;

    void Awake()
    {
        // The listener's initialize looks up the LOGIN UI object through the UI manager, so that
        // object must already be registered there.
        listener = new CLoginListener();
        listener.initialize();

        signin_button = CGameUtility.find_in(gameObject, "Button_login");
        UIButtonMessage msg = signin_button.AddComponent<UIButtonMessage>();
        msg.target = gameObject;
        msg.functionName = "on_signin_button_pressed";

        inputbox_id = CGameUtility.find_in(gameObject, "Input_id").GetComponent<UIInput>();

        this.gameObject.AddComponent<CClientVersionUI>();
        status_text_ui = this.gameObject.AddComponent<CLoadingStatusTextUI>();

        copyright_text = CGameUtility.find_in(gameObject, "Label01").GetComponent<UILabel>();
        allrights_reserved_text = CGameUtility.find_in(gameObject, "Label02").GetComponent<UILabel>();

        running_icon = CGameUtility.find_in(gameObject, "loading_img");
    }

    void Start()
    {
        copyright_text.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["MAIN_UI_COPYRIGHT_TEXT_F"].text_format;
        allrights_reserved_text.text = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["MAIN_UI_COPYRIGHT_TEXT_B"].text_format;
    }

    void prepare_login_to_platform()
    {
        CSingleton<CUserInputStateManager>.Instance.on_request();
        CGameMain.get_gamemain().change_auth_state(STATE_CATEGORY.SIGNIN_REQUIRED);
    }

    /// <summary>
    /// Undoes the start of a sign-in by resetting the input state and hiding the loading icon.
    /// </summary>
    public void on_login_failed()
    {
        CSingleton<CUserInputStateManager>.Instance.clear();
        CUIManager.get_uimanager().set_visible_loading_icon(false);
    }

    void on_signin_button_pressed()
    {
        // FSM is NOT in idle state. Do nothing.
        if (CSingleton<CUserInputStateManager>.Instance.is_idle() == false)
        {
            Debug.Log("input state is not an idle!");
            return;
        }
        
        // The loading icon is shown before branching. On the test path, an empty id hides it
        // again.
        CUIManager.get_uimanager().set_visible_loading_icon(true);

        if (Application.platform == RuntimePlatform.Android)
        {
            prepare_login_to_platform();
            CSingletonMonobehaviour<CMirotraOneSdkHelper>.Instance.login();
        }
        else
        {
            on_signin_to_gplus(inputbox_id.text);
        }
    }

    IEnumerator test_login_failed()
    {
        yield return new WaitForSeconds(2.0f);

        CGameMain.get_gamemain().on_login_failed();
    }

    void on_signin_to_gplus(string test_id)
    {
        // FSM is NOT in idle state. Do nothing.
        if (CSingleton<CUserInputStateManager>.Instance.is_idle() == false)
            return;
        // An empty id aborts with the loading icon hidden. Otherwise a test id such as "GM_Dev"
        // becomes the uid, with display name "GM_Dev_nick".
        if (test_id.Length <= 0)
        {
            CUIManager.get_uimanager().set_visible_loading_icon(false);
            return;
        }

        taiwan_test_id = test_id;
        taiwan_display_name = test_id + "_nick";

        prepare_login_to_platform();
        CUIManager.get_uimanager().set_visible_loading_icon(true);

        show_text_msg(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_LOADING_BAND_LOGIN"].text_format);

        // When is_taiwan is true, the login finishes locally: a fixed access token is stored and
        // the test id is applied with empty extra fields, with no platform call.
        if (CGameUtility.is_taiwan() == true)
        {
            CGameMain.update_access_token("GOOGLE ACCESS TOKEN");
            CGameMain.get_gamemain().apply_test_id(taiwan_test_id, taiwan_display_name, string.Empty, string.Empty);
            return;
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            CSingleton<ADBrixManager>.Instance.first_time_experience(ADBrixManager.PARAMETER_NAME.GPlusLoginStart);
            CAndroidManager.Call("login_to_band");
        }
        else
        {
            // Off Android, after one second, a profile JSON with uid, token and channelId 0 goes
            // to on_succeeded_load_profile, followed by an empty one-time code.
            StartCoroutine(CHelper.waiting_and(1.0f, () =>
            {
                Hashtable userdata = new Hashtable();
                userdata.Add("uid", taiwan_test_id);
                userdata.Add("token", "GOOGLE ACCESS TOKEN");
                userdata.Add("channelId", 0);
                string userdata_json = MiniJSON.jsonEncode(userdata);
                CGameMain.get_gamemain().on_succeeded_load_profile(userdata_json);
                CGameMain.get_gamemain().on_received_onetime_code( string.Empty);
            }));
        }
    }

    public void login_to_our_loginserver()
    {
        string account_id = CSingleton<CUserManager>.Instance.Owner.account_id;
        // The push order sets the packet layout (plchid, account id, plappid, then the access
        // token) and must match what the login server reads.
        CPacket msg = CPacket.create(PROTOCOL.LOGIN_REQ);
        msg.push(CSingleton<CUserManager>.Instance.Owner.plchid);  // select plchid
        msg.push(account_id);
        msg.push(CSingleton<CUserManager>.Instance.Owner.plappid);  // select plappid
        msg.push(CGameMain.access_token);   // google access token or line access token
        msg.send();
    }

    public void on_failed_from_server(ERROR_CODE errorcode)
    {
        // The loading icon is hidden for every error, including the ones that need nothing more
        // below.
        CUIManager.get_uimanager().set_visible_loading_icon(false);
        Debug.Log(errorcode);
        switch (errorcode)
        {
            case ERROR_CODE.ERROR_ALREADY_LOGGED_ON:
                CUIManager.get_uimanager().set_visible(UISTATE.POPUP_SYSTEM_TYPE_01, false);
                CSingleton<CUIBlockingManager>.Instance.clear();    //-중복로그인처럼 리스너로 받은 메시지는 꼭 클리어해주자
                // The OK listener is set before the box is shown. Pressing OK signs out of the
                // Google Plus manager, suppresses the disconnect popup and drops the connection.
                CUIManager.get_uimanager().get_object(UISTATE.MESSAGEBOX_ONEBUTTON).GetComponent<CMessageBoxOneButton>().set_ok_listener(() =>
                {
                    CSingleton<CGooglePlusManager>.Instance.signout();
                    CSingletonMonobehaviour<CNetworkManager>.Instance.set_visible_disconnect_popup(false);
                    CSingletonMonobehaviour<CNetworkManager>.Instance.disconnect();
                });
                    
                CMessageBoxOneButton.show_msgbox(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_LOGIN_ALREADY_LOGGED"].text_format);
                break;
            case ERROR_CODE.ERROR_BAND_INVALID_CLIENT:
                break;
            case ERROR_CODE.ERROR_BAND_INVALID_TOKEN:
                // The input state is cleared before retrying, because on_signin_button_pressed
                // does nothing unless that state is idle. The retry restarts the whole sign-in
                // from the button handler.
                CSingleton<CUserInputStateManager>.Instance.clear();
                CGameMain.get_gamemain().change_auth_state(STATE_CATEGORY.SIGNIN_REQUIRED);
                on_signin_button_pressed();
                break;
            case ERROR_CODE.ERROR_BAND_INSUFFICIENT_SCOPE:
                break;
        }
    }

    public void connect_to_gateway()
    {
        // If the network manager fails to initialize, the screen is left unchanged and no
        // connection is attempted.
        if (!CSingletonMonobehaviour<CNetworkManager>.Instance.initialize())
            return;

        NGUITools.SetActive(inputbox_id.gameObject, false);
        NGUITools.SetActive(signin_button, false);

        NGUITools.SetActive(running_icon, false);

        status_text_ui.set_visible(true);
        status_text_ui.set_text(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["UI_LOADING_LOADING_ENTER"].text_format);        

        // Connects to the build server address on port 7001 while the status label shows the
        // entering text.
        CSingletonMonobehaviour<CNetworkManager>.Instance.connect(
            CSingletonMonobehaviour<CNetworkManager>.Instance.get_build_server_address(),
            "7001");
    }

    public void show_text_msg(string text)
    {
        NGUITools.SetActive(inputbox_id.gameObject, false);
        NGUITools.SetActive(signin_button, false);

        NGUITools.SetActive(running_icon, false);

        status_text_ui.set_visible(true);
        status_text_ui.set_text(text);
    }

    public void enter_ui()
    {
        // Hands this screen's listener, with its login handlers, to the network manager.
        CSingletonMonobehaviour<CNetworkManager>.Instance.change_listener(listener);

        // Finishes the connection step: the status text is hidden, auth goes to READY, and only
        // the running icon stays visible.
        status_text_ui.set_visible(false);

        CGameMain.get_gamemain().change_auth_state(STATE_CATEGORY.READY);

        // Saved options are loaded before the sound volume is applied from them.
        CSingleton<CGameOptionSaver>.Instance.load();
        CSingleton<CGameOptionSaver>.Instance.refresh_sound_volume();

        NGUITools.SetActive(inputbox_id.gameObject, false);
        NGUITools.SetActive(signin_button, false);
        NGUITools.SetActive(running_icon, true);

    }

    /// <summary>
    /// Hides every sign-in control and the status label, but keeps the label's background, ahead of
    /// loading_started.
    /// </summary>
    public void before_loading()
    {
        NGUITools.SetActive(inputbox_id.gameObject, false);
        NGUITools.SetActive(signin_button, false);
        NGUITools.SetActive(running_icon, false);

        status_text_ui.set_visible_text(false);
    }

    public void loading_started()
    {
        NGUITools.SetActive(running_icon, true);
        status_text_ui.set_visible_text(true);
    }

    public void loading_completed()
    {
        CSoundUtility.stop("MAIN_01");
        CSoundUtility.stop("MAP2_01");
        CSoundUtility.stop("MAP4_01");
        
        // 약관 동의사항 확인
        if (CSingletonMonobehaviour<CGamePolicyManager>.Instance.is_policy_confirmed())
            sign_in();
        else
            CSingletonMonobehaviour<CGamePolicyManager>.Instance.show_policy();

        // The loading UI is hidden whichever way the policy check went. When the policy is not yet
        // confirmed, the policy screen opens instead of sign_in.
        this.gameObject.GetComponent<CGameLoadingUI>().hide();

        // 개발용 테스트 버튼
        on_gui_func = () =>
        {
            if (GUI.Button(new Rect(Screen.width - 100, Screen.height - 30, 100, 30), "GM_Dev"))
            {
                on_signin_to_gplus("GM_Dev");
            }
            if (GUI.Button(new Rect(0, Screen.height - 30, 100, 30), "GUITest"))
            {
                on_signin_to_gplus("GUITest");
            }
        };

        // The id input box is shown only off Android, where on_signin_button_pressed reads it as
        // the test id. Android signs in through the SDK instead.
        if (Application.platform == RuntimePlatform.Android)
        {
            NGUITools.SetActive(inputbox_id.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(inputbox_id.gameObject, true);
        }
        NGUITools.SetActive(signin_button, true);
    }

    public void sign_in()
    {
        bool band_sign_in_complete = false;
        if (band_sign_in_complete)
        {
            NGUITools.SetActive(signin_button, false);
            NGUITools.SetActive(running_icon, false);
            Debug.Log("already signed in! but repeat login process.");
            NGUITools.SetActive(signin_button, true);
        }
        else
        {
            NGUITools.SetActive(signin_button, true);
            NGUITools.SetActive(running_icon, false);
        }
        NGUITools.SetActive(inputbox_id.gameObject, false);
    }

    /// <summary>
    /// Called from CLoginListener.login_ack after a successful login; it replaces on_gui_func with
    /// an empty action.
    /// </summary>
    public void clear_test_gui()
    {
        on_gui_func = () =>
        {
        };
    }
}
