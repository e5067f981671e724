/*
 * Fills a character's stat panel with numbered label pairs, one pair for each stat that is shown.
 * initialize must run first: it builds the map from stat to a COneStat, or to a COneStatWithSlider
 * when the prefab has a slider at that number. The two refresh overloads then walk that map. One
 * shows the character's own points; the other adds the dice and passive-skill points to them.
 */
using UnityEngine;
using System.Collections.Generic;
using MarbleGameServer.Character;
using MarbleGameServer.ReferenceData;
using MarbleGameServer;

public class CCharacterStatUI : MonoBehaviour
{
    private Dictionary<CHARACTER_STAT, IStat> stats;

	public CCharacterStatUI()
	{
	}

    /// <summary>
    /// These three stats are left out of the panel unless initialize is called with is_show_all
    /// set.
    /// </summary>
    public static bool exist_excludelist(CHARACTER_STAT stat)
    {
        if (stat == CHARACTER_STAT.DISCOUNT_TAX ||
            stat == CHARACTER_STAT.DISCOUNT_BUILD_COST ||
            stat == CHARACTER_STAT.DICE_ACCURACY)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Any earlier map is replaced, so calling this again rebuilds the bindings from scratch.
    /// </summary>
    public void initialize(bool is_show_all)
    {
        this.stats = new Dictionary<CHARACTER_STAT, IStat>();

        // number counts only the stats that are kept, so widget numbers stay consecutive. For
        // example, if the first two enum values are kept and the third is excluded, the fourth
        // value binds to "option_text_03".
        byte number = 1;
        foreach (CHARACTER_STAT stat in System.Enum.GetValues(typeof(CHARACTER_STAT)))
        {
            if (!is_show_all && exist_excludelist(stat))
            {
                continue;
            }

            // D2 pads the number to two digits, so 3 gives "option_text_03" and "option_num_03".
            UILabel title = CGameUtility.find_in(gameObject, string.Format("option_text_{0:D2}", number)).GetComponent<UILabel>();
            UILabel point = CGameUtility.find_in(gameObject, string.Format("option_num_{0:D2}", number)).GetComponent<UILabel>();

            // A slider is optional for each row. Its presence decides which IStat type wraps the
            // row.
            GameObject slider_obj = CGameUtility.find_in(gameObject, string.Format("option_slider_{0:D2}", number));
            if (slider_obj != null)
            {
                UISlider slider = slider_obj.GetComponent<UISlider>();
                this.stats.Add(stat, new COneStatWithSlider(title, point, slider));
            }
            else
            {
                this.stats.Add(stat, new COneStat(title, point));
            }

            number++;
        }
    }

    /// <summary>
    /// Shows only the character's base points, taken from grade and experience level.
    /// </summary>
    public void refresh(CCharacter character)
    {
        foreach (KeyValuePair<CHARACTER_STAT, IStat> kvp in this.stats)
        {
            short character_stat = RefCharacterStatPoint.calc_statpoint(character.refitem.id, character.grade, character.exp_level, kvp.Key);
            kvp.Value.refresh(kvp.Key, character_stat);
        }
    }

    /// <summary>
    /// Each shown value is base points + dice points + passive points. For example, 10 + 5 + 3
    /// gives 18.
    /// </summary>
    public void refresh(CCharacter character, MarbleGameServer.Dice.CUserDice dice)
    {
        foreach (KeyValuePair<CHARACTER_STAT, IStat> kvp in this.stats)
        {
            short character_stat = RefCharacterStatPoint.calc_statpoint(character.refitem.id, character.grade, character.exp_level, kvp.Key);
            short dice_stat = dice.stat.get_point(kvp.Key);
            short passive_stat = 0;
            // Only the first passive skill tied to this stat is counted. The value stays 0 when
            // none matches.
            CPassiveSkill passive_skill = character.get_passiveskills().Find(obj => obj.stat == kvp.Key);
            if (passive_skill != null)
            {
                passive_stat = passive_skill.point;
            }
            kvp.Value.refresh(kvp.Key, (short)(character_stat + dice_stat + passive_stat));
        }
    }
}

/// <summary>
/// One stat row made of a title label and a point label.
/// </summary>
public class COneStat : IStat
{
    UILabel title;
    UILabel point;

    public COneStat(UILabel title, UILabel point)
    {
        this.title = title;
        this.point = point;
    }

    public void refresh(CHARACTER_STAT stat, short point_val)
    {
        // The title comes from the text table, keyed by the stat's code_str in the character-stat
        // reference data.
        string text_format = CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas[CSingletonMonobehaviour<CGameReferences>.Instance.ref_character_stats[stat].code_str].text_format;
        title.text = text_format;

        // The point is shown with thousands separators and coloured by stat and value.
        point.text = CGameUtility.convert_to_comma(point_val);
        CGameUtility.apply_stat_color(point, stat, point_val);
    }

    public void set_visible(bool flag)
    {
        NGUITools.SetActive(title.gameObject, flag);
        NGUITools.SetActive(point.gameObject, flag);
    }
}

/// <summary>
/// Wraps a COneStat and adds a slider, plus a "sprite" child under the slider that marks the
/// maximum.
/// </summary>
public class COneStatWithSlider : IStat
{
    COneStat stat;
    UISlider slider;

    GameObject max_obj;

    public COneStatWithSlider(UILabel title, UILabel point, UISlider slider)
    {
        this.slider = slider;
        this.max_obj = CGameUtility.find_in(this.slider.gameObject, "sprite");
        this.stat = new COneStat(title, point);
    }

    void IStat.refresh(CHARACTER_STAT stat, short point_val)
    {
        this.stat.refresh(stat, point_val);
        this.slider.sliderValue = point_val / CExtraDatas.character_stat_max;

        // The maximum marker shows only once the value reaches CExtraDatas.character_stat_max or
        // goes above it.
        if (point_val >= CExtraDatas.character_stat_max)
        {
            NGUITools.SetActive(this.max_obj, true);
        }
        else
        {
            NGUITools.SetActive(this.max_obj, false);
        }
    }
}
