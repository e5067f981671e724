using UnityEngine;

public class CEmoticonViewUI : MonoBehaviour
{
    public void initialize(CEmoticonSlot.FuncTouch on_touch_slot)
    {
        CEmoticonPage emocon_page = gameObject.AddComponent<CEmoticonPage>();
        emocon_page.initialize(on_touch_slot);
    }
    public void refresh()
    {
        gameObject.GetComponent<CEmoticonPage>().refresh_slots();
    }
    public void initialize_emoticons()
    {
        CEmoticonPage emoticon_page = gameObject.GetComponent<CEmoticonPage>();
        emoticon_page.clear();
        var iter = CSingletonMonobehaviour<CGameReferences>.Instance.ref_emoticons;
        foreach (var one in iter)
        {
            emoticon_page.add_emoticon(one.Value);
        }
    }
}
