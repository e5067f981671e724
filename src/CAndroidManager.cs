/*
 * Wraps calls into the current Android activity: the activity is looked up once through
 * UnityPlayer.currentActivity and cached, and both Call overloads forward a Java method name and
 * its arguments to it, doing nothing off Android.
 */
using UnityEngine;

/// <summary>
/// 안드로이드 Activity를 관리
/// </summary>
public static class CAndroidManager
{
	/// <summary>
	/// Stays null until the first get_activity call.
	/// </summary>
	private static AndroidJavaObject activity = null;
	private static void initialize()
	{
		
		AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = jclass.GetStatic<AndroidJavaObject>("currentActivity");

	}

	public static AndroidJavaObject get_activity()
	{
		if( activity == null )
			initialize();

		return activity;
	}

	/// <summary>
	/// Call the specified methodName and args.
	/// </summary>
	/// <param name="methodName">Method name.</param>
	/// <param name="args">Arguments.</param>
	public static T Call<T>(string methodName, params object[] args)
	{
		if(Application.platform != RuntimePlatform.Android)
		{
			// Off Android callers get default(T), so they read false, 0 or null instead of a
			// native result.
			return default(T);
		}

		return get_activity().Call<T>(methodName, args);
	}

	public static void Call(string methodName, params object[] args)
	{
		if(Application.platform != RuntimePlatform.Android)
		{
			return;
		}

		get_activity().Call(methodName, args);
	}
}
