/*
 * Shows a skill's icon and a level-based background found under the child char_skill; a null skill
 * hides both sprites, and the player overload swaps the background for a team color sprite.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

public class CSkillIconUI : MonoBehaviour
{
	UISprite icon;
	UISprite bg;
	
	void Awake()
	{
		GameObject parent = CGameUtility.find_in(this.gameObject, "char_skill");
		// If char_skill is missing, Awake logs an error and leaves icon and bg unset.
		if (parent == null)
		{
			Debug.LogError("Cannot find parent of skill icon ui. parent name:[char_skill]");
			return;
		}

		this.icon = CGameUtility.find_in(parent, "skill_img").GetComponent<UISprite>();
		this.bg = CGameUtility.find_in(parent, "char_skill_bg").GetComponent<UISprite>();
	}
	
	public void refresh(RefSkill refskill)
	{
		if (refskill == null)
		{
			NGUITools.SetActive(this.bg.gameObject, false);
			NGUITools.SetActive(this.icon.gameObject, false);
			return; 
		}
		
		NGUITools.SetActive(this.icon.gameObject, true);
		this.icon.spriteName = refskill.icon_resource;
		this.icon.MakePixelPerfect();
		
		NGUITools.SetActive(this.bg.gameObject, true);
		
		// The background sprite is chosen by skill level, e.g. level 3 gives ms_back_ch03_c.
		this.bg.spriteName = string.Format("ms_back_ch{0:D2}_c", refskill.level);
		
		this.bg.MakePixelPerfect();
	}
	
	public void refresh(RefSkill refskill, CPlayer player)
	{
		
		this.refresh(refskill);
		// Overrides the level background set by refresh with the team color sprite for the
		// player's index and alliance.
		this.bg.spriteName = RefTeamColorUI.find_teamcolor_ui(UI_TYPE.SKILL_BG, player.PlayerIndex, player.AllianceIndex).resource;
	}

	public void set_visible(bool flag)
	{
		NGUITools.SetActive(bg.gameObject, flag);
		NGUITools.SetActive(icon.gameObject, flag);
	}
}
