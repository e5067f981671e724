/*
 * Attaches an emoticon page and forwards refresh and refill requests to it; initialize must run
 * before the other two methods, which look the page up on this object.
 */
using UnityEngine;

public class CEmoticonViewUI : MonoBehaviour
{
    public void initialize(CEmoticonSlot.FuncTouch on_touch_slot)
    {
        gameObject.AddComponent<CEmoticonPage>().initialize(on_touch_slot);
    }
    public void refresh()
    {
        gameObject.GetComponent<CEmoticonPage>().refresh_slots();
    }
    public void initialize_emoticons()
    {
        CEmoticonPage emoticon_page = gameObject.GetComponent<CEmoticonPage>();
        emoticon_page.clear();
        foreach (var one in CSingletonMonobehaviour<CGameReferences>.Instance.ref_emoticons)
        {
            emoticon_page.add_emoticon(one.Value);
        }
    }
}
