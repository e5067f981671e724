/*
 * Shows a character's passive-skill icons and active-skill icon, and sends touches on them to
 * CCharacterSkillInfoUI. The group finds one CPassiveSkillIconSlot for each numbered
 * "char_skill_pas_NN" child, up to RefPassiveSkill.MAX_PASSIVESKILL_COUNT. refresh first gives
 * every slot a locked or cannot-open look from the slot conditions. It then overwrites the first
 * slots with the character's passive skills in list order. A slot accepts touches only while it
 * holds a skill; its touch formats the skill text and passes it to the info panel on its parent.
 */
using UnityEngine;
using System.Collections.Generic;
using MarbleGameServer.Character;
using MarbleGameServer.ReferenceData;

public class CPassiveSkillGroupUI : MonoBehaviour
{
    List<CPassiveSkillIconSlot> slots;
    CCharacter character;
    GameObject activeskill_obj;

	public CPassiveSkillGroupUI()
	{
	}

    void Awake()
    {
        this.slots = new List<CPassiveSkillIconSlot>();
        // Slot numbers start at 1, and list index = slot number - 1. For example,
        // "char_skill_pas_01" is slots[0].
        for (int i = 1; i <= RefPassiveSkill.MAX_PASSIVESKILL_COUNT; ++i)
        {
            GameObject icon_obj = CGameUtility.find_in(gameObject, string.Format("char_skill_pas_{0:D2}", i));
            this.slots.Add(icon_obj.AddComponent<CPassiveSkillIconSlot>());
            icon_obj.AddComponent<CSkillIconTouchingUI>();
        }

        activeskill_obj = CGameUtility.find_in(gameObject, "char_skill");
        activeskill_obj.AddComponent<CSkillIconTouchingUI>();
        CGameUtility.add_button_event(activeskill_obj, gameObject, "on_activeskill_touched");
    }

    void on_skill_touched(GameObject touched_obj)
    {
        // Does nothing when the character has no active skill for its grade. Otherwise every cover
        // is hidden and only the touched object is turned on.
        RefSkill skill = RefSkill.find_skill(this.character.refitem.id, this.character.grade);
        if (skill == null)
        {
            return;
        }

        this.slots.ForEach(obj => obj.GetComponent<CSkillIconTouchingUI>().hide_cover());
        this.activeskill_obj.GetComponent<CSkillIconTouchingUI>().hide_cover();

        NGUITools.SetActive(touched_obj, true);
    }

    void on_activeskill_touched()
    {
        // Shows the active skill for the character's reference id and grade in the info panel.
        RefSkill skill = RefSkill.find_skill(this.character.refitem.id, this.character.grade);

        gameObject.GetComponent<CCharacterSkillInfoUI>().refresh(skill, true);
    }

    /// <summary>
    /// The character is stored first because the touch handlers read it later.
    /// </summary>
    public void refresh(CCharacter character)
    {
        this.character = character;

        // Each slot's condition is checked against the highest level the character's grade allows.
        // A slot that can still open shows a lock with its minimum level; any other slot shows the
        // cannot-open look.
        short maxlevel = RefCharacterUpgrade.get_maxlevel(character.grade);
        for (int slot_number = 1; slot_number <= RefPassiveSkill.MAX_PASSIVESKILL_COUNT; ++slot_number)
        {
            RefPassiveSkillCondition condition = CSingletonMonobehaviour<CGameReferences>.Instance.ref_passiveskill_conditions.Find(obj => obj.slot_number == slot_number);

            if (condition.is_able_to_open(maxlevel))
            {
                this.slots[slot_number - 1].refresh_slot_state(CPassiveSkillIconSlot.PASSIVE_SLOT_STATE.LOCKED, condition.minimum_level);
            }
            else
            {
                this.slots[slot_number - 1].refresh_slot_state(CPassiveSkillIconSlot.PASSIVE_SLOT_STATE.CANNOT_OPEN, condition.minimum_level);
            }
        }

        List<CPassiveSkill> passiveskills = character.get_passiveskills();
        // Passive skills fill slots in list order from slots[0]. This replaces the locked look
        // that the loop above set on those slots.
        for (int index = 0; index < passiveskills.Count; ++index)
        {
            this.slots[index].refresh(passiveskills[index]);
        }

        RefSkill skill = RefSkill.find_skill(this.character.refitem.id, this.character.grade);
        // The active-skill cover is shown only when the character has an active skill.
        if (skill == null)
        {
            this.activeskill_obj.GetComponent<CSkillIconTouchingUI>().hide_cover();
        }
        else
        {
            this.activeskill_obj.GetComponent<CSkillIconTouchingUI>().show_cover();
        }
    }
}

public class CPassiveSkillIconSlot : MonoBehaviour
{
    /// <summary>
    /// Appearances for a slot that holds no skill.
    /// </summary>
    public enum PASSIVE_SLOT_STATE : byte
    {
        LOCKED = 0,
        CANNOT_OPEN
    }

    UISprite skill_img;
    GameObject skill_lv_icon;     // Filled by only 'locked'
    UILabel skill_minimum_level;  // Filled by only 'locked'
    GameObject over_icon;

    CPassiveSkill passive_skill;

	public CPassiveSkillIconSlot()
	{
	}

    void Awake()
    {
        this.skill_img = CGameUtility.find_in(gameObject, "skill_img").GetComponent<UISprite>();
        this.skill_lv_icon = CGameUtility.find_in(gameObject, "char_skill_lv");
        this.skill_minimum_level = CGameUtility.find_in(gameObject, "num_skill_lv").GetComponent<UILabel>();
        this.over_icon = CGameUtility.find_in(gameObject, "skill_over");

        CGameUtility.add_button_event(gameObject, gameObject, "on_touch");
    }

    void on_touch()
    {
        // The skill's stat and point become percentage text, which is put into the skill's text
        // format before it is sent with the title.
        string value = CGameUtility.convert_stat_to_percentage(this.passive_skill.stat, this.passive_skill.point);
        string format = string.Format(this.passive_skill.refpassive_skill.text, value);
        this.transform.parent.gameObject.GetComponent<CCharacterSkillInfoUI>().refresh(this.passive_skill.refpassive_skill.title, format);
    }

    /// <summary>
    /// Turns the collider back on so the slot takes touches, and shows the skill's icon with the
    /// level marks hidden.
    /// </summary>
    public void refresh(CPassiveSkill skill)
    {
        collider.enabled = true;

        this.passive_skill = skill;

        NGUITools.SetActive(this.skill_lv_icon, false);
        NGUITools.SetActive(this.skill_minimum_level.gameObject, false);
        NGUITools.SetActive(this.over_icon, false);

        NGUITools.SetActive(this.skill_img.gameObject, true);
        this.skill_img.spriteName = skill.refpassive_skill.icon_resource;
        this.skill_img.MakePixelPerfect();
    }

    /// <summary>
    /// The collider is turned off and the skill is cleared, so an empty slot cannot reach on_touch.
    /// </summary>
    public void refresh_slot_state(PASSIVE_SLOT_STATE state, short minimum_level_to_open)
    {
        collider.enabled = false;

        this.passive_skill = null;

        switch (state)
        {
            // Locked shows the lock icon with the minimum level needed to open it. Cannot-open
            // shows a different icon and no level.
            case PASSIVE_SLOT_STATE.LOCKED:
                NGUITools.SetActive(this.skill_img.gameObject, true);
                this.skill_img.spriteName = "ms_passive_lock";
                this.skill_img.MakePixelPerfect();

                NGUITools.SetActive(this.skill_lv_icon, true);
                NGUITools.SetActive(this.skill_minimum_level.gameObject, true);
                this.skill_minimum_level.text = minimum_level_to_open.ToString();

                NGUITools.SetActive(this.over_icon, false);
                break;
            case PASSIVE_SLOT_STATE.CANNOT_OPEN:
                NGUITools.SetActive(this.skill_img.gameObject, true);
                this.skill_img.spriteName = "ms_passive_no";
                this.skill_img.MakePixelPerfect();

                NGUITools.SetActive(this.skill_lv_icon, false);
                NGUITools.SetActive(this.skill_minimum_level.gameObject, false);

                NGUITools.SetActive(this.over_icon, false);
                break;
        }
    }

    /// <summary>
    /// Only hides the over icon. Nothing in this class ever shows it.
    /// </summary>
    public void hide_cover()
    {
        NGUITools.SetActive(this.over_icon, false);
    }
}
