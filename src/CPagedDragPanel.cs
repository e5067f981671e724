/*
 * Snaps a horizontally dragged NGUI panel to whole pages of a fixed width by springing it to a
 * page boundary each time the left mouse button is released.
 */
using UnityEngine;

public class CPagedDragPanel : MonoBehaviour 
{
    public UIDraggablePanel draggablePanel;

    void Awake()
    {
        // A panel already set on the public field is kept; otherwise the one on this object is
        // used.
        if (draggablePanel == null)
        {
            draggablePanel = gameObject.GetComponent<UIDraggablePanel>();
        }
    }

    void Update()
    {
        // Fires on every left-button release, wherever it happens, not only over this panel.
        if (Input.GetMouseButtonUp(0))
        {
            move_page();
        }
    }

    private void move_page()
    {
        float scrollViewWidth = 557f;
        float threshold = scrollViewWidth / 2;

        Vector3 cur_pos = draggablePanel.transform.localPosition;

        // Half a page of drag moves one page. At x = -700: (-700 - 278.5) / 557 ≈ -1.76, cast to
        // -1, absolute value 1, so x = -557. At x = -200 the result is 0 and x springs back to 0.
        int numPage = Mathf.Abs((int)((cur_pos.x - threshold) / scrollViewWidth));
        cur_pos.x = numPage * -scrollViewWidth;

        SpringPanel.Begin(draggablePanel.gameObject, cur_pos, 13f);
    }
}
