/*
 * Lists special-skill names in six fixed labels, option_text_sp_01 to option_text_sp_06. refresh
 * hides every label and then shows one label per skill, dropping any skill past the sixth.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;

public class CJewelSpecialSkillInfoUI : MonoBehaviour
{
    List<UILabel> skills_name_ui;
    static readonly int MAX_SPECIALSKILL_COUNT = 6;

    void Awake()
    {
        skills_name_ui = new List<UILabel>();
        for (int i = 0; i < MAX_SPECIALSKILL_COUNT; ++i) {
            // D2 pads to two digits, so i=0 gives "option_text_sp_01".
            string name = string.Format("option_text_sp_{0:D2}", i+1);
            skills_name_ui.Add(
                CGameUtility.find_in(this.gameObject, name).GetComponent<UILabel>());
        }
    }

    public void refresh(List<RefJewelSpecialSkill> refskills)
    {
        Debug.Log("special skill count " + refskills.Count);
        hide();
        int count = refskills.Count;
        // Clamps the count so a list of, say, 8 skills fills only the 6 labels instead of indexing
        // past the end.
        if (count > skills_name_ui.Count) {
            count = skills_name_ui.Count;
        }
        for(int i=0; i<count; ++i) {
            NGUITools.SetActive(skills_name_ui[i].gameObject, true);
            skills_name_ui[i].text = refskills[i].name;
        }
    }

    public void hide()
    {
        skills_name_ui.ForEach(obj =>
                               NGUITools.SetActive(obj.gameObject, false));
    }
}
