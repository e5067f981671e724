/*
 * The icon is the child char_card_grd, and the grade picks its sprite.
 */
using UnityEngine;

// The grade icon of a character.
public class CCharacterGradeUI : MonoBehaviour
{
    UISprite grade_ui;

    void Awake()
    {
        grade_ui = CGameUtility.find_in(gameObject, "char_card_grd").GetComponent<UISprite>();
    }

    public void refresh_with_big_size(byte grade)
    {
        // Grade 3, for example, picks ms_grade_big_03, because D2 pads the number to two digits.
        grade_ui.spriteName = string.Format("ms_grade_big_{0:D2}", grade);
        grade_ui.MakePixelPerfect();
    }

    public void set_visible(bool flag)
    {
        NGUITools.SetActive(grade_ui.gameObject, flag);
    }
}
