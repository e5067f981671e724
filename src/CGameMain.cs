/*
 * Runs the startup of the main scene and holds the sign-in state. Awake stores this instance for
 * the static getter and clears the access token. Start, a coroutine, loads reference data and
 * shows the login screen. It then fetches the version list and loads every listed bundle, one at a
 * time, from the cache or the server, registering each with the resource loader. It finishes by
 * initializing the character view manager and signalling loading complete. The profile and
 * one-time-code callbacks feed the token and owner into the user manager and move auth_state; only
 * a change to CONNECT_GATEWAY starts the login screen's gateway connection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// The start of scene "main": reference data, the login screen, the resource check, then the sign-in states.
public class CGameMain : MonoBehaviour
{
    /// <summary>
    /// Static, so any class can read it; it is written only through update_access_token and reset
    /// to empty in Awake.
    /// </summary>
    public static string access_token { get; private set; }

    static CGameMain gamemain;

    STATE_CATEGORY auth_state;

    public static CGameMain get_gamemain()
    {
        return gamemain;
    }

    public static void update_access_token(string token)
    {
        access_token = token;
    }

    void Awake()
    {
        gamemain = this;
        access_token = string.Empty;
    }

    IEnumerator Start()
    {
        CSingletonMonobehaviour<CGameReferences>.Instance.load();
        CSingletonMonobehaviour<CAndroidGameExitManager>.Instance.initialize();

        CUIManager.get_uimanager().set_visible(UISTATE.LOGIN, true);
        CLoginUI login_ui = CUIManager.get_uimanager().get_object(UISTATE.LOGIN).GetComponent<CLoginUI>();
        CGameLoadingUI loading_ui = login_ui.GetComponent<CGameLoadingUI>();
        login_ui.enter_ui();
        login_ui.before_loading();
        loading_ui.initialize_text();

        // Resources: the patch server's version list, then each bundle from the cache or the server.
        CDownloadManager downloader = GetComponent<CDownloadManager>();
        yield return StartCoroutine(downloader.load_version());
        login_ui.loading_started();
        loading_ui.show();
        // One loading step per file named in the version list, set before any bundle is fetched.
        CUIManager.get_uimanager().loading_step_count = downloader.file_versions.Count;
        // Enumerates a snapshot of the keys, so a change to file_versions during the awaited
        // downloads does not invalidate the loop.
        foreach (string filename in new List<string>(downloader.file_versions.Keys))
        {
            // Each bundle is awaited before the next starts; the callback registers the received
            // bundle under its file name.
            yield return StartCoroutine(downloader.DownloadAndCache(filename, (AssetBundle bundle) =>
            {
                CResourceLoader.get_loader().add_bundle(filename, bundle);
            }));
        }
        CSingletonMonobehaviour<CCharacterViewManager>.Instance.initialize();
        login_ui.loading_completed();
    }

    public void change_auth_state(STATE_CATEGORY state)
    {
        auth_state = state;
        // Only CONNECT_GATEWAY has a side effect; every other state is just recorded.
        if (auth_state == STATE_CATEGORY.CONNECT_GATEWAY)
        {
            CUIManager.get_uimanager().get_object(UISTATE.LOGIN).GetComponent<CLoginUI>().connect_to_gateway();
        }
    }

    public void on_login_failed()
    {
        CUIManager.get_uimanager().get_object(UISTATE.LOGIN).GetComponent<CLoginUI>().on_login_failed();
        // Back to READY, so on_received_onetime_code does nothing until something sets
        // SIGNIN_REQUIRED again.
        change_auth_state(STATE_CATEGORY.READY);
    }

    // The platform's profile: {"uid": ..., "token": ..., "channelId": ...}.
    public void on_succeeded_load_profile(string json)
    {
        // The token and uid are read as strings, while channelId goes through ToString and so may
        // arrive as a number; a uid of "123" gives the nickname "123_nick".
        Hashtable profile = (Hashtable)MiniJSON.jsonDecode(json);
        update_access_token((string)profile["token"]);
        CSingleton<CUserManager>.Instance.create_owner((string)profile["uid"], profile["channelId"].ToString(), (string)profile["uid"] + "_nick");
    }

    // The platform's sign-in is complete: on to the gateway.
    public void on_received_onetime_code(string code)
    {
        // A code that arrives in any other state is ignored, so a repeated call after the gateway
        // step has begun changes nothing.
        if (auth_state == STATE_CATEGORY.SIGNIN_REQUIRED)
        {
            change_auth_state(STATE_CATEGORY.CONNECT_GATEWAY);
        }
    }

    public void apply_test_id(string id, string nickname, string a, string b)
    {
        // Skips the platform profile: the owner gets channel "0" and the state jumps straight to
        // the gateway.
        CSingleton<CUserManager>.Instance.create_owner(id, "0", nickname);
        change_auth_state(STATE_CATEGORY.CONNECT_GATEWAY);
    }
}
