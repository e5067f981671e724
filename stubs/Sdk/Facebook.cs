// Stand-in for the Facebook Android plug-in (a sign-in service): signing in succeeds at once.
using System;

public static class FacebookAndroid
{
    static bool session_valid;

    public static void init(string appId) { }

    public static bool isSessionValid() { return session_valid; }

    public static void loginWithRequestedPermissions(string[] permissions)
    {
        session_valid = true;
        if (FacebookManager.loginSucceededEvent != null) FacebookManager.loginSucceededEvent();
    }

    public static void logout()
    {
        session_valid = false;
        if (FacebookManager.loggedOutEvent != null) FacebookManager.loggedOutEvent();
    }
}

public static class FacebookManager
{
    public static Action loggedOutEvent;
    public static Action loginSucceededEvent;
}
