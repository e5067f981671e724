/*
 * Shows one label pair per stat and the special skills of the jewels set in a dice.
 */
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.Character;
using MarbleGameServer.Dice;
using MarbleGameServer.ReferenceData;

// The stats a dice gets from its jewels, and the special skills of those jewels.
public class CDicePlusJewelStatUI : MonoBehaviour
{
    Dictionary<CHARACTER_STAT, COneStat> stats;
    CJewelSpecialSkillInfoUI special_skill_ui;

    void Awake()
    {
        stats = new Dictionary<CHARACTER_STAT, COneStat>();
        byte number = 1;
        // Labels follow the enum's order, counted from 1 in two digits: the third stat reads
        // option_text_03 and option_num_03.
        foreach (CHARACTER_STAT stat in System.Enum.GetValues(typeof(CHARACTER_STAT)))
        {
            UILabel title = CGameUtility.find_in(gameObject, string.Format("option_text_{0:D2}", number)).GetComponent<UILabel>();
            UILabel point = CGameUtility.find_in(gameObject, string.Format("option_num_{0:D2}", number)).GetComponent<UILabel>();
            stats.Add(stat, new COneStat(title, point));
            number++;
        }
        // The skill list is added at runtime, not found in the prefab.
        special_skill_ui = gameObject.AddComponent<CJewelSpecialSkillInfoUI>();
    }

    public void refresh(CUserDice dice)
    {
        foreach (KeyValuePair<CHARACTER_STAT, COneStat> kvp in stats)
        {
            kvp.Value.refresh(kvp.Key, dice.stat.get_point(kvp.Key));
        }
    }

    public void refresh_special_skills(CUserDice dice)
    {
        List<RefJewelSpecialSkill> refskills = new List<RefJewelSpecialSkill>();
        dice.jewel_slots.ForEach(slot => {
            // An index of 0 is taken as an empty slot and skipped.
            if (slot.jewel_idx != 0)
            {
                // Each jewel's skills are gathered into one list before the list UI is refreshed
                // once.
                refskills.AddRange(CJewelOptionUI.get_special_skills(CSingleton<CUserManager>.Instance.Owner.find_jewel(slot.jewel_idx)));
            }
        });
        special_skill_ui.refresh(refskills);
    }
}
