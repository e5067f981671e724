using System.Collections;
using UnityEngine;

// A picture from the web (a user's profile, a band's cover), shown on its UITexture once it has arrived.
public class CWebImage : MonoBehaviour
{
    public void load(UITexture texture, string url)
    {
        // a newer picture for the same texture replaces one still on its way
        StopAllCoroutines();
        StartCoroutine(download(texture, url));
    }

    IEnumerator download(UITexture texture, string url)
    {
        yield return StartCoroutine(CUIManager.get_uimanager().load_profile_from_web(texture, url));
        NGUITools.SetActive(texture.gameObject, true);
    }
}
