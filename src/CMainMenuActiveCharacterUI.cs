/*
 * Shows the active character's portrait, level and grade background on the main menu, all set in
 * refresh from the given character.
 */
using UnityEngine;

using MarbleGameServer.Character;
using MarbleGameServer.ReferenceData;

public class CMainMenuActiveCharacterUI : MonoBehaviour
{
	UISprite active_char_img;
    UILabel char_level;
    UISprite bg;

    void Awake()
	{
        GameObject active_char = CGameUtility.find_in(this.gameObject, "char");
        
        this.active_char_img = CGameUtility.find_in(active_char, "img_char").GetComponent<UISprite>();
        this.char_level = CGameUtility.find_in(this.gameObject, "num_lv").GetComponent<UILabel>();

        this.bg = CGameUtility.find_in(this.gameObject, "bg01").GetComponent<UISprite>();
    }

    public void refresh(CCharacter character)
    {
        // The sprite name is built from data, so the atlas must hold it: a resource "x" gives
        // "ms_x_in".
        this.active_char_img.spriteName = string.Format("ms_{0}_in", character.refitem.resource);

        this.active_char_img.MakePixelPerfect();

        // The level comes from the reference table by grade and exp_level.
        RefCharacterLevel char_level_ref = RefCharacterLevel.find_level(character.grade, character.exp_level);

        this.char_level.text = char_level_ref.level.ToString();

        // The grade is padded to two digits, so grade 3 selects "ms_back_ch03_m".
        this.bg.spriteName = string.Format("ms_back_ch{0:D2}_m", character.grade);
        this.bg.MakePixelPerfect();
    }
}
