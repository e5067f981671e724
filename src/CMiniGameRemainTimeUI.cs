/*
 * Counts down a seconds label and then sends on_timeout to the components on its own game object.
 */
using System.Collections;
using UnityEngine;

public class CMiniGameRemainTimeUI : MonoBehaviour
{
    UILabel remain_sec;

    readonly int DURATION = 3;

    void Awake()
    {
        remain_sec = CGameUtility.find_in(gameObject, "num_001").GetComponent<UILabel>();
        remain_sec.text = DURATION.ToString();
    }   

    public void restart()
    {
        // Stopping first keeps only one countdown running. With DURATION 3 the label shows 3, 2,
        // 1, 0 for a second each, so on_timeout fires after four seconds.
        StopAllCoroutines();
        StartCoroutine(show_remain_time());
    }

    IEnumerator show_remain_time()
    {
        for (int i = DURATION; i >= 0; --i)
        {
            remain_sec.text = i.ToString();
            yield return new WaitForSeconds(1.0f);
        }
        gameObject.SendMessage("on_timeout");
    }    
}
