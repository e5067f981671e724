/*
 * Shows a level number with its icon. refresh writes the level text and turns both widgets on,
 * while set_visible shows or hides the icon and the number together.
 */
using UnityEngine;

public class CCharacterLevelNumberUI : MonoBehaviour 
{
    UILabel level_ui;
    GameObject level_img;

	void Awake () 
    {
        level_ui = CGameUtility.find_in(gameObject, "num_char_lv").GetComponent<UILabel>();
        level_img = CGameUtility.find_in(gameObject, "img_lv");
	}

    public void set_visible(bool flag)
    {
        NGUITools.SetActive(level_img, flag);
        NGUITools.SetActive(level_ui.gameObject, flag);
    }
    public void refresh(short level)
    {
        level_ui.text = level.ToString();
        set_visible(true);
    }
}
