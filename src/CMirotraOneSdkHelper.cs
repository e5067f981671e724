using UnityEngine;

// The One SDK's sign-in, used on Android: the platform calls CGameMain back when it is done.
public class CMirotraOneSdkHelper : CSingletonMonobehaviour<CMirotraOneSdkHelper>
{
    public void login()
    {
        CAndroidManager.Call("login_to_onesdk");
    }
}
