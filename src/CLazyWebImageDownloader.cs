/*
 * Delays downloading a web image until its widget scrolls near the visible area of an enclosing
 * draggable panel. refresh hides the texture and resets the state. After a delayed callback it
 * measures the widget's bounds and marks the image ready. Update then starts the download once,
 * through CWebImage.load.
 */
using UnityEngine;

public class CLazyWebImageDownloader : MonoBehaviour
{
    enum IMAGE_LOADING_STATE : byte
    {
        NOT_REQUESTED = 0,
        READY_FOR_DOWNLOAD = 1,
        REQUESTED = 2,
    }

    UIPanel drag_panel;

    Bounds desired_bounds;
    IMAGE_LOADING_STATE state;
    UITexture user_texture;
    CWebImage web_image;
    string url;

    void Update()
    {
        if (state != IMAGE_LOADING_STATE.READY_FOR_DOWNLOAD)
            return;

        if (!is_inside_clipping_area())
            return;

        // The state moves to REQUESTED before loading, so Update never starts a second download
        // for the same refresh.
        state = IMAGE_LOADING_STATE.REQUESTED;
        lazy_load();
    }

    bool is_inside_clipping_area()
    {
        // Without a draggable parent there is no clip area to test, so the image loads at once.
        if (this.drag_panel != null)
        {
            // Counts as visible when the offset needed to pull the bounds into the clip is at most
            // one bounds height. For example, with a height of 100, an offset of 80 loads and an
            // offset of 150 waits.
            if (Mathf.Abs(this.drag_panel.CalculateConstrainOffset((Vector2)this.desired_bounds.min, (Vector2)this.desired_bounds.max).y) <= this.desired_bounds.size.y)
                return true;
        }
        else return true;

        return false;
    }
    void lazy_load()
    {
        web_image.load(user_texture, url);
    }
    public void refresh(UITexture user_texture, CWebImage web_image, string url)
    {
        this.user_texture = user_texture;
        this.web_image = web_image;
        this.url = url;
        NGUITools.SetActive(this.user_texture.gameObject, false);
        this.state = IMAGE_LOADING_STATE.NOT_REQUESTED;
        StartCoroutine(CHelper.waiting_and(1f, () =>
        {
            var draggable = NGUITools.FindInParents<UIDraggablePanel>(this.gameObject);
            if (draggable != null)
            {
                this.drag_panel = draggable.GetComponent<UIPanel>();
                this.desired_bounds = NGUIMath.CalculateRelativeWidgetBounds(this.drag_panel.transform, this.transform);
            }
            this.state = IMAGE_LOADING_STATE.READY_FOR_DOWNLOAD;
            
        }));
    }
}
