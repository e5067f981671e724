/*
 * Fills a jewel's name, main stat line and special skill list. The stat line is the localized text
 * keyed by the main stat's name, followed by the minimum main point, and the skill widget gets the
 * list that get_special_skills builds.
 */
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.Dice;
using MarbleGameServer.ReferenceData;

// A jewel's name, main stat and special skills.
public class CJewelOptionUI : MonoBehaviour
{
    UILabel name_ui;
    UILabel stat_ui;
    CJewelSpecialSkillInfoUI special_skill_ui;

    void Awake()
    {
        name_ui = CGameUtility.find_in(gameObject, "Label_jewel").GetComponent<UILabel>();
        stat_ui = CGameUtility.find_in(gameObject, "option_text_01").GetComponent<UILabel>();
        special_skill_ui = gameObject.AddComponent<CJewelSpecialSkillInfoUI>();
    }

    public void refresh(CJewel jewel)
    {
        RefJewel refjewel = jewel.refjewel;
        name_ui.text = refjewel.name;
        stat_ui.text = string.Format("{0} {1}",
            CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[refjewel.main_stat.ToString()].text_format,
            refjewel.main_point_min);
        special_skill_ui.refresh(get_special_skills(jewel));
    }

    public static List<RefJewelSpecialSkill> get_special_skills(CJewel jewel)
    {
        List<RefJewelSpecialSkill> refskills = new List<RefJewelSpecialSkill>();
        // Zero entries mark unused skill slots and are skipped. For example, idxes {3, 0, 7} give
        // the references for 3 and 7 in that order, and an idx with no reference adds null.
        jewel.ref_special_skill_idxes.ForEach(idx => {
            if (idx != 0)
            {
                refskills.Add(CSingletonMonobehaviour<CGameReferences>.Instance.ref_jewel_special_skills.Find(obj => obj.idx == idx));
            }
        });
        return refskills;
    }
}
