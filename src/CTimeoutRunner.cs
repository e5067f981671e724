/*
 * Only one countdown runs at a time. Each run stops any earlier coroutine before it starts. A stop
 * request counts only when its data type matches the one recorded by the latest run.
 */
using System;
using System.Collections;
using UnityEngine;

// 배틀에서 내 선택을 기다리는 시간 막대.
// 시간이 다 되면 on_timeout(보통 열린 팝업의 autoselect)을 부르고,
// 기다리던 답(answered_by)이 서버에서 오면 멈춘다.
public class CTimeoutRunner : MonoBehaviour
{
    private UISlider timebar;
    private PLAY_DATA_TYPE answered_by;

    void Awake()
    {
        timebar = CGameUtility.find_in(gameObject, "time_bar").GetComponent<UISlider>();
        NGUITools.SetActive(timebar.gameObject, false);
    }

    public void run(float duration, PLAY_DATA_TYPE answered_by, Action on_timeout)
    {
        stop_all();
        this.answered_by = answered_by;
        StartCoroutine(run_timebar(duration, on_timeout));
    }

    public void stop_timebar(PLAY_DATA_TYPE data_type)
    {
        if (data_type == answered_by)
        {
            stop_all();
        }
    }

    public void stop_all()
    {
        // This stops every coroutine on this component, which cancels a pending on_timeout.
        StopAllCoroutines();
        NGUITools.SetActive(timebar.gameObject, false);
    }

    private IEnumerator run_timebar(float duration, Action on_timeout)
    {
        NGUITools.SetActive(timebar.gameObject, true);
        float begin = Time.time;
        // With a duration of zero or less the loop is skipped, so on_timeout is called at once.
        while (Time.time - begin < duration)
        {
            // The bar drains from full to empty; for example, with a duration of 10, at 4 seconds
            // the bar shows 0.6.
            timebar.sliderValue = 1.0f - (Time.time - begin) / duration;
            yield return 0;
        }
        NGUITools.SetActive(timebar.gameObject, false);
        on_timeout();
    }
}
