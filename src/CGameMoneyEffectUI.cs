/*
 * Animates the top-bar money label counting from an old value to a new one over one second, with
 * each frame's value comma-formatted.
 */
using System;
using System.Collections;
using UnityEngine;

// 게임머니가 바뀔 때 숫자가 이전 값에서 새 값으로 굴러가는 연출 (상단 바의 게임머니)
public class CGameMoneyEffectUI : MonoBehaviour
{
    private readonly float DURATION = 1.0f;

    private UILabel money_ui;

    void Awake()
    {
        money_ui = CGameUtility.find_in(gameObject, "num_gamemoney").GetComponent<UILabel>();
    }

    public void refresh(long prev_money, long current_money)
    {
        // Stops any running count first, so a new change restarts from prev_money instead of two
        // counts writing the same label.
        StopAllCoroutines();
        StartCoroutine(play_effect(prev_money, current_money, DURATION, (money) => { money_ui.text = CGameUtility.convert_to_comma(money); }));
    }

    public static IEnumerator play_effect(long from, long to, float duration, Action<long> on_update)
    {
        float begin = Time.time;
        while (Time.time - begin < duration)
        {
            float t = (Time.time - begin) / duration;
            // Linear: from 100 to 600 at t 0.5 gives 350; the final on_update(to) lands on the
            // exact value even when no frame hits t 1.
            on_update(from + (long)((to - from) * t));
            yield return 0;
        }
        on_update(to);
    }
}
