/*
 * Moves a scroll panel page by page: move_to_page clamps the page number, computes the x position
 * from the grid's cell width and springs the panel there.
 */
using UnityEngine;

public class CMirotraPagedScrollList : MonoBehaviour
{
    GameObject root_panel;
    UIGrid scroll_area;

    Vector3 initial_pos;

    int total_page_count;

    public void initialize(GameObject root_panel, UIGrid scroll_area)
    {
        this.root_panel = root_panel;
        this.scroll_area = scroll_area;
        initial_pos = this.root_panel.transform.localPosition;
    }

    public void update_page_count(int total_page_count)
    {
        this.total_page_count = total_page_count;
    }

    public void move_to_page(int page_num)
    {
        page_num = Mathf.Clamp(page_num, 0, total_page_count - 1);

        Vector3 moving_pos = root_panel.transform.localPosition;
        // Each page steps left by one cell width from the starting x; for example, page 2 with a
        // cell width of 300 and a start of 0 gives -600.
        moving_pos.x = initial_pos.x + (-1 * page_num) * scroll_area.cellWidth;
        SpringPanel.Begin(root_panel, moving_pos, 13);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
            move_to_page(1);
        else if (Input.GetKeyDown(KeyCode.RightArrow))
            move_to_page(0);
    }
}
