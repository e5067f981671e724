/*
 * Drives one daily attendance slot. refresh fills the title, text and reward icon from a benefit
 * record. The slot then shows as unchecked (icon visible), already checked (stamp visible) or
 * freshly checked through a timed stamp animation.
 */
using UnityEngine;
using System.Collections;

using MarbleGameServer.ReferenceData;

public class CAttendanceSlotUI : MonoBehaviour {
	private UILabel title;
	private UILabel text;
	private UISprite item;
	private UISprite stamp;

	void Awake()
	{
		title = CGameUtility.find_in(gameObject, "Label_daily").GetComponent<UILabel>();
		text = CGameUtility.find_in(gameObject, "Label_text").GetComponent<UILabel>();
		item = CGameUtility.find_in(gameObject, "img_item").GetComponent<UISprite>();
		stamp = CGameUtility.find_in(gameObject, "img_stamp").GetComponent<UISprite>();
	}

	public void attendance_now()
	{
		StartCoroutine(run_attendance_effect());
	}

	IEnumerator run_attendance_effect()
	{
		// Starts from the unchecked look, waits 0.5 s and plays the stamp clip; the reward icon is
		// hidden only after the clip's length has elapsed.
		not_yet();
		yield return new WaitForSeconds(0.5f);
		NGUITools.SetActive(stamp.gameObject, true);
		stamp.animation.Play("popup_daily_002");
		float len = stamp.animation["popup_daily_002"].length;
		yield return new WaitForSeconds(len);
		NGUITools.SetActive(item.gameObject, false);
	}

	public void already_checked()
	{
		NGUITools.SetActive(item.gameObject, false);
		NGUITools.SetActive(stamp.gameObject, true);
		stamp.animation.Play("popup_daily_001");
	}

	public void not_yet()
	{
		NGUITools.SetActive(stamp.gameObject, false);
		NGUITools.SetActive(item.gameObject, true);
	}

	public void refresh(RefAttendanceBenefit refattendance)
	{
		title.text = refattendance.title;
		text.text = refattendance.text;
		item.spriteName = refattendance.icon;
		// Resizes the sprite to its atlas size after the icon name changes.
		item.MakePixelPerfect();
	}
}
