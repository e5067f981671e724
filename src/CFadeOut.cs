/*
 * Each time the object is enabled, two iTween value tweens move the child widget's alpha from
 * 'from' to 'to' and back.
 */
using UnityEngine;
using System.Collections;

public class CFadeOut : MonoBehaviour {

	public float	from;
	public float	to = 1.0f;
	public float	duration = 0.5f; // 초바이

	UIWidget		widget;

	Hashtable		arg_fadeout;
	Hashtable		arg_fadein;
	public float alpha
	{ 
		get { return widget.alpha; }
		set	{ widget.alpha = value; }
	}



	void Awake()
	{
		widget = GetComponentInChildren<UIWidget>();

		arg_fadeout = new Hashtable();
		arg_fadein = new Hashtable();
	}

	void OnEnable()
	{
		// 값 세팅
		itween_update(0.0f);
		
		// 페이드 아웃
		arg_fadeout.Clear();
		arg_fadeout.Add ("from", from);
		arg_fadeout.Add ("to", to);
		arg_fadeout.Add ("easetype", iTween.EaseType.linear);
		// iTween finds itween_update by its name.
		arg_fadeout.Add ("onupdate", "itween_update");
		arg_fadeout.Add ("time", duration);
		iTween.ValueTo (this.gameObject, arg_fadeout);

		// 페이드 인
		arg_fadein.Clear();
		arg_fadein.Add ("from", to);
		arg_fadein.Add ("to", from);
		arg_fadein.Add ("easetype", iTween.EaseType.linear);
		arg_fadein.Add ("onupdate", "itween_update");
		// The second tween waits one duration, so with from 0, to 1 and duration 0.5, alpha rises
		// to 1 by 0.5 s and is back at 0 by 1.0 s.
		arg_fadein.Add ("delay", duration);
		arg_fadein.Add ("time", duration);
		iTween.ValueTo (this.gameObject, arg_fadein);
	}

	void itween_update(float val)
	{
		this.alpha = val;
	}
}
