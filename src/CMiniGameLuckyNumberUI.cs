/*
 * Shows one number slot as a sprite and replays its scale and position tweens when it should
 * appear.
 */
using UnityEngine;

public class CMiniGameLuckyNumberUI : MonoBehaviour
{
    UISprite num_ui;

    void Awake()
    {
        num_ui = CGameUtility.find_in(gameObject, "roll_num").GetComponent<UISprite>();
    }

    public void refresh(short number)
    {
        // The sprite name is ms_c followed by the number, so 7 gives ms_c7, and MakePixelPerfect
        // resizes the sprite to match.
        num_ui.spriteName = string.Format("ms_c{0}", number);
        num_ui.MakePixelPerfect();
    }

    public void play()
    {
        // Activating first makes a hidden slot appear; each tween is optional and, when present,
        // is reset and played forward with no delay.
        gameObject.SetActive(true);
        TweenScale tween_scale = gameObject.GetComponent<TweenScale>();
        if (tween_scale != null)
        {
            tween_scale.Reset();
            tween_scale.delay = 0.0f;
            tween_scale.Play(true);
        }
        TweenPosition tween_pos = gameObject.GetComponent<TweenPosition>();
        if (tween_pos != null)
        {
            tween_pos.Reset();
            tween_pos.delay = 0.0f;
            tween_pos.Play(true);
        }
    }
}
