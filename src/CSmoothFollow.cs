/*
 * Each LateUpdate moves the camera part of the way toward the target plus an offset. change_target
 * uses no offset, while begin_follow adds FOLLOW_OFFSET and enables the component.
 */
using UnityEngine;

// On the main camera: glides after its target; a followed player is watched from FOLLOW_OFFSET.
public class CSmoothFollow : MonoBehaviour
{
    static readonly Vector3 FOLLOW_OFFSET = new Vector3(0.0f, 2.5f, -2.5f);
    readonly float SMOOTHNESS = 5.0f;

    Transform target;
    Vector3 offset;
    Vector3 prev_position;

    public void change_target(Transform target)
    {
        this.target = target;
        offset = Vector3.zero;
    }

    public void begin_follow(Transform target)
    {
        this.target = target;
        offset = FOLLOW_OFFSET;
        enabled = true;
    }

    public void refresh_prev_position(Vector3 pos)
    {
        prev_position = pos;
        // Places the camera at once, so the glide starts from here.
        transform.position = pos;
    }

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        // The fraction moved is deltaTime times 5, capped at 1. For example, at 0.02 s per frame
        // the camera covers 10% of the remaining gap; frames of 0.2 s or longer snap it onto the
        // goal.
        prev_position += (target.position + offset - prev_position) * Mathf.Clamp01(Time.deltaTime * SMOOTHNESS);
        transform.position = prev_position;
    }
}
