/*
 * Passes the fixed string "signout_gplus" to CAndroidManager.Call when signout runs; keeps no
 * state.
 */
using UnityEngine;

public class CGooglePlusManager : CSingleton<CGooglePlusManager>
{
    public void signout()
    {
        CAndroidManager.Call("signout_gplus");
    }
}
