/*
 * Awake finds the picture sprite and adds the grade, level number and max-level components to the
 * same object. One refresh overload fills them all from an owned character; the other shows only a
 * coupon's picture and hides the rest.
 */
using UnityEngine;
using MarbleGameServer.Character;
using MarbleGameServer.ReferenceData;

// A character card: picture, grade, level and the max-level mark.
public class CCharacterCardUI : MonoBehaviour
{
    public CCharacterLevelMaxUI level_max_ui { get; private set; }

    UISprite img_ui;
    CCharacterGradeUI grade_ui;
    CCharacterLevelNumberUI level_ui;

    void Awake()
    {
        img_ui = CGameUtility.find_in(gameObject, "img_char").GetComponent<UISprite>();
        grade_ui = gameObject.AddComponent<CCharacterGradeUI>();
        level_ui = gameObject.AddComponent<CCharacterLevelNumberUI>();
        level_max_ui = gameObject.AddComponent<CCharacterLevelMaxUI>();
    }

    public void refresh(CCharacter character)
    {
        refresh_img(character.refitem.resource);
        grade_ui.set_visible(true);
        grade_ui.refresh_with_big_size(character.grade);
        // The level shown comes from the reference table for this grade and experience, not from a
        // stored level.
        level_ui.refresh(RefCharacterLevel.find_level(character.grade, character.exp_level).level);
        level_max_ui.refresh(character);
    }

    // a coupon card has no grade nor level yet
    public void refresh(RefCharacterCoupon coupon)
    {
        refresh_img(coupon.resource);
        grade_ui.set_visible(false);
        level_ui.set_visible(false);
        // The max-level mark is hidden outright, as there is no character to pass to its refresh.
        level_max_ui.force_set_visible(false);
    }

    void refresh_img(string sprite_name)
    {
        img_ui.spriteName = sprite_name;
        // MakePixelPerfect resizes the sprite to the new picture's own size.
        img_ui.MakePixelPerfect();
    }
}
