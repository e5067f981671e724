/*
 * Reports device details from the platform: locale, push registration id, OS name and type, and
 * market name, each decided by whether the app runs on Android. It also keeps a PlayerPrefs flag
 * recording that the device id was saved.
 */
using UnityEngine;

public class CDeviceManager : CSingleton<CDeviceManager>
{
	private readonly string DEFAULT_LOCALE = "ko";

	private readonly string ANDROID_OS = "android";
	private readonly string IOS        = "ios";
	private readonly string GOOGLE_PLAY_MARKET = "googleplay";
	private readonly string APPLE_APPSTORE = "appstore";

	private readonly string DEVICE_ID_KEY = "device_id_saved";

	public string get_locale()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			string locale = CAndroidManager.Call<string>("get_device_locale");

			// Any Android locale other than the default is replaced by the default, so this method
			// returns the default locale on every platform.
			if (locale != DEFAULT_LOCALE)
			{
				return DEFAULT_LOCALE;
			}

			return locale; 
		}

		return DEFAULT_LOCALE;
	}

	public string get_registration_id_for_push()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			return CAndroidManager.Call<string>("get_registration_id");
		}

		// Off Android a fixed placeholder string is returned instead of a registration id.
		return "Test id in unity editor.";
	}

	public string get_os_name()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			return ANDROID_OS;
		}
		
		return string.Empty;
	}

    public OS_TYPE get_os_type ()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return OS_TYPE.ANDROID;
        }

        return OS_TYPE.NONE;
    }

	public string get_market_name()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			return GOOGLE_PLAY_MARKET;
		}

		return string.Empty;
	}

	public bool is_device_id_saved()
	{
		// Only whether the key exists matters; the stored value 1 is never read back.
		if (PlayerPrefs.HasKey(DEVICE_ID_KEY))
		{
			return true;
		}

		return false;
	}

	public void device_id_saved()
	{
		// Save writes the flag to disk right away, so it is kept even if the app exits before
		// PlayerPrefs would otherwise be saved.
		PlayerPrefs.SetInt(DEVICE_ID_KEY, 1);
		PlayerPrefs.Save();
	}
}
