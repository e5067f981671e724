/*
 * refresh_after_exp reads the materials chosen in CHARACTER_LEVELUP_PART_SELECT, adds their
 * experience to the target's, and looks up the level that total reaches. The result label, the
 * slider and the part screen's max-level mark all follow that lookup. is_max_level holds the last
 * answer until clear resets it and hides the labels.
 */
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.Character;
using MarbleGameServer.ReferenceData;

// The level and gauge the level-up target would reach with the material cards chosen so far.
public class CCharacterLevelupSimulationUI : MonoBehaviour
{
    public bool is_max_level { get; private set; }

    UILabel after_level_ui;
    UISlider after_slider;

    void Awake()
    {
        after_level_ui = CGameUtility.find_in(gameObject, "Label_lv_after").GetComponent<UILabel>();
        after_slider = CGameUtility.find_in(gameObject, "char_lv_slider_after").GetComponent<UISlider>();
    }

    public void clear()
    {
        is_max_level = false;
        set_visible(false);
    }

    public void refresh_after_exp(CCharacter target)
    {
        CCharacterLevelUpPartSelect part_select = CUIManager.get_uimanager().get_object(UISTATE.CHARACTER_LEVELUP_PART_SELECT).GetComponent<CCharacterLevelUpPartSelect>();
        List<CCharacter> parts = part_select.part_viewer.part_list;

        // exp_level is added to as experience points, and find_level turns the total into a level
        // row.
        int exp = target.exp_level + calc_added_exp(parts);
        RefCharacterLevel ref_level_after = RefCharacterLevel.find_level(target.grade, exp);
        is_max_level = RefCharacterUpgrade.is_maxlevel(target.grade, ref_level_after.level);

        // With no materials the result stays hidden, though is_max_level is still updated.
        set_visible(parts.Count > 0);
        after_level_ui.text = ref_level_after.level.ToString();
        // The slider shows how far the total is into that level, as the level row computes it.
        after_slider.sliderValue = ref_level_after.calc_current_exp_gage(exp);
        part_select.show_maxlevel_mark(is_max_level);
    }

    // each material gives the experience of its grade and level, raised by the VIP bonus in percent
    static int calc_added_exp(List<CCharacter> parts)
    {
        int exp = 0;
        parts.ForEach(obj => exp += RefCharacterLevel.find_level(obj.grade, obj.exp_level).stuff_exp);
        short vip_bonus = RefVipData.get_vip_option(CUserManager.Instance.Owner.vip_point, RefVipData.VIP_BENEFIT_CODE.INCREASE_CHARACTER_LEVELUP_EXP);
        // For example, 300 base experience with a VIP bonus of 10 gives 300 * 110 / 100 = 330, and
        // integer division drops any fraction.
        return exp * (100 + vip_bonus) / 100;
    }

    void set_visible(bool flag)
    {
        NGUITools.SetActive(after_level_ui.gameObject, flag);
        NGUITools.SetActive(after_slider.gameObject, flag);
    }
}
