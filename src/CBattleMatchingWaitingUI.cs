/*
 * refresh restarts a coroutine that shows the elapsed waiting time as minutes and seconds,
 * counting once a second.
 */
using System.Collections;
using UnityEngine;

// 매칭을 기다리는 동안의 패널: 기다린 시간을 센다.
public class CBattleMatchingWaitingUI : MonoBehaviour
{
    private UILabel time_ui;

    void Awake()
    {
        time_ui = CGameUtility.find_in(gameObject, "Label_time").GetComponent<UILabel>();
    }

    public void refresh()
    {
        // Stopping first keeps two counters from writing the label at once, and the count starts
        // again from zero.
        StopAllCoroutines();
        StartCoroutine(count_waiting_time());
    }

    private IEnumerator count_waiting_time()
    {
        int seconds = 0;
        while (true)
        {
            // For example, 75 seconds shows as 01:15.
            time_ui.text = string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
            yield return new WaitForSeconds(1f);
            ++seconds;
        }
    }
}
