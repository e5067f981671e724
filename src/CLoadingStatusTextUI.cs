/*
 * Wraps the loading status label and its background sprite, both found under this object.
 * set_visible toggles both, while set_visible_text toggles only the label and leaves the
 * background as it is.
 */
using UnityEngine;

public class CLoadingStatusTextUI : MonoBehaviour 
{
    UILabel loading_status;
    UISlicedSprite bg;

    void Awake()
    {
        loading_status = CGameUtility.find_in(gameObject, "loading_status").GetComponent<UILabel>();
        loading_status.text = string.Empty;

        bg = CGameUtility.find_in(gameObject, "SlicedSprite02").GetComponent<UISlicedSprite>();
    }

    public void set_text(string text)
    {
        loading_status.text = text;
    }

    public void set_status_to_center()
    {
        loading_status.pivot = UIWidget.Pivot.Center;
        Vector3 position = loading_status.transform.position;
        // Sets the world-space x to zero with the pivot centered, so the label centers
        // horizontally on the world origin.
        position.x = 0f;
        loading_status.transform.position = position;
    }

    public void set_visible(bool flag)
    {
        NGUITools.SetActive(bg.gameObject, flag);
        NGUITools.SetActive(loading_status.gameObject, flag);
    }

    public void set_visible_text(bool flag)
    {
        NGUITools.SetActive(loading_status.gameObject, flag);
    }
}
