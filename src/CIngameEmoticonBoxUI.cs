/*
 * Shows an emoticon in a box beside a player slot for three seconds, then hides it.
 */
using System.Collections;
using UnityEngine;

// 배틀 중 플레이어 슬롯 옆에 잠시 떠오르는 이모티콘 말풍선
public class CIngameEmoticonBoxUI : MonoBehaviour
{
    private readonly float SHOW_DURATION = 3.0f;

    private GameObject box;
    private UISprite emoticon_img;

    void Awake()
    {
        box = CGameUtility.find_in(gameObject, "emoticon_box");
        emoticon_img = CGameUtility.find_in(box, "img_emoticon").GetComponent<UISprite>();
    }

    public void set_initial_ui()
    {
        // Also cancels a pending hide, so it cannot fire after the reset.
        StopAllCoroutines();
        NGUITools.SetActive(box, false);
    }

    public void show_emoticon(RefEmoticon emoticon)
    {
        // Cancelling the pending hide first gives a new emoticon its full three seconds instead of
        // letting the previous timer cut it short.
        StopAllCoroutines();
        NGUITools.SetActive(box, true);
        CHelper.apply_emoticon(emoticon_img, emoticon);
        StartCoroutine(hide_later());
    }

    private IEnumerator hide_later()
    {
        yield return new WaitForSeconds(SHOW_DURATION);
        NGUITools.SetActive(box, false);
    }
}
