/*
 * Fills the main screen's compact character and dice summary from the owner's active character and
 * dice. Awake finds the level label and adds the grade and dice-level components. refresh then
 * writes the level and refreshes both components.
 */
using UnityEngine;

public class CMainCharDiceSimpleInfoUI : MonoBehaviour
{
    UILabel charlevel_ui;//char_lv&num_lv
    CCharacterGradeUI chargrade_ui;//char_lv
    CDiceLevelUI dicelevel_ui;//dice_lv

    void Awake()
    {
        GameObject char_lv = CGameUtility.find_in(this.gameObject, "char_lv");
        this.charlevel_ui = CGameUtility.find_in(char_lv, "num_lv").GetComponent<UILabel>();
        this.chargrade_ui = char_lv.AddComponent<CCharacterGradeUI>();

        GameObject dice_lv = CGameUtility.find_in(this.gameObject, "dice_lv");
        this.dicelevel_ui = dice_lv.AddComponent<CDiceLevelUI>();
    }

    public void refresh()
    {
        var active_char = CSingleton<CUserManager>.Instance.Owner.get_active_character();

        // The shown level is looked up through RefCharacterLevel.find_level from grade and
        // exp_level rather than read from the character directly.
        this.charlevel_ui.text = MarbleGameServer.ReferenceData.RefCharacterLevel.find_level(active_char.grade, active_char.exp_level).level.ToString();

        chargrade_ui.refresh_with_big_size(active_char.grade);

        var active_dice = CSingleton<CUserManager>.Instance.Owner.get_active_dice();
        this.dicelevel_ui.refresh(active_dice);
    }

}
