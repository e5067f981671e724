/*
 * Wraps the Android Facebook plugin: it initialises the plugin, registers login and logout event
 * handlers, and logs in with a fixed permission list.
 */
using UnityEngine;

public class CFacebookManager : CSingleton<CFacebookManager> {

	public void init(string app_id)
	{
		FacebookAndroid.init (app_id);

		// Calling init again adds these handlers a second time.
		FacebookManager.loggedOutEvent += on_loggedout;
		FacebookManager.loginSucceededEvent += on_login_succeeded;
	}

	public bool is_session_valid()
	{
		return FacebookAndroid.isSessionValid ();
	}

	public void login()
	{
		string[] permissions = {"publish_actions", "user_games_activity", "offline_access", "publish_stream", "photo_upload"};
		login_with_requested_permissions(permissions);
	}

	void login_with_requested_permissions(string[] permissions)
	{
		FacebookAndroid.loginWithRequestedPermissions( permissions );
	}

	public void logout()
	{
		FacebookAndroid.logout();
	}

	void on_loggedout()
	{
	}

	void on_login_succeeded()
	{
	}


}
