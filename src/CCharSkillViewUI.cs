/*
 * Shows the skill name, description and cooldown of a character item. It looks up the character in
 * the game references by the item's id and reads that character's skill.
 */
using UnityEngine;

public class CCharSkillViewUI : MonoBehaviour 
{
    private UILabel         skill_name_ui;
    private UILabel         detail_ui;
    private UILabel         cooltime_ui;

	// Use this for initialization
    private void Awake()
    {
        skill_name_ui = CGameUtility.find_in(gameObject, "text_detail").GetComponent<UILabel>();
        detail_ui = CGameUtility.find_in(gameObject, "text_detail_skill").GetComponent<UILabel>();
        cooltime_ui = CGameUtility.find_in(gameObject, "skill_time").GetComponent<UILabel>();
    }

    public void refresh(MarbleGameServer.ReferenceData.RefItem refitem)
    {
        // The item id is used as the character key, so the lookup only finds an entry for items
        // whose id is a character id.
        MarbleGameServer.ReferenceData.RefSkill refskill = CSingletonMonobehaviour<CGameReferences>.Instance.characters[refitem.id].skill;
        skill_name_ui.text = refskill.skill_name;
        detail_ui.text = refskill.desc;
        cooltime_ui.text = refskill.cooltime.ToString();
    }
}
