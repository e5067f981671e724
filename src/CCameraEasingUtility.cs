/*
 * Holds the easing curve and half-second duration shared by the camera tweens; both keep default
 * values until initialize runs.
 */
using UnityEngine;

public class CCameraEasingUtility : CSingletonMonobehaviour<CCameraEasingUtility>
{
	public CCameraEasingUtility()
	{
		
	}

	public iTween.EaseType easing_type { get; private set; }
	public float duration { get; private set; }

	public void initialize()
	{
		easing_type = iTween.EaseType.easeOutExpo;
		duration = 0.5f;
	}
}
