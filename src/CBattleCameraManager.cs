using UnityEngine;

/// <summary>
/// Battle camera singleton reached through CSingletonMonobehaviour.
/// </summary>
public class CBattleCameraManager : CSingletonMonobehaviour<CBattleCameraManager>
{
	public CBattleCameraManager()
	{

	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
