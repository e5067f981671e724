/*
 * Binds the tutorial animation helper to a named child's Animation, registering the appear clip
 * first and the restore clip second.
 */
using UnityEngine;

public class CTutorialPlayerDetailInfoAnimation : CTutorialUIAnimation
{
    void Awake()
    {
        initialize();

        GameObject target = CGameUtility.find_in(gameObject, "ingame_common_type27_player01");
        ani = target.GetComponent<Animation>();
        add_animation("popup_ingame_common_type27_03_ani03");
        add_animation("popup_ingame_common_type27_03_ani04");
    }
}
