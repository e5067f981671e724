/*
 * Prepares the jewel special-skill cut-in. refresh sets a team-colored background for the given
 * player and alliance, and it sets the skill's title image.
 */
using UnityEngine;

public class CJewelSpecialSkillUI : MonoBehaviour
{
    UISprite char_bg;

    UISprite img_title;

    /// <summary>
    /// Static, so it holds the clip length from the most recent Awake of any instance, and other
    /// code can read it without a reference.
    /// </summary>
    public static float animation_duration
    { get; private set; }

    void Awake()
    {
        GameObject root =  CGameUtility.find_in(this.gameObject, "panel_skill");
        char_bg = CGameUtility.find_in(root, "char_bg").GetComponent<UISprite>();
        img_title = CGameUtility.find_in(root, "img_txt").GetComponent<UISprite>();

        animation_duration = this.gameObject.animation["popup_ingame_common_type29_ani01"].length;
    }

    public void refresh(byte player_index, byte alliance_index, MarbleGameServer.ReferenceData.RefJewelSpecialSkill refskill)
    {
        char_bg.spriteName = MarbleGameServer.ReferenceData.RefTeamColorUI.find_teamcolor_ui(MarbleGameServer.ReferenceData.UI_TYPE.SKILL_CUTIN_BG, player_index, alliance_index).resource;
        char_bg.MakePixelPerfect();

        // 스킬 이름이미지.
        img_title.spriteName = refskill.resource_title;
        img_title.MakePixelPerfect();
    }
}
