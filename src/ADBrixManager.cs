/*
 * Singleton of analytics hooks keyed by a loading-step enum; only the enum overload of retention
 * has a body, and it writes the step to the Unity log.
 */
using UnityEngine;

public class ADBrixManager : CSingleton<ADBrixManager>
{
	public enum PARAMETER_NAME
	{
		GameLoading,
		VersionCheck,
		ResourceDownload,
		TermAgree,
		GPlusLoginStart,
		GPlusLoginSuccess,
		Mainmenu,
		GamePlay,
	}
	
	public void first_time_experience(PARAMETER_NAME parameter)
	{
	}
	
	public void retention(PARAMETER_NAME parameter)
	{
		Debug.Log("retention(enum param) : " + parameter);
	}
	
	public void retention(string param)
	{
	}
	
	public void buy(string param_name)
	{
	}
}
