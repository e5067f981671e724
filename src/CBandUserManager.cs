/*
 * Passes band-message and mailbox user-info requests for a user key to CAndroidManager.Call.
 */
using UnityEngine;

public class CBandUserManager : CSingletonMonobehaviour<CBandUserManager>
{
    public void send_message(string user_key)
    {
        CAndroidManager.Call("send_band_message", user_key);
    }

    public void get_userinfo(string user_key)
    {
        CAndroidManager.Call("get_userinfo_for_mailbox", user_key);
    }
}
