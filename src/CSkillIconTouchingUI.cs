/*
 * Makes a skill icon touchable: a touch sends on_skill_touched with the skill_over cover object to
 * the parent transform, and hide_cover and show_cover toggle that cover.
 */
using MarbleGameServer.ReferenceData;
using UnityEngine;

public class CSkillIconTouchingUI : MonoBehaviour
{
	GameObject over_icon;

	void Awake()
	{
		this.over_icon = CGameUtility.find_in(this.gameObject, "skill_over");
		CGameUtility.add_button_event(this.gameObject, this.gameObject, "on_touch");
	}

	void on_touch()
	{
		transform.parent.SendMessage("on_skill_touched", over_icon);
	}

	public void hide_cover()
	{
		NGUITools.SetActive(over_icon, false);
	}

	public void show_cover()
	{
		NGUITools.SetActive(over_icon, true);
	}
}
