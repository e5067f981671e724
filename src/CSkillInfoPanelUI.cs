/*
 * Pairs a skill info view and a passive skill group view on this object; refresh passes the skill
 * to the first and the character to the second.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;
using MarbleGameServer.Character;


public class CSkillInfoPanelUI : MonoBehaviour
{
	CCharacterSkillInfoUI info_ui;
	CPassiveSkillGroupUI skillgroup_ui;

	void Awake()
	{
		this.info_ui = this.gameObject.AddComponent<CCharacterSkillInfoUI>();
		this.skillgroup_ui = this.gameObject.AddComponent<CPassiveSkillGroupUI>();
	}

	public void refresh(RefSkill refskill, CCharacter character)
	{
		info_ui.refresh(refskill, true);
		skillgroup_ui.refresh(character);
	}
}
