// Stand-in for the Facebook Android plug-in (a sign-in service): nobody signs in here, so the session
// is never valid and no login event comes.
using System;

public static class FacebookAndroid
{
    public static void init(string appId) { }

    public static bool isSessionValid() { return false; }

    public static void loginWithRequestedPermissions(string[] permissions) { }

    public static void logout() { }
}

public static class FacebookManager
{
    public static Action loggedOutEvent;
    public static Action loginSucceededEvent;
}
