/*
 * Binds the tutorial animation helper to this object's own Animation, with its appear and restore
 * clips.
 */
using UnityEngine;

public class CTutorialMyinfoSlotAnimation : CTutorialUIAnimation
{
    void Awake()
    {
        initialize();
        ani = gameObject.GetComponent<Animation>();
        add_animation("tuto_info_char_ani01");
        add_animation("tuto_info_char_ani02");
    }
}
